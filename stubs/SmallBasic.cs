// Stand-in for Microsoft Small Basic's library, which no registry serves and which draws with WPF:
// only the members that the game calls, on Windows Forms (which runs under Mono).
namespace Microsoft.SmallBasic.Library
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Globalization;
  using System.Threading;
  using System.Windows.Forms;
  
  public struct Primitive
  {
    internal string text;
    internal decimal Number
    {
      get
      {
        decimal number;
        decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        return number;
      }
    }
    public static implicit operator Primitive(string text)
    {
      Primitive p;
      p.text = text;
      return p;
    }
    public static implicit operator Primitive(int number)
    {
      return number.ToString(CultureInfo.InvariantCulture);
    }
    public static implicit operator Primitive(bool value)
    {
      return value ? "True" : "False";
    }
    public static implicit operator string(Primitive p)
    {
      return p.ToString();
    }
    public static implicit operator int(Primitive p)
    {
      return (int)p.Number;
    }
    public static implicit operator bool(Primitive p)
    {
      return "True".Equals(p.text, StringComparison.OrdinalIgnoreCase);
    }
    public static Primitive operator -(Primitive a, Primitive b)
    {
      return (a.Number - b.Number).ToString(CultureInfo.InvariantCulture);
    }
    public static Primitive operator /(Primitive a, Primitive b)
    {
      return (a.Number / b.Number).ToString(CultureInfo.InvariantCulture);
    }
    public override string ToString()
    {
      return text ?? "";
    }
  }
  public static class GraphicsWindow
  {
    internal static Form form;
    internal static Primitive brush = "SlateBlue";
    internal static Point location;
    internal static Random random = new Random();
    internal static Form Form
    {
      get
      {
        if (form == null)
        {
          ManualResetEvent ready = new ManualResetEvent(false);
          Thread ui = new Thread(() =>
          {
            Form f = new Form();
            f.FormClosed += (s, e) => Environment.Exit(0);
            IntPtr handle = f.Handle;
            form = f;
            ready.Set();
            Application.Run();
          });
          ui.IsBackground = true;
          ui.Start();
          ready.WaitOne();
        }
        return form;
      }
    }
    internal static T On<T>(Func<T> f)
    {
      return (T)Form.Invoke(f);
    }
    internal static void On(Action a)
    {
      Form.Invoke(a);
    }
    public static void Hide()
    {
      On(() => form.Hide());
    }
    public static void Show()
    {
      On(() => form.Show());
    }
    public static Primitive Title
    {
      get
      {
        return On(() => form.Text);
      }
      set
      {
        On(() => form.Text = value);
      }
    }
    public static Primitive Width
    {
      get
      {
        return On(() => form.ClientSize.Width);
      }
      set
      {
        On(() => form.ClientSize = new Size(value, form.ClientSize.Height));
      }
    }
    public static Primitive Height
    {
      get
      {
        return On(() => form.ClientSize.Height);
      }
      set
      {
        On(() => form.ClientSize = new Size(form.ClientSize.Width, value));
      }
    }
    public static Primitive Left
    {
      get
      {
        return On(() => form.Left);
      }
      set
      {
        location.X = value;
        On(() => form.Location = location);
      }
    }
    public static Primitive Top
    {
      set
      {
        location.Y = value;
        On(() => form.Location = location);
      }
    }
    public static Primitive CanResize
    {
      set
      {
        On(() =>
        {
          Size size = form.ClientSize;
          form.FormBorderStyle = value ? FormBorderStyle.Sizable : FormBorderStyle.FixedSingle;
          form.MaximizeBox = value;
          form.ClientSize = size;
        });
      }
    }
    public static Primitive BackgroundColor
    {
      set
      {
        On(() => form.BackColor = ColorTranslator.FromHtml(value));
      }
    }
    public static Primitive BrushColor
    {
      set
      {
        brush = value;
      }
    }
    public static Primitive MouseX
    {
      get
      {
        return On(() => form.PointToClient(Control.MousePosition).X);
      }
    }
    public static Primitive MouseY
    {
      get
      {
        return On(() => form.PointToClient(Control.MousePosition).Y);
      }
    }
    public static Primitive GetRandomColor()
    {
      return string.Format("#{0:X6}", random.Next(0x1000000));
    }
  }
  public static class Shapes
  {
    internal static List<string> names = new List<string>();
    internal static Control Get(string name)
    {
      return GraphicsWindow.Form.Controls[name];
    }
    /// <summary>
    /// Unlike Small Basic, which outlines each new rectangle with the current pen colour and width,
    /// this stub fills the panel with the brush colour and draws no border.
    /// </summary>
    public static Primitive AddRectangle(Primitive width, Primitive height)
    {
      return GraphicsWindow.On(() =>
      {
        Panel rectangle = new Panel();
        rectangle.Name = "Rectangle" + (names.Count + 1);
        rectangle.Size = new Size(width, height);
        rectangle.BackColor = ColorTranslator.FromHtml(GraphicsWindow.brush);
        rectangle.Tag = 0;
        GraphicsWindow.form.Controls.Add(rectangle);
        rectangle.BringToFront();
        names.Add(rectangle.Name);
        return rectangle.Name;
      });
    }
    public static void HideShape(Primitive name)
    {
      GraphicsWindow.On(() => Get(name).Hide());
    }
    public static void ShowShape(Primitive name)
    {
      GraphicsWindow.On(() => Get(name).Show());
    }
    public static void Move(Primitive name, Primitive x, Primitive y)
    {
      GraphicsWindow.On(() => Get(name).Location = new Point(x, y));
    }
    public static Primitive GetLeft(Primitive name)
    {
      return GraphicsWindow.On(() => Get(name).Left);
    }
    public static Primitive GetTop(Primitive name)
    {
      return GraphicsWindow.On(() => Get(name).Top);
    }
  }
  public static class Desktop
  {
    public static Primitive Width
    {
      get
      {
        return Screen.PrimaryScreen.Bounds.Width;
      }
    }
    public static Primitive Height
    {
      get
      {
        return Screen.PrimaryScreen.Bounds.Height;
      }
    }
  }
  public static class Mouse
  {
    public static Primitive IsLeftButtonDown
    {
      get
      {
        return (Control.MouseButtons & MouseButtons.Left) != 0;
      }
    }
  }
}
