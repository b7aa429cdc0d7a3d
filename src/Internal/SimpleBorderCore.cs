/*
 * Defines the flag enums that drive the simple border routines, along with CalcEdge, which shrinks
 * a rectangle by the rings it covers. Each composite BorderCoreType value contains its Inner or
 * Outer bit plus a style bit, so masking with Inner or Outer still detects it.
 */
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  [System.Flags]
  public enum BorderCoreType
  {
    Inner = 0x1,
    Outer = 0x2,
    Flat = 0x4,
    SunkenInner = 0x11,
    RaisedInner = 0x21,
    SunkenOuter = 0x42,
    RaisedOuter = 0x82,
    /// <summary>
    /// DarkOuter and LightOuter also carry the Flat bit (0x4), so FillFrameLines draws only their
    /// top and left lines.
    /// </summary>
    DarkOuter = 0x106,
    LightOuter = 0x206
  }

  [System.Flags]
  public enum BorderCoreFlag
  {
    Top = 0x01,
    Left = 0x02,
    Right = 0x04,
    Bottom = 0x08,
    // combinations
    Rect = (Left | Right | Top | Bottom),
    Mono = 0x10,
    Middle = 0x20,
    Adjust = 0x80,
    Swap = 0x100
  }

  public partial struct SimpleBorderCore
  {
    public static void CalcEdge(ref Rectangle r, BorderCoreType wEdge,
      BorderCoreFlag wFlags, bool bFlat)
    {
      // c is the number of pixels removed per side: one for each requested ring, so 0 to 2.
      int c = 0;
      if ((wEdge & BorderCoreType.Outer) != 0)
      {
        c++;
      }
      if ((wEdge & BorderCoreType.Inner) != 0)
      {
        c++;
      }
      // With all four sides flagged, Inflate(-c,-c) shrinks the rectangle evenly, ignoring Flat
      // and bFlat. For example, both rings turn (0,0,10,10) into (2,2,6,6).
      if ((wFlags & BorderCoreFlag.Rect) == BorderCoreFlag.Rect)
      {
        r.Inflate(-c, -c);
        return;
      }
      if ((wFlags & BorderCoreFlag.Left) != 0)
      {
        r.X += c;
        r.Width -= c;
      }
      if ((wFlags & BorderCoreFlag.Top) != 0)
      {
        r.Y += c;
        r.Height -= c;
      }
      if ((wEdge & BorderCoreType.Flat) != 0)
      {
        return;
      }
      if ((wFlags & BorderCoreFlag.Right) != 0)
      {
        // With bFlat set, X grows as Width shrinks, so Right stays put and the c pixels come off
        // the left instead; the bottom case does the same vertically.
        if (bFlat)
        {
          r.X += c;
        }
        r.Width -= c;
      }
      if ((wFlags & BorderCoreFlag.Bottom) != 0)
      {
        if (bFlat)
        {
          r.Y += c;
        }
        r.Height -= c;
      }
    }
  }
}
