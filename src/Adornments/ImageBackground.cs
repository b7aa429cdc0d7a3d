namespace DravoTec.NetIEClient.Adornments
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.ComponentModel;
	using DravoTec.NetIEClient.Internal;

	/// <summary>
	/// <para>Paints the background of the element with the specified image.</para>
	/// </summary>
	/// <remarks>
	/// <p>The background of the element has a rectangular shape,
	/// determined by the element bounds. This rectangle can be clipped
	/// with the specified Shape adornment.</p>
	/// <p>Several display options can be specified through the Mode property</p>
	/// </remarks>
	[TypeConverter(typeof(InstanceDescriptorConverter))]
	public class ImageBackground : MarshalByRefObject, IAdornment, IPersistable, IBackgroundAdornment
	{
		/// <summary>
		/// <para>Creates an instance of the ImageBackground class.</para>
		/// </summary>
		public ImageBackground() {}

		/// <summary>
		/// <para>Constructs an instance of the ImageBackground class with
		/// the passed image location path specification</para>
		/// </summary>
		/// <param name="path">Specifies the location path of the image.</param>
		public ImageBackground(string path)
		{
			Image = Image.FromFile(path);
		}

		/// <summary>
		/// <para>Constructs an instance of the ImageBackground class with
		/// the passed image, by assigning the Image property to the specified
		/// image.</para>
		/// </summary>
		/// <param name="image">Specifies the image to be displayed.</param>
		public ImageBackground(Image image)
		{
			Image = image;
		}

		/// <summary>
		/// <para>Returns a string representation for the adornment.</para>
		/// </summary>
		/// <returns>Type name.</returns>
		public override string ToString()
		{
			return "Image";
		}

		void IPersistable.Serialize(bool writing, IPersistBase pb)
		{
			// Stretch is the default passed to the persister, matching the Mode property's
			// DefaultValue.
			_mode = (ImageMode)pb.Serialize("Mode", _mode, ImageMode.Stretch);
			pb.Serialize("Image", ref bmp);
			pb.Serialize("BackColor", ref _backColor);

			// The cached pixel format is only rebuilt when reading, so it matches the restored
			// picture just as the Image setter would set it.
			if (!writing)
				pixelFormat = bmp != null? bmp.PixelFormat: PixelFormat.Undefined;
		}

		void IDisposable.Dispose()
		{
			// Disposing releases the picture even when the caller supplied it and may still hold
			// it.
			if (bmp != null) bmp.Dispose();
		}

		private Rectangle GetClientRectangle(Size szImage, Point ptOffset, 
			Rectangle rc, int x, int y)
		{
			// calcr as visibility rectangle
			Rectangle r = new Rectangle(ptOffset.X, ptOffset.Y, szImage.Width-ptOffset.X, szImage.Height-ptOffset.Y);

			// r.X - always >= 0, r.Width   can be 0 or negative value
			// r.Y - always >= 0, r.Height  can be 0 or negative value
			// 
			// so
			//
			//		r.Width > 0       - show r.Width pixels from <x>
			//		r.Width <= 0      - don't show
			//
			//		r.Height > 0      - show r.Height pixels from <y>
			//		r.Height <= 0     - don't show

			if (r.Width <= 0 || r.Height <= 0) return Rectangle.Empty;

			// clip it by rc
			if (x + r.Width > rc.Right) r.Width = rc.Right - x;		// only r.Width > 0 here
			if (y + r.Height > rc.Bottom)r.Height = rc.Bottom - y;	// only r.Height > 0 here

			return r;
		}

		private void FillBackground(IGraphicsEx g, Rectangle rc, Color clrBack)
		{
			// An empty BackColor means inherit: the color supplied by the caller is used instead.
			Color c = this._backColor.IsEmpty? clrBack: this._backColor;
			Brush b = new SolidBrush(c);
			g.FillRectangle(b, rc);
			b.Dispose();			
		}

		AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx g, ref Rectangle rc, ref AdornmentInfo info, ref PaintInfo pi)
		{
			Color clrBack = info.clrBack;

			// With no background color passed in, fall back to the frame's background color from
			// the host ambient, when there is a host.
			if (clrBack.IsEmpty && info.host != null)
				clrBack = ((IAmbientDisplay)info.host.FrameAmbient).GetElementColor(ElementColor.FrameBackground);

			if (bmp == null)
			{
				FillBackground(g, rc, clrBack);
				return AdornmentFlags.Assigned;
			}

			// Stretch and centering use the bounds recorded by RecalcLayout when present, so the
			// picture spans the whole element even when rc covers only part of it.
			Rectangle rData = this._bounds.IsEmpty? rc: this._bounds;
			Point offset = info.ptOffset;

			// For a partial paint outside the bar gaps the picture is laid out on rc itself; for a
			// full paint the layout bounds are shifted back by the paint offset.
			if ((pi.paintBar & PaintBar.Partial) != 0)
			{
				if ((pi.paintBar & PaintBar.BetweenBars) == 0)
					rData = rc;
			}
			else
				rData.Offset(-offset.X, -offset.Y);

			Size sizeImage = bmp.Size;
			Rectangle r = new Rectangle();
			ImageMode mode = _mode;

			// metafiles cannot be drawn with transparency, stretch them instead
			if (mode == ImageMode.Watermark && bmp is Metafile)
				mode = ImageMode.Stretch;

			switch (mode)
			{
				case ImageMode.Stretch:
				{
					// Only pictures with an alpha channel let the underlying fill show through;
					// opaque stretched pictures cover rc completely, so the fill is skipped.
					if ((pixelFormat & (PixelFormat.Alpha | PixelFormat.PAlpha)) != 0)
						FillBackground(g, rc, clrBack);

					// Clip to rc because rData may be the larger layout bounds, and the stretched
					// picture must not spill outside the area being painted. The caller's clip is
					// restored afterwards.
					Region oldClip = g.Clip, clip = new Region(rc);
					g.Clip = clip;
				
					g.DrawImage(bmp, (RectangleF)rData);
					clip.Dispose();
					g.Clip = oldClip;
					oldClip.Dispose();
					break;
				}

				case ImageMode.Clipped:
				{
					FillBackground(g, rc, clrBack);

					// draw component while having rc as visibility constraint
					r = GetClientRectangle(sizeImage, offset, rc, rc.X, rc.Y);

					// When painting between bars as a whole, the source origin is reset to rc's
					// location instead of the offset computed above.
					if ((pi.paintBar & PaintBar.BetweenBars) != 0 && (pi.paintBar & PaintBar.Partial) == 0)
						r.Location = rc.Location;

					g.DrawImage(bmp, rc.X, rc.Y, r);
					break;
				}

				case ImageMode.Tile:
				{
					if ((pixelFormat & (PixelFormat.Alpha | PixelFormat.PAlpha)) != 0)
						FillBackground(g, rc, clrBack);

					Point point = rc.Location;
					if ((pi.paintBar & PaintBar.Partial) == 0)
						point.Offset(offset);

					// Start the first row partway into the picture so tiles stay aligned to the
					// offset point rather than to rc; e.g. point.Y = 130 with a 50-pixel image
					// starts at source row 30, giving a 20-pixel first row. A negative point
					// yields a negative remainder here.
					r.Y = point.Y % sizeImage.Height;
					int y = rc.Top;

					while (y < rc.Bottom)
					{
						r.X = point.X % sizeImage.Width; 
						r.Height = sizeImage.Height - r.Y;
						if (y + r.Height > rc.Bottom)
							r.Height = rc.Bottom - y;

						int x = rc.Left;
						while (x < rc.Right)
						{
							r.Width = sizeImage.Width - r.X;
							if (x + r.Width > rc.Right)
								r.Width = rc.Right - x;

							g.DrawImage(bmp, x, y, r);

							// Every tile after the first in a row begins at the image's left edge;
							// advancing x by the clipped width keeps the last tile from running
							// past rc.Right.
							r.X = 0;
							x += r.Width;
						}

						r.Y = 0;
						y += r.Height;
					}
					break;
				}

				case ImageMode.Center:
				case ImageMode.Watermark:
				{
					FillBackground(g, rc, clrBack);

					// centered
					int x = rData.X + (rData.Width - sizeImage.Width)/2;
					int y = rData.Y + (rData.Height - sizeImage.Height)/2;
					r = new Rectangle(0, 0, sizeImage.Width, sizeImage.Height);

					// Trim the right and bottom overhang before the left and top, so the widths
					// subtracted below apply to the already trimmed size.
					if (x + r.Width > rc.Right)
						r.Width = rc.Right - x;

					if (y + r.Height > rc.Bottom)
						r.Height = rc.Bottom - y;

					// A picture larger than rc centers at a negative position; shift the source
					// rectangle by the overhang and pin the draw point to rc. E.g. rc.X = 0, width
					// 100, image 160 gives x = -30, so r.X = 30, r.Width = 100.
					if (x < rc.X)
					{
						r.Width -= rc.X - x;
						r.X = rc.X - x;
						x = rc.X;
					}

					if (y < rc.Y)
					{
						r.Height -= rc.Y - y;
						r.Y = rc.Y - y;
						y = rc.Y;
					}

					// Tests the stored _mode, not the local mode, so a Metafile set to Watermark,
					// already switched to Stretch above, never reaches this branch.
					if (_mode == ImageMode.Center)
					{
						// paint it
						g.DrawImage(bmp, x, y, r);
					}
					else
					{
						FillBackground(g, rc, clrBack);

						ImageAttributes ia = new ImageAttributes();
						ColorMatrix cm = new ColorMatrix();
						// Matrix33 scales the alpha channel, so the picture is drawn at 40% of its
						// own opacity over the fill.
						cm.Matrix33 = 0.4f; 
						ia.SetColorMatrix(cm, ColorMatrixFlag.Default, ColorAdjustType.Bitmap); 

						// The same source rectangle as Center, moved for an overhang on the left
						// or top.
						g.DrawImage(bmp, new Rectangle(x, y, r.Width, r.Height), 
							r.X, r.Y, r.Width, r.Height, GraphicsUnit.Pixel, ia);
						ia.Dispose();
					}
					break;
				}
			}

			return AdornmentFlags.Assigned;
		}
		void IAdornment.RecalcLayout(AdornmentItem item, ref Rectangle rcAdorn, ref Rectangle rcRest, int dataPass)
		{
			// The remaining layout rectangle is kept as the data bounds that Draw uses for
			// stretching and centering.
			this._bounds = rcRest;
		}
		void IAdornment.GetInternalOffset(IAdornment other, DockArea where, out int dx, out int dy)
		{
			dx = dy = 0;
		}
		AdornmentFlags IAdornment.Flags 
		{
			get
			{
				return 0;
			}
		}
		IAdornmentHost IAdornment.Host 
		{
			get 
			{ return host; }
			set
			{ host = value; }
		}
		Color IAdornment.Color 
		{
			get { return Color.Transparent; }
			set {}
		}

		/// <summary>
		/// <para>Points to the assembly containing the attributes definition.</para>
		/// </summary>
		[
		EditorBrowsable(EditorBrowsableState.Never),
		Browsable(false)
		]
		public string AssemblyName
		{
			get { return this.GetType().Assembly.GetName().Name; }
			set {}
		}

		/// <summary>
		/// <para>The mode of displaying Image object.</para>
		/// </summary>
		/// <remarks>
		/// <p>Several options are possible:
		/// <list type="">
		/// 	<item><term>Stretch</term><description> will stretch the Image to fit the available element
		/// bounds</description></item>
		/// 	<item><term>Clipped</term><description> will draw the Image on the top-left corner of
		/// the element, and may be partially visible</description></item>
		/// 	<item><term>Tile</term><description> will tile the element area with the specified image</description></item>
		/// 	<item><term>Center</term><description> will draw it in the center</description></item>
		/// 	<item><term>Watermark</term><description> will draw it in the center
		/// with a transparent effect</description></item>
		/// </list></p>
		/// </remarks>
		[
		DefaultValue(ImageMode.Stretch),
		NotifyParentProperty(true),
		EldevexDescription("ImageBackground.Mode")
		]
		public ImageMode Mode
		{
			get { return _mode; }
			set
			{
				_mode = value;					
				if (host != null) host.OnAdornmentDirty(false, false);
			}
		}

		/// <summary>
		/// <para>Assigns an image to display as background.</para>
		/// </summary>
		/// <remarks>
		/// <p>You can instantiate an Image object and assign it
		/// to this property. The Image property then gets the assigned
		/// Image's properties.</p>
		/// </remarks>
		[
		NotifyParentProperty(true),
		DefaultValue((string)null),
		EldevexDescription("ImageBackground.Image")
		]
		public Image Image
		{
			get { return bmp; }
			set
			{
				// The pixel format is cached so Draw can test for alpha without querying the
				// picture on each paint.
				bmp = value;
				pixelFormat = bmp != null? bmp.PixelFormat: PixelFormat.Undefined;
				if (host != null) host.OnAdornmentDirty(false, false);
			}
		}

		/// <summary>
		/// <para>Determines the color to use to erase the background
		/// in the close vicinity of the image when not covered entirely
		/// by it.</para>
		/// </summary>
		[
		NotifyParentProperty(true),
		EldevexDescription("ImageBackground.BackColor")
		]
		public Color BackColor
		{
			get { return _backColor; }
			set
			{
				_backColor = value;
				if (host != null) host.OnAdornmentDirty(false, false);
			}
		}

		/// <summary>
		/// <para>Draws the Image inside the specified bounds.</para>
		/// </summary>
		/// <param name="g">Graphics interface to use for drawing.</param>
		/// <param name="r">Bound rectangle for the image.</param>
		/// <param name="clrExternal">External color to paint.</param>
		/// <remarks>
		/// <p>This method will draw the image, but not the whole element,
		/// so the results are quite incomplete:
		/// there is no internal alignment, queiscent state painting, etc.</p>
		/// </remarks>
		public void Draw(Graphics g, Rectangle r, Color clrExternal)
		{
			// The standalone Draw wraps a plain Graphics and detaches it afterwards so the wrapper
			// keeps no reference to the caller's Graphics.
			GraphicsEx gx = new GraphicsEx(g);
			AdornmentInfo info = new AdornmentInfo();
			info.clrExternal = clrExternal;
			info.clrBack = clrExternal;

			PaintInfo pi = new PaintInfo();
			pi.adornment = this;
			pi.gx = gx;

			((IAdornment)this).Draw(AdornmentItem.BackgroundImage, gx, ref r, ref info, ref pi);
			gx.Graphics = null;
		}

		Color _backColor;
		Image bmp;
		Rectangle _bounds;
		IAdornmentHost host;
		ImageMode _mode;
		PixelFormat pixelFormat;

		/// <summary>
		/// <para>Queries whether the property needs to be serialized.</para>
		/// </summary>
		/// <remarks>
		/// <p>This method is used by VS.NET component serializer to find
		/// out whether to serialize a given property.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeBackColor()
		{
			return !_backColor.IsEmpty;
		}

		/// <summary>
		/// <para>Resets the property value to the default state.</para>
		/// </summary>
		/// <remarks>
		/// <p>This method is required for design-time component configuration
		/// to remove serialized value for the property.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ResetBackColor() 
		{
			BackColor = Color.Empty;
		}

		/// <summary>
		/// <para>Queries whether the property needs to be serialized.</para>
		/// </summary>
		/// <remarks>
		/// <p>This method is used by VS.NET component serializer to find
		/// out whether to serialize a given property.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeAssemblyName()
		{
			// The assembly name is derived from the type at run time, so it is never written out.
			return false;
		}
	}
}
