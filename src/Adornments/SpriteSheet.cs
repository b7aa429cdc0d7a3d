/*
 * Manages the frame rectangles of a border or mask sprite sheet and the bitmaps they are drawn
 * from. A sheet is loaded from a sparse frame list and may receive stock regions in slots 15 to 22
 * through Apply. GetFrame answers with a rectangle plus the bitmap that holds it. BuildImage
 * copies a frame into its own bitmap, optionally tiled into a strip, after which that slot points
 * at the new bitmap from the origin.
 */
using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
	internal sealed class SpriteSheet
	{
		private Rectangle[] frames;
		/// <summary>
		/// Until BuildImage runs, images is null and the bitmap comes from image or stockImage.
		/// Afterwards it has one entry per frame slot.
		/// </summary>
		private Bitmap[] images;
		private Bitmap image, stockImage;

		private SpriteSheet (Rectangle[] frames, Bitmap image)
		{
			this.frames = frames;
			// Without stock regions, both bitmaps are the same sheet.
			this.image = this.stockImage = image;
		}

		public SpriteSheet ()
		{
		}

		/// <summary>
		/// Cloning the rectangle array keeps later builds on either sheet from changing the other's
		/// frames.
		/// </summary>
		public SpriteSheet (SpriteSheet sheet, Bitmap image) : this ((Rectangle[]) sheet.frames.Clone (), image)
		{
		}

		public static Rectangle[] ReadFrames (IImageLoader loader)
		{
			Rectangle[] rc = null;
			int i, j, count, entries;

			count = loader.ReadShort ();

			if (count != -1)
			{
				rc = new Rectangle[count];

				entries = loader.ReadShort ();

				// Entries give ascending slot indices, and skipped slots are set Empty. For
				// example, count 5 with entries at 1 and 3 gives Empty, r1, Empty, r3, and a
				// trailing default that equals Empty. An index not above the previous one lands in
				// the next slot instead.
				for (i = j = 0; i < entries; i++)
				{
					int index = loader.ReadShort ();

					for (; j < index; j++)
					{
						rc[j] = Rectangle.Empty;
					}

					int x = loader.ReadShort ();
					int y = loader.ReadShort ();
					int w = loader.ReadShort ();
					int h = loader.ReadShort ();

					rc[j++] = new Rectangle (x, y, w, h);
				}
			}

			return rc;
		}

		public static SpriteSheet LoadSprite (IImageLoader loader, Bitmap image)
		{
			Rectangle[] rcs = ReadFrames (loader);

			if (rcs == null)
				return null;

			return new SpriteSheet (rcs, image);
		}

		public bool IsEmpty
		{
			get
			{
				return frames == null;
			}
		}

		public void Apply (BorderImageSet stock, bool mask)
		{
			// Own frames fill the start and stock regions fill from slot 15, overwriting any own
			// frame there.
			Rectangle[] rs = new Rectangle [23];
			Array.Copy (this.frames, 0, rs, 0, this.frames.Length);
			Array.Copy (stock.Regions, 0, rs, 15, stock.Regions.Length);
			this.stockImage = mask ? stock.Mask : stock.Border;
			this.frames = rs;
		}

		public BitmapFrame GetFrame (DrawOption option)
		{
			Bitmap bmp;
			int i;

			// Only the frame bits select the slot; other bits choose the tiling direction or the
			// stock bitmap.
			i = (int)(option & DrawOption.FrameMask);

			if (frames == null || i >= frames.Length)
				return new BitmapFrame (Rectangle.Empty, null);

			if (this.images != null)
				bmp = this.images[i];
			else if ((option & DrawOption.Stock) != 0)
				bmp = stockImage;
			else
				bmp = image;

			return new BitmapFrame (frames[i], bmp);
		}

		/// <summary>
		/// Copies the source rectangle repeatedly along x (horizontal set) or y until the target is
		/// covered; the last tile is clipped only because the target is narrower, so a tile
		/// overflowing the target would throw.
		/// </summary>
		private void CopyTiles (Bitmap source, Rectangle bounds, Bitmap target, bool horizontal)
		{
			int width = bounds.Width;
			int height = bounds.Height;
			int left = bounds.X;
			int top = bounds.Y;
			int i = 0, j = 0;

			// The do-while copies at least one tile, even when the target is no larger than the
			// source.
			do
			{
				for (int k = 0; k < width; k++)
					for (int l = 0; l < height; l++)
					{
						Color c = source.GetPixel (k + left, l + top);

						target.SetPixel (i + k, j + l, c);
					}

				if (horizontal)
					i += width;
				else
					j += height;
			}
			while (horizontal ? i < target.Width : j < target.Height);
		}

		public bool BuildImage (DrawOption option, bool stretch)
		{
			BitmapFrame frame = GetFrame (option);

			if (frame.Image == null)
				return true;

			Size size = frame.Bounds.Size;
			Size tile = size;

			if (stretch)
			{
				// The stretched length is the smallest tile multiple above 200. A 30-pixel tile
				// gives 200 + 30 - 20 = 210, or seven tiles; a 40-pixel tile gives 240.
				int extent = 200;

				// Stretching needs a direction bit; with neither set, nothing is built and false
				// is returned.
				if ((option & DrawOption.Horizontal) != 0)
					size.Width = extent + tile.Width - extent % tile.Width;
				else if ((option & DrawOption.Vertical) != 0)
					size.Height = extent + tile.Height - extent % tile.Height;
				else
					return false;
			}

			Bitmap b = new Bitmap (size.Width, size.Height);

			CopyTiles (frame.Image, frame.Bounds, b, ((option & DrawOption.Horizontal) != 0));

			if (this.images == null)
			{
				// The per-slot table maps slots 15 to 22 to stockImage and the rest to image,
				// matching Apply's layout, because once the table exists GetFrame ignores the
				// Stock bit.
				this.images = new Bitmap[frames.Length];

				for (int j = 0; j < frames.Length; j++)
					this.images[j] = (j < 15 || j > 22) ? image : stockImage;
			}

			int z = (int)(option & DrawOption.FrameMask);

			// The frame becomes the whole new bitmap at the origin, so later draws read the
			// standalone copy.
			frames[z] = new Rectangle (0, 0, size.Width, size.Height);

			this.images[z] = b;

			return true;
		}
	}
}
