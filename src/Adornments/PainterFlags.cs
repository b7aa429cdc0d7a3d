namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Flags accepted by image border calculations
  /// </summary>
  public enum PainterFlags
  {
    /// <summary>
    /// Only corners are drawn
    /// </summary>
    CornerMask = 0x0001,

    /// <summary>
    /// Should not calculate default indent
    /// </summary>
    InternalLine = 0x0002,

    /// <summary>
    /// Desired is for scaling not for big height/width calculations
    /// </summary>
    MaskScale = 0x0004,

    /// <summary>
    /// External mask request
    /// </summary>
    MaskExternal = 0x0008,

    /// <summary>
    /// External mask is stock rounded rect
    /// </summary>
    RoundedRectStock = 0x0010, // Must be 0x10

    /// <summary>
    /// No need get required internal rectangle in image pixels
    /// </summary>
    InternalRectObj = 0x0020,

    /// <summary>
    /// External mask is stock square rect
    /// </summary>
    SquareRectStock = 0x0040,

    /// <summary>
    /// External corners precalculated
    /// </summary>
    ExternalCorners = 0x0080,

    /// <summary>
    /// Request only desired gradient list
    /// </summary>
    GradientList = 0x0100,

    /// <summary>
    /// Do not extract bitmaps
    /// </summary>
    ExtractBitmaps = 0x0200,

    /// <summary>
    /// Obligatory for 'ColorBlind' adornments only!!!
    /// </summary>
    ExternalColor = 0x0400,

    /// <summary>
    /// Use required color for recoloring
    /// </summary>
    BorderColor = 0x0800,

    /// <summary>
    /// The tab element takes the description's colour role
    /// </summary>
    TabElement = 0x1000,

    // Mask size
    /// <summary>
    /// Any inner rectangle must be defined in 'External' pixdata
    /// </summary>
    InternalRect = 0x01000000,

    /// <summary>
    /// Should return few internal rectangles for windowless
    /// </summary>
    InternalRectExtra = 0x02000000,

    /// <summary>
    /// Must be 0x04000000, result into dib
    /// </summary>
    AdvancedDib = 0x04000000
  }
}
