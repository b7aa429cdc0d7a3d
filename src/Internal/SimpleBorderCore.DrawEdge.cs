/*
 * Public entry point that draws an outer ring, an inner ring or both on a rectangle. It derives
 * four shades from clr and works on a copy of the rectangle, so each ring's CalcEdge shrink
 * positions the next ring. It can then fill what is left with clr, and it writes the shrunk
 * rectangle back only when Adjust is set.
 */
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  public partial struct SimpleBorderCore
  {
    public static void DrawEdge(IGraphicsEx gx, ref Rectangle rSrc, BorderCoreType wEdge, BorderCoreFlag wFlags,
      Color clr, bool bForceSystem)
    {
      Color shadow;
      Color darkShadow;
      Color highlight;
      Color softHighlight;
      GetShades(clr, out shadow, out darkShadow, out highlight, out softHighlight);
      Rectangle r = rSrc;

      // Without Swap, the outer ring is drawn first and the inner ring lands just inside it.
      if ((wFlags & BorderCoreFlag.Swap) == 0)
      {
        if ((wEdge & BorderCoreType.Outer) != 0)
        {
          DrawOuterBorder(gx, ref r, wEdge, wFlags, clr, shadow, darkShadow, highlight, softHighlight);
        }
        if ((wEdge & BorderCoreType.Inner) != 0)
        {
          DrawInnerBorder(gx, ref r, wEdge, wFlags, clr, shadow, darkShadow, highlight, softHighlight);
        }
      }
      else
      {
        if ((wEdge & BorderCoreType.Inner) != 0)
        {
          // With Swap and both rings, the inner ring is drawn on a rectangle one pixel shorter at
          // each end of one axis: vertical when Left is set, otherwise horizontal. That axis is
          // then restored before the outer ring is drawn. For example, with Left set, (0,0,10,10)
          // becomes (0,1,10,8) for the inner ring.
          if ((wEdge & BorderCoreType.Outer) != 0)
          {
            if ((wFlags & BorderCoreFlag.Left) != 0)
            {
              r.Inflate(0, -1);
            }
            else
            {
              r.Inflate(-1, 0);
            }
          }
          DrawInnerBorder(gx, ref r, wEdge, wFlags, clr, shadow, darkShadow, highlight, softHighlight);
          if ((wEdge & BorderCoreType.Outer) != 0)
          {
            if ((wFlags & BorderCoreFlag.Left) != 0)
            {
              r.Inflate(0, 1);
            }
            else
            {
              r.Inflate(1, 0);
            }
          }
        }
        if ((wEdge & BorderCoreType.Outer) != 0)
        {
          DrawOuterBorder(gx, ref r, wEdge, wFlags, clr, shadow, darkShadow, highlight, softHighlight);
        }
      }

      // Fills the area left inside both rings with the base colour; this step is skipped when only
      // measuring.
      if ((wFlags & BorderCoreFlag.Middle) != 0 && gx != null)
      {
        using (Brush brush = new SolidBrush(clr))
        {
          gx.FillRectangle(brush, r);
        }
      }

      // Without Adjust, the caller's rectangle is left as it was. With Adjust and a null gx, the
      // call only computes the border's inner area.
      if ((wFlags & BorderCoreFlag.Adjust) != 0)
      {
        rSrc = r;
      }
    }
  }
}
