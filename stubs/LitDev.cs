// Stand-in for the LitDev extension of Small Basic, which no registry serves and which draws with WPF:
// only the members that the game calls, on the Windows Forms shapes of SmallBasic.cs.
namespace LitDev
{
  using System.Linq;
  using System.Windows.Forms;
  using Microsoft.SmallBasic.Library;
  
  public static class LDShapes
  {
    public static Primitive GetAllShapes()
    {
      string all = "";
      for (int i = 0; i < Shapes.names.Count; i++)
        all += (i + 1) + "=" + Shapes.names[i] + ";";
      return all;
    }
    public static void ZIndex(Primitive shapeName, Primitive z)
    {
      GraphicsWindow.On(() =>
      {
        Shapes.Get(shapeName).Tag = (int)z;
        foreach (Control shape in GraphicsWindow.form.Controls.Cast<Control>().Reverse().OrderBy(s => (int)s.Tag).ToList())
          shape.BringToFront();
      });
    }
    public static Primitive OverlapBox(Primitive shapeName1, Primitive shapeName2)
    {
      return GraphicsWindow.On(() => Shapes.Get(shapeName1).Bounds.IntersectsWith(Shapes.Get(shapeName2).Bounds));
    }
  }
}
