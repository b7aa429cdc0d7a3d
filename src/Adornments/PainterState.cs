using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// A value type, so copies are independent. Alignment defaults to 0, which is not a named
  /// LayoutMode.
  /// </summary>
  internal struct PainterState
  {
    public int Rows;

    public int Columns;

    public DrawOption Corner1;

    public DrawOption Corner2;

    public DrawOption Corner3;

    public DrawOption Corner4;

    public DrawOption Corner5;

    public DrawOption Corner6;

    public DrawOption Corner7;

    public DrawOption Corner8;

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
