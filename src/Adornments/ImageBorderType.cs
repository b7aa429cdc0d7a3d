/*
 * Lists frame border styles with implicit values counted from zero, so Embed is 0 and Pulsar is
 * 24; inserting or reordering members changes every number after that point.
 */
namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// Border combination for frame rectangles
  /// </summary>
  public enum ImageBorderType
  {
    Embed,
    Emboss,

    Arch,
    ArchThick,

    ArchStroke,
    ArchStrokeThick,

    Solid,
    SolidRivet,

    SolidLines,
    SolidLinesRivet,

    Open,
    OpenRivet,

    OpenLines,
    OpenLinesRivet,

    Colonial,
    Slide,

    Rounded,
    RoundedCaption,
    RoundedShadow,
    RoundedCaptionShadow,

    Aqua,
    Butterfly,
    Gel,
    Museum,
    Pulsar
  }
}
