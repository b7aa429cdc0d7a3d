/*
 * Reads a painter's layout from a description supplied by an IImageLoader and keeps it in fields
 * that derived painters and renderers use. Load consumes values in a fixed order: flags, an
 * optional style and colour, names, a series of rectangles and shorts, cell lists, segment drawers
 * and optional gradient data. It then calls the LoadImages hook so a subclass can continue
 * reading, and finally resets the loader. ReadFlags peeks at the leading flags without loading the
 * rest.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
	internal abstract class PainterBase : IDisposable
	{
		internal Rectangle Padding, OuterRect, InnerRect, ClipRect, BorderRect, FillRect, ShadowRect;
		internal int Spacing, Offset;
		internal string Label, FileName;
		internal PainterFlags Flags;
		internal AdornmentDrawer[] Segments;
		internal BorderSpec[] Cells;
		internal Rectangle BackRect, ForeRect;
		internal SimpleBorderType BorderStyle;
		internal BorderSpec[] SecondaryCells;
		internal LinearGradientMode GradientMode;
		internal ElementColor GradientColor;
		internal Color SolidColor;
		internal ElementColor ColorRole;

		public abstract void Dispose ();
		public abstract BorderPainterBase CreateRenderer ();

		public PainterBase ()
		{
			// Load overrides this default only when the border-colour value is a role name.
			ColorRole = ElementColor.Shaded;
		}

		/// <summary>
		/// Consumes four shorts in x, y, width, height order.
		/// </summary>
		internal static Rectangle ReadRectangle (IImageLoader loader)
		{
			int x = loader.ReadShort ();
			int y = loader.ReadShort ();
			int w = loader.ReadShort ();
			int h = loader.ReadShort ();
			return new Rectangle (x, y, w, h);
		}

		/// <summary>
		/// Accepts "a,r,g,b" or "r,g,b"; the three-part form is opaque. Empty or null input gives
		/// Transparent, any other part count gives Empty.
		/// </summary>
		internal static Color ParseColor (string text)
		{
			if (text == null || text.Length == 0)
				return Color.Transparent;

			string[] parts = text.Split (',');

			if (parts.Length == 4)
				return Color.FromArgb (int.Parse (parts[0]), int.Parse (parts[1]), int.Parse (parts[2]), int.Parse (parts[3]));

			if (parts.Length == 3)
				return Color.FromArgb (int.Parse (parts[0]), int.Parse (parts[1]), int.Parse (parts[2]));

			return Color.Empty;
		}

		internal static Color ReadColor (IImageLoader loader)
		{
			return ParseColor (loader.ReadString ());
		}

		/// <summary>
		/// A leading count of zero gives null rather than an empty array. Otherwise each cell takes
		/// five shorts: source flags, x, y, width, height.
		/// </summary>
		internal static BorderSpec[] ReadCells (IImageLoader loader)
		{
			int count = loader.ReadShort ();

			if (count == 0)
				return null;

			BorderSpec[] cells = new BorderSpec[count];

			for (int i = 0; i < count; i++)
			{
				cells[i].Sources = (SourceFlags) loader.ReadShort ();
				cells[i].X = loader.ReadShort ();
				cells[i].Y = loader.ReadShort ();
				cells[i].Width = loader.ReadShort ();
				cells[i].Height = loader.ReadShort ();
			}

			return cells;
		}

		private static Enum ReadEnum (IImageLoader loader, Type type)
		{
			string s = loader.ReadString ();

			// Parsing ignores case, and for flag enums comma-separated names combine, e.g.
			// "InternalRectObj, ExtractBitmaps". An unknown name throws.
			return (Enum) Enum.Parse (type, s, true);
		}

		protected void Load (IImageLoader loader, string name, string entry)
		{
			// A null loader or a missing entry returns without reading, leaving every field at its
			// default.
			if (loader == null)
				return;

			// With no explicit entry name, resolves one from name with a ".txt" extension.
			if (entry == null)
				entry = loader.Resolve (null, name, ".txt", LoadOptions.Quiet);

			if (!loader.Contains (entry))
				return;

			Flags = (PainterFlags) ReadEnum (loader, typeof (PainterFlags));

			// The style value is present only when this flag is set, so this test decides the read
			// position for everything after it.
			if ((Flags & PainterFlags.InternalRectObj) != 0)
				BorderStyle = (SimpleBorderType) ReadEnum (loader, typeof (SimpleBorderType));

			if ((Flags & PainterFlags.BorderColor) != 0)
			{
				string s = loader.ReadString ();

				// A comma marks a literal colour, e.g. "255,0,0" becomes opaque red. Anything else
				// must name an ElementColor, and SolidColor then stays Empty.
				if (s.IndexOf (',') != -1)
					SolidColor = ParseColor (s);
				else
					ColorRole = (ElementColor) Enum.Parse (typeof (ElementColor), s, true);
			}

			FileName = loader.ReadString ();
			Label = loader.ReadString ();
			
			OuterRect = ReadRectangle (loader);
			InnerRect = ReadRectangle (loader);
			BorderRect = ReadRectangle (loader);
			Padding = ReadRectangle (loader);
			ShadowRect = ReadRectangle (loader);
			Spacing = loader.ReadShort ();
			FillRect = ReadRectangle (loader);
			Offset = loader.ReadShort ();
			BackRect = ReadRectangle (loader);
			ForeRect = ReadRectangle (loader);
			Cells = ReadCells (loader);
			ClipRect = ReadRectangle (loader);

			// Each AdornmentDrawer reads its own data from the loader; a zero count leaves
			// Segments null.
			int n = loader.ReadShort ();

			if (n != 0)
			{
				this.Segments = new AdornmentDrawer[n];

				for (int i = 0; i < this.Segments.Length; i++)
					Segments[i] = new AdornmentDrawer (loader);
			}

			if ((Flags & PainterFlags.GradientList) != 0)
			{
				GradientMode = (LinearGradientMode) ReadEnum (loader, typeof (LinearGradientMode));
				GradientColor = (ElementColor) ReadEnum (loader, typeof (ElementColor));

				SecondaryCells = ReadCells (loader);
			}

			// Subclass image loading runs before Reset because it reads frame lists from where the
			// layout ended.
			LoadImages (loader);
			loader.Reset ();
		}

		protected virtual void LoadImages (IImageLoader loader)
		{
		}

		/// <summary>
		/// Reads the flags, skips the style string for a rectangle-object entry, then resets. A
		/// missing entry gives no flags, and segments is always returned null.
		/// </summary>
		public static PainterFlags ReadFlags (IImageLoader loader, string entry, out string segments)
		{
			PainterFlags flags = 0;
			segments = null;

			if (loader.Contains (entry))
			{
				flags = (PainterFlags) ReadEnum (loader, typeof (PainterFlags));

				if ((flags & PainterFlags.InternalRectObj) != 0)
					loader.ReadString ();

				loader.Reset ();
			}

			return flags;
		}
	}
}
