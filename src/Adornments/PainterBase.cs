using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
	/// <summary>
	/// Base for border painters loaded from a resource description; Load reads fields in a fixed
	/// order, so the file layout must match the read sequence exactly.
	/// </summary>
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
			// Default color role used when the description sets no BorderColor entry.
			ColorRole = (ElementColor) 3;
		}

		/// <summary>
		/// Reads four counts in x, y, width, height order.
		/// </summary>
		internal static Rectangle ReadRectangle (IImageLoader arg1)
		{
			int x = arg1.ReadShort ();
			int y = arg1.ReadShort ();
			int w = arg1.ReadShort ();
			int h = arg1.ReadShort ();
			return new Rectangle (x, y, w, h);
		}

		/// <summary>
		/// Accepts "a,r,g,b" or "r,g,b"; the three-part form is opaque. Empty or null input gives
		/// Transparent, any other part count gives Empty.
		/// </summary>
		internal static Color ParseColor (string arg2)
		{
			if (arg2 == null || arg2.Length == 0)
				return Color.Transparent;

			string[] v = arg2.Split (',');

			if (v.Length == 4)
				return Color.FromArgb (int.Parse (v[0]), int.Parse (v[1]), int.Parse (v[2]), int.Parse (v[3]));

			if (v.Length == 3)
				return Color.FromArgb (int.Parse (v[0]), int.Parse (v[1]), int.Parse (v[2]));

			return Color.Empty;
		}

		internal static Color ReadColor (IImageLoader arg1)
		{
			return ParseColor (arg1.ReadString ());
		}

		/// <summary>
		/// A zero count returns null rather than an empty array. Each cell takes five counts:
		/// sources, x, y, width, height.
		/// </summary>
		internal static BorderSpec[] ReadCells (IImageLoader arg1)
		{
			int i = arg1.ReadShort ();

			if (i == 0)
				return null;

			BorderSpec[] cells = new BorderSpec[i];

			for (int j = 0; j < i; j++)
			{
				cells[j].Sources = (SourceFlags) arg1.ReadShort ();
				cells[j].X = arg1.ReadShort ();
				cells[j].Y = arg1.ReadShort ();
				cells[j].Width = arg1.ReadShort ();
				cells[j].Height = arg1.ReadShort ();
			}

			return cells;
		}

		private static Enum ReadEnum (IImageLoader arg1, Type arg2)
		{
			string s = arg1.ReadString ();

			return (Enum) Enum.Parse (arg2, s, true);
		}

		/// <summary>
		/// Returns without reading anything when the loader is null or the description entry is
		/// absent, leaving the fields at their defaults.
		/// </summary>
		protected void Load (IImageLoader arg1, string arg2, string arg3)
		{
			if (arg1 == null)
				return;

			// With no explicit entry name, resolves one from arg2 with a ".txt" extension.
			if (arg3 == null)
				arg3 = arg1.Resolve (null, arg2, ".txt", LoadOptions.Quiet);

			if (!arg1.Contains (arg3))
				return;

			Flags = (PainterFlags) ReadEnum (arg1, typeof (PainterFlags));

			// The border style token appears only when this flag is set; ReadFlags skips the same
			// token.
			if ((Flags & PainterFlags.InternalRectObj) != 0)
				BorderStyle = (SimpleBorderType) ReadEnum (arg1, typeof (SimpleBorderType));

			if ((Flags & PainterFlags.BorderColor) != 0)
			{
				// A comma marks an explicit color; otherwise the token names an ElementColor role.
				string s = arg1.ReadString ();

				if (s.IndexOf (',') != -1)
					SolidColor = ParseColor (s);
				else
					ColorRole = (ElementColor) Enum.Parse (typeof (ElementColor), s, true);
			}

			// From here on the order of reads defines the file format; reordering any line shifts
			// every later field.
			FileName = arg1.ReadString ();
			Label = arg1.ReadString ();
			
			OuterRect = ReadRectangle (arg1);
			InnerRect = ReadRectangle (arg1);
			BorderRect = ReadRectangle (arg1);
			Padding = ReadRectangle (arg1);
			ShadowRect = ReadRectangle (arg1);
			Spacing = arg1.ReadShort ();
			FillRect = ReadRectangle (arg1);
			Offset = arg1.ReadShort ();
			BackRect = ReadRectangle (arg1);
			ForeRect = ReadRectangle (arg1);
			Cells = ReadCells (arg1);
			ClipRect = ReadRectangle (arg1);

			// A zero segment count leaves Segments null.
			int n = arg1.ReadShort ();

			if (n != 0)
			{
				this.Segments = new AdornmentDrawer[n];

				for (int i = 0; i < this.Segments.Length; i++)
					Segments[i] = new AdornmentDrawer (arg1);
			}

			// Gradient entries come after the segments and only when this flag is set.
			if ((Flags & PainterFlags.GradientList) != 0)
			{
				GradientMode = (LinearGradientMode) ReadEnum (arg1, typeof (LinearGradientMode));
				GradientColor = (ElementColor) ReadEnum (arg1, typeof (ElementColor));

				SecondaryCells = ReadCells (arg1);
			}

			// Images are read before Reset so subclasses can consume the remaining entries.
			LoadImages (arg1);
			arg1.Reset ();
		}

		protected virtual void LoadImages (IImageLoader arg1)
		{
		}

		/// <summary>
		/// Reads only the leading flags token, consuming the optional border style token, then
		/// resets the loader. Returns 0 when the entry is missing.
		/// </summary>
		public static PainterFlags ReadFlags (IImageLoader arg1, string arg2, out string arg3)
		{
			PainterFlags flags = 0;
			arg3 = null;

			if (arg1.Contains (arg2))
			{
				flags = (PainterFlags) ReadEnum (arg1, typeof (PainterFlags));

				if ((flags & PainterFlags.InternalRectObj) != 0)
					arg1.ReadString ();

				arg1.Reset ();
			}

			return flags;
		}
	}
}
