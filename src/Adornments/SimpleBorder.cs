/*
 * Border adornment that looks up the edge lines for its SimpleBorderType in a static table and
 * paints them with SimpleBorderCore around a rectangle. Painting and layout both take the same
 * table entry, so the inset that RecalcLayout reports matches the rectangle that drawing hands
 * back. The public Draw wraps a plain Graphics with fresh AdornmentInfo and PaintInfo and runs the
 * IAdornment.Draw path with the Clear item. The host is set from outside and is told when the
 * colour changes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments {
  /// <summary>
  /// Line border drawn with SimpleBorderCore on all four sides of the frame.
  /// </summary>
  [TypeConverter(typeof(SimpleBorderConverter))]
  public class SimpleBorder : MarshalByRefObject, IAdornment, IBorderAdornment {
    /// <summary>
    /// The lines of each SimpleBorderType, indexed by its value.
    /// </summary>
    private static readonly BorderCoreType[] s_edges = {
      0,
      BorderCoreType.Outer,
      BorderCoreType.DarkOuter,
      BorderCoreType.LightOuter,
      BorderCoreType.SunkenOuter,
      BorderCoreType.SunkenInner,
      BorderCoreType.RaisedOuter,
      BorderCoreType.RaisedInner,
      BorderCoreType.RaisedOuter | BorderCoreType.RaisedInner,
      BorderCoreType.SunkenOuter | BorderCoreType.RaisedInner,
      BorderCoreType.RaisedOuter | BorderCoreType.SunkenInner,
      BorderCoreType.SunkenOuter | BorderCoreType.SunkenInner
    };

    /// <summary>
    /// Set through IAdornment.Host and read by the Color setter; null when no host is attached.
    /// </summary>
    private IAdornmentHost host;
    /// <summary>
    /// Used as an index into s_edges, so it must be one of the table's twelve positions.
    /// </summary>
    private SimpleBorderType type;
    /// <summary>
    /// Empty means the lines take the clrExternal colour the caller supplies.
    /// </summary>
    private Color color;

    public SimpleBorder(SimpleBorderType type) : this(type, Color.Empty) {
    }

    public SimpleBorder(SimpleBorderType type, Color color) {
      this.type = type;
      this.color = color;
    }

    public SimpleBorderType Type {
      get {
        return type;
      }
    }

    public Color Color {
      get {
        return color;
      }
      set {
        // Passes false for layout: the line count depends on the type alone, so a colour change
        // alters no sizes.
        color = value;
        if (host != null)
          host.OnAdornmentDirty(false, false);
      }
    }

    /// <summary>
    /// r is taken by value, so the caller never sees the inset rectangle that the Clear path
    /// produces.
    /// </summary>
    public void Draw(Graphics g, Rectangle r, Color clrExternal) {
      GraphicsEx gx = new GraphicsEx(g);
      AdornmentInfo ai = new AdornmentInfo();
      ai.clrExternal = clrExternal;
      PaintInfo pi = new PaintInfo();
      pi.adornment = this;
      pi.gx = gx;
      ((IAdornment)this).Draw(AdornmentItem.Clear, gx, ref r, ref ai, ref pi);
      // Drops the wrapper's reference to g, which belongs to the caller; GraphicsEx.Dispose would
      // dispose any Graphics it still held.
      gx.Graphics = null;
    }

    #region IAdornment Members

    /// <summary>
    /// Paints the edge in its own colour, or in the external one where its own is empty, and
    /// hands back the rectangle inside it.
    /// </summary>
    AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle rc,
        ref AdornmentInfo ainfo, ref PaintInfo pi) {
      // Only Clear paints; Rect draws all four sides and Adjust shrinks rc by one pixel for each
      // line (two for Raised).
      if (item == AdornmentItem.Clear)
        SimpleBorderCore.DrawEdge(gx, ref rc, s_edges[(int)type], BorderCoreFlag.Rect | BorderCoreFlag.Adjust,
          color.IsEmpty ? ainfo.clrExternal : color, false);
      // No flags are returned, so FlagHandled is never reported to the host.
      return 0;
    }

    void IAdornment.RecalcLayout(AdornmentItem item, ref Rectangle rc, ref Rectangle rClient, int nArea) {
      if (item == AdornmentItem.Clear) {
        // Same table entry as Draw, so this inset matches what Draw hands back; nArea is not read.
        SimpleBorderCore.CalcEdge(ref rc, s_edges[(int)type], BorderCoreFlag.Rect, false);
        rClient = rc;
      }
    }

    void IAdornment.GetInternalOffset(IAdornment child, DockArea area, out int n, out int nEnd) {
      // Children get no internal offset on any side.
      n = nEnd = 0;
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
      set {
        host = value;
      }
    }

    #endregion IAdornment Members

    void IDisposable.Dispose() {
    }
  }
}
