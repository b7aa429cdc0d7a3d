/*
 * Draws one ring of a simple 3D border. Each method picks a top-left and a bottom-right colour
 * from the BorderCoreType bits and the precomputed shades. It passes them to FillFrameLines when
 * gx is not null, then calls CalcEdge to shrink the rectangle past that ring. Because a null gx
 * skips painting but still shrinks the rectangle, callers can use these methods to measure a
 * border.
 */
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  public partial struct SimpleBorderCore
  {
    internal static void DrawOuterBorder(IGraphicsEx gx, ref Rectangle r, BorderCoreType type, BorderCoreFlag flags,
      Color clr, Color shadow, Color darkShadow,
      Color highlight, Color softHighlight)
    {
      Color color;
      Color color2;
      // The order of tests matters. RaisedOuter (0x82) wins over SunkenOuter (0x42), so a type
      // holding both bits is drawn raised. Types with neither bit fall through to the Dark and
      // Light tests.
      if ((type & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter)
      {
        color = highlight;
        color2 = darkShadow;
      }
      else if ((type & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter)
      {
        color = shadow;
        color2 = highlight;
      }
      else
      {
        if ((type & BorderCoreType.DarkOuter) == BorderCoreType.DarkOuter)
        {
          color = shadow;
        }
        else if ((type & BorderCoreType.LightOuter) == BorderCoreType.LightOuter)
        {
          color = highlight;
        }
        else
        {
          color = clr;
        }
        // Dark, light and plain outer rings use one colour on all four sides.
        color2 = color;
      }

      if (gx != null)
      {
        FillFrameLines(gx, r, color, color2, flags, type);
      }
      // Only the Outer bit is passed, so one pixel comes off each side flagged in flags.
      CalcEdge(ref r, BorderCoreType.Outer, flags, false);
    }

    internal static void DrawInnerBorder(IGraphicsEx gx, ref Rectangle r, BorderCoreType type, BorderCoreFlag flags,
      Color clr, Color shadow, Color darkShadow,
      Color highlight, Color softHighlight)
    {
      Color color;
      Color color2;
      if ((type & BorderCoreType.RaisedInner) == BorderCoreType.RaisedInner)
      {
        // When the outer ring is also raised, the inner top-left takes softHighlight instead of
        // highlight.
        if ((type & BorderCoreType.RaisedOuter) == BorderCoreType.RaisedOuter)
        {
          color = softHighlight;
        }
        else
        {
          color = highlight;
        }
        color2 = shadow;
      }
      else
      {
        // Every type lacking RaisedInner's bits is drawn sunken, including a plain Inner and
        // SunkenInner. The top-left gets darkShadow and the bottom-right gets highlight, or
        // softHighlight when the outer ring is sunken.
        color = darkShadow;
        if ((type & BorderCoreType.SunkenOuter) == BorderCoreType.SunkenOuter)
        {
          color2 = softHighlight;
        }
        else
        {
          color2 = highlight;
        }
      }

      if (gx != null)
      {
        FillFrameLines(gx, r, color, color2, flags, type);
      }
      CalcEdge(ref r, BorderCoreType.Inner, flags, false);
    }
  }
}
