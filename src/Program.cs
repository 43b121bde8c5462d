/*
 * Entry point: creates a Draw, calls Prepare, then Run.
 */
namespace DrawUnit
{
  public static class Program
  {
    public static void Main()
    {
      Draw draw = new Draw();
      draw.Prepare();
      draw.Run();
    }
  }
}
