using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace DravoTec.NetIEClient.Internal
{
  /// <summary>
  /// The values are those of SmoothingMode, so GraphicsEx hands them through.
  /// </summary>
  public enum SmoothFlags
  {
    None = 0
  }

  public interface IGraphicsEx
  {
    SmoothFlags Smooth { get; set; }

    Region Clip { get; set; }

    void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight,
      GraphicsUnit srcUnit, ImageAttributes imageAttr);

    void DrawImage(Image image, int x, int y);

    void DrawImage(Image image, RectangleF rect);

    void DrawImage(Image image, int x, int y, Rectangle srcRect);

    void FillRectangle(Brush brush, Rectangle rect);

    void FillRectangle(Brush brush, int x, int y, int width, int height);

    void FillRectangles(Brush brush, Rectangle[] rects);
  }

  /// <summary>
  /// Wraps a Graphics, which it disposes when it is disposed.
  /// </summary>
  public class GraphicsEx : IGraphicsEx, IDisposable
  {
    public Graphics Graphics { get; set; }

    public GraphicsEx(Graphics g)
    {
      Graphics = g;
    }

    public SmoothFlags Smooth
    {
      get { return (SmoothFlags)Graphics.SmoothingMode; }
      set { Graphics.SmoothingMode = (SmoothingMode)value; }
    }

    /// <summary>
    /// Setting null resets the clip, which Graphics itself refuses.
    /// </summary>
    public Region Clip
    {
      get { return Graphics.Clip; }
      set
      {
        if (value == null)
          Graphics.ResetClip();
        else
          Graphics.Clip = value;
      }
    }

    public void DrawImage(Image image, Rectangle destRect, int srcX, int srcY, int srcWidth, int srcHeight,
      GraphicsUnit srcUnit, ImageAttributes imageAttr)
    {
      // libgdiplus paints an image drawn with a tile wrap mode past the destination, so the draw
      // is clipped to it.
      Region clip = Graphics.Clip;
      Graphics.SetClip(destRect, CombineMode.Intersect);
      Graphics.DrawImage(image, destRect, srcX, srcY, srcWidth, srcHeight, srcUnit, imageAttr);
      Graphics.Clip = clip;
      clip.Dispose();
    }

    public void DrawImage(Image image, int x, int y)
    {
      Graphics.DrawImage(image, x, y);
    }

    public void DrawImage(Image image, RectangleF rect)
    {
      Graphics.DrawImage(image, rect);
    }

    public void DrawImage(Image image, int x, int y, Rectangle srcRect)
    {
      Graphics.DrawImage(image, x, y, srcRect, GraphicsUnit.Pixel);
    }

    public void FillRectangle(Brush brush, Rectangle rect)
    {
      Graphics.FillRectangle(brush, rect);
    }

    public void FillRectangle(Brush brush, int x, int y, int width, int height)
    {
      Graphics.FillRectangle(brush, x, y, width, height);
    }

    public void FillRectangles(Brush brush, Rectangle[] rects)
    {
      Graphics.FillRectangles(brush, rects);
    }

    public void Dispose()
    {
      if (Graphics != null)
        Graphics.Dispose();
    }
  }
}
