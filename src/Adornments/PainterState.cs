/*
 * Value struct grouping painting settings: a DrawOption for each corner and side, a LayoutMode,
 * two colours, a tiling switch, offsets, margin and padding.
 */
using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
  internal struct PainterState
  {
    public int Y;

    public int Columns;

    public DrawOption TopLeft;

    public DrawOption Top;

    public DrawOption TopRight;

    public DrawOption BottomLeft;

    public DrawOption Bottom;

    public DrawOption BottomRight;

    public DrawOption Left;

    public DrawOption Right;

    /// <summary>
    /// A default-initialised struct leaves this at 0, which matches neither LayoutMode member.
    /// </summary>
    public LayoutMode Alignment;

    public Color Foreground;

    public Color Background;

    public bool Tiled;

    public int OffsetX;

    public int OffsetY;

    public int Margin;

    public int Padding;
  }
}
