using DravoTec.NetIEClient.Internal;
using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
    internal sealed class AdornmentDrawer
    {
        internal Rectangle bounds;
        internal AdornmentElement element;
        /// <summary>
        /// The element id is read before the rectangle, and this order has to match the stream
        /// layout.
        /// </summary>
        public AdornmentDrawer(IImageLoader A_0)
        {
            this.element = (AdornmentElement)A_0.ReadShort();
            this.bounds = PainterBase.ReadRectangle(A_0);
        }
        /// <summary>
        /// Draws the element with no graphics and an empty rectangle.
        /// </summary>
        public void Draw(IAdornmentHost A_0)
        {
            Rectangle v = new Rectangle(0, 0, 0, 0);
            A_0.DrawElement(null, this.element, ref v);
        }
        /// <summary>
        /// Offsets the element from the given bounds. A non-negative width or height is used as is,
        /// while a negative one shrinks the given size: -5 on a width of 100 gives 95.
        /// </summary>
        public void DrawInBounds(IAdornmentHost A_0, IGraphicsEx A_1, ref Rectangle A_2)
        {
            Rectangle v;
            v = A_2;
            v.X += this.bounds.X;
            v.Y += this.bounds.Y;
            if (this.bounds.Width >= 0)
            {
                v.Width = this.bounds.Width;
            }
            else
            {
                v.Width += this.bounds.Width;
            }
            if (this.bounds.Height >= 0)
            {
                v.Height = this.bounds.Height;
            }
            else
            {
                v.Height += this.bounds.Height;
            }
            A_0.DrawElement(A_1, this.element, ref v);
        }
    }
}
