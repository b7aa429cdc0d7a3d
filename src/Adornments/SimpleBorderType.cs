using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Simple border type
  /// </summary>
  public enum SimpleBorderType
  {
    /// <summary>
    /// No border, but adornment bounds still should be calculated since some positions
    /// will require them
    /// </summary>
    None,

    /// <summary>
    /// One pixel border by use color
    /// </summary>
    Color,

    /// <summary>
    /// One pixel border by use 'Dark' OS color
    /// </summary>
    Dark,

    /// <summary>
    /// One pixel border by use 'Light' OS color
    /// </summary>
    Light,

    /// <summary>
    /// Two pixels border
    /// </summary>
    SunkenOuter,

    /// <summary>
    /// Two pixels border
    /// </summary>
    SunkenInner,

    /// <summary>
    /// Two pixels border
    /// </summary>
    RaisedOuter,

    /// <summary>
    /// Two pixels border
    /// </summary>
    RaisedInner,

    /// <summary>
    /// Four pixels border
    /// </summary>
    Raised,

    /// <summary>
    /// Four pixels border
    /// </summary>
    Etched,

    /// <summary>
    /// Four pixels border
    /// </summary>
    Bump,

    /// <summary>
    /// Four pixels border
    /// </summary>
    Sunken
  }
}
