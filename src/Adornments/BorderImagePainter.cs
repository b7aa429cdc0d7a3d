using DravoTec.NetIEClient.Internal;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DravoTec.NetIEClient.Adornments
{
    /// <summary>
    /// Paints an image frame from two sprite layers: a mask layer drawn with the tint attributes,
    /// then an optional normal layer drawn on top without attributes.
    /// </summary>
    internal sealed class BorderImagePainter : BorderPainterBase
    {
        private BorderPainter painter;
        internal SpriteSheet normalLayer;
        internal SpriteSheet maskLayer;
        internal PainterFlags flags;
        public BorderImagePainter(BorderPainter A_0) : base(A_0)
        {
            this.painter = A_0;
            this.normalLayer = this.painter.NormalSprite;
            this.maskLayer = this.painter.MaskSprite;
            this.flags = this.painter.Flags;
            if ((this.flags & PainterFlags.InternalRectObj) != 0)
            {
                this.SetSimpleBorder(this.painter.BorderStyle);
            }
        }
        public override void Paint(IGraphicsEx A_0, DrawOption A_1, ref Rectangle A_2)
        {
            BitmapFrame v;
            BitmapFrame v2;
            v = this.normalLayer.GetFrame(A_1);
            v2 = this.maskLayer.GetFrame(A_1);
            // The mask layer is drawn first and without a null check, so the normal layer always
            // lands above the tint.
            A_0.DrawImage(v2.Image, A_2, v2.Bounds.X, v2.Bounds.Y, v2.Bounds.Width, v2.Bounds.Height, GraphicsUnit.Pixel, TintAttributes);
            if (v.Image != null)
            {
                A_0.DrawImage(v.Image, A_2, v.Bounds.X, v.Bounds.Y, v.Bounds.Width, v.Bounds.Height, GraphicsUnit.Pixel, null);
            }
        }

        public override void PaintEdge(IGraphicsEx A_0, DrawOption A_1, ref Rectangle A_2, int A_3, bool A_4)
        {
            BitmapFrame v;
            BitmapFrame v2;
            Rectangle v3;
            Rectangle v4;
            int v5;
            int v6;
            int v7;
            int v8;
            int v9;
            int v10;
            int v11;
            int v12;
            bool v13;
            int v14;
            int v15;
            int v16;
            Rectangle v17;
            v = this.normalLayer.GetFrame(A_1);
            v2 = this.maskLayer.GetFrame(A_1);
            v3 = v.Bounds;
            v4 = v2.Bounds;
            v5 = v4.X;
            v6 = v4.Y;
            v7 = v4.Width;
            v8 = v4.Height;
            v9 = v3.X;
            v10 = v3.Y;
            v11 = v3.Width;
            v12 = v3.Height;
            v13 = false;
            // With MaskScale set and a nonzero tile step, the mask is tiled below instead of
            // stretched once here.
            if ((this.flags & PainterFlags.MaskScale) != 0 && A_3 != 0)
            {
                v13 = true;
            }
            else if (A_4)
            {
                // Horizontal edges skip one source pixel at each end of the frame, so a
                // 10-pixel-wide frame stretches only columns 1 to 8 and avoids sampling the
                // neighbouring sprite.
                A_0.DrawImage(v2.Image, A_2, v5 + 1, v6, v7 - 2, v8, GraphicsUnit.Pixel, TintAttributes);
            }
            else
            {
                // Vertical edges skip one source row at the top and bottom in the same way.
                A_0.DrawImage(v2.Image, A_2, v5, v6 + 1, v7, v8 - 2, GraphicsUnit.Pixel, TintAttributes);
            }

            // A zero step means stretch: the normal layer is stretched with the same one-pixel
            // trim, and no tiling happens.
            if (A_3 == 0)
            {
                if (v.Image == null)
                {
                    return;
                }
                if (A_4)
                {
                    A_0.DrawImage(v.Image, A_2, v9 + 1, v10, v11 - 2, v12, GraphicsUnit.Pixel, null);
                }
                else
                {
                    A_0.DrawImage(v.Image, A_2, v9, v10 + 1, v11, v12 - 2, GraphicsUnit.Pixel, null);
                }
                return;
            }

            // Tiling starts at the top-left of the edge; each tile keeps the normal frame's size,
            // and only the axis being tiled advances.
            v14 = A_2.Left;
            v15 = A_2.Top;
            v17 = new Rectangle(v14, v15, v3.Width, v3.Height);
            if (A_4)
            {
                if (v13)
                {
                    // Whole tiles are drawn while one still fits. For a 25-pixel edge and an
                    // 8-pixel mask tile, three whole tiles cover 24 pixels and a 1-pixel partial
                    // tile follows.
                    v16 = A_2.Right - v7;
                    while (v14 <= v16)
                    {
                        A_0.DrawImage(v2.Image, v17, v5, v6, v7, v8, GraphicsUnit.Pixel, TintAttributes);
                        v17.X += v7;
                        v14 += v7;
                    }
                    if (v14 < A_2.Right)
                    {
                        // The last tile is clipped in both destination and source, so the image is
                        // cropped rather than squeezed.
                        v17.Width = A_2.Right - v14;
                        A_0.DrawImage(v2.Image, v17, v5, v6, v17.Width, v8, GraphicsUnit.Pixel, TintAttributes);
                    }
                    // The position resets so the normal layer tiles again from the same starting
                    // point over the mask.
                    v14 = A_2.Left;
                    v17 = new Rectangle(v14, v15, v3.Width, v3.Height);
                }
                if (v.Image == null)
                {
                    return;
                }
                // A frame width of zero or less would keep this loop from advancing.
                v16 = A_2.Right - v11;
                while (v14 <= v16)
                {
                    A_0.DrawImage(v.Image, v17, v9, v10, v11, v12, GraphicsUnit.Pixel, null);
                    v17.X += v11;
                    v14 += v11;
                }
                if (v14 < A_2.Right)
                {
                    v17.Width = A_2.Right - v14;
                    A_0.DrawImage(v.Image, v17, v9, v10, v17.Width, v12, GraphicsUnit.Pixel, null);
                }
            }
            else
            {
                if (v13)
                {
                    // Vertical counterpart of the mask tiling: rows advance by the mask height,
                    // and the remainder is cropped.
                    v16 = A_2.Bottom - v8;
                    while (v15 <= v16)
                    {
                        A_0.DrawImage(v2.Image, v17, v5, v6, v7, v8, GraphicsUnit.Pixel, TintAttributes);
                        v17.Y += v8;
                        v15 += v8;
                    }
                    if (v15 < A_2.Bottom)
                    {
                        v17.Height = A_2.Bottom - v15;
                        A_0.DrawImage(v2.Image, v17, v5, v6, v7, v17.Height, GraphicsUnit.Pixel, TintAttributes);
                    }
                    v15 = A_2.Top;
                    v17 = new Rectangle(v14, v15, v3.Width, v3.Height);
                }
                if (v.Image == null)
                {
                    return;
                }
                // A frame height of zero or less would keep this loop from advancing.
                v16 = A_2.Bottom - v12;
                while (v15 <= v16)
                {
                    A_0.DrawImage(v.Image, v17, v3.X, v3.Y, v3.Width, v3.Height, GraphicsUnit.Pixel, null);
                    v17.Y += v12;
                    v15 += v12;
                }
                if (v15 < A_2.Bottom)
                {
                    v17.Height = A_2.Bottom - v15;
                    A_0.DrawImage(v.Image, v17, v3.X, v3.Y, v11, v17.Height, GraphicsUnit.Pixel, null);
                }
            }
        }
        /// <summary>
        /// Draws one mask-layer corner at the given point. Right and Bottom move the image
        /// left and up by its own size, so a point on the right or bottom edge becomes the corner's
        /// outer edge.
        /// </summary>
        private void DrawCorner(IGraphicsEx A_0, DrawOption A_1, Point A_2, ImageAttributes A_3)
        {
            BitmapFrame v;
            Rectangle v2;
            Rectangle v3;
            v = this.maskLayer.GetFrame(A_1);
            v2 = v.Bounds;
            if ((A_1 & DrawOption.Right) != 0)
            {
                A_2.X -= v2.Width;
            }
            if ((A_1 & DrawOption.Bottom) != 0)
            {
                A_2.Y -= v2.Height;
            }
            v3 = new Rectangle(A_2, v2.Size);
            A_0.DrawImage(v.Image, v3, v2.X, v2.Y, v2.Width, v2.Height, GraphicsUnit.Pixel, A_3);
        }
        /// <summary>
        /// Places the four corners at the outer rectangle's extremes with one shared tint, disposed
        /// after the last draw.
        /// </summary>
        public override void Render(ref PaintInfo A_0, ref Rectangle A_1)
        {
            ImageAttributes v;
            IGraphicsEx v2;
            v = BorderPainterBase.CreateTintAttributes(A_0.adornmentInfo.clrExternal);
            v2 = A_0.gx;
            this.DrawCorner(v2, DrawOption.OuterTopLeft, new Point(0, 0), v);
            this.DrawCorner(v2, DrawOption.OuterTopRight, new Point(A_1.Right, 0), v);
            this.DrawCorner(v2, DrawOption.OuterBottomLeft, new Point(0, A_1.Bottom), v);
            this.DrawCorner(v2, DrawOption.OuterBottomRight, new Point(A_1.Right, A_1.Bottom), v);
            v.Dispose();
        }
        /// <summary>
        /// When the base class does not handle the bounds, the rectangle shrinks by the measured
        /// edge sizes. For example, a 6-pixel top and 4-pixel bottom reduce the height by 10.
        /// </summary>
        public override bool TryApplyBounds(ref Rectangle A_0, bool A_1, PainterBase A_2)
        {
            Size v;
            Size v2;
            Size v3;
            Size v4;
            if (base.TryApplyBounds(ref A_0, A_1, A_2))
            {
                return true;
            }
            v = this.MeasureAdornment(DrawOption.Top);
            v2 = this.MeasureAdornment(DrawOption.Bottom);
            v3 = this.MeasureAdornment(DrawOption.Left);
            v4 = this.MeasureAdornment(DrawOption.Right);
            A_0.Y += v.Height;
            A_0.Height -= v.Height + v2.Height;
            A_0.X += v3.Width;
            A_0.Width -= v3.Width + v4.Width;
            return true;
        }
        public override Size MeasureAdornment(DrawOption A_0)
        {
            SpriteSheet v;
            BitmapFrame v2;
            DrawOption v3;
            DrawOption v4;
            Size v5;
            Size v6;
            // The normal layer supplies sizes unless it is empty, in which case the mask layer
            // does.
            if (this.normalLayer.IsEmpty)
            {
                v = this.maskLayer;
            }
            else
            {
                v = this.normalLayer;
            }
            // An option with a frame index in its low bits, outside PlaceMask, measures that
            // frame directly and falls back to the mask frame when the chosen layer has no image;
            // a bare side bit such as Top goes on to the switch.
            if ((A_0 & ~DrawOption.PlaceMask) != 0)
            {
                v2 = v.GetFrame(A_0);
                if (v2.Image == null)
                {
                    return this.maskLayer.GetFrame(A_0).Bounds.Size;
                }
                return v.GetFrame(A_0).Bounds.Size;
            }
            switch (A_0)
            {
                case DrawOption.Top:
                    v3 = DrawOption.TopLeft;
                    v4 = DrawOption.TopRight;
                    break;
                case DrawOption.Middle:
                    v3 = DrawOption.LeftEdge;
                    v4 = DrawOption.RightEdge;
                    break;
                case DrawOption.Bottom:
                    v3 = DrawOption.BottomLeft;
                    v4 = DrawOption.BottomRight;
                    break;
                case DrawOption.Left:
                    v3 = DrawOption.TopLeft;
                    v4 = DrawOption.BottomLeft;
                    break;
                case DrawOption.Right:
                    v3 = DrawOption.TopRight;
                    v4 = DrawOption.BottomRight;
                    break;
                default:
                    return new Size(0, 0);
            }
            // An edge size is the larger of its two neighbouring corner frames in each dimension,
            // so insets cover the bigger corner.
            v5 = v.GetFrame(v3).Bounds.Size;
            v6 = v.GetFrame(v4).Bounds.Size;
            return new Size(Math.Max(v5.Width, v6.Width), Math.Max(v5.Height, v6.Height));
        }
    }
}
