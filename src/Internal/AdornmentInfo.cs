using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  /// <summary>
  /// What the host tells an adornment about the item it draws.
  /// </summary>
  public struct AdornmentInfo
  {
    public IAdornmentHost host;
    public IAdornment adornmentBack;
    public Color clrBack;
    public Color clrExternal;
    public Rectangle rBack;
    public Point ptOffset;
    /// <summary>
    /// The DockArea of an Offset item.
    /// </summary>
    public int nParam;
    public bool bNoBack;
    public bool bNoAdornment;
  }

  /// <summary>
  /// One paint pass: the graphics it draws on and the adornments that take part.
  /// </summary>
  public struct PaintInfo
  {
    public IGraphicsEx gx;
    public IAdornment adornment;
    public IAdornment adornmentBack;
    public AdornmentInfo adornmentInfo;
    public PaintBar paintBar;
  }

  public enum AdornmentItem
  {
    Clear,
    Offset,
    Border,
    BorderItem,
    Frame,
    BackgroundImage
  }

  /// <summary>
  /// Opaque and Assigned carry FlagHandled: the background was painted and needs no solid fill.
  /// </summary>
  [Flags]
  public enum AdornmentFlags
  {
    Clear = 0,
    Internal = 0x1,
    External = 0x2,
    InnerLine = 0x4,
    InternalLine = 0x8,
    FlagHandled = 0x10,
    Opaque = FlagHandled | 0x20,
    Assigned = FlagHandled | 0x40
  }

  public enum AdornmentElement
  {
    Background,
    Tab
  }

  /// <summary>
  /// 0 names no role; 3 is the role a border description takes when it names none.
  /// </summary>
  public enum ElementColor
  {
    Foreground = 1,
    Background = 2,
    Shaded = 3,
    FrameBackground = 4
  }

  public enum DockArea
  {
    Left,
    Top,
    Right,
    Bottom
  }

  /// <summary>
  /// Clear of bit 0x100, which ImageBorder uses for a buffered paint.
  /// </summary>
  [Flags]
  public enum PaintBar
  {
    Partial = 0x1,
    BetweenBars = 0x2,
    Border = 0x4,
    Inside = 0x8
  }
}
