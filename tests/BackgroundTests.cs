/*
 * Tests ImageBackground in each ImageMode, on its own and inside a host, together with
 * GradientBackground, SolidBackground and AdornmentUtilities.DrawBackground. Picture makes a red
 * bitmap with one black marker pixel, so every assertion can tell picture, marker, fill colour and
 * bare canvas apart by colour alone. Paint draws the background item onto a lime canvas with a
 * chosen offset and paint bar, and the checks then read single pixels.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class BackgroundTests
  {
    static readonly Rectangle Full = new Rectangle(0, 0, 40, 40);

    /// <summary>
    /// A red picture with one black pixel at the marker.
    /// </summary>
    static Bitmap Picture(int width, int height, int markX, int markY)
    {
      // The bitmap is returned undisposed, so the caller owns it; only the first test saves and
      // disposes its copy before loading it back from the file.
      Bitmap bmp = new Bitmap(width, height);
      using (Graphics g = Graphics.FromImage(bmp))
        g.Clear(Color.Red);
      bmp.SetPixel(markX, markY, Color.Black);
      return bmp;
    }

    /// <summary>
    /// Lime marks every pixel the background leaves bare. The default bar of 0 applies the offset,
    /// which PaintBar.Partial does not.
    /// </summary>
    static Canvas Paint(ImageBackground ib, Point offset, PaintBar bar = 0)
    {
      Canvas c = new Canvas(40, 40);
      c.Info.clrBack = Color.Lime;
      c.Info.ptOffset = offset;
      c.Paint.paintBar = bar;
      c.Draw(ib, AdornmentItem.BackgroundImage, Full);
      return c;
    }

    [Fact]
    public void EachModePaintsThePictureFromAnImageOrAPath()
    {
      string path = Path.Combine(Path.GetTempPath(), "picture.png");
      using (Bitmap bmp = Picture(10, 10, 9, 9))
        bmp.Save(path, ImageFormat.Png);
      ImageBackground ib = new ImageBackground(path);
      ImageMode[] modes = { ImageMode.Stretch, ImageMode.Clipped, ImageMode.Tile, ImageMode.Center, ImageMode.Watermark };
      // Expected colour at (30,5). Only Stretch and Tile carry a 10 by 10 picture that far, so
      // Clipped, Center and Watermark leave that point to the yellow passed to Draw.
      Color[] corners = { Color.Red, Color.Yellow, Color.Red, Color.Yellow, Color.Yellow };
      for (int i = 0; i < modes.Length; i++)
      {
        ib.Mode = modes[i];
        // This is a point the picture covers in each mode. Clipped keeps the picture at the
        // origin, so (2,2) is used; Center places it at 15 to 24 in the 40-wide area, so (17,17)
        // is used.
        int inside = modes[i] == ImageMode.Clipped ? 2 : 17;
        using (Canvas c = new Canvas(40, 40))
        {
          ib.Draw(c.Gx.Graphics, Full, Color.Yellow);
          Assert.Equal(corners[i].ToArgb(), c[30, 5].ToArgb());
          Assert.NotEqual(Color.Yellow.ToArgb(), c[inside, inside].ToArgb());
        }
      }

      ib = new ImageBackground(Picture(10, 10, 9, 9));
      ib.Mode = ImageMode.Center;
      // BackColor wins over the colour passed to Draw, and the corner stays blue with both yellow
      // and Color.Empty. The marker at (9,9) lands at 15 + 9 = 24 when the picture is centred.
      ib.BackColor = Color.Blue;
      using (Canvas c = new Canvas(40, 40))
      {
        ib.Draw(c.Gx.Graphics, Full, Color.Yellow);
        Assert.Equal(Color.Blue.ToArgb(), c[1, 1].ToArgb());
        Assert.Equal(Color.Black.ToArgb(), c[24, 24].ToArgb());
        ib.Draw(c.Gx.Graphics, Full, Color.Empty);
        Assert.Equal(Color.Blue.ToArgb(), c[1, 1].ToArgb());
      }
    }

    [Fact]
    public void InAHostTheBackgroundIsTheFramesBackgroundColour()
    {
      FrameHost host = new FrameHost();
      // With no image, the background shows the host's colour, which this test expects to be
      // beige.
      ImageBackground ib = new ImageBackground();
      ((IAdornment)ib).Host = host;
      using (Canvas c = new Canvas(40, 40))
      {
        c.Info.host = host;
        c.Draw(ib, AdornmentItem.BackgroundImage, Full);
        Assert.Equal(Color.Beige.ToArgb(), c[20, 20].ToArgb());
      }

      ib.Image = Picture(10, 10, 0, 0);
      ib.Mode = ImageMode.Center;
      // Setting Image and then Mode each report to the host once. The centred 10 by 10 picture
      // then covers 15 to 24, so (5,5) keeps the host colour.
      Assert.Equal(2, host.DirtyCalls);
      using (Canvas c = new Canvas(40, 40))
      {
        c.Info.host = host;
        c.Draw(ib, AdornmentItem.BackgroundImage, Full);
        Assert.Equal(Color.Beige.ToArgb(), c[5, 5].ToArgb());
        Assert.Equal(Color.Red.ToArgb(), c[20, 20].ToArgb());
      }
    }

    [Fact]
    public void TileAndClippedFollowTheOffset()
    {
      ImageBackground ib = new ImageBackground(Picture(10, 10, 3, 5));
      ib.Mode = ImageMode.Tile;
      // An offset of (3,5) moves the marker from (3,5) to (0,0), and the marker repeats every 10
      // pixels out to (30,30).
      using (Canvas c = Paint(ib, new Point(3, 5)))
      {
        Assert.Equal(Color.Black.ToArgb(), c[0, 0].ToArgb());
        Assert.Equal(Color.Black.ToArgb(), c[30, 30].ToArgb());
      }
      // Under Partial the marker stays at its own position modulo 10, which here is (13,15).
      using (Canvas c = Paint(ib, new Point(3, 5), PaintBar.Partial))
        Assert.Equal(Color.Black.ToArgb(), c[13, 15].ToArgb());

      ib.Mode = ImageMode.Clipped;
      // Clipped draws the picture once at (-3,-5), so it covers (0,0) to (6,4), and lime shows at
      // (7,0) and (0,5).
      using (Canvas c = Paint(ib, new Point(3, 5)))
      {
        Assert.Equal(Color.Black.ToArgb(), c[0, 0].ToArgb());
        Assert.Equal(Color.Red.ToArgb(), c[6, 4].ToArgb());
        Assert.Equal(Color.Lime.ToArgb(), c[7, 0].ToArgb());
        Assert.Equal(Color.Lime.ToArgb(), c[0, 5].ToArgb());
      }
    }

    [Fact]
    public void CenterCutsTheOverhangAndWatermarkFadesThePicture()
    {
      ImageBackground ib = new ImageBackground(Picture(60, 60, 10, 10));
      ib.Mode = ImageMode.Center;
      // A 60 by 60 picture centred in 40 starts at (-10,-10). Its marker at (10,10) therefore
      // lands at (0,0), and the overhang past 40 is cut off.
      using (Canvas c = Paint(ib, Point.Empty))
      {
        Assert.Equal(Color.Black.ToArgb(), c[0, 0].ToArgb());
        Assert.Equal(Color.Red.ToArgb(), c[39, 39].ToArgb());
      }

      // Watermark cuts the same overhang, so the marker shows faded at the corner.
      ib.Mode = ImageMode.Watermark;
      using (Canvas c = Paint(ib, Point.Empty))
        Canvas.Near(Color.FromArgb(0, 153, 0), c[0, 0], 2);

      ib = new ImageBackground(Picture(10, 10, 0, 0));
      ib.Mode = ImageMode.Watermark;
      using (Canvas c = Paint(ib, Point.Empty))
      {
        // The value (102,153,0) is 40 percent of red plus 60 percent of lime. The point (5,5) lies
        // outside the centred picture.
        Canvas.Near(Color.FromArgb(102, 153, 0), c[20, 20], 2);
        Assert.Equal(Color.Lime.ToArgb(), c[5, 5].ToArgb());
      }
    }

    [Fact]
    public void StretchSpansTheLaidOutBoundsClippedToTheRectangle()
    {
      Bitmap bmp = new Bitmap(20, 10);
      using (Graphics g = Graphics.FromImage(bmp))
      {
        g.Clear(Color.Red);
        g.FillRectangle(Brushes.Blue, 10, 0, 10, 10);
      }
      IAdornment ib = new ImageBackground(bmp);
      Rectangle rc = Full, rest = new Rectangle(0, 0, 80, 40);
      // After layout with an 80-wide rest area, the test expects the stretched blue half to fall
      // entirely outside the 40-wide rectangle.
      ib.RecalcLayout(AdornmentItem.BackgroundImage, ref rc, ref rest, 0);
      using (Canvas c = Paint((ImageBackground)ib, Point.Empty))
        Assert.Equal(0, c.Count(Color.Blue));
      using (Canvas c = new Canvas(40, 40))
      {
        c.Info.clrBack = Color.Lime;
        // Draw must leave the caller's 10 by 10 clip exactly as it found it.
        c.Gx.Graphics.SetClip(new Rectangle(0, 0, 10, 10));
        c.Draw(ib, AdornmentItem.BackgroundImage, Full);
        Assert.Equal(new RectangleF(0, 0, 10, 10), c.Gx.Graphics.ClipBounds);
      }
    }

    [Fact]
    public void DrawBackgroundKeepsAPaintedBackgroundAndFillsOtherwise()
    {
      GradientBackground gradient = new GradientBackground();
      gradient.ColorFrom = Color.Red;
      gradient.ColorTo = Color.Red;
      IAdornment[] images = { gradient, new ImageBackground(Picture(10, 10, 0, 0)), new SolidBackground(Color.Red), null };
      Color[] expected = { Color.Red, Color.Red, Color.Lime, Color.Lime };
      for (int i = 0; i < images.Length; i++)
        using (Canvas c = new Canvas(40, 40))
        {
          // The blue info colour never shows. The gradient and the image paint their own red,
          // while a solid background and null both get the lime passed in.
          c.Paint.adornmentInfo.clrBack = Color.Blue;
          Rectangle rc = Full;
          AdornmentUtilities.DrawBackground(ref c.Paint, ref rc, images[i], Color.Lime);
          Assert.Equal(expected[i].ToArgb(), c[20, 20].ToArgb());
        }
    }

    [Fact]
    public void ASolidBackgroundGoesToTheHostAndPaintsItsColour()
    {
      FrameHost host = new FrameHost();
      SolidBackground sb = new SolidBackground(Color.Red);
      ((IAdornment)sb).Host = host;
      Assert.Equal(Color.Red, host.ElementInfo[AdornmentElement.Background]);
      Assert.Equal(Color.Red, sb.Color);

      sb.Color = Color.Blue;
      Assert.Equal(Color.Blue, sb.Color);
      // One Color change gives exactly one repaint and one dirty call. Detaching keeps the colour,
      // and ResetColor returns it to SteelBlue, which is then not serialized.
      Assert.Equal(1, host.Repaints);
      Assert.Equal(1, host.DirtyCalls);
      ((IAdornment)sb).Host = null;
      Assert.Equal(Color.Blue, sb.Color);
      ((IAdornment)sb).Host = host;
      sb.ResetColor();
      Assert.False(sb.ShouldSerializeColor());
      Assert.Equal(Color.SteelBlue, sb.Color);

      using (Canvas c = new Canvas(40, 40))
      {
        new SolidBackground(Color.Red).Draw(c.Gx.Graphics, new Rectangle(0, 0, 20, 40), Color.Lime);
        // A default SolidBackground with no host paints the passed lime.
        new SolidBackground().Draw(c.Gx.Graphics, new Rectangle(20, 0, 20, 40), Color.Lime);
        Assert.Equal(Color.Red.ToArgb(), c[10, 10].ToArgb());
        Assert.Equal(Color.Lime.ToArgb(), c[30, 10].ToArgb());
      }
    }
  }
}
