/*
 * Supplies small runtime helpers: a character range, random numbers, array building and console
 * output, plus a console reader whose peek, read_symbol and ReadLine call straight through to
 * Console.In and can be overridden. It also holds empty nested classes, and a static pair of
 * fields set when a "[readln]" request has been written out.
 */
namespace PABCSystem
{
  using System;
  using System.Collections.Generic;
  
  public static class PABCSystem
  {
    internal static System.Random random = new System.Random();
    public static IEnumerable<char> Range(char a, char b)
    {
      // The counter is an int, so the loop still stops when b is char.MaxValue; Range('a','c')
      // yields a, b, c, and a start above the end yields nothing.
      for (int c = a; c <= b; c++)
        yield return (char)c;
    }
    public static int Random(int n)
    {
      // Gives 0 to n-1; n of 0 gives 0, and a negative n makes Random.Next throw.
      return random.Next(n);
    }
    public static T[] Arr<T>(params T[] a)
    {
      return a;
    }
    public static void Writeln(object o)
    {
      Console.WriteLine(o);
    }
  }
  public class IOStandardSystem
  {
    public void Initialize()
    {
    }
    public IOStandardSystem() : base()
    {
      Initialize();
    }
    public virtual int peek()
    {
      return Console.In.Peek();
    }
    public virtual char read_symbol()
    {
      return (char)Console.In.Read();
    }
    public virtual string ReadLine()
    {
      return Console.In.ReadLine();
    }
  }
}
namespace PABCSystem_implementation______
{
  public class MainUtils
  {
  }
  public class MainUtilsSub
  {
  }
  public class TypeCheckUtils
  {
    public class TSetUtils
    {
    }
    public class TArrayUtils
    {
    }
    public class TListUtils
    {
    }
    public class TDictionaryUtils<K, V>
    {
    }
  }
}
namespace __RedirectIOMode_implementation______
{
  using System;
  
  public static class __RedirectIOMode_implementation______
  {
    public static bool ReadlnSignalSended;
    public static char LastReadSymbol;
    public static void SendReadlnRequest()
    {
      Console.Out.Write("[readln]");
      // Flush pushes the marker out at once instead of leaving it in the writer's buffer.
      Console.Out.Flush();
      ReadlnSignalSended = true;
    }
  }
}
