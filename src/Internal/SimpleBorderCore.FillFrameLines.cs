/*
 * Paints the one-pixel lines of a single border ring: top and left in the first colour, right and
 * bottom in the second. Sides are chosen from BorderCoreFlag, and right and bottom are dropped for
 * Flat types. Both brushes are created per call and disposed at the end.
 */
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  public partial struct SimpleBorderCore
  {
    internal static void FillFrameLines(IGraphicsEx gx, Rectangle r, Color topLeft, Color bottomRight,
      BorderCoreFlag flags, BorderCoreType type)
    {
      Brush brush = new SolidBrush(topLeft);
      Brush brush2 = new SolidBrush(bottomRight);
      int x = r.X;
      int y = r.Y;
      // Right and bottom are the last pixel column and row inside r. For example, r = (2,3,10,5)
      // gives right 11, bottom 7, width 9 and height 4.
      int right = r.Right - 1;
      int bottom = r.Bottom - 1;
      int width = r.Width - 1;
      int height = r.Height - 1;

      // The full Rect case ignores Swap and Flat. The bottom line is width+1 long so it reaches
      // the bottom-right pixel, while the vertical lines stop one row short of it.
      if ((flags & BorderCoreFlag.Rect) == BorderCoreFlag.Rect)
      {
        gx.FillRectangle(brush, x, y, 1, height);
        gx.FillRectangle(brush, x, y, width, 1);
        gx.FillRectangle(brush2, right, y, 1, height);
        gx.FillRectangle(brush2, x, bottom, width + 1, 1);
      }
      else
      {
        if ((flags & BorderCoreFlag.Left) != 0)
        {
          // Swap moves the Left line to the right column, and likewise Top to the bottom row. The
          // swapped values persist, so a later Right or Bottom line is drawn at the original left
          // column or top row.
          if ((flags & BorderCoreFlag.Swap) != 0)
          {
            int temp = x;
            x = right;
            right = temp;
          }
          gx.FillRectangle(brush, x, y, 1, height);
        }
        if ((flags & BorderCoreFlag.Top) != 0)
        {
          if ((flags & BorderCoreFlag.Swap) != 0)
          {
            int temp = y;
            y = bottom;
            bottom = temp;
          }
          gx.FillRectangle(brush, x, y, width, 1);
        }
        // Flat types draw only their top and left lines.
        if ((type & BorderCoreType.Flat) == 0)
        {
          if ((flags & BorderCoreFlag.Right) != 0)
          {
            gx.FillRectangle(brush2, right, y, 1, height);
          }
          if ((flags & BorderCoreFlag.Bottom) != 0)
          {
            gx.FillRectangle(brush2, x, bottom, width + 1, 1);
          }
        }
      }

      brush.Dispose();
      brush2.Dispose();
    }
  }
}
