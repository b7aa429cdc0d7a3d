using System;
using System.Drawing;
using System.Reflection;

namespace DravoTec.NetIEClient.Adornments
{
	[DefaultMember ("Item")]
	internal sealed class SpriteSheet
	{
		private Rectangle[] frames;
		private Bitmap[] images;
		private Bitmap image, stockImage;

		private SpriteSheet (Rectangle[] arg1, Bitmap arg2)
		{
			frames = arg1;
			image = stockImage = arg2;
		}

		public SpriteSheet ()
		{
		}

		public SpriteSheet (SpriteSheet arg1, Bitmap arg2) : this ((Rectangle[]) arg1.frames.Clone (), arg2)
		{
		}

		/// <summary>
		/// A count of -1 means no frame list and returns null. Entries are sparse: each carries its
		/// target index, and skipped slots are filled with Rectangle.Empty. Slots after the last
		/// entry stay empty by default.
		/// </summary>
		public static Rectangle[] ReadFrames (IImageLoader arg1)
		{
			Rectangle[] rc = null;
			int i, j, k, l;

			k = arg1.ReadShort ();

			if (k != -1)
			{
				rc = new Rectangle[k];

				l = arg1.ReadShort ();

				for (i = j = 0; i < l; i++)
				{
					int index = arg1.ReadShort ();

					for (; j < index; j++)
					{
						rc[j] = Rectangle.Empty;
					}

					int x = arg1.ReadShort ();
					int y = arg1.ReadShort ();
					int w = arg1.ReadShort ();
					int h = arg1.ReadShort ();

					rc[j++] = new Rectangle (x, y, w, h);
				}
			}

			return rc;
		}

		public static SpriteSheet LoadSprite (IImageLoader arg1, Bitmap arg2)
		{
			Rectangle[] rcs = ReadFrames (arg1);

			if (rcs == null)
				return null;

			return new SpriteSheet (rcs, arg2);
		}

		public bool IsEmpty
		{
			get
			{
				return frames == null;
			}
		}

		/// <summary>
		/// Builds a 23-slot table: custom frames first, stock regions from index 15. Either list
		/// must fit its range or Array.Copy throws.
		/// </summary>
		public void Apply (BorderImageSet arg1, bool arg2)
		{
			Rectangle[] rs = new Rectangle [23];
			Array.Copy (this.frames, 0, rs, 0, this.frames.Length);
			Array.Copy (arg1.Regions, 0, rs, 15, arg1.Regions.Length);
			this.stockImage = arg2 ? arg1.Mask : arg1.Border;
			this.frames = rs;
		}

		public BitmapFrame GetFrame (DrawOption arg1)
		{
			Bitmap bmp;
			int i;

			// The low five bits select the frame; higher bits are modifiers.
			i = (int)arg1 & 0x1F;

			if (frames == null || i >= frames.Length)
				return new BitmapFrame (Rectangle.Empty, null);

			// Once any frame has been built, per-frame bitmaps replace the shared sheet images.
			if (this.images != null)
				bmp = this.images[i];
			else if ((arg1 & DrawOption.Stock) != 0)
				bmp = stockImage;
			else
				bmp = image;

			return new BitmapFrame (frames[i], bmp);
		}

		/// <summary>
		/// Copies the source rectangle repeatedly along x (arg4 true) or y until the target is
		/// covered; the last tile is clipped only because the target is narrower, so a tile
		/// overflowing the target would throw.
		/// </summary>
		private void CopyTiles (Bitmap arg1, Rectangle arg2, Bitmap arg3, bool arg4)
		{
			int width = arg2.Width;
			int height = arg2.Height;
			int left = arg2.X;
			int top = arg2.Y;
			int i = 0, j = 0;

			do
			{
				for (int k = 0; k < width; k++)
					for (int l = 0; l < height; l++)
					{
						Color c = arg1.GetPixel (k + left, l + top);

						arg3.SetPixel (i + k, j + l, c);
					}

				if (arg4)
					i += width;
				else
					j += height;
			}
			while (arg4 ? i < arg3.Width : j < arg3.Height);
		}

		/// <summary>
		/// Returns false only for a stretch request on a frame that is neither horizontal nor
		/// vertical; a missing image counts as success.
		/// </summary>
		public bool BuildImage (DrawOption arg1, bool arg2)
		{
			BitmapFrame i = GetFrame (arg1);

			if (i.Image == null)
				return true;

			Size s0 = i.Bounds.Size;
			Size s1 = s0;

			if (arg2)
			{
				int extent = 200;

				if ((arg1 & DrawOption.Horizontal) != 0)
					s0.Width = extent + s1.Width - extent % s1.Width;
				else if ((arg1 & DrawOption.Vertical) != 0)
					s0.Height = extent + s1.Height - extent % s1.Height;
				else
					return false;
			}

			Bitmap b = new Bitmap (s0.Width, s0.Height);

			CopyTiles (i.Image, i.Bounds, b, ((arg1 & DrawOption.Horizontal) != 0));

			if (this.images == null)
			{
				// The first build seeds every slot with its original sheet, using the stock image
				// for slots 15 to 22, so unbuilt frames keep drawing correctly.
				this.images = new Bitmap[frames.Length];

				for (int j = 0; j < frames.Length; j++)
					this.images[j] = (j < 15 || j > 22) ? image : stockImage;
			}

			int z = (int)arg1 & 0x1F;

			// The built frame now starts at the origin of its own bitmap.
			frames[z] = new Rectangle (0, 0, s0.Width, s0.Height);

			this.images[z] = b;

			return true;
		}
	}
}
