/*
 * Offers shared helpers for adornment resources and painting, a designer converter, and a
 * localisable description attribute. Resource names are qualified with the namespace of
 * ImageBorderType, both for ResourceManager lookups and for the embedded Descriptions.xml.
 * AppendSegments turns a layer string into one prefixed image loader or a composite of several.
 * DrawBackground lets an optional adornment paint first and fills with a solid colour only when
 * that adornment does not report handling. EldevexDescriptionAttribute loads a static key-to-text
 * dictionary on first use and falls back to the key itself.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments {
  internal sealed class AdornmentUtilities {
    public static string GetQualifiedResourceName(string typeString) {
      return typeof(ImageBorderType).Namespace + "." + typeString;
    }

    public static ResourceManager CreateResourceManager(string typeString) {
      return new ResourceManager(GetQualifiedResourceName(typeString), System.Reflection.Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Without a leading semicolon the whole string is one prefix. With one, it is a list: ";a;b"
    /// gives a composite of sources prefixed "a" and "b", ";a;;b" adds an empty prefix between
    /// them, ";a;" adds only "a", and ";" alone yields an empty composite.
    /// </summary>
    public static IImageLoader AppendSegments(IImageLoader param, string layers) {
      if (layers == null || layers.Length == 0)
        return param;
      if (layers[0] != ';')
        return param.WithPrefix(layers);
      CompositeResourceSource result = new CompositeResourceSource();
      int length = layers.Length;
      int start = 1;
      int nextLayerStart;
      while (start < length) {
        nextLayerStart = layers.IndexOf(';', start);
        int thisLayerLength;
        if (nextLayerStart == -1)
          thisLayerLength = length - start;
        else
          thisLayerLength = nextLayerStart - start;
        result.AddSource(param.WithPrefix(layers.Substring(start, thisLayerLength)));
        // Without this break the last segment, which has no following semicolon, would be added
        // again on every pass.
        if (nextLayerStart == -1)
          break;
        start = nextLayerStart + 1;
      }
      return result;
    }

    public static void DrawBackground(ref PaintInfo info, ref Rectangle rectBorder, IAdornment image, Color bkgColor) {
      Brush brush;
      // The adornment gets the first chance to paint the border rectangle; only a result lacking
      // FlagHandled falls through to the solid fill.
      if (image != null &&
          ((image.Draw(AdornmentItem.BorderItem, info.gx, ref rectBorder,
          ref info.adornmentInfo, ref info) & AdornmentFlags.FlagHandled) != 0))
        return;
      brush = new SolidBrush(bkgColor);
      info.gx.FillRectangle(brush, rectBorder);
      brush.Dispose();
    }

    /// <summary>
    /// Returns true for Top and Bottom docking.
    /// </summary>
    public static bool IsTopOrBottom(DockArea dockArea) {
      return (dockArea == DockArea.Top || dockArea == DockArea.Bottom);
    }

    public static bool IsLeftOrRight(DockArea dockArea) {
      return (dockArea == DockArea.Left || dockArea == DockArea.Right);
    }
  }

  public class InstanceDescriptorConverter : ExpandableObjectConverter {
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType) {
      if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
        return true;
      return base.CanConvertTo(context, destinationType);
    }

    public override object ConvertTo(ITypeDescriptorContext context,
        System.Globalization.CultureInfo culture, object value, Type destinationType) {
      if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor)) {
        System.Reflection.ConstructorInfo ci = value.GetType().GetConstructor(Type.EmptyTypes);
        // Passing false for isComplete tells the serializer to go on and write the object's
        // properties after the parameterless constructor call.
        return new System.ComponentModel.Design.Serialization.InstanceDescriptor(ci, null, false);
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  }

  [AttributeUsage(AttributeTargets.Property)]
  public sealed class EldevexDescriptionAttribute : DescriptionAttribute {
    #region resources support

    /// <summary>
    /// Shared by every instance of the attribute and filled at most once, on the first description
    /// lookup.
    /// </summary>
    private static System.Collections.Specialized.StringDictionary s_strings = null;

    public EldevexDescriptionAttribute() {
    }

    public EldevexDescriptionAttribute(string s) {
      // The description is resolved when the attribute is constructed, not when DescriptionValue
      // is read.
      DescriptionValue = Description(s);
    }

    /// <summary>
    /// Reads each description element of the library's Descriptions.xml, keyed by its key
    /// attribute.
    /// </summary>
    void Init() {
      System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
      doc.Load(typeof(EldevexDescriptionAttribute).Assembly.GetManifestResourceStream(
        AdornmentUtilities.GetQualifiedResourceName("Descriptions.xml")));
      foreach (System.Xml.XmlElement e in doc.GetElementsByTagName("description"))
        Dictionary[e.GetAttribute("key")] = e.InnerText;
    }

    private string Description(string s) {
      string resourceDescription = null;
      // The dictionary is assigned before Init runs, so an XmlException leaves it empty or partly
      // filled without a retry; other exceptions propagate.
      if (Dictionary == null) {
        Dictionary = new System.Collections.Specialized.StringDictionary();
        try {
          Init();
        } catch (System.Xml.XmlException) {
        }
      }
      resourceDescription = Dictionary[s];
      if (resourceDescription != null)
        return resourceDescription;
      // An unknown key describes itself, so a missing "Foo" shows as "Foo".
      return s;
    }

    public System.Collections.Specialized.StringDictionary Dictionary {
      get {
        return s_strings;
      }
      set {
        s_strings = value;
      }
    }

    #endregion resources support
  }
}
