// Stand-in for the host frame control, which is not part of this library: the tests and the example
// attach adornments to it and persist them through it. It keeps a colour for each ElementColor, the
// element info and dirty calls it is given, and paints the elements that it is asked to draw.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Stubs
{
  public class FrameHost : IAdornmentHost, IAmbientDisplay
  {
    public Dictionary<ElementColor, Color> Colors = new Dictionary<ElementColor, Color>
    {
      { ElementColor.Foreground, Color.Navy },
      { ElementColor.Background, Color.LightSteelBlue },
      { ElementColor.Shaded, Color.SteelBlue },
      { ElementColor.FrameBackground, Color.Beige }
    };
    public Dictionary<AdornmentElement, object> ElementInfo = new Dictionary<AdornmentElement, object>();
    public List<AdornmentElement> DrawnElements = new List<AdornmentElement>();
    public int DirtyCalls, Repaints;

    public IFrameAmbient FrameAmbient
    {
      get { return this; }
    }

    /// <summary>
    /// The background element is painted in the Shaded colour; an empty colour gives back the
    /// host's own SteelBlue.
    /// </summary>
    public void SetElementInfo(AdornmentElement element, Color color)
    {
      ElementInfo[element] = color;
      if (element == AdornmentElement.Background)
        Colors[ElementColor.Shaded] = color.IsEmpty ? Color.SteelBlue : color;
    }

    public void SetElementInfo(AdornmentElement element, ElementColor color)
    {
      ElementInfo[element] = color;
    }

    public void OnAdornmentDirty(bool layout, bool all)
    {
      DirtyCalls++;
    }

    public void DrawElement(IGraphicsEx gx, AdornmentElement element, ref Rectangle rc)
    {
      DrawnElements.Add(element);
      if (gx == null)
        return;
      using (Brush brush = new SolidBrush(Colors[ElementColor.Foreground]))
        gx.FillRectangle(brush, rc);
    }

    public Color GetElementColor(ElementColor color)
    {
      Color c;
      return Colors.TryGetValue(color, out c) ? c : Color.Empty;
    }

    public void Repaint()
    {
      Repaints++;
    }
  }

  /// <summary>
  /// A name-keyed bag: while Saving it keeps each value, else it hands back the kept value or the
  /// default.
  /// </summary>
  public class PersistBag : IPersistBase
  {
    public bool Saving;
    public Hashtable Values = new Hashtable();

    T Pass<T>(string name, T value, T defaultValue)
    {
      if (Saving)
      {
        Values[name] = value;
        return value;
      }
      return Values.ContainsKey(name) ? (T)Values[name] : defaultValue;
    }

    public Enum Serialize(string name, Enum value, Enum defaultValue)
    {
      return Pass(name, value, defaultValue);
    }

    public void Serialize(string name, ref Color value)
    {
      value = Pass(name, value, Color.Empty);
    }

    public void Serialize(string name, ref Image value)
    {
      value = Pass(name, value, null);
    }

    public void Serialize(string name, ref float value, float defaultValue)
    {
      value = Pass(name, value, defaultValue);
    }

    public void Serialize(string name, ref int value, int defaultValue)
    {
      value = Pass(name, value, defaultValue);
    }

    public object Serialize(string name, object value, object defaultValue, ObjFlags flags)
    {
      return Pass(name, value, defaultValue);
    }
  }
}
