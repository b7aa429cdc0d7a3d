namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Image alignment with respect to bounding rectangle when image is drawn not stretched
  /// </summary>
  public enum ImageMode
  {
    /// <summary>
    /// Stretched
    /// </summary>
    Stretch,

    /// <summary>
    /// Clipped
    /// </summary>
    Clipped,

    /// <summary>
    /// Tile image in big rectangle
    /// </summary>
    Tile,

    /// <summary>
    /// Centered in request rectangle
    /// </summary>
    Center,

    /// <summary>
    /// Watermark
    /// </summary>
    Watermark
  }
}
