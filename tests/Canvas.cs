using System;
using System.Drawing;
using DravoTec.NetIEClient.Internal;
using Xunit;

// The stock providers and their bitmaps are shared between borders, so tests draw one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DravoTec.NetIEClient.Tests
{
  /// <summary>
  /// A bitmap to paint on, through an adornment's IAdornment members as a host calls them.
  /// </summary>
  sealed class Canvas : IDisposable
  {
    public readonly Bitmap Bitmap;
    public readonly GraphicsEx Gx;
    public AdornmentInfo Info;
    public PaintInfo Paint;

    public Canvas(int width = 60, int height = 40)
    {
      Bitmap = new Bitmap(width, height);
      Gx = new GraphicsEx(Graphics.FromImage(Bitmap));
      Info.bNoBack = true;
      Info.clrExternal = Color.Transparent;
      Paint.gx = Gx;
    }

    public Rectangle Draw(IAdornment adornment, AdornmentItem item, Rectangle rc)
    {
      Paint.adornment = adornment;
      adornment.Draw(item, Gx, ref rc, ref Info, ref Paint);
      return rc;
    }

    public Color this[int x, int y]
    {
      get { return Bitmap.GetPixel(x, y); }
    }

    /// <summary>
    /// Counts the pixels of one colour.
    /// </summary>
    public int Count(Color color)
    {
      int n = 0;
      for (int x = 0; x < Bitmap.Width; x++)
        for (int y = 0; y < Bitmap.Height; y++)
          if (Bitmap.GetPixel(x, y).ToArgb() == color.ToArgb())
            n++;
      return n;
    }

    public static void Near(Color expected, Color actual, int tolerance = 16)
    {
      Assert.True(Math.Abs(expected.R - actual.R) <= tolerance && Math.Abs(expected.G - actual.G) <= tolerance
        && Math.Abs(expected.B - actual.B) <= tolerance && Math.Abs(expected.A - actual.A) <= tolerance,
        "expected " + expected + ", got " + actual);
    }

    public void Dispose()
    {
      Gx.Dispose();
      Bitmap.Dispose();
    }
  }
}
