namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Top through Stock are single bits from 0x100 upward that say where a piece lies. Frame1
  /// through FrameMask fit in the low byte, below those bits, and give the frame's index; each
  /// named piece joins the two.
  /// </summary>
  internal enum DrawOption
  {
    Top = 0x0100,
    Middle = 0x0200,
    Bottom = 0x0400,
    Vertical = 0x0800,
    Left = 0x1000,
    Center = 0x2000,
    Right = 0x4000,
    Horizontal = 0x8000,
    Stock = 0x00010000,
    /// <summary>
    /// 130816 is 0x1FF00, the union of Top through Stock, and can serve as a mask for those
    /// bits.
    /// </summary>
    PlaceMask = 130816,

    Frame1 = 1,
    Frame2 = 2,
    Frame3 = 3,
    Frame4 = 4,
    Frame5 = 5,
    Frame6 = 6,
    Frame7 = 7,
    Frame8 = 8,
    Frame9 = 9,
    Frame10 = 10,
    Frame11 = 11,
    Frame12 = 12,
    Frame13 = 13,
    Frame14 = 14,
    Frame15 = 15,
    Frame16 = 16,

    Frame17 = 17,
    Frame18 = 18,
    Frame19 = 19,
    Frame20 = 20,
    Frame21 = 21,
    Frame22 = 22,
    Frame23 = 23,
    Frame24 = 24,
    Frame25 = 25,
    Frame26 = 26,
    FrameMask = 31,

    TopLeft = 4353,
    TopEdge = 41218,
    TopRight = 16643,
    LeftEdge = 6660,

    RightEdge = 18949,
    BottomLeft = 5126,
    BottomEdge = 41991,
    BottomRight = 17416,

    VerticalStripTop = 2057,
    VerticalStripMiddle = 2058,
    VerticalStripBottom = 2059,

    HorizontalStripLeft = 32780,
    HorizontalStripMiddle = 32781,
    HorizontalStripRight = 32782,

    StockTopLeft = 69903,

    StockTopRight = 82193,
    StockBottomLeft = 70676,

    StockBottomRight = 82966,
    StockTopEdge = 106768,

    StockLeftEdge = 72210,
    StockRightEdge = 84499,

    StockBottomEdge = 107541,

    OuterTopLeft = 4375,
    OuterTopRight = 16664,
    OuterBottomLeft = 5145,

    OuterBottomRight = 17434
  }
}
