/*
 * Holds four separate pieces: an enumerable character range with a clamped count and value
 * equality, a holder of a per-thread set of types, a console reader that calls SendReadlnRequest
 * before reading whenever ReadlnSignalSended is false, and a drag-and-drop demo over three squares
 * in a Small Basic graphics window. The reader keeps its state in two static members of
 * __RedirectIOMode_implementation______, and it clears the flag after each completed line so the
 * next read issues a new request. Draw must be constructed, then Prepare called to create the
 * shapes, then Run, which loops forever polling the mouse, moving the grabbed square and reporting
 * overlaps in the window title.
 */
namespace PABCSystem
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Concurrent;
  using System.Runtime.CompilerServices;
  using mu = PABCSystem_implementation______.MainUtils;
  using ms = PABCSystem_implementation______.MainUtilsSub;
  using ts = PABCSystem_implementation______.TypeCheckUtils.TSetUtils;
  using ta = PABCSystem_implementation______.TypeCheckUtils.TArrayUtils;
  using tl = PABCSystem_implementation______.TypeCheckUtils.TListUtils;
  using td = PABCSystem_implementation______.TypeCheckUtils.TDictionaryUtils<int, int>;
  
  public class CharRange : System.Collections.Generic.IEnumerable<char>
  {
    /// <summary>
    /// Lower bound; LowChar, StartChar and FirstChar all read and write this same field, and
    /// nothing keeps it at or below h.
    /// </summary>
    internal char l;
    internal char h;
    public void Initialize()
    {
    }
    public char Low
    {
      get
      {
        return l;
      }
    }
    public char High
    {
      get
      {
        return h;
      }
    }
    internal int GetCount()
    {
      // Both ends are counted, so ('a','c') gives 3 and ('a','a') gives 1; a reversed range like
      // ('c','a') gives -1, which is clamped to 0.
      int result = h - l + 1;
      if (result < 0)
        result = 0;
      return result;
    }
    public int Count
    {
      get
      {
        return GetCount();
      }
    }
    protected internal char LowChar
    {
      get
      {
        return l;
      }
      set
      {
        l = value;
      }
    }
    protected internal char StartChar
    {
      get
      {
        return l;
      }
      set
      {
        l = value;
      }
    }
    protected internal char FirstChar
    {
      get
      {
        return l;
      }
      set
      {
        l = value;
      }
    }
    public CharRange(char l, char h) : base()
    {
      Initialize();
      this.l = l; this.h = h;
    }
    /// <summary>
    /// Leaves both bounds at '\0', so Count is 1; raising only the low bound afterwards, for
    /// example to 'a', makes Count 0.
    /// </summary>
    protected internal CharRange() : base()
    {
      Initialize();
    }
    public System.Collections.Generic.IEnumerator<char> GetEnumerator()
    {
      // Each call asks PABCSystem.Range for a new enumerator over the current bounds.
      return global::PABCSystem.PABCSystem.Range(l, h).GetEnumerator();
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }
    public override string ToString()
    {
      return string.Format("({0},{1})", l, h);
    }
    public override bool Equals(object o)
    {
      CharRange r = o as CharRange;
      // Equality is by value on both bounds; null or any object that is not a CharRange compares
      // unequal.
      return r != null && l == r.l && h == r.h;
    }
    public override int GetHashCode()
    {
      // XOR makes swapped ranges such as ('a','z') and ('z','a') share a hash, and every
      // one-character range hashes to 0, like ('\0','\0').
      return l.GetHashCode() ^ h.GetHashCode();
    }
  }
}
namespace PABCSystem_implementation______
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Concurrent;
  using System.Runtime.CompilerServices;
  using mu = PABCSystem_implementation______.MainUtils;
  using ms = PABCSystem_implementation______.MainUtilsSub;
  using ts = PABCSystem_implementation______.TypeCheckUtils.TSetUtils;
  using ta = PABCSystem_implementation______.TypeCheckUtils.TArrayUtils;
  using tl = PABCSystem_implementation______.TypeCheckUtils.TListUtils;
  using td = PABCSystem_implementation______.TypeCheckUtils.TDictionaryUtils<int, int>;
  
  public class NotPinnableWrapper
  {
    /// <summary>
    /// ThreadStatic gives each thread its own copy; with no initializer the field is null on every
    /// thread until that thread assigns it.
    /// </summary>
    [ThreadStatic]
    internal static System.Collections.Generic.HashSet<System.Type> notPinnableTypes;
    public void Initialize()
    {
    }
    public NotPinnableWrapper() : base()
    {
      Initialize();
    }
  }
}
namespace __RedirectIOMode
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Concurrent;
  using System.Runtime.CompilerServices;
  using mu = PABCSystem_implementation______.MainUtils;
  using ms = PABCSystem_implementation______.MainUtilsSub;
  using ts = PABCSystem_implementation______.TypeCheckUtils.TSetUtils;
  using ta = PABCSystem_implementation______.TypeCheckUtils.TArrayUtils;
  using tl = PABCSystem_implementation______.TypeCheckUtils.TListUtils;
  using td = PABCSystem_implementation______.TypeCheckUtils.TDictionaryUtils<int, int>;
  
  public class __ReadSignalOISystem : PABCSystem.IOStandardSystem
  {
    public void Initialize()
    {
    }
    public __ReadSignalOISystem() : base()
    {
      Initialize();
    }
    /// <summary>
    /// Peeking signals if needed but never clears the flag, so a peek followed by a read sends at
    /// most one request.
    /// </summary>
    public override int peek()
    {
      if (!__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.ReadlnSignalSended)
        __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.SendReadlnRequest();
      int result = base.peek();
      return result;
    }
    public override char read_symbol()
    {
      if (!__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.ReadlnSignalSended)
        __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.SendReadlnRequest();
      char result = base.read_symbol();
      // A '\n' right after '\r' ends a line, so the flag is cleared and the next read signals
      // again; a '\n' not preceded by '\r' leaves it set.
      if (__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.LastReadSymbol == '\r' && result == '\n')
        __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.ReadlnSignalSended = false;
      // Remembered so the CR-LF check can span two separate calls.
      __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.LastReadSymbol = result;
      return result;
    }
    public override string ReadLine()
    {
      if (!__RedirectIOMode_implementation______.__RedirectIOMode_implementation______.ReadlnSignalSended)
        __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.SendReadlnRequest();
      string s = base.ReadLine();
      // The flag is cleared after every whole line, and '\n' is recorded so that a later '\n' from
      // read_symbol is not taken as another CR-LF line end.
      __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.ReadlnSignalSended = false;
      __RedirectIOMode_implementation______.__RedirectIOMode_implementation______.LastReadSymbol = '\n';
      return s;
    }
  }
}
namespace DrawUnit
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Collections.Concurrent;
  using System.Runtime.CompilerServices;
  using mu = PABCSystem_implementation______.MainUtils;
  using ms = PABCSystem_implementation______.MainUtilsSub;
  using ts = PABCSystem_implementation______.TypeCheckUtils.TSetUtils;
  using ta = PABCSystem_implementation______.TypeCheckUtils.TArrayUtils;
  using tl = PABCSystem_implementation______.TypeCheckUtils.TListUtils;
  using td = PABCSystem_implementation______.TypeCheckUtils.TDictionaryUtils<int, int>;
  using PABCSystem;
  using Microsoft.SmallBasic.Library;
  using LitDev;
  
  public class Draw
  {
    internal int width;
    internal int height;
    internal string[] _shapes;
    /// <summary>
    /// Index into _shapes of the grabbed square, or -1 for none; aktivX and aktivY hold the mouse
    /// position at the previous loop step and anchor the next move delta.
    /// </summary>
    internal int aktiv;
    internal int aktivX;
    internal int aktivY;
    internal const int GWWIDTH = 480;
    internal const int GWHEIGHT = 320;
    internal const int N_SHAPES = 3;
    internal const int SIZE = 100;
    public void Initialize()
    {
      width = GWWIDTH; height = GWHEIGHT;
      {
        int count = N_SHAPES;
        string[] names = new string[count];
        for (int k = 0; k < count; k++)
          names[k] = "";
        _shapes = names;
      }
      aktiv = -1;
      aktivX = 0; aktivY = 0;
    }
    public void Prepare()
    {
      GraphicsWindow.Hide();
      GraphicsWindow.Title = "Квадратные столкновения";
      GraphicsWindow.Width = GWWIDTH;
      GraphicsWindow.Height = GWHEIGHT;
      GraphicsWindow.Show();
      // Centring uses the window size set above; on a 1920-pixel-wide desktop Left becomes
      // (1920-480)/2 = 720.
      GraphicsWindow.Left = (Desktop.Width - GraphicsWindow.Width) / 2;
      GraphicsWindow.Top = (Desktop.Height - GraphicsWindow.Height) / 2;
      GraphicsWindow.CanResize = false;
      GraphicsWindow.BackgroundColor = "White";
      // The index range 0..2 matches N_SHAPES and the array size; each square gets a random brush
      // colour and stays hidden until moved to its random spot.
      for (int i = 0, last = 2; i <= last; i++)
      {
        Primitive clr = GraphicsWindow.GetRandomColor();
        GraphicsWindow.BrushColor = clr;
        _shapes[i] = Shapes.AddRectangle(SIZE, SIZE);
        Shapes.HideShape(_shapes[i]);
        // Subtracting SIZE from the limit leaves room for the 100-pixel square: x is drawn with
        // limit 380 and y with 220.
        int x = global::PABCSystem.PABCSystem.Random(width - SIZE);
        int y = global::PABCSystem.PABCSystem.Random(height - SIZE);
        Shapes.Move(_shapes[i], x, y);
        Shapes.ShowShape(_shapes[i]);
      }
      // Writes to the console every shape name that LitDev reports, split on ';'.
      string[] list = (LDShapes.GetAllShapes()).ToString().Split(global::PABCSystem.PABCSystem.Arr<char>(';'));
      foreach (string n in list)
      {
        global::PABCSystem.PABCSystem.Writeln(n);
      }
    }
    internal bool PointInRectangle(string name, int x, int y)
    {
      int leftname = (int)Shapes.GetLeft(name);
      int topname = (int)Shapes.GetTop(name);
      int width = SIZE;
      int height = SIZE;
      // Both edges are inclusive, so a square at left 50 accepts x from 50 to 150; the local width
      // and height hide the fields.
      if (x >= leftname && x <= leftname + width && y >= topname && y <= topname + height)
        return true;
      else
        return false;
    }
    public void Run()
    {
      GameLoop();
    }
    internal void GameLoop()
    {
      // Polls without sleeping and never exits, so Run never returns.
      do
      {
        int mx = (int)GraphicsWindow.MouseX;
        int my = (int)GraphicsWindow.MouseY;
        if (!(bool)Mouse.IsLeftButtonDown)
        {
          // Releasing the button drops the grab and puts the mouse coordinates in the title.
          aktiv = -1;
          GraphicsWindow.Title = ("(" + mx + ",") + my + ")";
        }
        else if (aktiv > -1)
        {
          // The square moves by the mouse delta since the previous step, keeping the grab offset;
          // with anchor (200,100) and mouse (205,98) it shifts by (5,-2).
          int dx = mx - aktivX;
          int dy = my - aktivY;
          int x1 = (int)Shapes.GetLeft(_shapes[aktiv]);
          int y1 = (int)Shapes.GetTop(_shapes[aktiv]);
          int newx = x1 + dx;
          int newy = y1 + dy;
          Shapes.Move(_shapes[aktiv], newx, newy);
          aktivX = mx;
          aktivY = my;
          // Collision text replaces the title on every drag step and leaves it empty when nothing
          // overlaps.
          TestCollision();
        }
        else
        {
          int h = -1;
          for (int i = 0, last = 2; i <= last; i++)
          {
            // The first hit in index order wins, so where squares overlap the lower index is taken
            // even if another is drawn on top.
            if (PointInRectangle(_shapes[i], mx, my))
            {
              h = i;
              GraphicsWindow.Title = "Мышка внутри квадрата #" + (h + 1);
              break;
            }
          }
          // Here aktiv is -1, so the test passes only when a square was hit; pressing on empty
          // space changes nothing, and since the hit test repeats each step, sliding onto a square
          // with the button held grabs it.
          if (h < N_SHAPES && h != aktiv)
          {
            // All Z-indices drop to 0 and the grabbed square rises to 1 to draw above the others;
            // the anchor starts at the current mouse position, so the first move delta is zero.
            for (int i = 0, last = 2; i <= last; i++) LDShapes.ZIndex(_shapes[i], 0);
            aktiv = h;
            LDShapes.ZIndex(_shapes[h], 1);
            aktivX = mx;
            aktivY = my;
          }
        }
      } while (true);
    }
    internal void TestCollision()
    {
      string str = string.Empty;
      // Each unordered pair is checked once, (0,1), (0,2) and (1,2), with LitDev's overlap test
      // rather than OverlapBox below, and squares are named by array index.
      for (int i = 0, lastI = 1; i <= lastI; i++)
      {
        for (int j = i + 1, lastJ = 2; j <= lastJ; j++)
        {
          if ((bool)LDShapes.OverlapBox(_shapes[i], _shapes[j]))
          {
            str += string.Format(" Пересекаются {0} и {1}", i, j);
          }
        }
      }
      GraphicsWindow.Title = str;
    }
    internal bool OverlapBox(string name1, string name2)
    {
      int lef1 = (int)Shapes.GetLeft(name1);
      int top1 = (int)Shapes.GetTop(name1);
      int lef2 = (int)Shapes.GetLeft(name2);
      int top2 = (int)Shapes.GetTop(name2);
      // Both shapes are taken as SIZE squares that overlap when left and top each differ by less
      // than SIZE; with lef1 100, lef2 199 overlaps on x but 200 does not, so touching edges do
      // not count.
      if ((lef2 > lef1 - SIZE && lef2 < lef1 + SIZE && top2 > top1 - SIZE && top2 < top1 + SIZE))
        return true;
      else
        return false;
    }
    public Draw() : base()
    {
      Initialize();
    }
  }
}
