using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  /// <summary>
  /// Handed in by the host frame control that an adornment is attached to.
  /// </summary>
  public interface IAdornmentHost
  {
    IFrameAmbient FrameAmbient { get; }

    void SetElementInfo(AdornmentElement element, Color color);

    void SetElementInfo(AdornmentElement element, ElementColor color);

    void OnAdornmentDirty(bool layout, bool all);

    void DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rc);
  }

  public interface IFrameAmbient
  {
    Color GetElementColor(ElementColor color);
  }

  public interface IAmbientDisplay : IFrameAmbient
  {
    void Repaint();
  }

  [Flags]
  public enum ObjFlags
  {
    Predefined = 1,
    AutoCreate = 2
  }

  /// <summary>
  /// Handed in by the host: each call saves the named value or loads it back, whichever the host
  /// is doing; a loaded value that was never saved comes back as the default.
  /// </summary>
  public interface IPersistBase
  {
    Enum Serialize(string name, Enum value, Enum defaultValue);

    void Serialize(string name, ref Color value);

    void Serialize(string name, ref Image value);

    void Serialize(string name, ref float value, float defaultValue);

    void Serialize(string name, ref int value, int defaultValue);

    object Serialize(string name, object value, object defaultValue, ObjFlags flags);
  }
}
