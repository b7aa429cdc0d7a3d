/*
 * Paints a rectangle with a GDI+ gradient built from a color list plus optional position and
 * factor arrays, and persists those settings through IPersistable. With more than two colors the
 * whole list becomes a ColorBlend; with two or fewer, ColorFrom and ColorTo are the endpoints, and
 * Position/Factor, or a default derived from EffectArea, form a Blend. RecalcLayout stores an area
 * rectangle that later Draw calls use as the gradient bounds, so layout must run before drawing
 * for that area to apply. Public setters tell an attached host through OnAdornmentDirty, and empty
 * endpoint colors fall back to the host's ambient foreground and background.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Collections;
using DravoTec.NetIEClient;
using DravoTec.NetIEClient.Internal;

namespace DravoTec.NetIEClient.Adornments
{
//=================================================================================================
//::
//::	GradientBackground
//::
//::	Frame gradient background
//::
//=================================================================================================

//::	---------------------------------------------------------------------------------------------
//::		Generic type converter to eliminate constructor info in PropertyBrowser
//::	---------------------------------------------------------------------------------------------
[TypeConverter(typeof(InstanceDescriptorConverter))]
public class GradientBackground : MarshalByRefObject, IAdornment, IPersistable, IBackgroundAdornment
{
	//::	---------------------------------------------------------------------------------------------
	//::		Default values
	//::	---------------------------------------------------------------------------------------------
	const int sc_DefEffectArea = 20;
	/// <summary>
	/// The serializer calls and the DefaultValue attributes below both use these defaults; the
	/// angle is in degrees and only the Angled type uses it.
	/// </summary>
	const float sc_DefAngle = 45.0f;

	//::	---------------------------------------------------------------------------------------------
	//::		Public collections
	//::	---------------------------------------------------------------------------------------------
	public class ColorCollection : ICollection
	{
		//::	---------------------------------------------------------------------------------------------
		public Color this[int n]
		{
			// An index past the end reads as Color.Empty rather than throwing.
			get			{ return n < items.Count ? (Color)items[n] : Color.Empty; }
			set
			{
				// Writing past the end pads with Color.Empty, so setting index 3 on a one-item
				// list gives [c0, Empty, Empty, value].
				while (items.Count <= n)
					items.Add(Color.Empty);
				items[n] = value;
			}
		}

		//::	-----------------------------------------------------------------------------------------
		internal Color ColorFrom
		{
			// ColorFrom is always slot 0.
			get			{ return (items.Count > 0) ? (Color)items[0] : Color.Empty; }
			set
			{
				if (items.Count > 0)
					items[0] = value;
				else
					items.Add(value);
			}
		}

		//::	-----------------------------------------------------------------------------------------
		internal Color ColorTo
		{
			// ColorTo is the last slot, but only once there are at least two items; a lone color
			// counts only as ColorFrom, so ColorTo then reads Empty.
			get			{ return (items.Count > 1) ? (Color)items[items.Count - 1] : Color.Empty; }
			set
			{
				if (items.Count > 1)
					items[items.Count - 1] = value;
				else
				{
					// On an empty list an Empty slot 0 is inserted first, so the value lands at
					// index 1 and does not become ColorFrom.
					if (items.Count == 0)
						items.Add(Color.Empty);
					items.Add(value);
				}
			}
		}

		//::	-----------------------------------------------------------------------------------------
		internal Color[] Array
		{
			// Returns a new Color[] copy, so changes to the array do not reach the list.
			get			{ return (Color[])items.ToArray(typeof(Color)); }
		}

		//-----------------------------------------------------------------------------------------------
		public ColorCollection()
		{
			items = new ArrayList();
		}

		//-----------------------------------------------------------------------------------------------
		public void Clear()
		{
			items.Clear();
		}

		//-----------------------------------------------------------------------------------------------
		public void Add(Color color)
		{
			items.Add(color);
		}

		//-----------------------------------------------------------------------------------------------
		void ICollection.CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}

		//-----------------------------------------------------------------------------------------------
		public int Count
		{
			get					{ return items.Count; }
		}

		//-----------------------------------------------------------------------------------------------
		bool ICollection.IsSynchronized
		{
			get					{ return items.IsSynchronized; }
		}

		//-----------------------------------------------------------------------------------------------
		object ICollection.SyncRoot
		{
			get					{ return items.SyncRoot; }
		}

		//-----------------------------------------------------------------------------------------------
		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		//-----------------------------------------------------------------------------------------------
		public void CopyTo(Color[]	array,	int	index)
		{
			items.CopyTo(array, index);
		}

		//::	-----------------------------------------------------------------------------------------
		internal IAdornmentHost host;
		/// <summary>
		/// Holds boxed Color values; Draw reads it through Count and CopyTo.
		/// </summary>
		internal ArrayList		items;
	}

	//-----------------------------------------------------------------------------------------------
	public class FloatCollection : ICollection
	{
		//::	-----------------------------------------------------------------------------------------
		public float this[int n]
		{
			// Reads past the end return 0, and writes past the end pad with 0f, as in
			// ColorCollection.
			get		{ return n < items.Count ? (float)items[n] : 0; }
			set
			{
				while (items.Count <= n)
					items.Add(0f);
				items[n] = value;

			}
		}

		//::	-----------------------------------------------------------------------------------------
		public FloatCollection()
		{
			items = new ArrayList();
		}

		//::	-----------------------------------------------------------------------------------------
		public void Clear()
		{
			items.Clear();
		}

		//::	-----------------------------------------------------------------------------------------
		public void Add(float f)
		{
			items.Add(f);
		}

		//-----------------------------------------------------------------------------------------------
		void ICollection.CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}

		//-----------------------------------------------------------------------------------------------
		public int Count
		{
			get					{ return items.Count; }
		}

		//-----------------------------------------------------------------------------------------------
		bool ICollection.IsSynchronized
		{
			get					{ return items.IsSynchronized; }
		}

		//-----------------------------------------------------------------------------------------------
		object ICollection.SyncRoot
		{
			get					{ return items.SyncRoot; }
		}

		//-----------------------------------------------------------------------------------------------
		IEnumerator IEnumerable.GetEnumerator()
		{
			return items.GetEnumerator();
		}

		//-----------------------------------------------------------------------------------------------
		public void CopyTo(float[] array, int index)
		{
			// Copies straight from the ArrayList into the typed array, so every stored item must
			// be a boxed float.
			items.CopyTo(array, index);
		}

		//::	-----------------------------------------------------------------------------------------
		internal ArrayList		items;
	}

	//::	-----------------------------------------------------------------------------------------
	//::	GradientBackground
	//::	-----------------------------------------------------------------------------------------
	public GradientBackground() : this(GradientType.Vertical)
	{ }

	//::	-----------------------------------------------------------------------------------------
	public GradientBackground(GradientType type)
	{
		// Position and Factor stay null here; Draw treats null as "use the EffectArea default".
		m_Colors = new ColorCollection();
		m_GradientType = type;
		m_Angle = sc_DefAngle;
		m_EffectArea = sc_DefEffectArea;
	}

	//::	-----------------------------------------------------------------------------------------
	//::		Debug identification stuff
	//::	-----------------------------------------------------------------------------------------
	public override string ToString()
	{	return "Gradient";
	}

	//::	-----------------------------------------------------------------------------------------
	//::		IPersistable optional override
	//::	-----------------------------------------------------------------------------------------
	void IPersistable.Serialize(bool bSerializing, IPersistBase serializator)
	{
		// The same sequence is used for loading and saving: bSerializing is not read here, and
		// each call passes the current value and assigns the result back to the field.
		m_GradientType = (GradientType)serializator.Serialize("Type", (Enum)m_GradientType, GradientType.Vertical);
		serializator.Serialize("Angle", ref m_Angle, sc_DefAngle);
		serializator.Serialize("EffectArea", ref m_EffectArea, sc_DefEffectArea);
		m_Colors = (ColorCollection)serializator.Serialize("Colors", m_Colors, null,
			ObjFlags.Predefined | ObjFlags.AutoCreate);
		// Position and Factor may still be null when passed, and whatever the serializer returns
		// replaces them.
		m_Position = (FloatCollection)serializator.Serialize("Position", m_Position, null,
			ObjFlags.Predefined | ObjFlags.AutoCreate);
		m_Factor = (FloatCollection)serializator.Serialize("Factor", m_Factor, null,
			ObjFlags.Predefined | ObjFlags.AutoCreate);
	}

	//-----------------------------------------------------------------------------------------------
	public void Draw(Graphics g, Rectangle r, Color clrExternal)
	{
		// Wraps a plain Graphics and runs the frame drawing path with fresh AdornmentInfo and
		// PaintInfo; r is a local copy, so the caller's rectangle is not changed.
		GraphicsEx gx = new GraphicsEx(g);
		AdornmentInfo adi = new AdornmentInfo();
		adi.clrExternal = clrExternal;
		PaintInfo pi = new PaintInfo();
		pi.adornment = this;
		pi.gx = gx;
		((IAdornment)this).Draw(AdornmentItem.Frame, gx, ref r, ref adi, ref pi);
		// Detaches the caller's Graphics from the wrapper once drawing is done; g still belongs to
		// the caller.
		gx.Graphics = null;
	}

	//::	---------------------------------------------------------------------------------------------
	//::	IAdornment.Draw
	//::	---------------------------------------------------------------------------------------------
	AdornmentFlags IAdornment.Draw(AdornmentItem item, IGraphicsEx gx, ref Rectangle r,
		ref AdornmentInfo adi, ref PaintInfo pi)
	{
		Rectangle				rInt;
		Blend					biBound = null;
		ColorBlend				cbBound = null;
		float[]					arrColors;
		Color[]					arrBound;
		float					fDelta;
		int						i;
		float[]					biPositions = null;
		float[]					biFactors = null;
		Brush					brush = null;
		Color					clr1, clr2;
		bool					bPathBrush;
		LinearGradientMode		mode;
		LinearGradientBrush		brushLinear;
		GraphicsPath			path;
		PathGradientBrush		brushPath;
		SolidBrush				brushSolid;

		// Picks rInt, the gradient bounds. With a stored area and the Border bit clear, the area
		// is made relative to r plus the offset: area X 50, r.X 10, offset X 5 gives rInt.X 35.
		// With Border set but Inside clear r is used, and with both set the stored area is used as
		// is.
		if (!m_rsArea.IsEmpty)
		{
			rInt = m_rsArea;						// Interior rectangle for boundary blend
			if ((pi.paintBar & PaintBar.Border) == 0)
			{
				rInt.X = m_rsArea.X - (r.X + adi.ptOffset.X);
				rInt.Y = m_rsArea.Y - (r.Y + adi.ptOffset.Y);
			}
			else if ((pi.paintBar & PaintBar.Inside) == 0)
				rInt = r;
		}
		else
			rInt = r;

		// A zero-width or zero-height rectangle cannot construct a LinearGradientBrush, so nothing
		// is painted.
		if (rInt.Width == 0 || rInt.Height == 0)
			return AdornmentFlags.Opaque;

		// More than two colors means every color is a boundary color in a ColorBlend, and
		// Position/Factor blending is not used.
		if (m_Colors.Count > 2)						// If these are boundary colors, make bound blend
		{
			arrBound = new Color[m_Colors.Count];
			m_Colors.CopyTo(arrBound, 0);

			// User positions are used only when there is exactly one per color; otherwise they are
			// spaced evenly.
			if (m_Position != null &&					// Positions given for every color
				m_Position.Count == arrBound.Length)
			{
				arrColors = new float[m_Position.Count];
				m_Position.CopyTo(arrColors, 0);
			}
			else
			{
				arrColors = new float[arrBound.Length];
				// For 4 colors fDelta is 1/3, giving 0, 0.333, 0.667, 1; the last entry is forced
				// to 1.0 so rounding cannot leave it short.
				fDelta = 1.0f / (arrColors.Length - 1);	// Evenly spaced positions for boundary colors
				for (i = 0; i < arrColors.Length; i++)
					arrColors[i] = i * fDelta;
				arrColors[arrColors.Length - 1] = 1.0f;
			}

			cbBound = new ColorBlend(arrBound.Length);
			cbBound.Colors = arrBound;
			cbBound.Positions = arrColors;
		}
		else
		{
			// With two or fewer colors a Blend shapes the single ramp between clr1 and clr2. A
			// non-null Position is used at whatever length it has.
			if (m_Position != null)					// Position blend from collection
			{
				biPositions = new float[m_Position.Count];
				m_Position.CopyTo(biPositions, 0);
			}
			else if (m_EffectArea != 100)
			{										// Temporal positions for effect area
				// The default positions are [0, EffectArea/100, 1], so 20 gives [0, 0.2, 1]. With
				// factors [0, 1, 1] the ramp completes over the first 20% and holds the end color
				// after that. At 100 no Blend is made and the brush keeps its plain linear ramp.
				arrColors = new float[3];
				arrColors[1] = m_EffectArea / 100.0f;
				arrColors[2] = 1.0f;
				biPositions = arrColors;
			}

			if (m_Factor != null)					// Create factor blend from collection
			{
				biFactors = new float[m_Factor.Count];
				m_Factor.CopyTo(biFactors, 0);
			}
			else if (m_EffectArea != 100)
			{										// Create temporal factor blend for effect area
				arrColors = new float[3];
				arrColors[1] = 1.0f;				// Set to max
				arrColors[2] = 1.0f;
				biFactors = arrColors;
			}

			// A Blend is applied only when both arrays exist and their lengths match. A four-entry
			// Position with the default three factors, or Position set while Factor is null and
			// EffectArea is 100, leaves the plain ramp.
			if (biFactors != null && biPositions != null && biFactors.Length == biPositions.Length)
			{
				biBound = new Blend(biPositions.Length);
				biBound.Factors = biFactors;
				biBound.Positions = biPositions;
			}
		}

		// These are read through the public properties so the ambient fallback colors apply.
		clr1 = ColorFrom;
		clr2 = ColorTo;

		bPathBrush = false;
		// The mode is used only by the four linear types; Angled and Radial ignore it.
		mode = LinearGradientMode.Horizontal;
		switch (m_GradientType)
		{
			case GradientType.Horizontal:
				mode = LinearGradientMode.Horizontal;
				break;
			case GradientType.Vertical:
				mode = LinearGradientMode.Vertical;
				break;
			case GradientType.BackwardDiagonal:
				mode = LinearGradientMode.BackwardDiagonal;
				break;
			case GradientType.ForwardDiagonal:
				mode = LinearGradientMode.ForwardDiagonal;
				break;
		}

		// Linear types use rInt as the gradient rectangle; Radial builds a path brush over the
		// ellipse inscribed in rInt.
		switch (m_GradientType)
		{
			case GradientType.Horizontal:
			case GradientType.Vertical:
			case GradientType.BackwardDiagonal:
			case GradientType.ForwardDiagonal:
				brushLinear = new LinearGradientBrush(rInt, clr1, clr2, mode);
				if (biBound != null)
					brushLinear.Blend = biBound;
				else if (cbBound != null)
					brushLinear.InterpolationColors = cbBound;
				brush = brushLinear;
				break;
			case GradientType.Angled:
				// m_Angle is in degrees, measured clockwise from the x-axis.
				brushLinear = new LinearGradientBrush(rInt, clr1, clr2, m_Angle, true);
				if (biBound != null)
					brushLinear.Blend = biBound;
				else if (cbBound != null)
					brushLinear.InterpolationColors = cbBound;
				brush = brushLinear;
				break;
			case GradientType.Radial:
				path = new GraphicsPath();
				path.AddEllipse(rInt);
				brushPath = new PathGradientBrush(path);
				if (biBound != null)
					brushPath.Blend = biBound;
				else if (cbBound != null)
					brushPath.InterpolationColors = cbBound;
				brush = brushPath;
				// For Radial, ColorFrom is the edge color and ColorTo the center color, the
				// reverse of the start-to-end order of the linear types.
				brushPath.SurroundColors = new Color[] { clr1 };
				brushPath.CenterColor = clr2;
				// The path is disposed once the brush has been built from it.
				path.Dispose();
				bPathBrush = true;
				break;
		}

		// A GradientType not handled above leaves brush null, so nothing is painted but Opaque is
		// still reported.
		if (brush == null)
			return AdornmentFlags.Opaque;

		// The path brush paints only inside the ellipse, so r is first filled with the edge color
		// so the corners match it.
		if (bPathBrush)
		{								// Fill corners outside the ellipse with the surround color
			brushSolid = new SolidBrush(clr1);
			gx.FillRectangle(brushSolid, r);
			brushSolid.Dispose();
		}

		// The fill covers r, not rInt, so when the stored area is smaller than r the gradient is
		// laid out over that area and r is filled with the brush.
		gx.FillRectangle(brush, r);
		brush.Dispose();
		// Every path reports Opaque, including the early exits that paint nothing.
		return AdornmentFlags.Opaque;
	}

	//::	-----------------------------------------------------------------------------------------
	//::	IAdornment.RecalcLayout
	//::	-----------------------------------------------------------------------------------------
	void IAdornment.RecalcLayout(AdornmentItem item, ref Rectangle r, ref Rectangle rsArea, int space)
	{
		// Only rsArea is kept, for the next Draw; r and space are ignored.
		m_rsArea = rsArea;
	}

	//::	-----------------------------------------------------------------------------------------
	//::	IAdornment.GetInternalOffset
	//::	-----------------------------------------------------------------------------------------
	void IAdornment.GetInternalOffset(IAdornment adm, DockArea area, out int dx, out int dy)
	{
		// This adornment adds no offset for other adornments.
		dx = dy = 0;
	}

	//::	---------------------------------------------------------------------------------------------
	//::		private members
	//::	---------------------------------------------------------------------------------------------
	ColorCollection			m_Colors;
	/// <summary>
	/// Null means no explicit positions; the Position getter creates the list on first read.
	/// </summary>
	FloatCollection			m_Position;
	FloatCollection			m_Factor;
	/// <summary>
	/// Set by RecalcLayout; empty means Draw uses the passed rectangle as gradient bounds.
	/// </summary>
	Rectangle				m_rsArea;
	IAdornmentHost			m_Host;
	GradientType			m_GradientType;
	float					m_Angle;
	/// <summary>
	/// The property setter keeps this in 0..100, but deserialization writes it directly.
	/// </summary>
	int						m_EffectArea;

	//::	---------------------------------------------------------------------------------------------
	//::		IAdornment properties
	//::	---------------------------------------------------------------------------------------------
	AdornmentFlags IAdornment.Flags
	{
		// No flags are reported.
		get				{ return 0; }
	}

	//::	-----------------------------------------------------------------------------------------
	IAdornmentHost IAdornment.Host
	{
		get				{ return m_Host; }
		set
		{
			m_Host = value;
			// The host is also stored on the color collection.
			m_Colors.host = value;
		}
	}

	//::	-----------------------------------------------------------------------------------------
	Color IAdornment.Color
	{
		// Reads and writes raw slot 0, with no ambient fallback and no dirty notification, unlike
		// the public ColorFrom.
		get				{ return m_Colors.ColorFrom; }
		set				{ m_Colors.ColorFrom = value; }
	}


	//::	---------------------------------------------------------------------------------------------
	//::	IAdornment (ambient color-aware) coding methods
	//::	---------------------------------------------------------------------------------------------
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public String AssemblyName
	{
		// Returns the short name of this type's assembly; the setter discards its value, and
		// ShouldSerializeAssemblyName keeps it out of designer code.
		get		{ return GetType().Assembly.GetName().Name; }
		set		{ }
	}
	
	//-------------------------------------------------------------------------------------------------
	[
		EldevexDescription("GradientBackground.ColorFrom"),
		NotifyParentProperty(true)
	]
	public Color ColorFrom
	{
		get
		{
			// An empty slot 0 with a host that has a FrameAmbient yields the ambient foreground
			// color; FrameAmbient is cast to IAmbientDisplay.
			Color clr = m_Colors.ColorFrom;
			if (clr.IsEmpty && m_Host != null && m_Host.FrameAmbient != null)
				return ((IAmbientDisplay)m_Host.FrameAmbient).GetElementColor(ElementColor.Foreground);
			return clr;
		}
		set
		{
			// Writes the raw slot and then asks the host, if any, to redraw.
			m_Colors.ColorFrom = value;
			if (m_Host != null)
				m_Host.OnAdornmentDirty(false, false);
		}
	}

	//-------------------------------------------------------------------------------------------------
	[
		EldevexDescription("GradientBackground.ColorTo"),
		NotifyParentProperty(true)
	]
	public Color ColorTo
	{
		get
		{
			Color clr = m_Colors		.ColorTo;
			if (clr.IsEmpty && m_Host != null && m_Host.FrameAmbient != null)
				return ((IAmbientDisplay)m_Host.FrameAmbient).GetElementColor(ElementColor.Background);
			return clr;
		}
		set
		{
			m_Colors.ColorTo = value;
			if (m_Host != null)
				m_Host.OnAdornmentDirty(false, false);
		}
	}

	//::	---------------------------------------------------------------------------------------------
	//::	public properties
	//::	---------------------------------------------------------------------------------------------
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public ColorCollection	Colors						{ get { return m_Colors; } }

	/// <summary>
	/// Reading Position creates an empty list, so afterwards Draw no longer sees null. An empty
	/// list with the default three factors fails the length check, and the EffectArea ramp stops
	/// applying.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public FloatCollection	Position
						{
								get
								{
									if (m_Position == null)
										m_Position = new FloatCollection();
									return m_Position;
								}
						}

	/// <summary>
	/// Reading Factor likewise creates an empty list and replaces the EffectArea default factors.
	/// </summary>
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
	public FloatCollection	Factor
						{
								get
								{
									if (m_Factor == null)
										m_Factor = new FloatCollection();
									return m_Factor;
								}
						}

	[
		EldevexDescription("GradientBackground.Angle"),
		NotifyParentProperty(true),
		DefaultValue(45.0f)
	]
	public float Angle
	{
		get			{ return m_Angle; }
		set
		{
			// The angle is stored unnormalized; the brush interprets it in degrees.
			m_Angle = value;
			if (m_Host != null)
				m_Host.OnAdornmentDirty(false, false);
		}
	}

	[
		EldevexDescription("GradientBackground.Type"),
		NotifyParentProperty(true),
		DefaultValue(GradientType.Vertical)
	]
	public GradientType Type
	{
		get					{ return m_GradientType; }
		set
		{
			// A change of type takes effect at the next Draw; the host is asked to redraw.
			m_GradientType = value;
			if (m_Host != null)
				m_Host.OnAdornmentDirty(false, false);
		}
	}

	/// <summary>
	/// Values are clamped to 0..100: 150 becomes 100 and -5 becomes 0.
	/// </summary>
	[
		EldevexDescription("GradientBackground.Type"),
		NotifyParentProperty(true),
		DefaultValue(sc_DefEffectArea)
	]
	public int EffectArea
	{
		get					{ return m_EffectArea; }
		set
		{
			m_EffectArea = Math.Min(value, 100);
			m_EffectArea = Math.Max(m_EffectArea, 0);
			if (m_Host != null)
				m_Host.OnAdornmentDirty(false, false);
		}
	}

	//::	-------------------------------------------------------------------------------------------------
	[EditorBrowsable(EditorBrowsableState.Never)]
	public bool ShouldSerializeColorFrom()
	{
		// ColorFrom is written only when slot 0 exists and is not Empty.
		if (m_Colors.Count == 0)
			return false;
		return !m_Colors[0].IsEmpty;
	}

	//-------------------------------------------------------------------------------------------------
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ResetColorFrom()
	{	if (m_Colors.Count != 0)
			m_Colors[0] = Color.Empty;
	}

	//-------------------------------------------------------------------------------------------------
	[EditorBrowsable(EditorBrowsableState.Never)]
	public bool ShouldSerializeColorTo()
	{	int		n = m_Colors.Count;
		// Needs at least two items, matching the ColorTo getter's rule.
		if (n <= 1)
			return false;
		return !m_Colors[n - 1].IsEmpty;
	}
	
	//-------------------------------------------------------------------------------------------------
	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ResetColorTo()
	{	int		n = m_Colors.Count;
		// Reset sets the slot to Empty instead of removing it, so Count stays the same and the
		// ambient fallback applies.
		if (n > 1)
			m_Colors[n - 1] = Color.Empty;
	}

	//-------------------------------------------------------------------------------------------------
	[EditorBrowsable(EditorBrowsableState.Never)]
	public bool ShouldSerializeAssemblyName()
	{	return false;	}

	//-------------------------------------------------------------------------------------------------
	void IDisposable.Dispose()
	{ }
}

}
