/*
 * Reads one adornment element and its placement rectangle from an image loader, then asks a host
 * to draw that element, either with no graphics and an empty rectangle or placed inside a
 * container rectangle.
 */
using DravoTec.NetIEClient.Internal;
using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
    internal sealed class AdornmentDrawer
    {
        internal Rectangle bounds;
        internal AdornmentElement element;
        public AdornmentDrawer(IImageLoader loader)
        {
            // The element is read first as a short and the rectangle after it, so this order has
            // to match the stored data.
            this.element = (AdornmentElement)loader.ReadShort();
            this.bounds = PainterBase.ReadRectangle(loader);
        }
        public void Draw(IAdornmentHost host)
        {
            Rectangle rc = new Rectangle(0, 0, 0, 0);
            host.DrawElement(null, this.element, ref rc);
        }
        public void DrawInBounds(IAdornmentHost host, IGraphicsEx gx, ref Rectangle bounds)
        {
            Rectangle rc;
            rc = bounds;
            rc.X += this.bounds.X;
            rc.Y += this.bounds.Y;
            // A non-negative stored width replaces the container's width; a negative one shrinks
            // it, e.g. container width 100 with stored width -10 gives 90. Height follows the same
            // rule.
            if (this.bounds.Width >= 0)
            {
                rc.Width = this.bounds.Width;
            }
            else
            {
                rc.Width += this.bounds.Width;
            }
            if (this.bounds.Height >= 0)
            {
                rc.Height = this.bounds.Height;
            }
            else
            {
                rc.Height += this.bounds.Height;
            }
            host.DrawElement(gx, this.element, ref rc);
        }
    }
}
