/*
 * Serves as the abstract base for border painters: subclasses measure and paint corner and edge
 * pieces, and this class supplies the shared geometry and color tinting. UpdateColor resolves a
 * color from an external override, an ambient role color or BaseColor. It caches an
 * ImageAttributes that tints bitmaps by that color, and rebuilds the cache only when the color
 * changes or BorderColor is set. TryApplyBounds can trim a rectangle so its edges tile evenly,
 * then shrinks it to the border's inner area. The explicit IBorderPainter members map a
 * ContentAlignment to a DrawOption and forward to the abstract Measure and Paint methods.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
	internal abstract class BorderPainterBase : IBorderPainter
	{
		/// <summary>
		/// Replaced by SetSimpleBorder; the BorderColor setter also pushes its color to it.
		/// </summary>
		internal IAdornment Adornment;
		/// <summary>
		/// An empty value means the color comes from Ambient, when one is set.
		/// </summary>
		internal Color BaseColor;

		/// <summary>
		/// Owned here and disposed by ReleaseTintAttributes, UpdateColor and the BorderColor
		/// setter; null means it must be rebuilt.
		/// </summary>
		internal ImageAttributes TintAttributes;
		/// <summary>
		/// The color TintAttributes was built from; UpdateColor compares against it to decide
		/// whether to rebuild.
		/// </summary>
		internal Color ResolvedColor;

		internal IFrameAmbient Ambient;
		/// <summary>
		/// Supplies the ColorRole used by the BorderColor getter.
		/// </summary>
		PainterBase painter;

		public abstract void Paint(IGraphicsEx gx, DrawOption option, ref Rectangle rc);
		public abstract void PaintEdge(IGraphicsEx gx, DrawOption option, ref Rectangle rc, int step, bool horizontal);
		public abstract Size MeasureAdornment(DrawOption option);
		public abstract void Render(ref PaintInfo pi, ref Rectangle rc);

		public BorderPainterBase(PainterBase painter)
		{
			this.painter = painter;
		}

		public virtual void ReleaseTintAttributes()
		{
			if( this.TintAttributes != null )
			{
				this.TintAttributes.Dispose();
				this.TintAttributes = null;
			}
		}

		public void SetSimpleBorder(SimpleBorderType type)
		{
			this.Adornment = new SimpleBorder(type);
		}

		/// <summary>
		/// Trims the height so the span between the top-left and bottom-left corners is a whole
		/// number of Padding.Left steps. For example, height 100, corners 10 and 12, step 7:
		/// remaining 90, sizeDif 78, 78 % 7 = 1, so the height becomes 99 and the middle is 77 = 11
		/// × 7. A negative sizeDif keeps its sign under %, so the height grows instead.
		/// </summary>
		internal void AdjustForBorders(
			ref Rectangle rc,
			PainterBase border
		)
		{
			int sizeDif;
			if( border.Padding.Left > 0 )
			{
				Size firstSize = this.MeasureAdornment( DrawOption.TopLeft );
				int remaining = rc.Height - firstSize.Height;

				Size lastSize = this.MeasureAdornment( DrawOption.BottomLeft );
				sizeDif = remaining - lastSize.Height;
				rc.Height -= sizeDif % border.Padding.Left;
			}

			if( border.Padding.Top > 0 )
			{
				Size firstSize = this.MeasureAdornment( DrawOption.TopLeft );
				int remaining = rc.Width - firstSize.Width;

				Size lastSize = this.MeasureAdornment( DrawOption.TopRight );
				sizeDif = remaining - lastSize.Width;
				// The same trim for width, using the top-left and top-right corner sizes and
				// Padding.Top as the step.
				rc.Width -= sizeDif % border.Padding.Top;
			}
		}

		/// <summary>
		/// The inset's Width and Height act as right and bottom margins, not sizes: rc (0,0,100,50)
		/// with inset (2,3,4,5) gives (2,3,94,42).
		/// </summary>
		internal Rectangle InsetRectangle(
			ref Rectangle rc,
			ref Rectangle inset
		)
		{
			return new Rectangle(
				rc.Left + inset.Left,
				rc.Top + inset.Top,
				rc.Width - ( inset.Left + inset.Width ),
				rc.Height - ( inset.Top + inset.Height )
			);
		}

		/// <summary>
		/// Returns null for a null or empty spec array; otherwise it returns one bounds rectangle
		/// per spec, in the same order.
		/// </summary>
		internal Rectangle[] ComputeSegmentBounds( BorderSpec[] specs, Rectangle rc )
		{
			if( specs == null )
				return null;

			int mergableCount = specs.Length;
			if( mergableCount == 0 )
				return null;

			Rectangle[] mergableBounds = new Rectangle[mergableCount];

			for( int i = 0; i < mergableCount; i ++ )
			{
				// With FromLeft set, X is an offset from the frame's left edge; otherwise the piece
				// is anchored to the right edge and its X field is used as the width.
				if( ( specs[i].Sources & SourceFlags.FromLeft ) != 0 )
				{
					mergableBounds[i].X = specs[i].X + rc.X;
					if( ( specs[i].Sources & SourceFlags.StretchWidth ) != 0 )
						mergableBounds[i].Width = rc.Right - specs[i].Width - mergableBounds[i].X;
					else
						mergableBounds[i].Width = specs[i].Width;
				}
				else
				{
					// With Right 110, Width 8 and X 20, the piece starts at 82, is 20 wide and
					// ends 8 short of the right edge.
					mergableBounds[i].X = rc.Right - specs[i].Width - specs[i].X;
					mergableBounds[i].Width = specs[i].X;
				}

				// The vertical placement mirrors the horizontal one: FromTop measures from the top
				// and StretchHeight stretches toward the bottom, otherwise the piece is anchored to
				// the bottom.
				if( ( specs[i].Sources & SourceFlags.FromTop ) != 0 )
				{
					mergableBounds[i].Y = specs[i].Y + rc.Y;
					if( ( specs[i].Sources & SourceFlags.StretchHeight ) != 0 )
						mergableBounds[i].Height = rc.Bottom - specs[i].Height - mergableBounds[i].Y;
					else
						mergableBounds[i].Height = specs[i].Height;
				}
				else
				{
					mergableBounds[i].Y = rc.Bottom - specs[i].Height - specs[i].Y;
					mergableBounds[i].Height = specs[i].Y;
				}
			}

			return mergableBounds;
		}

		/// <summary>
		/// The diagonal matrix scales each channel by the color's component over 255, so opaque
		/// white leaves bitmaps unchanged and lower alpha fades them.
		/// </summary>
		internal static ImageAttributes CreateTintAttributes( Color color )
		{
			ImageAttributes attr = new ImageAttributes();
			ColorMatrix matrix = new ColorMatrix();

			matrix.Matrix00 = color.R / 255.0f;
			matrix.Matrix11 = color.G / 255.0f;
			matrix.Matrix22 = color.B / 255.0f;
			matrix.Matrix33 = color.A / 255.0f;

			// Mirrored tile wrap keeps edge pixels from blending with transparent samples, or with
			// the opposite edge, when segments are stretched.
			attr.SetWrapMode( WrapMode.TileFlipXY );
			attr.SetColorMatrix( matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap );

			return attr;
		}

		/// <summary>
		/// Picks the color in this order: colorExternal when the border has MaskExternal, then the
		/// ambient color for the border's role when BaseColor is empty, and BaseColor otherwise.
		/// </summary>
		internal void UpdateColor(
			PainterBase border,
			Color colorExternal
		)
		{
			Color finalColor;

			if( ( border != null ) && ( ( border.Flags & PainterFlags.MaskExternal ) != 0 ) )
				finalColor = colorExternal;
			else
			{
				if( ( border != null ) && ( this.Ambient != null ) && this.BaseColor.IsEmpty )
					finalColor = this.Ambient.GetElementColor( border.ColorRole );
				else
					finalColor = this.BaseColor;
			}

			if( ( finalColor != this.ResolvedColor ) && ( this.TintAttributes != null ) )
			{
				this.TintAttributes.Dispose();
				this.TintAttributes = null;
			}

			if( this.TintAttributes == null )
			{
				this.ResolvedColor = finalColor;
				this.TintAttributes = CreateTintAttributes( finalColor );
			}
		}

		/// <summary>
		/// A zero InnerRect width returns false after any trim, leaving rc trimmed but not inset.
		/// </summary>
		public virtual bool TryApplyBounds(
			ref Rectangle rc,
			bool adjust,
			PainterBase border
		)
		{
			if( adjust )
				this.AdjustForBorders( ref rc, border );

			if( border.InnerRect.Width == 0 )
				return false;

			rc = this.InsetRectangle( ref rc, ref border.InnerRect );

			return true;
		}

		public virtual Color BorderColor
		{
			get
			{
				// Same fallback as UpdateColor, but it uses the constructor's painter and ignores
				// MaskExternal.
				if( ( this.Ambient != null ) && ( this.BaseColor.IsEmpty ) )
					return this.Ambient.GetElementColor( this.painter.ColorRole );

				return this.BaseColor;
			}
			set
			{
				// Dropping the tint forces the next UpdateColor to rebuild it; ResolvedColor is
				// left unchanged.
				this.BaseColor = value;
				if( this.TintAttributes != null )
					this.TintAttributes.Dispose();
				if( this.Adornment != null )
					this.Adornment.Color = value;
				this.TintAttributes = null;
			}
		}

		void IBorderPainter.DrawCorner(
			Graphics g,
			Point pt,
			ContentAlignment align
		)
		{
			DrawOption elem = this.GetDrawOption( align );

			// The piece is placed at pt with its measured size.
			Rectangle dummyRec = new Rectangle( pt, this.MeasureAdornment( elem ) );
			this.Paint( new GraphicsEx( g ), elem, ref dummyRec );
		}

		void IBorderPainter.DrawMiddle(
			Graphics g,
			Rectangle rc,
			ContentAlignment align
		)
		{
			// Only the top and bottom middles are painted as horizontal edges, with a step of 1.
			bool inversed = ( align == ContentAlignment.TopCenter ) || ( align == ContentAlignment.BottomCenter );
			this.PaintEdge( new GraphicsEx(g), this.GetDrawOption( align ), ref rc, 1, inversed );
		}

		Size IBorderPainter.GetSize(
			ContentAlignment align
		)
		{
			return this.MeasureAdornment( this.GetDrawOption( align ) );
		}

		private DrawOption GetDrawOption( ContentAlignment align )
		{
			switch( align )
			{
				case ContentAlignment.MiddleLeft:   return DrawOption.LeftEdge;
				case ContentAlignment.MiddleRight:  return DrawOption.RightEdge;
				case ContentAlignment.BottomLeft:   return DrawOption.BottomLeft;
				case ContentAlignment.BottomCenter: return DrawOption.BottomEdge;
				case ContentAlignment.BottomRight:  return DrawOption.BottomRight;
				case ContentAlignment.TopLeft:      return DrawOption.TopLeft;
				case ContentAlignment.TopCenter:    return DrawOption.TopEdge;
				case ContentAlignment.TopRight:     return DrawOption.TopRight;
			}
			// Alignments with no mapping, such as MiddleCenter, fall back to the default
			// DrawOption.
			return default( DrawOption );
		}
	}
}
