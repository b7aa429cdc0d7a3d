using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
	internal abstract class BorderPainterBase : IBorderPainter
	{
		internal IAdornment Adornment;
		internal Color BaseColor;

		internal ImageAttributes TintAttributes;
		internal Color ResolvedColor;

		internal IFrameAmbient Ambient;
		PainterBase painter;

		public abstract void Paint(IGraphicsEx A_0, DrawOption A_1, ref Rectangle A_2);
		public abstract void PaintEdge(IGraphicsEx A_0, DrawOption A_1, ref Rectangle A_2, int A_3, bool A_4);
		public abstract Size MeasureAdornment(DrawOption A_0);
		public abstract void Render(ref PaintInfo A_0, ref Rectangle A_1);

		public BorderPainterBase(PainterBase A_0)
		{
			this.painter = A_0;
		}

		public virtual void ReleaseTintAttributes()
		{
			if( this.TintAttributes != null )
			{
				this.TintAttributes.Dispose();
				this.TintAttributes = null;
			}
		}

		public void SetSimpleBorder(SimpleBorderType A_0)
		{
			this.Adornment = new SimpleBorder(A_0);
		}

		internal void AdjustForBorders(
			ref Rectangle A_0,
			PainterBase A_1
		)
		{
			int sizeDif;
			if( A_1.Padding.Left > 0 )
			{
				Size boundSize = this.MeasureAdornment( DrawOption.TopLeft );
				int measuredHeight = A_0.Height - boundSize.Height;

				Size significantSize = this.MeasureAdornment( DrawOption.BottomLeft );
				sizeDif = measuredHeight - significantSize.Height;
				// Trims the height so the space between the two corner pieces is a whole multiple
				// of Padding.Left. Example: 100 left after the corners with Padding.Left 16
				// removes 4.
				A_0.Height -= sizeDif % A_1.Padding.Left;
			}

			if( A_1.Padding.Top > 0 )
			{
				Size boundSize = this.MeasureAdornment( DrawOption.TopLeft );
				int measuredHeight = A_0.Width - boundSize.Width;

				Size significantSize = this.MeasureAdornment( DrawOption.TopRight );
				sizeDif = measuredHeight - significantSize.Width;
				// The same trim for width, using the top and top-right corner sizes and
				// Padding.Top as the step.
				A_0.Width -= sizeDif % A_1.Padding.Top;
			}
		}

		internal Rectangle InsetRectangle(
			ref Rectangle A_0,
			ref Rectangle A_1
		)
		{
			return new Rectangle(
				A_0.Left + A_1.Left,
				A_0.Top + A_1.Top,
				A_0.Width - ( A_1.Left + A_1.Width ),
				A_0.Height - ( A_1.Top + A_1.Height )
			);
		}

		/// <summary>
		/// Returns null, not an empty array, when the spec array is null or has no entries, so
		/// callers must check for null.
		/// </summary>
		internal Rectangle[] ComputeSegmentBounds( BorderSpec[] A_0, Rectangle A_1 )
		{
			if( A_0 == null )
				return null;

			int mergableCount = A_0.Length;
			if( mergableCount == 0 )
				return null;

			Rectangle[] mergableBounds = new Rectangle[mergableCount];

			for( int i = 0; i < mergableCount; i ++ )
			{
				// With FromLeft set, X is an offset from the frame's left edge; otherwise the piece
				// is anchored to the right edge and its X field is used as the width.
				if( ( A_0[i].Sources & SourceFlags.FromLeft ) != 0 )
				{
					mergableBounds[i].X = A_0[i].X + A_1.X;
					if( ( A_0[i].Sources & SourceFlags.StretchWidth ) != 0 )
						mergableBounds[i].Width = A_1.Right - A_0[i].Width - mergableBounds[i].X;
					else
						mergableBounds[i].Width = A_0[i].Width;
				}
				else
				{
					mergableBounds[i].X = A_1.Right - A_0[i].Width - A_0[i].X;
					mergableBounds[i].Width = A_0[i].X;
				}

				// The vertical placement mirrors the horizontal one: FromTop measures from the top
				// and StretchHeight stretches toward the bottom, otherwise the piece is anchored to the
				// bottom.
				if( ( A_0[i].Sources & SourceFlags.FromTop ) != 0 )
				{
					mergableBounds[i].Y = A_0[i].Y + A_1.Y;
					if( ( A_0[i].Sources & SourceFlags.StretchHeight ) != 0 )
						mergableBounds[i].Height = A_1.Bottom - A_0[i].Height - mergableBounds[i].Y;
					else
						mergableBounds[i].Height = A_0[i].Height;
				}
				else
				{
					mergableBounds[i].Y = A_1.Bottom - A_0[i].Height - A_0[i].Y;
					mergableBounds[i].Height = A_0[i].Y;
				}
			}

			return mergableBounds;
		}

		internal static ImageAttributes CreateTintAttributes( Color A_0 )
		{
			ImageAttributes attr = new ImageAttributes();
			ColorMatrix matrix = new ColorMatrix();

			// A diagonal matrix scales each channel, including alpha, by the colour's share of
			// 255, so white leaves the image unchanged.
			matrix.Matrix00 = A_0.R / 255.0f;
			matrix.Matrix11 = A_0.G / 255.0f;
			matrix.Matrix22 = A_0.B / 255.0f;
			matrix.Matrix33 = A_0.A / 255.0f;

			// Mirrored tile wrap keeps edge pixels from blending with transparent samples, or with
			// the opposite edge, when segments are stretched.
			attr.SetWrapMode( WrapMode.TileFlipXY );
			attr.SetColorMatrix( matrix, ColorMatrixFlag.Default, ColorAdjustType.Bitmap );

			return attr;
		}

		internal void UpdateColor(
			PainterBase A_0,
			Color A_1
		)
		{
			Color finalColor;

			if( ( A_0 != null ) && ( ( A_0.Flags & PainterFlags.MaskExternal ) != 0 ) )
				finalColor = A_1;
			else
			{
				// An empty base colour means the colour is taken from the ambient by the painter's
				// role.
				if( ( A_0 != null ) && ( this.Ambient != null ) && this.BaseColor.IsEmpty )
					finalColor = this.Ambient.GetElementColor( A_0.ColorRole );
				else
					finalColor = this.BaseColor;
			}

			// Attributes are rebuilt only when the resolved colour changes, which keeps repeated
			// calls with the same colour cheap.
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

		public virtual bool TryApplyBounds(
			ref Rectangle A_0,
			bool A_1,
			PainterBase A_2
		)
		{
			if( A_1 )
				this.AdjustForBorders( ref A_0, A_2 );

			// A zero-width inner rectangle means there is no inset, and the rectangle stays as it
			// is apart from any border trimming.
			if( A_2.InnerRect.Width == 0 )
				return false;

			A_0 = this.InsetRectangle( ref A_0, ref A_2.InnerRect );

			return true;
		}

		public virtual Color BorderColor
		{
			get
			{
				if( ( this.Ambient != null ) && ( this.BaseColor.IsEmpty ) )
					return this.Ambient.GetElementColor( this.painter.ColorRole );

				return this.BaseColor;
			}
			set
			{
				this.BaseColor = value;
				if( this.TintAttributes != null )
					this.TintAttributes.Dispose();
				if( this.Adornment != null )
					this.Adornment.Color = value;
				// Cleared after the adornment update so the next UpdateColor rebuilds the tint
				// with the new colour.
				this.TintAttributes = null;
			}
		}

		void IBorderPainter.DrawCorner(
			Graphics A_0,
			Point A_1,
			ContentAlignment A_2
		)
		{
			DrawOption elem = this.GetDrawOption( A_2 );

			Rectangle dummyRec = new Rectangle( A_1, this.MeasureAdornment( elem ) );
			this.Paint( new GraphicsEx( A_0 ), elem, ref dummyRec );
		}

		void IBorderPainter.DrawMiddle(
			Graphics A_0,
			Rectangle A_1,
			ContentAlignment A_2
		)
		{
			// Top and bottom edges run horizontally, so they are passed as inversed.
			bool inversed = ( A_2 == ContentAlignment.TopCenter ) || ( A_2 == ContentAlignment.BottomCenter );
			this.PaintEdge( new GraphicsEx(A_0), this.GetDrawOption( A_2 ), ref A_1, 1, inversed );
		}

		Size IBorderPainter.GetSize(
			ContentAlignment A_0
		)
		{
			return this.MeasureAdornment( this.GetDrawOption( A_0 ) );
		}

		private DrawOption GetDrawOption( ContentAlignment A_0 )
		{
			switch( A_0 )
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
			// Alignments with no border piece, such as MiddleCenter, fall back to the default
			// option.
			return default( DrawOption );
		}
	}
}
