/*
 * Tests one Draw that the static constructor prepares once, with console output captured, against
 * the window, shape positions, collision titles and point tests. The tests move the shared shapes,
 * so each sets the positions it needs. Separate tests cover CharRange and the "[readln]" request
 * sent by the signalling reader.
 */
namespace Tests
{
  using System;
  using System.IO;
  using System.Linq;
  using DrawUnit;
  using Microsoft.SmallBasic.Library;
  using PABCSystem;
  using __RedirectIOMode;
  using Xunit;
  
  public class JobTests
  {
    static readonly StringWriter printed = new StringWriter();
    static readonly Draw draw = new Draw();
    static readonly string title;
    static JobTests()
    {
      // Output is redirected only around Prepare, so printed holds just what Prepare writes.
      TextWriter stdout = Console.Out;
      Console.SetOut(printed);
      draw.Prepare();
      Console.SetOut(stdout);
      // The title is saved here because TestCollision later overwrites it.
      title = GraphicsWindow.Title;
    }
    [Fact]
    public void PrepareOpensTheWindowWithThreeSquaresAndPrintsTheirList()
    {
      Assert.Equal("Квадратные столкновения", title);
      Assert.Equal(480, (int)GraphicsWindow.Width);
      Assert.Equal(320, (int)GraphicsWindow.Height);
      // Primitive subtraction then division; a 1920-wide desktop gives (1920-480)/2 = 720, and an
      // odd result such as 720.5 truncates to 720.
      Assert.Equal((int)((Desktop.Width - 480) / 2), (int)GraphicsWindow.Left);
      foreach (string name in draw._shapes)
      {
        // The upper bounds are 100 less than the 480 by 320 window.
        Assert.InRange((int)Shapes.GetLeft(name), 0, 380);
        Assert.InRange((int)Shapes.GetTop(name), 0, 220);
      }
      // Each line break becomes a space, so the two trailing spaces stand for two line ends.
      Assert.Equal("1=Rectangle1 2=Rectangle2 3=Rectangle3  ", printed.ToString().Replace(Environment.NewLine, " "));
    }
    [Fact]
    public void TestCollisionTitlesEveryOverlappingPair()
    {
      Shapes.Move(draw._shapes[0], 0, 0);
      Shapes.Move(draw._shapes[1], 50, 50);
      Shapes.Move(draw._shapes[2], 99, 99);
      draw.TestCollision();
      Assert.Equal(" Пересекаются 0 и 1 Пересекаются 0 и 2 Пересекаются 1 и 2", (string)GraphicsWindow.Title);
      // With the squares at x 0, 100 and 200 on one row, no pair overlaps and the title is empty.
      Shapes.Move(draw._shapes[1], 100, 0);
      Shapes.Move(draw._shapes[2], 200, 0);
      draw.TestCollision();
      Assert.Equal("", (string)GraphicsWindow.Title);
    }
    [Fact]
    public void PointInRectangleHoldsItsEdges()
    {
      Shapes.Move(draw._shapes[0], 10, 20);
      Assert.True(draw.PointInRectangle(draw._shapes[0], 10, 20));
      // The corner at 110,120 counts as inside, while 111 and 19 fall just outside.
      Assert.True(draw.PointInRectangle(draw._shapes[0], 110, 120));
      Assert.False(draw.PointInRectangle(draw._shapes[0], 111, 50));
      Assert.False(draw.PointInRectangle(draw._shapes[0], 50, 19));
    }
    [Fact]
    public void CharRangeRunsFromLowToHigh()
    {
      CharRange range = new CharRange('a', 'd');
      Assert.Equal("abcd", new string(range.ToArray()));
      Assert.Equal(4, range.Count);
      Assert.Equal("(a,d)", range.ToString());
      Assert.True(range.Equals(new CharRange('a', 'd')));
      Assert.False(range.Equals(new CharRange('a', 'c')));
      Assert.Equal(range.GetHashCode(), new CharRange('a', 'd').GetHashCode());
      // Reversed bounds give an empty range with Count 0.
      CharRange empty = new CharRange('d', 'a');
      Assert.Empty(empty);
      Assert.Equal(0, empty.Count);
    }
    [Fact]
    public void ReadlnRequestGoesOutOncePerLine()
    {
      const string request = "[readln]";
      TextWriter stdout = Console.Out;
      StringWriter sent = new StringWriter();
      Console.SetOut(sent);
      // The input mixes \r\n and \n line ends.
      Console.SetIn(new StringReader("ab\r\ncd\nef\n"));
      __ReadSignalOISystem io = new __ReadSignalOISystem();
      Assert.Equal('a', io.peek());
      Assert.Equal("ab\r\n", new string(new[] { io.read_symbol(), io.read_symbol(), io.read_symbol(), io.read_symbol() }));
      // Peeking and reading the four symbols of the first line produce a single request.
      Assert.Equal(request, sent.ToString());
      Assert.Equal("cd", io.ReadLine());
      Assert.Equal(request + request, sent.ToString());
      Assert.Equal("ef", io.ReadLine());
      // The console is restored before the last check; sent already holds the third request.
      Console.SetOut(stdout);
      Assert.Equal(request + request + request, sent.ToString());
    }
  }
}
