/*
 * Builds the image-based border painter. The base class reads a description, and LoadImages
 * attaches the border and mask bitmaps with their sprite frames. The constructor then adjusts
 * those frames according to the flags that were read. Stock-rect flags splice a shared round or
 * square image set into slots 15 to 22 of both sprites. ExtractBitmaps copies each frame into its
 * own bitmap; otherwise each edge with non-zero padding is tiled into a long strip. CreateRenderer
 * hands the finished painter to a BorderImagePainter.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace DravoTec.NetIEClient.Adornments
{
	/// <summary>
	/// Holds one stock variant: the border bitmap, a mask whose black pixels are made transparent,
	/// and the frame regions. Each construction consumes one frame list from the loader, so
	/// variants must be built in the order their lists appear.
	/// </summary>
	internal sealed class BorderImageSet
	{
		internal Bitmap Border, Mask;
		internal Rectangle[] Regions;

		public BorderImageSet (IImageLoader loader, string variant)
		{
			Border = (Bitmap) loader.GetImage (String.Format ("ImgBorder{0}.bmp", variant));

			Mask = (Bitmap) loader.GetImage (String.Format ("ImgMask{0}.bmp", variant));
			Mask.MakeTransparent (Color.Black);

			Regions = SpriteSheet.ReadFrames (loader);
		}
	}

	internal struct BitmapFrame
	{
		internal Rectangle Bounds;
		internal Bitmap Image;

		public BitmapFrame (Rectangle bounds, Bitmap image)
		{
			Bounds = bounds;
			Image = image;
		}
	}
	
	internal sealed class BorderPainter : PainterBase, IDisposable
	{
		internal SpriteSheet NormalSprite, MaskSprite;
		private static BorderImageSet roundStock, squareStock;

		/// <summary>
		/// loader supplies the description and images; entry names the description, or name does
		/// when entry is null.
		/// </summary>
		public BorderPainter (IImageLoader layers, IImageLoader other, IImageLoader loader, string name, string entry, Bitmap image) : base ()
		{
			Load (loader, name, entry);

			// A rectangle-object border only gains the internal-rect flags and gets no stock
			// images.
			if ((this.Flags & PainterFlags.InternalRectObj) != 0)
			{
				this.Flags |= PainterFlags.InternalRect | PainterFlags.InternalRectExtra;
			}
			else if ((this.Flags & (PainterFlags.RoundedRectStock | PainterFlags.SquareRectStock)) != 0)
			{
				BorderImageSet img;

				// Reloads both static stock sets on each such construction; if Stock.txt is absent
				// they keep their previous values, which are null before the first successful
				// load.
				LoadStockImages ();

				this.Flags |= PainterFlags.InternalRect | PainterFlags.InternalRectExtra;

				if ((this.Flags & PainterFlags.RoundedRectStock) != 0)
					img = roundStock;
				else
					img = squareStock;

				// Both sprites take the same stock regions, but the mask sprite uses the mask
				// bitmap.
				this.NormalSprite.Apply (img, false);
				this.MaskSprite.Apply (img, true);
			}

			if ((this.Flags & PainterFlags.ExtractBitmaps) != 0)
			{
				// Extracts frames 1 through 25 into standalone bitmaps and skips edge stretching.
				for (int i = (int) DrawOption.Frame1; i < 26; i++)
				{
					this.NormalSprite.BuildImage ((DrawOption) i, false);
					this.MaskSprite.BuildImage ((DrawOption) i, false);
				}

				return;
			}

			if (Padding.Left != 0)
				StretchEdge (DrawOption.LeftEdge);
			if (Padding.Right != 0)
				StretchEdge (DrawOption.RightEdge);
			if (Padding.Top != 0)
				StretchEdge (DrawOption.TopEdge);
			if (Padding.Bottom != 0)
				StretchEdge (DrawOption.BottomEdge);
		}

		private void StretchEdge (DrawOption option)
		{
			NormalSprite.BuildImage (option, true);
			// Without MaskScale the mask edge keeps its single-tile frame while the normal edge
			// becomes a long strip.
			if ((Flags & PainterFlags.MaskScale) != 0)
				MaskSprite.BuildImage (option, true);
		}

		protected override void LoadImages (IImageLoader loader)
		{
			Bitmap imgBorder = (Bitmap)loader.GetImage ("ImgBorder.bmp");
			Bitmap imgMask = (Bitmap)loader.GetImage ("ImgMask.bmp");
			imgMask.MakeTransparent (Color.Black);

			// Each sprite reads its own frame list, and a count of -1 gives null. The border then
			// falls back to an empty sheet, and the mask to a copy of the border's frames drawn
			// from the mask bitmap.
			NormalSprite = SpriteSheet.LoadSprite (loader, imgBorder);

			if (NormalSprite == null)
				NormalSprite = new SpriteSheet ();

			MaskSprite = SpriteSheet.LoadSprite (loader, imgMask);

			if (MaskSprite == null)
				MaskSprite = new SpriteSheet (NormalSprite, imgMask);
		}

		private static void LoadStockImages ()
		{
			IImageLoader f = new ResourceFileReader (ResourceFileReader.ResourcePrefix, "Stock");

			if (f.Contains ("Stock.txt"))
			{
				roundStock = new BorderImageSet (f, "Round");
				squareStock = new BorderImageSet (f, "Square");
				f.Reset ();
			}

			f.Dispose ();
		}

		public override void Dispose ()
		{
		}

		void IDisposable.Dispose ()
		{
			this.Dispose ();
		}

		public override BorderPainterBase CreateRenderer ()
		{
			BorderImagePainter renderer = new BorderImagePainter (this);

			// SolidColor stays Empty unless the description gave a comma-separated colour with
			// three or four parts, so otherwise the renderer keeps its own base colour.
			if (!this.SolidColor.IsEmpty)
				renderer.BaseColor = this.SolidColor;

			return renderer;
		}
	}
}
