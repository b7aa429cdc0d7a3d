using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  /// <summary>
  /// An adornment of a host frame: it lays itself out, draws one item at a time and reports how
  /// it was drawn.
  /// </summary>
  public interface IAdornment : IDisposable
  {
    AdornmentFlags Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rc, ref AdornmentInfo ainfo,
      ref PaintInfo pi);

    void RecalcLayout(AdornmentItem item, ref Rectangle rc, ref Rectangle rClient, int nArea);

    void GetInternalOffset(IAdornment child, DockArea area, out int n, out int nEnd);

    AdornmentFlags Flags { get; }

    IAdornmentHost Host { get; set; }

    Color Color { get; set; }
  }

  public interface IBorderAdornment
  {
  }

  public interface IBackgroundAdornment
  {
  }

  public interface IPersistable
  {
    void Serialize(bool saving, IPersistBase p);
  }

  /// <summary>
  /// Paints the pieces of an image border on any Graphics.
  /// </summary>
  public interface IBorderPainter
  {
    Size GetSize(ContentAlignment align);

    void DrawCorner(Graphics g, Point pt, ContentAlignment align);

    void DrawMiddle(Graphics g, Rectangle rc, ContentAlignment align);
  }
}
