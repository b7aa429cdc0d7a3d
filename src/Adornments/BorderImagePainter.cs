/*
 * Paints a border from two sprite sheets: a mask layer drawn with tint attributes and a normal
 * layer drawn untinted over it whenever its frame has an image. Frames are chosen by DrawOption.
 * Paint stretches one frame of each layer into a rectangle, PaintEdge stretches or tiles edge
 * frames along a side, and Render draws the four outer mask corners tinted from the adornment
 * info's external colour. MeasureAdornment reports frame sizes, and TryApplyBounds subtracts them
 * to get the inner area. The constructor copies sprites and flags from the given BorderPainter.
 */
using DravoTec.NetIEClient.Internal;
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DravoTec.NetIEClient.Adornments
{
    internal sealed class BorderImagePainter : BorderPainterBase
    {
        private BorderPainter painter;
        internal SpriteSheet normalLayer;
        internal SpriteSheet maskLayer;
        internal PainterFlags flags;
        public BorderImagePainter(BorderPainter painter) : base(painter)
        {
            this.painter = painter;
            this.normalLayer = this.painter.NormalSprite;
            this.maskLayer = this.painter.MaskSprite;
            this.flags = this.painter.Flags;
            // Only with InternalRectObj set does the base class also receive the painter's border
            // style through SetSimpleBorder.
            if ((this.flags & PainterFlags.InternalRectObj) != 0)
            {
                this.SetSimpleBorder(this.painter.BorderStyle);
            }
        }
        public override void Paint(IGraphicsEx gx, DrawOption option, ref Rectangle rc)
        {
            BitmapFrame normal;
            BitmapFrame mask;
            normal = this.normalLayer.GetFrame(option);
            mask = this.maskLayer.GetFrame(option);
            // The mask goes first so that the untinted normal frame lands on top of it; each whole
            // source frame is stretched to rc.
            gx.DrawImage(mask.Image, rc, mask.Bounds.X, mask.Bounds.Y, mask.Bounds.Width, mask.Bounds.Height, GraphicsUnit.Pixel, TintAttributes);
            if (normal.Image != null)
            {
                gx.DrawImage(normal.Image, rc, normal.Bounds.X, normal.Bounds.Y, normal.Bounds.Width, normal.Bounds.Height, GraphicsUnit.Pixel, null);
            }
        }

        /// <summary>
        /// A step of 0 stretches the edge frames across rc and any other value tiles them; step is
        /// only ever compared with zero.
        /// </summary>
        public override void PaintEdge(IGraphicsEx gx, DrawOption option, ref Rectangle rc, int step, bool horizontal)
        {
            BitmapFrame normal;
            BitmapFrame mask;
            Rectangle normalBounds;
            Rectangle maskBounds;
            bool tileMask;
            int x;
            int y;
            int last;
            Rectangle tile;
            normal = this.normalLayer.GetFrame(option);
            mask = this.maskLayer.GetFrame(option);
            normalBounds = normal.Bounds;
            maskBounds = mask.Bounds;
            tileMask = false;
            // The mask is tiled below only when MaskScale is set and step is non-zero; otherwise
            // it is stretched here, even when the normal layer will be tiled.
            if ((this.flags & PainterFlags.MaskScale) != 0 && step != 0)
            {
                tileMask = true;
            }
            else if (horizontal)
            {
                // The source skips one pixel column at each end, so a frame 10 wide stretches its
                // middle 8 columns along the edge; the vertical branch drops one row at top and
                // bottom instead.
                gx.DrawImage(mask.Image, rc, maskBounds.X + 1, maskBounds.Y, maskBounds.Width - 2, maskBounds.Height, GraphicsUnit.Pixel, TintAttributes);
            }
            else
            {
                gx.DrawImage(mask.Image, rc, maskBounds.X, maskBounds.Y + 1, maskBounds.Width, maskBounds.Height - 2, GraphicsUnit.Pixel, TintAttributes);
            }

            // Stretch mode draws the normal frame with the same one-pixel trim and returns before
            // any tiling.
            if (step == 0)
            {
                if (normal.Image == null)
                {
                    return;
                }
                if (horizontal)
                {
                    gx.DrawImage(normal.Image, rc, normalBounds.X + 1, normalBounds.Y, normalBounds.Width - 2, normalBounds.Height, GraphicsUnit.Pixel, null);
                }
                else
                {
                    gx.DrawImage(normal.Image, rc, normalBounds.X, normalBounds.Y + 1, normalBounds.Width, normalBounds.Height - 2, GraphicsUnit.Pixel, null);
                }
                return;
            }

            x = rc.Left;
            y = rc.Top;
            // The tile starts at rc's top-left with the normal frame's size, and its height stays
            // at that size in the horizontal case, so tiles are not fitted to rc's height.
            tile = new Rectangle(x, y, normalBounds.Width, normalBounds.Height);
            if (horizontal)
            {
                if (tileMask)
                {
                    // Whole tiles are drawn while one still fits: with rc spanning 0 to 25 and
                    // frames 10 wide, tiles go at 0 and 10, x ends at 20, and the 5-pixel
                    // remainder takes the frame's left 5 columns rather than shrinking the frame.
                    last = rc.Right - maskBounds.Width;
                    while (x <= last)
                    {
                        gx.DrawImage(mask.Image, tile, maskBounds.X, maskBounds.Y, maskBounds.Width, maskBounds.Height, GraphicsUnit.Pixel, TintAttributes);
                        tile.X += maskBounds.Width;
                        x += maskBounds.Width;
                    }
                    if (x < rc.Right)
                    {
                        tile.Width = rc.Right - x;
                        gx.DrawImage(mask.Image, tile, maskBounds.X, maskBounds.Y, tile.Width, maskBounds.Height, GraphicsUnit.Pixel, TintAttributes);
                    }
                    // x and tile are reset so that the normal layer tiles from the same origin as
                    // the mask.
                    x = rc.Left;
                    tile = new Rectangle(x, y, normalBounds.Width, normalBounds.Height);
                }
                // With no normal image, only the mask that was stretched or tiled above remains.
                if (normal.Image == null)
                {
                    return;
                }
                last = rc.Right - normalBounds.Width;
                while (x <= last)
                {
                    gx.DrawImage(normal.Image, tile, normalBounds.X, normalBounds.Y, normalBounds.Width, normalBounds.Height, GraphicsUnit.Pixel, null);
                    tile.X += normalBounds.Width;
                    x += normalBounds.Width;
                }
                if (x < rc.Right)
                {
                    tile.Width = rc.Right - x;
                    gx.DrawImage(normal.Image, tile, normalBounds.X, normalBounds.Y, tile.Width, normalBounds.Height, GraphicsUnit.Pixel, null);
                }
            }
            else
            {
                if (tileMask)
                {
                    // Same tiling as the horizontal case, stepping by frame height, with the last
                    // partial tile taking the frame's top rows.
                    last = rc.Bottom - maskBounds.Height;
                    while (y <= last)
                    {
                        gx.DrawImage(mask.Image, tile, maskBounds.X, maskBounds.Y, maskBounds.Width, maskBounds.Height, GraphicsUnit.Pixel, TintAttributes);
                        tile.Y += maskBounds.Height;
                        y += maskBounds.Height;
                    }
                    if (y < rc.Bottom)
                    {
                        tile.Height = rc.Bottom - y;
                        gx.DrawImage(mask.Image, tile, maskBounds.X, maskBounds.Y, maskBounds.Width, tile.Height, GraphicsUnit.Pixel, TintAttributes);
                    }
                    // Reset so that the normal layer starts again at rc's top.
                    y = rc.Top;
                    tile = new Rectangle(x, y, normalBounds.Width, normalBounds.Height);
                }
                if (normal.Image == null)
                {
                    return;
                }
                last = rc.Bottom - normalBounds.Height;
                while (y <= last)
                {
                    gx.DrawImage(normal.Image, tile, normalBounds.X, normalBounds.Y, normalBounds.Width, normalBounds.Height, GraphicsUnit.Pixel, null);
                    tile.Y += normalBounds.Height;
                    y += normalBounds.Height;
                }
                if (y < rc.Bottom)
                {
                    tile.Height = rc.Bottom - y;
                    gx.DrawImage(normal.Image, tile, normalBounds.X, normalBounds.Y, normalBounds.Width, tile.Height, GraphicsUnit.Pixel, null);
                }
            }
        }
        /// <summary>
        /// Draws one mask-layer corner at the given point. Right and Bottom move the image
        /// left and up by its own size, so a point on the right or bottom edge becomes the corner's
        /// outer edge.
        /// </summary>
        private void DrawCorner(IGraphicsEx gx, DrawOption option, Point pt, ImageAttributes attributes)
        {
            BitmapFrame mask;
            Rectangle bounds;
            Rectangle rc;
            mask = this.maskLayer.GetFrame(option);
            bounds = mask.Bounds;
            if ((option & DrawOption.Right) != 0)
            {
                pt.X -= bounds.Width;
            }
            if ((option & DrawOption.Bottom) != 0)
            {
                pt.Y -= bounds.Height;
            }
            // The destination keeps the frame's own size, so corners are never stretched.
            rc = new Rectangle(pt, bounds.Size);
            gx.DrawImage(mask.Image, rc, bounds.X, bounds.Y, bounds.Width, bounds.Height, GraphicsUnit.Pixel, attributes);
        }
        /// <summary>
        /// Corners are placed at 0 and at rc.Right or rc.Bottom, not at rc.X or rc.Y, so rc is
        /// treated as if its origin were zero; DrawCorner pulls back any corner whose option
        /// includes Right or Bottom. The attributes are created for each call and disposed after
        /// the four corners.
        /// </summary>
        public override void Render(ref PaintInfo pi, ref Rectangle rc)
        {
            ImageAttributes attributes;
            IGraphicsEx gx;
            attributes = BorderPainterBase.CreateTintAttributes(pi.adornmentInfo.clrExternal);
            gx = pi.gx;
            this.DrawCorner(gx, DrawOption.OuterTopLeft, new Point(0, 0), attributes);
            this.DrawCorner(gx, DrawOption.OuterTopRight, new Point(rc.Right, 0), attributes);
            this.DrawCorner(gx, DrawOption.OuterBottomLeft, new Point(0, rc.Bottom), attributes);
            this.DrawCorner(gx, DrawOption.OuterBottomRight, new Point(rc.Right, rc.Bottom), attributes);
            attributes.Dispose();
        }
        public override bool TryApplyBounds(ref Rectangle rc, bool adjust, PainterBase border)
        {
            Size top;
            Size bottom;
            Size left;
            Size right;
            // When the base class handles the bounds, its result stands and no frame sizes are
            // subtracted; otherwise rc always shrinks and true is returned. adjust and border
            // reach only the base call.
            if (base.TryApplyBounds(ref rc, adjust, border))
            {
                return true;
            }
            // Each side uses the larger of its two corner frames: with top-left 6 high and
            // top-right 8 high, rc.Y moves down 8, and with a bottom of 4 a 100-high rc becomes
            // 88.
            top = this.MeasureAdornment(DrawOption.Top);
            bottom = this.MeasureAdornment(DrawOption.Bottom);
            left = this.MeasureAdornment(DrawOption.Left);
            right = this.MeasureAdornment(DrawOption.Right);
            rc.Y += top.Height;
            rc.Height -= top.Height + bottom.Height;
            rc.X += left.Width;
            rc.Width -= left.Width + right.Width;
            return true;
        }
        public override Size MeasureAdornment(DrawOption option)
        {
            SpriteSheet layer;
            BitmapFrame frame;
            DrawOption first;
            DrawOption second;
            Size firstSize;
            Size secondSize;
            // Sizes come from the normal layer unless it is empty, in which case the mask layer's
            // frames are measured.
            if (this.normalLayer.IsEmpty)
            {
                layer = this.maskLayer;
            }
            else
            {
                layer = this.normalLayer;
            }
            // An option with a frame index in its low bits, outside PlaceMask, measures that
            // frame directly and falls back to the mask frame when the chosen layer has no image;
            // a bare side bit such as Top goes on to the switch.
            if ((option & ~DrawOption.PlaceMask) != 0)
            {
                frame = layer.GetFrame(option);
                if (frame.Image == null)
                {
                    return this.maskLayer.GetFrame(option).Bounds.Size;
                }
                return frame.Bounds.Size;
            }
            // Middle measures the two edge frames, and any other bare value measures as zero.
            switch (option)
            {
                case DrawOption.Top:
                    first = DrawOption.TopLeft;
                    second = DrawOption.TopRight;
                    break;
                case DrawOption.Middle:
                    first = DrawOption.LeftEdge;
                    second = DrawOption.RightEdge;
                    break;
                case DrawOption.Bottom:
                    first = DrawOption.BottomLeft;
                    second = DrawOption.BottomRight;
                    break;
                case DrawOption.Left:
                    first = DrawOption.TopLeft;
                    second = DrawOption.BottomLeft;
                    break;
                case DrawOption.Right:
                    first = DrawOption.TopRight;
                    second = DrawOption.BottomRight;
                    break;
                default:
                    return new Size(0, 0);
            }
            firstSize = layer.GetFrame(first).Bounds.Size;
            secondSize = layer.GetFrame(second).Bounds.Size;
            // Width and height are maxed separately, so they may come from different frames: 5x8
            // and 7x6 give 7x8.
            return new Size(Math.Max(firstSize.Width, secondSize.Width), Math.Max(firstSize.Height, secondSize.Height));
        }
    }
}
