using System;
using System.Drawing;
using System.Drawing.Imaging;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;

namespace DravoTec.NetIEClient.Example
{
  /// <summary>
  /// Draws a gradient, an image background, a solid background in a simple border and a stock image border in a host
  /// onto one bitmap, and saves it as a PNG at the path given.
  /// </summary>
  static class Program
  {
    static int Main(string[] args)
    {
      if (args.Length != 1)
      {
        Console.Error.WriteLine("usage: Example.exe picture.png");
        return 1;
      }

      using (Bitmap bmp = new Bitmap(400, 200))
      using (Graphics g = Graphics.FromImage(bmp))
      {
        g.Clear(Color.White);

        GradientBackground gradient = new GradientBackground(GradientType.Horizontal);
        gradient.ColorFrom = Color.Gold;
        gradient.ColorTo = Color.SeaGreen;
        gradient.EffectArea = 100;
        gradient.Draw(g, new Rectangle(10, 10, 180, 80), Color.Empty);

        Bitmap tile = new Bitmap(20, 20);
        using (Graphics t = Graphics.FromImage(tile))
        {
          t.Clear(Color.LightSkyBlue);
          t.FillEllipse(Brushes.RoyalBlue, 4, 4, 12, 12);
        }
        ImageBackground picture = new ImageBackground(tile);
        picture.Mode = ImageMode.Tile;
        picture.Draw(g, new Rectangle(10, 110, 180, 80), Color.White);

        new SolidBackground(Color.Lavender).Draw(g, new Rectangle(210, 110, 180, 80), Color.Empty);
        SimpleBorder simple = new SimpleBorder(SimpleBorderType.Raised, Color.Silver);
        simple.Draw(g, new Rectangle(210, 110, 180, 80), Color.Empty);

        // The image border is drawn in the stand-in host, which paints its caption segment.
        FrameHost host = new FrameHost();
        IAdornment border = new ImageBorder(ImageBorderType.RoundedCaption, Color.Firebrick);
        border.Host = host;
        GraphicsEx gx = new GraphicsEx(g);
        AdornmentInfo ai = new AdornmentInfo();
        ai.host = host;
        ai.bNoBack = true;
        ai.clrExternal = Color.Transparent;
        PaintInfo pi = new PaintInfo();
        pi.gx = gx;
        Rectangle rc = new Rectangle(210, 10, 180, 80);
        border.Draw(AdornmentItem.Clear, gx, ref rc, ref ai, ref pi);

        bmp.Save(args[0], ImageFormat.Png);
      }
      Console.WriteLine("wrote " + args[0]);
      return 0;
    }
  }
}
