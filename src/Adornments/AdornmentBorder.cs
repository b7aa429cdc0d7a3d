/*
 * Provides design-time serialization for border values and a solid-colour background adornment.
 * SimpleBorderConverter reads a border value's Type and Color properties by reflection and picks a
 * one- or two-argument SimpleBorder constructor to describe it. SolidBackground holds a colour
 * until a host is attached. Once hosted, setting Color pushes it to the host background, repaints
 * and marks the adornment dirty, and reading Color returns the host's shaded element colour. Its
 * public Draw fills a rectangle with its own colour, or with the caller's colour when its own is
 * empty.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Reflection;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments {

  internal class SimpleBorderConverter : TypeConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destType) {
      if (destType == typeof(InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destType);
    }

    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture, object value, Type destType) {
      if (destType == typeof(InstanceDescriptor)) {
        SimpleBorderType typ = default(SimpleBorderType);
        Color col = default(Color);
        // Type and Color are looked up by name on the runtime type, so any value exposing
        // properties with those names and types can be described.
        typ = ((SimpleBorderType)value.GetType().GetProperty("Type").GetValue(value, null));
        col = ((Color)value.GetType().GetProperty("Color").GetValue(value, null));
        // An empty colour is left out of the generated code, so a value with Color.Empty is
        // rebuilt from its border type alone through the one-argument constructor.
        if (col.IsEmpty) {
          ConstructorInfo ci = typeof(SimpleBorder).GetConstructor(new Type[] { typeof(SimpleBorderType) });
          return new InstanceDescriptor(ci, new object[] { typ });
        } else {
          ConstructorInfo ci = typeof(SimpleBorder).GetConstructor(new Type[] { typeof(SimpleBorderType), typeof(Color) });
          return new InstanceDescriptor(ci, new object[] { typ, col });
        }
      }
      return base.ConvertTo(context, culture, value, destType);
    }

    /// <summary>
    /// Returning the value's own properties lets a property grid expand the border into its
    /// individual entries.
    /// </summary>
    public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
        object value, Attribute[] attributes) {
      return TypeDescriptor.GetProperties(value, attributes);
    }

    public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
      return true;
    }
  }

  /// <summary>
  /// The converter describes instances by their parameterless constructor, so the colour reaches
  /// generated code only through the Color property's own serialization.
  /// </summary>
  [TypeConverter(typeof(InstanceDescriptorConverter))]
  public class SolidBackground : MarshalByRefObject, IAdornment, IPersistable, IBackgroundAdornment {
    private IAdornmentHost host;
    private Color color;

    public SolidBackground() {
    }

    public SolidBackground(Color color) {
      this.color = color;
    }

    public override string ToString() {
      return "Solid Color";
    }

    #region IPersistable Members

    void IPersistable.Serialize(bool saving, IPersistBase p) {
    }

    #endregion IPersistable Members

    #region IAdornment Members

    AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rectParam,
        ref AdornmentInfo adornmentInfo, ref PaintInfo paintInfo) {
      return 0;
    }

    public void Draw(Graphics g, Rectangle r, Color clrExternal) {
      // An empty stored colour defers to clrExternal, so a default-constructed background paints
      // in whatever colour the caller passes.
      Brush brush = new SolidBrush(color.IsEmpty ? clrExternal : color);
      g.FillRectangle(brush, r);
      brush.Dispose();
    }

    void IAdornment.RecalcLayout(AdornmentItem item, ref Rectangle rectParam, ref Rectangle rect,
        int i) {
    }

    void IAdornment.GetInternalOffset(IAdornment child, DockArea dockArea, out int left, out int right) {
      left = right = 0;
    }

    AdornmentFlags IAdornment.Flags {
      get {
        return 0;
      }
    }

    IAdornmentHost IAdornment.Host {
      get {
        return host;
      }

      // Once attached, a colour set before hosting is pushed to the host; an empty colour, or a
      // detach with null, leaves the host's background as it was.
      set {
        host = value;
        if (host != null && !color.IsEmpty)
          host.SetElementInfo(AdornmentElement.Background, color);
      }
    }

    Color IAdornment.Color {
      get {
        return Color.Empty;
      }

      set {
      }
    }

    #endregion IAdornment Members

    #region IDisposable Members

    void IDisposable.Dispose() {
    }

    #endregion IDisposable Members

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public string AssemblyName {
      // Reports the name of the assembly that defines the runtime type; assigned values are
      // ignored.
      get {
        return this.GetType().Assembly.GetName().Name;
      }
      set {
      }
    }

    public Color Color {
      get {
        if (host == null)
          return color;
        // While hosted, the getter returns the host's shaded element colour rather than the stored
        // field.
        return ((IAmbientDisplay)host.FrameAmbient).GetElementColor(ElementColor.Shaded);
      }
      set {
        color = value;
        if (host != null) {
          // The host receives the new background before the ambient display repaints and before it
          // is told the adornment changed.
          host.SetElementInfo(AdornmentElement.Background, value);
          ((IAmbientDisplay)host.FrameAmbient).Repaint();
          host.OnAdornmentDirty(false, false);
        }
      }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool ShouldSerializeColor() {
      // Color is serialized only when a non-empty colour is stored, matching ResetColor, which
      // restores the empty default through the setter.
      return !color.IsEmpty;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public void ResetColor() {
      Color = Color.Empty;
    }
  }
}
