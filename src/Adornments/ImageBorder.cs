/*
 * Paints and lays out an image-based window border. A border type picks a painter built from
 * embedded image resources; the file-name constructor instead builds one from a .resources file.
 * The IAdornment entry points then switch on AdornmentItem to fill, frame, offset or clip
 * rectangles. Providers are kept per type in a static table through BorderState.Initialize, and
 * later type switches take the entry's Owner once it is set. Each instance still creates its own
 * renderer from the provider. A frame is drawn by DrawItemClear or DrawItemInternal calling
 * DrawFrame, which calls PaintRun for the top and bottom rows and PaintSide for both sides,
 * passing one PainterState through all four.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Threading;
using DravoTec.NetIEClient;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
	[TypeConverter( typeof(ImageBorderTypeConverter) )]
	public sealed class ImageBorder : MarshalByRefObject, IAdornment, IPersistable, IBorderAdornment
	{
		/// <summary>
		/// Passed to BorderPainter in the same position where SetBorderCore passes the requested
		/// type's name, when the painter is built from a .resources file.
		/// </summary>
		internal const string BorderImageFileName	= "border01.bmp";
		internal const string MaskImageFileName		= "mask01.bmp";
		internal const string MaskExtImageFileName	= "maskExt01.bmp";

		/// <summary>
		/// Bit tested in pi.paintBar. When set, PaintRun and PaintSide draw each piece into a
		/// temporary bitmap and copy it onto the caller's graphics with one DrawImage call, instead
		/// of painting in place.
		/// </summary>
		const int PaintBarBuffered = 0x100;

		/// <summary>
		/// Renderer created from m_curBorder by CreateRenderer and owned by this instance. It is
		/// replaced on every type switch, and SetBorderCore carries its BaseColor and Ambient over
		/// to the new one.
		/// </summary>
		BorderPainterBase		m_painter;
		/// <summary>
		/// Provider that supplies the metrics (Padding, BorderRect, ShadowRect, FillRect, Flags,
		/// Segments). Once cached in m_infos, other instances of the same type can hold the same
		/// object.
		/// </summary>
		PainterBase				m_curBorder;
		/// <summary>
		/// True after SetBorderCore, so Dispose leaves the provider to the table. The file-name
		/// constructor leaves it false, so Dispose releases that private provider.
		/// </summary>
		bool					m_fIsSharedBorder;
		ImageBorderType			m_imgBorderType;
		IAdornmentHost			m_host;
		/// <summary>
		/// Index into m_infos for the current type, or -1 for a file-based border, in which case
		/// Draw takes no mutex.
		/// </summary>
		int						m_nCurType;

		/// <summary>
		/// One entry per ImageBorderType, indexed by (int)type. This requires the enum values to
		/// run from 0 to count-1, which is how the static constructor's loop assigns them.
		/// </summary>
		static BorderState[]	m_infos;
		/// <summary>
		/// Set in the static constructor. It gates both storing new providers in m_infos and taking
		/// the per-type mutex in Draw.
		/// </summary>
		static bool				s_fResources;

		/// <summary>
		/// Each entry first names its own type, then the variants that share a resource set are
		/// redirected to Arch, Solid or Rounded so they load that type's images.
		/// </summary>
		static ImageBorder()
		{
			s_fResources = true;
			// The table length follows the enum's member count. Any type not redirected below
			// loads resources under its own name.
			int nCount = Enum.GetValues( typeof(ImageBorderType) ).Length;
			m_infos = new BorderState[ nCount ];

			for ( int i = 0; i < nCount; i++ )
				m_infos[ i ].BorderType = ( ImageBorderType ) i;

			m_infos[ ( int ) ImageBorderType.ArchThick ].BorderType = ImageBorderType.Arch;
			m_infos[ ( int ) ImageBorderType.ArchStroke ].BorderType = ImageBorderType.Arch;
			m_infos[ ( int ) ImageBorderType.ArchStrokeThick ].BorderType = ImageBorderType.Arch;
			m_infos[ ( int ) ImageBorderType.SolidRivet ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.SolidLines ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.SolidLinesRivet ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.Open ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.OpenRivet ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.OpenLines ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.OpenLinesRivet ].BorderType = ImageBorderType.Solid;
			m_infos[ ( int ) ImageBorderType.RoundedCaption ].BorderType = ImageBorderType.Rounded;
			m_infos[ ( int ) ImageBorderType.RoundedShadow ].BorderType = ImageBorderType.Rounded;
			m_infos[ ( int ) ImageBorderType.RoundedCaptionShadow ].BorderType = ImageBorderType.Rounded;
		}

		/// <summary>
		/// Uses the same default as the Type property's DefaultValue attribute and the fallback in
		/// IPersistable.Serialize.
		/// </summary>
		public ImageBorder() : this( ImageBorderType.RoundedShadow ){}

		public override string ToString()
		{
			return "Image Skin";
		}

		/// <summary>
		/// One method serves both directions: ps.Serialize returns the stored or current type, and
		/// the color field is passed by ref, so a read overwrites BaseColor directly. After a read,
		/// SetBorderCore rebuilds for the loaded type with doDirty true. The BaseColor just read
		/// survives because SetBorderCore copies it from the old renderer before disposing it.
		/// </summary>
		void IPersistable.Serialize( bool fWrite, IPersistBase ps )
		{
			m_imgBorderType = ( ImageBorderType ) ps.Serialize( "Type", m_imgBorderType, ImageBorderType.RoundedShadow );
			ps.Serialize( "Color"	, ref m_painter.BaseColor );

			if ( !fWrite )
				SetBorderCore( m_imgBorderType, true );
		}

		public ImageBorder( ImageBorderType type ) : this( type, Color.Empty )
		{}

		/// <summary>
		/// doDirty is false because no renderer exists yet for Dispose to release. An empty color
		/// leaves BorderColor as CreateRenderer produced it.
		/// </summary>
		public ImageBorder( ImageBorderType type, Color color )
		{
			SetBorderCore( type, false );
			if ( !color.IsEmpty )
				m_painter.BorderColor = color;
		}
		
		/// <summary>
		/// Only a .resources extension is accepted. The extension is lower-cased first, so
		/// ".RESOURCES" matches too. Any other extension leaves provider null and ends in the throw
		/// below.
		/// </summary>
		public ImageBorder( string fileName )
		{
			// -1 tells Draw that this border has no m_infos entry and so no mutex.
			m_nCurType = -1;
			
			PainterBase provider = null; 
			string ext = Path.GetExtension( fileName ).ToLower( CultureInfo.CurrentCulture );
			m_fIsSharedBorder = false;

			if ( ext == ".resources" )
			{
				ResourceFileReader resources = new ResourceFileReader( null, fileName );
				try
				{
					// The one reader goes in both the first and third positions, where
					// SetBorderCore passes its flags loader and image loader. The text name comes
					// from the file's base name, e.g. "skin.resources" gives "skin.txt".
					provider = new BorderPainter( 	resources, 
													null,
													resources,
													BorderImageFileName,
													Path.GetFileNameWithoutExtension( fileName ) + ".txt",
													null
												);
				}
				finally
				{
					// The reader is disposed once the painter has been built, or has failed, so
					// BorderPainter must finish reading in its constructor.
					resources.Dispose();
				}
			}

			if ( provider != null )
			{
				m_painter = provider.CreateRenderer();
				m_curBorder = provider;
				return;
			}

			// no supported type file extension.exit
			throw new Exception();
		}

		/// <summary>
		/// Called by the owner and also by SetBorderCore before a type switch. The renderer's tint
		/// attributes are released in both cases; the provider is released only when it is not a
		/// shared table entry.
		/// </summary>
		void IDisposable.Dispose()
		{
			m_painter.ReleaseTintAttributes();
			if ( !m_fIsSharedBorder )
				m_curBorder.Dispose();
		}

		/// <summary>
		/// Builds or reuses the provider for imgbtype and gives this instance a fresh renderer.
		/// BaseColor and Ambient are read from the old renderer before Dispose, so both survive the
		/// switch. On first use, resources come from the redirected set (bi.BorderType, e.g.
		/// ArchThick reads Arch), while BorderPainter receives the requested type's own name.
		/// </summary>
		void SetBorderCore( ImageBorderType imgbtype, bool doDirty )
		{
			int nIndex = ( int ) imgbtype;
			Color clrExternal = Color.Empty;
			IFrameAmbient ambient = null;

			if ( m_painter != null )
			{
				clrExternal	= m_painter.BaseColor;
				ambient		= m_painter.Ambient;
			}

			// The constructors pass false because m_painter is still null there, and Dispose
			// dereferences it.
			if ( doDirty )
				( ( IDisposable ) this ).Dispose();

			m_imgBorderType	= imgbtype;
			m_nCurType		= nIndex;

			PainterBase provider;
			// BorderState must be a struct: new BorderState[n] followed by field assignment on its
			// elements only works for value types. So bi is a copy, and Initialize below goes
			// through m_infos[nIndex] so that the stored entry is the one updated.
			BorderState bi = m_infos[ nIndex ];

			if ( bi.Owner == null )
			{
				string sType = imgbtype.ToString();
				IImageLoader loader = new ResourceFileReader( ResourceFileReader.ResourcePrefix, bi.BorderType.ToString() );
				IImageLoader images = loader;
				string sSegments;

				// If border.txt yields no segment string, loader stays the plain image reader.
				// Otherwise loader is replaced by AppendSegments' result, and images keeps the
				// original so each can be disposed below.
				PainterBase.ReadFlags( loader, "border.txt", out sSegments );
				if ( !string.IsNullOrEmpty( sSegments ) )
					loader = AdornmentUtilities.AppendSegments( loader, sSegments );

				provider = new BorderPainter( loader, null, images, sType, null, null );

				// The provider is handed to the table entry; later switches to this index reuse
				// bi.Owner instead of loading again once it is set.
				if ( s_fResources )
					m_infos[ nIndex ].Initialize( provider );

				// The readers are released right after BorderPainter is constructed, so it must
				// have read everything it needs by then. The second Dispose runs only when
				// AppendSegments returned a different object.
				images.Dispose();
				if ( loader != images )
					loader.Dispose();
			}
			else
				provider = bi.Owner;

			m_painter		= provider.CreateRenderer();
			m_curBorder		= provider;
			m_fIsSharedBorder	= true;

			if ( !clrExternal.IsEmpty )
				m_painter.BaseColor = clrExternal;

			// Assigned even when null, so a border without a host ends up with no ambient.
			m_painter.Ambient = ambient;

			// Re-sends the tab color role to the host, because the new provider may carry
			// different flags.
			PrepareProperties();
		}

		/// <summary>
		/// Paints one horizontal row: the min corner at its measured size, the middle edge
		/// stretched between the corners, and the max corner. E.g. rc.Width 200, corner widths 12
		/// and 14: the middle is 174 wide, starting at rc.Left+12. A bottom row is recognised by
		/// DrawOption.Bottom in nOffsetMin. It is aligned upward from state.Y, and no piece starts
		/// above state.Margin.
		/// </summary>
		void PaintRun( ref PaintInfo pi, ref Rectangle rc, ref PainterState state,
			DrawOption nOffsetMin, DrawOption nOffsetMid, DrawOption nOffsetMax, out int horzOffsetMin, out int horzOffsetMax )
		{
			Size s1 = m_painter.MeasureAdornment( nOffsetMin );
			Size s2 = m_painter.MeasureAdornment( nOffsetMid );
			Size s3 = m_painter.MeasureAdornment( nOffsetMax );

			bool	fBottom	= !( ( nOffsetMin & DrawOption.Bottom ) == 0 );
			int		nWidth	= s1.Width;
			int		nHeight	= s1.Height;
			int		nY		= state.Y;

			Rectangle	r		= new Rectangle( rc.Left, nY, nWidth, nHeight );
			int			nMargin	= state.Margin;
			Bitmap		bitmap	= null;
			IGraphicsEx gxOld	= null;
			Point		pt		= r.Location;

			// Buffered mode uses a bitmap as tall as the tallest piece, with its origin at 0,0. nY
			// becomes the bitmap height so bottom pieces sit on its lower edge, and a margin of 0
			// removes the clamp.
			if ( ( ( int ) pi.paintBar & PaintBarBuffered ) != 0 )
			{
				nHeight = Math.Max( 
					Math.Max( s1.Height, s2.Height ), s3.Height );

				bitmap			= new Bitmap( rc.Width, nHeight );
				gxOld			= pi.gx;
				Graphics g		= Graphics.FromImage( bitmap );
				pi.gx			= new GraphicsEx( g );
				r.X				= 0;
				r.Y				= 0;
				nY				= nHeight;
				nMargin			= 0;
			}			

			if ( fBottom )
				r.Y = Math.Max( nY - s1.Height, nMargin );

			m_painter.Paint( pi.gx, nOffsetMin, ref r );
			r.Offset( nWidth, 0 );
			r.Width = rc.Width - nWidth - s3.Width;
			r.Height = s2.Height;

			if ( fBottom )
				r.Y = Math.Max( nY - s2.Height, nMargin );

			m_painter.PaintEdge( pi.gx, nOffsetMid, ref r, fBottom ? m_curBorder.Padding.Height : m_curBorder.Padding.Top, true );
			r.X = r.Right;
			r.Size = s3;

			if ( fBottom )
				r.Y = Math.Max( nY - s3.Height, nMargin );

			m_painter.Paint( pi.gx, nOffsetMax, ref r );
			// The row height reported is the tallest piece when buffered, otherwise the min
			// corner's height; the second value is always the max corner's height.
			horzOffsetMin = nHeight;
			horzOffsetMax = s3.Height;

			// Fill alignment is set only by DrawItemInternal. Because state is passed by ref
			// through both runs, OffsetX and OffsetY end up holding the widest min and max corner
			// widths seen.
			if ( ( state.Alignment & LayoutMode.Fill ) != 0 )
			{
				state.OffsetX = Math.Max( state.OffsetX, nWidth );
				state.OffsetY = Math.Max( state.OffsetY, s3.Width );
			}

			// pt is the row's original top-left. For a bottom row that is state.Y = rc.Bottom, so
			// the bitmap is moved up by its height: rc.Bottom 300 with a tallest piece of 20 draws
			// at y 280. The caller's graphics object is then restored.
			if ( gxOld != null ) // we have horizontal image
			{
				if ( fBottom )
					pt.Y -= nHeight;

				gxOld.DrawImage( bitmap, pt.X, pt.Y );
				( ( IDisposable ) pi.gx ).Dispose();
				pi.gx = gxOld;

				bitmap.Dispose();
			}
		}

		/// <summary>
		/// Paints one vertical side edge at its measured width and returns the piece height. Sides
		/// flagged with Right sit to the left of rc.X. A zero or negative height paints nothing.
		/// </summary>
		int PaintSide( ref PaintInfo pi, ref Rectangle rc, 
			int nInternalOffset, DrawOption nPlace, ref PainterState state )
		{
			Size		size	= m_painter.MeasureAdornment( nPlace );
			Bitmap		b		= null;
			IGraphicsEx gxOld	= null;

			// Checked before rc is changed, so a side with no height to fill still reports its
			// piece height to DrawFrame.
			if ( rc.Height <= 0 )
				return size.Height;

			int nPadding;
			// LeftEdge uses Padding.Left. Every other placement, including the right side and the
			// strip middles passed by DrawItemInternal, uses Padding.Width.
			if ( nPlace == DrawOption.LeftEdge )
				nPadding = m_curBorder.Padding.Left;
			else
				nPadding = m_curBorder.Padding.Width;

			// Right sides arrive with rc.X at the frame's right edge, so shifting by the width
			// moves the piece inside the frame: x 300 and width 8 paints columns 292 to 299.
			if ( ( nPlace & DrawOption.Right ) != 0 )
				rc.X -= size.Width;

			rc.Width		= size.Width;
			Point pt		= rc.Location;

			// The bitmap is the size of the piece, and the piece is drawn back at its original
			// location pt.
			if ( ( ( int ) pi.paintBar & PaintBarBuffered ) != 0 )
			{
				b			= new Bitmap( size.Width, rc.Height );
				gxOld		= pi.gx;
				Graphics g	= Graphics.FromImage( b );
				pi.gx		= new GraphicsEx( g );

				rc.X = rc.Y = 0;
			}

			m_painter.PaintEdge( pi.gx, nPlace, ref rc, nPadding, false );

			if ( gxOld != null )
			{
				gxOld.DrawImage( b, pt.X, pt.Y );
				( ( IDisposable ) pi.gx ).Dispose();
				pi.gx = gxOld;
				b.Dispose();
			}

			return size.Height;
		}

		/// <summary>
		/// Reports the assembly's short name. The setter ignores assignments, and
		/// ShouldSerializeAssemblyName returns false, so designers do not persist this property.
		/// </summary>
		[Browsable( false ), EditorBrowsable( EditorBrowsableState.Never )]
		public string AssemblyName
		{		
			get
			{
				return GetType().Assembly.GetName().Name;
			}

			set
			{}
		}

		/// <summary>
		/// Reads and writes the renderer's BorderColor. A change notifies the host with both flags
		/// false, unlike Type, which passes true for both.
		/// </summary>
		[ EldevexDescription("ImageBorder.Color"), NotifyParentProperty(true) ]
		public Color Color
		{
			get
			{
				return m_painter.BorderColor;
			}
			
			set
			{
				m_painter.BorderColor = value;
				if ( m_host != null )
					m_host.OnAdornmentDirty( false, false );
			}
		}

		[ EldevexDescription("ImageBorder.Type"), NotifyParentProperty(true), DefaultValue(ImageBorderType.RoundedShadow) ]
		public ImageBorderType Type
		{
			get
			{
				return m_imgBorderType;
			}

			set
			{
				// Setting the current value returns early, so the renderer is not rebuilt and the
				// host is not marked dirty.
				if ( m_imgBorderType == value )
					return;

				SetBorderCore( value, true );

				if ( m_host != null )
					m_host.OnAdornmentDirty( true, true );
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public IBorderPainter GetPainter( Color colorExternal )
		{
			// Refreshes the renderer's color from the provider and the given external color before
			// returning it.
			m_painter.UpdateColor( m_curBorder, colorExternal );
			return m_painter;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeColor()
		{
			// Looks at BaseColor, which SetBorderCore and Serialize carry, rather than the
			// BorderColor that the Color getter returns.
			return !( m_painter.BaseColor.IsEmpty );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAssemblyName()
		{
			return false;
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetColor()
		{
			// Goes through the Color setter, so the host is notified as well.
			this.Color = Color.Empty;
		}

		/// <summary>
		/// Paints the border outside the adornment pipeline. It wraps g in a GraphicsEx, sets
		/// bNoBack so no background is drawn, and runs the Clear item. Afterwards the wrapper's
		/// Graphics is set to null.
		/// </summary>
		public void Draw( Graphics g, Rectangle r, Color clrExternal )
		{
			GraphicsEx		gx	= new GraphicsEx( g );
			AdornmentInfo	ai	= new AdornmentInfo();
			ai.bNoBack			= true;
			ai.clrExternal		= clrExternal;
			PaintInfo		pi	= new PaintInfo();
			pi.adornment		= this;
			pi.gx				= gx;
			pi.adornmentInfo	= ai;

			( ( IAdornment ) this ).Draw( AdornmentItem.Clear, gx, ref r, ref ai, ref pi );

			gx.Graphics = null;
		}

		/// <summary>
		/// Clear paints the outer fill, the background and the frame. Offset handles a docked
		/// strip. Border paints an internal frame only for providers flagged InternalRect.
		/// Smoothing is switched off during the item, and the result is always
		/// AdornmentFlags.Clear.
		/// </summary>
		AdornmentFlags IAdornment.Draw( AdornmentItem adornment, IGraphicsEx gx, ref Rectangle rc, 
			ref AdornmentInfo ainfo, ref PaintInfo pInfo )
		{
			SmoothFlags smoothMode = gx.Smooth;
			gx.Smooth = 0;

			// remark: we use mutex because only one type of borders we have in the resources
			// and there is need of synchronization of using another border type like attach the border
			
			Mutex mutex = null;
			// The mutex belongs to the current type's table entry, so instances that share a type
			// take turns drawing. File-based borders (index -1) and entries whose mutex is null
			// draw without waiting.
			if ( s_fResources && ( m_nCurType != -1 ) )
			{
				mutex = m_infos[ m_nCurType ].SyncMutex;
				if ( mutex != null )
					mutex.WaitOne();
			}

			try
			{
				switch ( adornment )
				{
					case AdornmentItem.Clear:
						DrawItemClear( ref ainfo, ref pInfo, ref rc, true );
						break;
					
					case AdornmentItem.Offset:
						CalcOffset( ref pInfo, ref rc, ( DockArea ) ainfo.nParam, ref ainfo );
						break;

					case AdornmentItem.Border:
						if ( ( m_curBorder.Flags & PainterFlags.InternalRect ) != 0 )
							DrawItemInternal( ref pInfo, ref rc, ref ainfo );

						break;
				}
			}
			finally
			{
				if ( mutex != null )
					mutex.ReleaseMutex();
			}

			gx.Smooth = smoothMode;
			return AdornmentFlags.Clear;
		}

		/// <summary>
		/// Layout counterpart of Draw. For Clear, segment drawers first get the host. Without
		/// MaskExternal, the client rect is rc inset by BorderRect, and bounds are applied only for
		/// area 0. With MaskExternal, bounds are applied only for a nonzero area. Border items clip
		/// only for InternalRect providers.
		/// </summary>
		void IAdornment.RecalcLayout( AdornmentItem adornment, ref System.Drawing.Rectangle rc, 
			ref System.Drawing.Rectangle rClient, int nArea )
		{
			switch ( adornment )
			{
				case AdornmentItem.Clear:
					if ( m_host != null && m_curBorder.Segments != null )
					{
						foreach ( AdornmentDrawer drawer in m_curBorder.Segments )
							drawer.Draw( m_host );
					}

					if ( ( m_curBorder.Flags & PainterFlags.MaskExternal ) == 0 )
					{
						rClient = m_painter.InsetRectangle( ref rc, ref m_curBorder.BorderRect );

						if ( nArea == 0 )
							m_painter.TryApplyBounds( ref rc, true, m_curBorder );
					}
					else if ( nArea != 0 )
						m_painter.TryApplyBounds( ref rc, true, m_curBorder );

					break;
				
				case AdornmentItem.Offset:
					RecalcOffset( ref rc, ref rClient, ( DockArea ) nArea );
					return;

				case AdornmentItem.Border:
					if ( ( m_curBorder.Flags & PainterFlags.InternalRect ) != 0 )
						ApplyClipRect( ref rc );

					break;
			}
		}

		/// <summary>
		/// ShadowRect is read as insets here, with Height and Width serving as the bottom and right
		/// amounts, as in CalcOffset's strip sizing. Left and right docking get the vertical pair;
		/// top and bottom docking get the horizontal pair.
		/// </summary>
		void IAdornment.GetInternalOffset( IAdornment adorn, DockArea ar, out int n, out int nEnd )
		{
			if ( AdornmentUtilities.IsLeftOrRight( ar ) )
			{
				n		= m_curBorder.ShadowRect.Top;
				nEnd	= m_curBorder.ShadowRect.Height;
			}
			else
			{
				n		= m_curBorder.ShadowRect.Left;
				nEnd	= m_curBorder.ShadowRect.Width;
			}
		}
		
		AdornmentFlags IAdornment.Flags
		{
			get
			{
				// Internal is always set. AdvancedDib adds External, a missing MaskExternal adds
				// InnerLine, and InternalLine passes straight through.
				AdornmentFlags flags = AdornmentFlags.Internal;

				if ( ( m_curBorder.Flags & PainterFlags.AdvancedDib ) != 0 )
					flags |= AdornmentFlags.External;

				if ( ( m_curBorder.Flags & PainterFlags.MaskExternal ) == 0 )
					flags |= AdornmentFlags.InnerLine;

				if ( ( m_curBorder.Flags & PainterFlags.InternalLine ) != 0 )
					flags |= AdornmentFlags.InternalLine;

				return flags;
			}
		}

		IAdornmentHost IAdornment.Host
		{
			get
			{
				return m_host;
			}

			set
			{
				m_host = value;
				// Assigning a host also takes its ambient; a detach with null clears it.
				m_painter.Ambient = value == null ? null : value.FrameAmbient;
				PrepareProperties();
			}
		}

		/// <summary>
		/// Tells the host which color role its tab element uses: the provider's ColorRole when
		/// every TabElement bit is set, otherwise 0. With no host it does nothing; the Host setter
		/// calls it again once a host is assigned.
		/// </summary>
		void PrepareProperties()
		{
			if ( m_host == null )
				return;

			ElementColor ec = 0;
			if ( ( m_curBorder.Flags & PainterFlags.TabElement ) == PainterFlags.TabElement )
				ec = m_curBorder.ColorRole;

			m_host.SetElementInfo( AdornmentElement.Tab, ec );
		}

		/// <summary>
		/// Order matters: the top run sets state.Margin before the sides are laid out, and the
		/// bottom run needs state.Y set to rc.Bottom. The side heights exclude the top offset
		/// and the bottom corner heights.
		/// </summary>
		void DrawFrame( ref PaintInfo pi, ref Rectangle rc, ref PainterState state )
		{
			Rectangle r = new Rectangle( 0, 0, 0, 0 );
			// Shrinks rc to the frame area first, so both runs and both sides work in adjusted
			// coordinates.
			m_painter.AdjustForBorders( ref rc, m_curBorder );

			int nTop;
			int nCorner;
			PaintRun( ref pi, ref rc, ref state, state.TopLeft, state.Top, state.TopRight, out nTop, out nCorner );
			// No bottom-row piece may start above this value.
			state.Margin = Math.Max( nTop, nCorner );

			r.X = rc.Left;
			r.Y = rc.Top + nTop;
			// The left side spans from below the top-left piece to above the bottom-left piece.
			// E.g. rc 100 high, top row 10, bottom-left piece 12: the side is 78 high and starts
			// at rc.Top+10.
			r.Height = rc.Height - ( nTop + m_painter.MeasureAdornment( state.BottomLeft ).Height );
			int nSide = PaintSide( ref pi, ref r, nTop, state.Left, ref state );

			r.X = rc.Right;
			// The right side uses the top-right corner height and the bottom-right piece instead.
			r.Y = rc.Top + nCorner;
			r.Height = rc.Height - ( nCorner + m_painter.MeasureAdornment( state.BottomRight ).Height );
			PaintSide( ref pi, ref r, nTop, state.Right, ref state );

			nTop += nSide;
			// Columns stores the top row height plus the left piece's height returned by
			// PaintSide.
			state.Columns = nTop;
			state.Y = rc.Bottom;

			PaintRun( ref pi, ref rc, ref state, state.BottomLeft, state.Bottom, state.BottomRight, out nTop, out nCorner );
			// Padding records the bottom row's taller value, mirroring Margin for the top.
			state.Padding = Math.Max( nTop, nCorner );
		}

		/// <summary>
		/// Full Clear pass: an optional gradient, the external-color outer bands, the background
		/// inside BorderRect, the frame, then segment drawers and bounds. old keeps the incoming
		/// rect because AdjustForBorders shrinks r. dX and dY are the shrink amounts and widen the
		/// right and bottom bands to reach the outer edge: old 0..100 with OuterRect.Height 4 and
		/// dY 6 gives a band from y 90, 10 high.
		/// </summary>
		void DrawItemClear( ref AdornmentInfo ainfo, ref PaintInfo pi, ref Rectangle r, bool fAll )
		{
			IGraphicsEx gx = pi.gx;
			Rectangle old = r;

			if ( ( m_curBorder.Flags & PainterFlags.GradientList ) != 0 )
			{
				Rectangle[] rcs = m_painter.ComputeSegmentBounds( m_curBorder.SecondaryCells, r );

				if ( rcs != null )
				{
					// The ambient is cast to IAmbientDisplay, so this branch requires the ambient
					// to implement it. The start color is BaseColor when set, otherwise the
					// ambient's color for ColorRole. The brush spans the whole incoming rect,
					// while only the cell rectangles are filled.
					IAmbientDisplay ambient = ( IAmbientDisplay ) m_painter.Ambient;
					Color clrFrom = m_painter.BaseColor.IsEmpty ? ambient.GetElementColor( m_curBorder.ColorRole ) : m_painter.BaseColor;
					Color clrTo = ambient.GetElementColor( m_curBorder.GradientColor );

					Brush gradient = new LinearGradientBrush( old, clrFrom, clrTo, m_curBorder.GradientMode );
					pi.gx.FillRectangles( gradient, rcs );
					gradient.Dispose();
				}
			}

			m_painter.UpdateColor( m_curBorder, ainfo.clrExternal );
			m_painter.AdjustForBorders( ref r, m_curBorder );

			int dX = old.Width - r.Width;
			int dY = old.Height - r.Height;

			// A transparent external color skips all four bands and the external corners.
			// Otherwise each band is filled only where OuterRect has a nonzero inset on that side.
			if ( ainfo.clrExternal != Color.Transparent )
			{
				Brush brush		= new SolidBrush( ainfo.clrExternal );
				Rectangle rcD	= m_curBorder.OuterRect;

				if ( rcD.Top != 0 )
				{
					Rectangle rc = new Rectangle( old.Left, old.Top, old.Width, rcD.Top );
					gx.FillRectangle( brush, rc );
				}

				if ( rcD.Height != 0 )
				{
					Rectangle rc = new Rectangle( old.Left, old.Bottom - rcD.Height - dY, old.Width, rcD.Height + dY );
					gx.FillRectangle( brush, rc );
				}

				if ( rcD.Left != 0 )
				{
					Rectangle rc = new Rectangle( old.Left, old.Top, rcD.Left, old.Height );
					gx.FillRectangle( brush, rc );
				}

				if ( rcD.Width != 0 )
				{
					Rectangle rc = new Rectangle( old.Right - rcD.Width - dX, old.Top,
						rcD.Width + dX, old.Height );
					gx.FillRectangle( brush, rc );
				}

				brush.Dispose();

				if ( ( m_curBorder.Flags & PainterFlags.ExternalCorners ) != 0 )
					m_painter.Render( ref pi, ref old );
			}

			Rectangle rBack = m_painter.InsetRectangle( ref r, ref m_curBorder.BorderRect );

			if ( !ainfo.bNoBack )
			{
				// When ainfo and pi name the same background adornment, one pass draws it.
				// Otherwise alpha below 255 draws ainfo's adornment and any nonzero alpha then
				// draws pi's on top. So alpha 0 draws only the first, 255 only the second, and
				// values in between draw both.
				if ( ainfo.adornmentBack == pi.adornmentBack )
					AdornmentUtilities.DrawBackground( ref pi, ref rBack, pi.adornmentBack, ainfo.clrBack );
				else
				{
					if ( ainfo.clrBack.A != 255 )
						AdornmentUtilities.DrawBackground( ref pi, ref rBack, ainfo.adornmentBack, ainfo.clrBack );

					if ( ainfo.clrBack.A != 0 )
						AdornmentUtilities.DrawBackground( ref pi, ref rBack, pi.adornmentBack, ainfo.clrBack );
				}
			}

			// Saved so that a later Offset pass (CalcOffset) can carve docked strips out of this
			// background rect.
			ainfo.rBack = rBack;

			PainterState state	= new PainterState();
			state.Alignment		= 0;
			state.Columns		= 0;
			state.Y				= r.Top;
			state.Foreground	= ainfo.clrBack;
			state.Background	= ainfo.clrExternal;
			state.TopLeft		= DrawOption.TopLeft;
			state.Top		= DrawOption.TopEdge;
			state.TopRight		= DrawOption.TopRight;
			state.BottomLeft		= DrawOption.BottomLeft;
			state.Bottom		= DrawOption.BottomEdge;
			state.BottomRight		= DrawOption.BottomRight;
			state.Left		= DrawOption.LeftEdge;
			state.Right		= DrawOption.RightEdge;
			DrawFrame( ref pi, ref r, ref state );

			// fAll is false when CalcOffset redraws the frame, which skips the segment drawers in
			// that pass.
			if ( fAll && ainfo.host != null && m_curBorder.Segments != null )
			{
				foreach ( AdornmentDrawer drawer in m_curBorder.Segments )
					drawer.DrawInBounds( ainfo.host, pi.gx, ref r );
			}

			m_painter.TryApplyBounds( ref r, false, m_curBorder );
		}

		/// <summary>
		/// Handles one docked strip. With MaskExternal, it removes Spacing (left or right) or
		/// Offset (top or bottom) from rc, paints that band in the external color, and redraws the
		/// frame in the smaller rc. Otherwise it splits the saved ainfo.rBack, paints the strip
		/// pieces, and takes the shadow or fill inset off rc.
		/// </summary>
		void CalcOffset( ref PaintInfo pi, ref Rectangle rc, DockArea area, ref AdornmentInfo ainfo )
		{
			if ( ( m_curBorder.Flags & PainterFlags.MaskExternal ) != 0 )
			{
				int nSize;
				int nPos;
				Rectangle rExternal;

				if ( AdornmentUtilities.IsLeftOrRight( area ) )
				{
					nSize = m_curBorder.Spacing;
					rc.Width -= nSize;

					// Left and top bands sit at the old edge and push rc inward; right and bottom
					// bands start at the new edge. E.g. rc.X 0, width 100, Spacing 6, Left: the
					// band covers 0..5 and rc becomes x 6, width 94. For Right, the band covers
					// 94..99.
					if ( area == DockArea.Left )
					{
						nPos = rc.X;
						rc.X += nSize;
					}
					else
						nPos = rc.Right;

					rExternal = new Rectangle( nPos, rc.Y, nSize, rc.Height );
				}
				else
				{
					nSize = m_curBorder.Offset;
					rc.Height -= nSize;

					if ( area == DockArea.Top )
					{
						nPos = rc.Y;
						rc.Y += nSize;
					}
					else
						nPos = rc.Bottom;

					rExternal = new Rectangle( rc.X, nPos, rc.Width, nSize );
				}

				AdornmentUtilities.DrawBackground( ref pi, ref rExternal, null, ainfo.clrExternal );
				DrawItemClear( ref ainfo, ref pi, ref rc, false );
				return;
			}

			Rectangle rBack = ainfo.rBack;
			int nDelta;

			if ( AdornmentUtilities.IsLeftOrRight( area ) )
			{
				if ( area == DockArea.Left )
				{
					// With InternalLine, the piece runs from rBack's left edge to rc's right edge,
					// and the whole width leaves ainfo.rBack. Without it, BackRect.Left widens the
					// piece and ForeRect.Left is removed as well.
					if ( ( m_curBorder.Flags & PainterFlags.InternalLine ) != 0 )
					{
						rBack.Width = rc.Left - rBack.Left + rc.Width;
						nDelta = rBack.Width;
					}
					else
					{
						rBack.Width = rBack.Left - rc.Left + rc.Width;
						rBack.Width += m_curBorder.BackRect.Left;
						nDelta = rBack.Width + m_curBorder.ForeRect.Left;
					}

					ainfo.rBack.X += nDelta;
				}
				else
				{
					// The right piece is anchored to ainfo.rBack's right edge. Only the width
					// shrinks, because the remaining area keeps its left edge.
					rBack.Width = rBack.Right - rc.Right + rc.Width - m_curBorder.BackRect.Width;
					rBack.X = ainfo.rBack.Right - rBack.Width;
					nDelta = rBack.Width + m_curBorder.ForeRect.Width;
				}

				ainfo.rBack.Width -= nDelta;
			}
			else
			{
				if ( area == DockArea.Top )
				{
					if ( ( m_curBorder.Flags & PainterFlags.InternalLine ) != 0 )
					{
						rBack.Height = rc.Top - rBack.Top + rc.Height;
						nDelta = rBack.Height;
					}
					else
					{
						rBack.Height = rBack.Top - rc.Top + rc.Height;
						rBack.Height += m_curBorder.BackRect.Top;
						nDelta = rBack.Height + m_curBorder.ForeRect.Top;
					}

					ainfo.rBack.Y += nDelta;
				}
				else
				{
					rBack.Height = rBack.Bottom - rc.Bottom + rc.Height - m_curBorder.BackRect.Height;
					rBack.Y = ainfo.rBack.Bottom - rBack.Height;
					nDelta = rBack.Height + m_curBorder.ForeRect.Height;
				}

				ainfo.rBack.Height -= nDelta;
			}

			if ( !ainfo.bNoBack )
				AdornmentUtilities.DrawBackground( ref pi, ref rBack, pi.adornmentBack, ainfo.clrBack );

			Rectangle r = rc;

			if ( AdornmentUtilities.IsLeftOrRight( area ) )
			{
				// Top cap, stretched middle and bottom cap, overhanging rc by ShadowRect.Top above
				// and ShadowRect.Height below. E.g. height 100, overhangs 3 and 5, caps 10 and 12:
				// the middle starts at rc.Y+7 and is 100+3+5-22 = 86 high, ending where the bottom
				// cap begins at rc.Bottom-7.
				if ( !ainfo.bNoAdornment )
				{
					Size sizeFirst	= m_painter.MeasureAdornment( DrawOption.VerticalStripTop );
					Size sizeLast	= m_painter.MeasureAdornment( DrawOption.VerticalStripBottom );

					if ( area == DockArea.Right )
						r.X = r.Right - m_curBorder.Spacing;
					else
						r.X += m_curBorder.ShadowRect.Left;

					r.Y -= m_curBorder.ShadowRect.Top;
					r.Size = sizeFirst;
					m_painter.Paint( pi.gx, DrawOption.VerticalStripTop, ref r );

					r.Y += sizeFirst.Height;
					r.Height = rc.Height + m_curBorder.ShadowRect.Top + m_curBorder.ShadowRect.Height - ( sizeFirst.Height + sizeLast.Height );
					r.Width = m_painter.MeasureAdornment( DrawOption.VerticalStripMiddle ).Width;
					m_painter.PaintEdge( pi.gx, DrawOption.VerticalStripMiddle, ref r, m_curBorder.Padding.Left, false );

					r.Y = rc.Bottom - sizeLast.Height + m_curBorder.ShadowRect.Height;
					r.Size = sizeLast;
					m_painter.Paint( pi.gx, DrawOption.VerticalStripBottom, ref r );
				}

				// rc then loses the shadow width on the docked side, so it comes back as the area
				// beside the strip.
				int nWidth = m_curBorder.ShadowRect.Width;
				if ( area == DockArea.Left )
					rc.X += nWidth;

				rc.Width -= nWidth;
			}
			else
			{
				if ( !ainfo.bNoAdornment )
				{
					// The same scheme turned sideways, with FillRect.Left and FillRect.Width as
					// overhangs and FillRect.Top as a top strip's inset.
					Size sizeFirst	= m_painter.MeasureAdornment( DrawOption.HorizontalStripLeft );
					Size sizeLast	= m_painter.MeasureAdornment( DrawOption.HorizontalStripRight );

					if ( area == DockArea.Bottom )
						r.Y = r.Bottom - m_curBorder.Offset;
					else
						r.Y += m_curBorder.FillRect.Top;

					r.X -= m_curBorder.FillRect.Left;
					r.Size = sizeFirst;
					m_painter.Paint( pi.gx, DrawOption.HorizontalStripLeft, ref r );

					r.X += sizeFirst.Width;
					r.Width = rc.Width + m_curBorder.FillRect.Left + m_curBorder.FillRect.Width - ( sizeFirst.Width + sizeLast.Width );
					r.Height = m_painter.MeasureAdornment( DrawOption.HorizontalStripMiddle ).Height;
					m_painter.PaintEdge( pi.gx, DrawOption.HorizontalStripMiddle, ref r, m_curBorder.Padding.Left, true );

					r.X = rc.Right - sizeLast.Width + m_curBorder.FillRect.Width;
					r.Size = sizeLast;
					m_painter.Paint( pi.gx, DrawOption.HorizontalStripRight, ref r );
				}

				int nHeight = m_curBorder.FillRect.Height;
				if ( area == DockArea.Top )
					rc.Y += nHeight;

				rc.Height -= nHeight;
			}
		}

		/// <summary>
		/// If the renderer carries a nested adornment, that adornment's Clear pass draws instead.
		/// During the call ainfo.clrExternal is set to this border's color, and it is restored
		/// afterwards. Otherwise the stock corners are drawn with the Stock edges
		/// (InternalRectExtra) or the strip middles, and rc is clipped to the inside.
		/// </summary>
		void DrawItemInternal( ref PaintInfo pi, ref Rectangle rc, ref AdornmentInfo ainfo )
		{
			IAdornment adornment = m_painter.Adornment;

			if ( adornment != null )
			{
				Color clrExternal = ainfo.clrExternal;
				ainfo.clrExternal = m_painter.BorderColor;
				adornment.Draw( AdornmentItem.Clear, pi.gx, ref rc, ref ainfo, ref pi );
				ainfo.clrExternal = clrExternal;
				return;
			}

			m_painter.AdjustForBorders( ref rc, m_curBorder );

			DrawOption nTop;
			DrawOption nLeft;
			DrawOption nRight;
			DrawOption nBottom;

			if ( ( m_curBorder.Flags & PainterFlags.InternalRectExtra ) != 0 )
			{
				nTop	= DrawOption.StockTopEdge;
				nLeft	= DrawOption.StockLeftEdge;
				nRight	= DrawOption.StockRightEdge;
				nBottom	= DrawOption.StockBottomEdge;
			}
			else
			{
				nTop	= DrawOption.HorizontalStripMiddle;
				nLeft	= DrawOption.VerticalStripMiddle;
				nRight	= DrawOption.VerticalStripMiddle;
				nBottom	= DrawOption.HorizontalStripMiddle;
			}

			PainterState state = new PainterState();
			// Fit is always set. Fill is added when clrBack differs from clrExternal and is not
			// transparent; the cells are then filled first and PaintRun records the corner widths.
			state.Alignment = LayoutMode.Fit;

			bool fFill = ainfo.clrBack != ainfo.clrExternal && ainfo.clrBack != Color.Transparent;
			if ( fFill )
				state.Alignment |= LayoutMode.Fill;

			state.Columns		= 0;
			state.Y				= rc.Top;
			state.Foreground	= ainfo.clrBack;
			state.Background	= ainfo.clrExternal;
			state.TopLeft		= DrawOption.StockTopLeft;
			state.Top		= nTop;
			state.TopRight		= DrawOption.StockTopRight;
			state.BottomLeft		= DrawOption.StockBottomLeft;
			state.Bottom		= nBottom;
			state.BottomRight		= DrawOption.StockBottomRight;
			state.Left		= nLeft;
			state.Right		= nRight;

			if ( fFill )
			{
				Rectangle[] rcs = m_painter.ComputeSegmentBounds( m_curBorder.Cells, rc );

				if ( rcs != null )
				{
					Brush brush = new SolidBrush( ainfo.clrBack );
					pi.gx.FillRectangles( brush, rcs );
					brush.Dispose();
				}
			}

			DrawFrame( ref pi, ref rc, ref state );
			ApplyClipRect( ref rc );
		}

		/// <summary>
		/// Layout counterpart of CalcOffset. On the docked side, rc loses Spacing or Offset when
		/// MaskExternal is set, otherwise ShadowRect.Width or FillRect.Height; rClient loses a
		/// ForeRect amount. E.g. Left with ShadowRect.Width 8 moves rc.X by 8 and narrows it by 8.
		/// </summary>
		void RecalcOffset( ref Rectangle rc, ref Rectangle rClient, DockArea area )
		{
			int nSize;
			int nClient;
			bool fMaskExternal = ( m_curBorder.Flags & PainterFlags.MaskExternal ) != 0;

			if ( fMaskExternal )
				m_painter.TryApplyBounds( ref rc, true, m_curBorder );

			if ( AdornmentUtilities.IsLeftOrRight( area ) )
			{
				nSize = fMaskExternal ? m_curBorder.Spacing : m_curBorder.ShadowRect.Width;

				if ( area == DockArea.Left )
				{
					nClient = m_curBorder.ForeRect.Width;
					rc.X += nSize;
					rClient.X += nClient;
				}
				else
					nClient = m_curBorder.ForeRect.Left;

				rc.Width -= nSize;
				rClient.Width -= nClient;
			}
			else
			{
				nSize = fMaskExternal ? m_curBorder.Offset : m_curBorder.FillRect.Height;

				if ( area == DockArea.Top )
				{
					nClient = m_curBorder.ForeRect.Height;
					rc.Y += nSize;
					rClient.Y += nClient;
				}
				else
					nClient = m_curBorder.ForeRect.Top;

				rc.Height -= nSize;
				rClient.Height -= nClient;
			}
		}

		void ApplyClipRect( ref Rectangle rc )
		{
			// A nested adornment lays out rc through its own Clear pass with area 0. rc keeps
			// whatever that call leaves in it, and the client rect it computes is dropped.
			// Otherwise rc is inset by ClipRect.
			IAdornment adornment = m_painter.Adornment;

			if ( adornment != null )
			{
				Rectangle rClient = rc;
				adornment.RecalcLayout( AdornmentItem.Clear, ref rc, ref rClient, 0 );
				return;
			}

			rc = m_painter.InsetRectangle( ref rc, ref m_curBorder.ClipRect );
		}
	}
}
