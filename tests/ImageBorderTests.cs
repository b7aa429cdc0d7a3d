/*
 * Tests ImageBorder and the BorderPainter, renderer and SpriteSheet types beneath it, using stock
 * frame sets and also .resources files written to the temp folder. Describe encodes a border
 * description in the form the reader expects, and PlainFrame builds one with fourteen 8-pixel
 * frames. WriteBorderFile stores that description beside a transparent ImgBorder.bmp and a white
 * ImgMask.bmp. The tests check drawn pixels, laid-out rectangles, host notifications,
 * field-by-field parsing, tint resolution and segment placement, mostly on a 60 by 40 rectangle
 * where an 8-pixel ring is easy to count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Resources;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class ImageBorderTests
  {
    /// <summary>
    /// A description as PainterBase.Load reads it: each string a BinaryWriter string, each number
    /// an Int16.
    /// </summary>
    static string Describe(params object[] items)
    {
      // Numbers are unboxed as int before narrowing, because a boxed int cannot unbox straight to
      // short; values outside the Int16 range wrap silently. The Base64 text lets the binary
      // description be stored as a string resource.
      MemoryStream ms = new MemoryStream();
      BinaryWriter w = new BinaryWriter(ms);
      foreach (object item in items)
        if (item is string)
          w.Write((string)item);
        else
          w.Write((short)(int)item);
      return Convert.ToBase64String(ms.ToArray());
    }

    /// <summary>
    /// A plain frame: 8-pixel frames 1 to 14 in both layers, the given padding, no segments.
    /// </summary>
    static string PlainFrame(int padLeft, int padTop)
    {
      List<object> d = new List<object> { "0", "ImgBorder.bmp", "File" };
      d.AddRange(new object[] { 0, 0, 0, 0, 0, 0, 0, 0, 8, 8, 8, 8, padLeft, padTop, 0, 0, 0, 0, 8, 0, 8 });
      d.AddRange(new object[] { 0, 0, 0, 8, 8, 0, 0, 0, 0, 8, 8, 8, 8, 0, 0, 0, 0, 0, 0 });
      // This frame list has 15 slots and 14 entries, each an index plus x, y, width and height,
      // and it ends with -1. Slot 0 stays empty, and frame i sits in a 4-wide grid of 8-pixel
      // cells: frame 1 is at (0,0), frame 5 at (0,8) and frame 14 at (8,24).
      d.AddRange(new object[] { 15, 14 });
      for (int i = 1; i < 15; i++)
        d.AddRange(new object[] { i, (i - 1) % 4 * 8, (i - 1) / 4 * 8, 8, 8 });
      d.Add(-1);
      return Describe(d.ToArray());
    }

    static Bitmap Filled(Color color)
    {
      Bitmap bmp = new Bitmap(32, 32);
      using (Graphics g = Graphics.FromImage(bmp))
        g.Clear(color);
      return bmp;
    }

    /// <summary>
    /// Writes name.resources with name.txt, a transparent ImgBorder.bmp and a white ImgMask.bmp.
    /// </summary>
    static string WriteBorderFile(string name, string description)
    {
      // The description entry is named after the file, while the two bitmaps use fixed names. The
      // white mask is the part the tint recolours, since tint attributes turn white into the tint
      // colour.
      string path = Path.Combine(Path.GetTempPath(), name + ".resources");
      using (ResourceWriter w = new ResourceWriter(path))
      {
        w.AddResource(name + ".txt", description);
        w.AddResource("ImgBorder.bmp", Filled(Color.Transparent));
        w.AddResource("ImgMask.bmp", Filled(Color.White));
      }
      return path;
    }

    static BorderPainter StockPainter(ImageBorderType type, string set)
    {
      // Loads the stock description named after the type from the given set's resources under the
      // Res. prefix. The same reader is passed in both loader slots.
      using (ResourceFileReader loader = new ResourceFileReader("Res.", set))
        return new BorderPainter(loader, null, loader, type.ToString(), null, null);
    }

    [Fact]
    public void EveryStockTypeDrawsItsFrameInTheColourGiven()
    {
      foreach (ImageBorderType type in Enum.GetValues(typeof(ImageBorderType)))
      {
        ImageBorder border = new ImageBorder(type, Color.Red);
        using (Canvas c = new Canvas())
        {
          border.Draw(c.Gx.Graphics, new Rectangle(0, 0, 60, 40), Color.Transparent);
          Assert.Equal(Color.Red.ToArgb(), c[3, 3].ToArgb());
          Assert.Equal(Color.Red.ToArgb(), c[30, 37].ToArgb());
          Assert.Equal(Color.Red.ToArgb(), c[57, 20].ToArgb());
          // Alpha 0 at the centre shows that the frame leaves its interior unpainted.
          Assert.Equal(0, c[30, 20].A);
        }
      }
    }

    [Fact]
    public void ABorderFromAResourcesFileDrawsLikeAStockOne()
    {
      ImageBorder border = new ImageBorder(WriteBorderFile("plainframe", PlainFrame(0, 0)));
      border.Color = Color.Lime;
      using (Canvas c = new Canvas())
      {
        border.Draw(c.Gx.Graphics, new Rectangle(0, 0, 60, 40), Color.Transparent);
        Assert.Equal(Color.Lime.ToArgb(), c[3, 3].ToArgb());
        Assert.Equal(0, c[30, 20].A);
      }
      // Naming the description entry instead of the .resources file throws a plain Exception, and
      // Assert.Throws matches that exact type only.
      Assert.Throws<Exception>(() => new ImageBorder("plainframe.txt"));
    }

    [Fact]
    public void TheDescriptionIsReadFieldByFieldInItsOrder()
    {
      List<object> d = new List<object> { "InternalRectObj, BorderColor", "Etched", "200,10,20,30", "Img", "Label" };
      // The numbers run 1 to 38 in order, so each assertion pins one field's position. OuterRect
      // takes 1 to 4, ShadowRect 17 to 20, Spacing 21, Offset 26, BackRect 27 to 30 and ForeRect
      // 31 to 34.
      for (int i = 1; i <= 30; i++)
        d.Add(i);
      // After ForeRect come one cell with sources 3, read as FromLeft plus FromTop, at (1,2,3,4),
      // and then ClipRect 35 to 38.
      d.AddRange(new object[] { 31, 32, 33, 34, 1, 3, 1, 2, 3, 4, 35, 36, 37, 38 });
      // Next come one segment, element 1 read as Tab, at (5,6,7,8), and then a two-slot frame list
      // whose slot 1 at (0,0,8,8) becomes the mask's TopLeft frame.
      d.AddRange(new object[] { 1, 1, 5, 6, 7, 8, 2, 1, 1, 0, 0, 8, 8, -1 });
      string path = WriteBorderFile("described", Describe(d.ToArray()));
      BorderPainter p;
      using (ResourceFileReader r = new ResourceFileReader(null, path))
        p = new BorderPainter(r, null, r, "x", "described.txt", null);

      Assert.Equal(PainterFlags.InternalRectObj | PainterFlags.BorderColor | (PainterFlags)0x3000000, p.Flags);
      Assert.Equal(SimpleBorderType.Etched, p.BorderStyle);
      // The colour text is read alpha first, and a three-part string gives an opaque colour.
      Assert.Equal(Color.FromArgb(200, 10, 20, 30), p.SolidColor);
      Assert.Equal(new Rectangle(1, 2, 3, 4), p.OuterRect);
      Assert.Equal(new Rectangle(17, 18, 19, 20), p.ShadowRect);
      Assert.Equal(21, p.Spacing);
      Assert.Equal(26, p.Offset);
      Assert.Equal(new Rectangle(27, 28, 29, 30), p.BackRect);
      Assert.Equal(new Rectangle(31, 32, 33, 34), p.ForeRect);
      Assert.Equal(SourceFlags.FromLeft | SourceFlags.FromTop, p.Cells[0].Sources);
      Assert.Equal(new Rectangle(1, 2, 3, 4), new Rectangle(p.Cells[0].X, p.Cells[0].Y, p.Cells[0].Width, p.Cells[0].Height));
      Assert.Equal(new Rectangle(35, 36, 37, 38), p.ClipRect);
      Assert.Equal(AdornmentElement.Tab, p.Segments[0].element);
      Assert.Equal(new Rectangle(5, 6, 7, 8), p.Segments[0].bounds);
      Assert.Equal(new Rectangle(0, 0, 8, 8), p.MaskSprite.GetFrame(DrawOption.TopLeft).Bounds);
      Assert.Equal(SimpleBorderType.Etched, ((SimpleBorder)p.CreateRenderer().Adornment).Type);
      Assert.Equal(Color.FromArgb(200, 10, 20, 30), p.CreateRenderer().BaseColor);
      Assert.Equal(Color.FromArgb(10, 20, 30), PainterBase.ParseColor("10,20,30"));
    }
    [Fact]
    public void InAHostTheFrameTakesTheAmbientColourAndDrawsTheHostsSegments()
    {
      FrameHost host = new FrameHost();
      IAdornment border = new ImageBorder(ImageBorderType.RoundedCaption);
      border.Host = host;
      Assert.Equal((ElementColor)0, host.ElementInfo[AdornmentElement.Tab]);

      Rectangle rc = new Rectangle(0, 0, 60, 40), client = rc;
      border.RecalcLayout(AdornmentItem.Clear, ref rc, ref client, 0);
      // The 8-pixel ring trims 60 by 40 down to 44 by 24. The caption then takes another 12 off
      // the top of the client, and the host is asked to draw its Tab.
      Assert.Equal(new Rectangle(8, 8, 44, 24), rc);
      Assert.Equal(new Rectangle(8, 20, 44, 12), client);
      Assert.Equal(new[] { AdornmentElement.Tab }, host.DrawnElements.ToArray());

      using (Canvas c = new Canvas())
      {
        c.Info.host = host;
        Assert.Equal(new Rectangle(8, 8, 44, 24), c.Draw(border, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40)));
        // The ring takes the host's SteelBlue as its ambient tint, the caption row shows Navy, and
        // the interior stays transparent.
        Canvas.Near(Color.SteelBlue, c[3, 3], 1);
        Canvas.Near(Color.SteelBlue, c[57, 37], 1);
        Assert.Equal(Color.Navy.ToArgb(), c[30, 14].ToArgb());
        Assert.Equal(0, c[30, 30].A);
      }
      border.Host = null;
      Assert.Null(border.Host);
    }

    [Fact]
    public void EachDockAreaPaintsItsStripAndTakesItsRoom()
    {
      // In red, Arch paints an 8-pixel strip on the dock side named by nParam and returns the rest
      // of the area.
      IAdornment border = new ImageBorder(ImageBorderType.Arch, Color.Red);
      // By DockArea: Left, Top, Right, Bottom.
      Rectangle[] strips = { new Rectangle(0, 0, 8, 40), new Rectangle(0, 0, 60, 8), new Rectangle(52, 0, 8, 40), new Rectangle(0, 32, 60, 8) };
      Rectangle[] rooms = { new Rectangle(8, 0, 52, 40), new Rectangle(0, 8, 60, 32), new Rectangle(0, 0, 52, 40), new Rectangle(0, 0, 60, 32) };
      foreach (DockArea area in Enum.GetValues(typeof(DockArea)))
      {
        Rectangle strip = strips[(int)area];
        using (Canvas c = new Canvas())
        {
          // The frame is drawn first, as a host does, and sets the tint.
          c.Draw(border, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
          // Clearing here means only pixels from the Offset pass get counted.
          c.Gx.Graphics.Clear(Color.Transparent);
          c.Info.nParam = (int)area;
          Rectangle rc = c.Draw(border, AdornmentItem.Offset, new Rectangle(0, 0, 60, 40));
          // Counting red pixels against the strip's area proves nothing is painted outside the
          // strip.
          Assert.Equal(strip.Width * strip.Height, c.Count(Color.Red));
          Assert.Equal(Color.Red.ToArgb(), c[strip.X, strip.Y].ToArgb());
          Assert.Equal(Color.Red.ToArgb(), c[strip.Right - 1, strip.Bottom - 1].ToArgb());
          Assert.Equal(rooms[(int)area], rc);
        }

        Rectangle r = new Rectangle(0, 0, 60, 40), client = r;
        // Layout with the area as parameter must agree with what Draw returned, and it keeps the
        // client the same size.
        border.RecalcLayout(AdornmentItem.Offset, ref r, ref client, (int)area);
        Assert.Equal(rooms[(int)area], r);
        Assert.Equal(r.Size, client.Size);
      }

      int n, nEnd;
      border.GetInternalOffset(null, DockArea.Top, out n, out nEnd);
      Assert.Equal(new[] { 0, 8 }, new[] { n, nEnd });
      border.GetInternalOffset(null, DockArea.Left, out n, out nEnd);
      Assert.Equal(new[] { 0, 0 }, new[] { n, nEnd });
      Assert.Equal(AdornmentFlags.Internal | AdornmentFlags.InnerLine, border.Flags);
    }

    [Fact]
    public void EachBarsBackPieceIsPaintedUnderItAndTheRestKept()
    {
      IAdornment border = new ImageBorder(ImageBorderType.RoundedCaption);
      // By DockArea: Left, Top, Right, Bottom; each bar at its side of the back area {8,8,84,44}.
      Rectangle[] bars = { new Rectangle(8, 8, 12, 44), new Rectangle(8, 8, 84, 12), new Rectangle(80, 8, 12, 44), new Rectangle(8, 40, 84, 12) };
      Rectangle[] rests = { new Rectangle(28, 8, 64, 44), new Rectangle(8, 28, 84, 24), new Rectangle(8, 8, 64, 44), new Rectangle(8, 8, 84, 24) };
      foreach (DockArea area in Enum.GetValues(typeof(DockArea)))
      {
        Rectangle bar = bars[(int)area];
        using (Canvas c = new Canvas(100, 60))
        {
          c.Info.bNoBack = false;
          c.Info.bNoAdornment = true;
          c.Info.clrBack = Color.Lime;
          // With the back allowed and the frame suppressed, only the lime piece under the bar is
          // painted.
          c.Info.rBack = new Rectangle(8, 8, 84, 44);
          c.Info.nParam = (int)area;
          c.Draw(border, AdornmentItem.Offset, bar);
          Assert.Equal(bar.Width * bar.Height, c.Count(Color.Lime));
          Assert.Equal(Color.Lime.ToArgb(), c[bar.X, bar.Y].ToArgb());
          Assert.Equal(Color.Lime.ToArgb(), c[bar.Right - 1, bar.Bottom - 1].ToArgb());
          // rBack loses the bar plus an 8-pixel gap. For Left that gives 8 + 12 + 8 = 28 and a
          // width of 84 - 20 = 64; for Right the rest ends at 72, which is 8 short of the bar at
          // 80.
          Assert.Equal(rests[(int)area], c.Info.rBack);
        }
      }
    }

    [Fact]
    public void TheBorderItemDrawsTheStockInnerFrameWhereTheDescriptionSetsIt()
    {
      IAdornment rounded = new ImageBorder(ImageBorderType.Rounded, Color.Red);
      using (Canvas c = new Canvas())
      {
        // The Clear pass sets the red tint, and the transparent clear that follows leaves only
        // what the Border item paints.
        c.Draw(rounded, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        c.Gx.Graphics.Clear(Color.Transparent);
        Rectangle inner = c.Draw(rounded, AdornmentItem.Border, new Rectangle(0, 0, 60, 40));
        Assert.Equal(new Rectangle(4, 4, 52, 32), inner);
        // Rounded's inner ring gives 2400 - 1664 = 736 red pixels around the 52 by 32 result.
        Assert.Equal(60 * 40 - 52 * 32, c.Count(Color.Red));
      }
      using (Canvas c = new Canvas())
      {
        Rectangle inner = c.Draw(new ImageBorder(ImageBorderType.Arch, Color.Red), AdornmentItem.Border,
          new Rectangle(0, 0, 60, 40));
        // Arch has no inner frame, so the rectangle comes back whole and nothing is drawn.
        Assert.Equal(new Rectangle(0, 0, 60, 40), inner);
        Assert.Equal(0, c.Count(Color.Red));
      }
    }

    [Fact]
    public void ABufferedPaintGivesTheSameFrame()
    {
      using (Canvas c = new Canvas())
      {
        c.Paint.paintBar = (PaintBar)0x100;
        c.Draw(new ImageBorder(ImageBorderType.Slide, Color.Red), AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        // 2400 - 1056 = 1344, which is the full 8-pixel ring around 44 by 24.
        Assert.Equal(60 * 40 - 44 * 24, c.Count(Color.Red));
      }
    }

    [Fact]
    public void ColourAndTypeChangeAtRunTimeAndTellTheHost()
    {
      FrameHost host = new FrameHost();
      ImageBorder border = new ImageBorder(ImageBorderType.Arch);
      ((IAdornment)border).Host = host;
      // With no colour given, the border reports SteelBlue and does not serialize it. Each later
      // Color change, Type change or ResetColor adds one dirty call.
      Assert.Equal(Color.SteelBlue, border.Color);
      Assert.False(border.ShouldSerializeColor());

      border.Color = Color.Red;
      border.Type = ImageBorderType.Gel;
      Assert.Equal(2, host.DirtyCalls);
      Assert.True(border.ShouldSerializeColor());
      Assert.Equal(ImageBorderType.Gel, border.Type);
      using (Canvas c = new Canvas())
      {
        c.Draw(border, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        Assert.Equal(Color.Red.ToArgb(), c[3, 3].ToArgb());
      }

      border.ResetColor();
      Assert.Equal(3, host.DirtyCalls);
      Assert.False(border.ShouldSerializeColor());
      Assert.Equal(Color.SteelBlue, border.Color);
    }

    [Fact]
    public void ThePainterMeasuresAndPaintsTheFramesPieces()
    {
      IBorderPainter p = new ImageBorder(ImageBorderType.Museum, Color.Blue).GetPainter(Color.Empty);
      Assert.Equal(new Size(8, 8), p.GetSize(ContentAlignment.TopLeft));
      Assert.Equal(new Size(8, 8), p.GetSize(ContentAlignment.MiddleRight));
      Assert.Equal(Size.Empty, p.GetSize(ContentAlignment.MiddleCenter));
      using (Canvas c = new Canvas())
      {
        p.DrawCorner(c.Gx.Graphics, new Point(0, 0), ContentAlignment.TopLeft);
        p.DrawCorner(c.Gx.Graphics, new Point(52, 32), ContentAlignment.BottomRight);
        p.DrawMiddle(c.Gx.Graphics, new Rectangle(8, 0, 44, 8), ContentAlignment.TopCenter);
        // Two corners of 64 pixels each plus a 44 by 8 top edge account for every blue pixel, and
        // (55,35) lies inside the bottom-right corner.
        Assert.Equal(64 + 64 + 44 * 8, c.Count(Color.Blue));
        Assert.Equal(Color.Blue.ToArgb(), c[55, 35].ToArgb());
      }
    }

    [Fact]
    public void FrameListsAreSparseAndStockFramesLandFrom15()
    {
      // The list has five slots with entries at 1 and 3, and the others stay Empty. A second read
      // from the same reader gives null.
      string path = WriteBorderFile("frames", Describe(5, 2, 1, 1, 2, 3, 4, 3, 5, 6, 7, 8, -1));
      using (ResourceFileReader r = new ResourceFileReader(null, path))
      {
        Assert.True(((IImageLoader)r).Contains("frames.txt"));
        Assert.Equal(new[] { Rectangle.Empty, new Rectangle(1, 2, 3, 4), Rectangle.Empty, new Rectangle(5, 6, 7, 8),
          Rectangle.Empty }, SpriteSheet.ReadFrames(r));
        Assert.Null(SpriteSheet.ReadFrames(r));
      }

      BorderPainter p = StockPainter(ImageBorderType.RoundedShadow, "Rounded");
      // RoundedShadow loaded from the Rounded set has 4 by 4 stock corners, with bottom-right at
      // (12,4). Their images differ from the description's TopLeft and from the Solid set's, and
      // the outer corner has no image.
      BitmapFrame corner = p.MaskSprite.GetFrame(DrawOption.StockTopLeft);
      Assert.Equal(new Rectangle(0, 0, 4, 4), corner.Bounds);
      Assert.Equal(new Rectangle(12, 4, 4, 4), p.MaskSprite.GetFrame(DrawOption.StockBottomRight).Bounds);
      Assert.NotSame(p.MaskSprite.GetFrame(DrawOption.TopLeft).Image, corner.Image);
      Assert.NotSame(corner.Image, StockPainter(ImageBorderType.Open, "Solid").MaskSprite.GetFrame(DrawOption.StockTopLeft).Image);
      Assert.Null(p.MaskSprite.GetFrame(DrawOption.OuterTopLeft).Image);
    }

    [Fact]
    public void TheTintIsTheBaseColourTheAmbientRoleOrTheExternalColour()
    {
      using (Canvas c = new Canvas())
      using (Bitmap white = Filled(Color.White))
      {
        // White becomes the tint, alpha included, and pixels outside the destination stay
        // untouched.
        c.Gx.DrawImage(white, new Rectangle(0, 0, 8, 8), 0, 0, 8, 8, GraphicsUnit.Pixel,
          BorderPainterBase.CreateTintAttributes(Color.FromArgb(128, 255, 0, 0)));
        Canvas.Near(Color.FromArgb(128, 255, 0, 0), c[4, 4], 1);
        Assert.Equal(0, c[10, 10].A);
      }

      BorderPainter p = StockPainter(ImageBorderType.Arch, "Arch");
      // Resolution order: with no ambient the colour is empty, and an ambient host gives
      // SteelBlue. BorderColor overrides the ambient colour, and MaskExternal makes the colour
      // passed to UpdateColor win.
      BorderPainterBase r = p.CreateRenderer();
      r.UpdateColor(p, Color.Lime);
      Assert.Equal(Color.Empty, r.ResolvedColor);
      r.Ambient = new FrameHost();
      r.UpdateColor(p, Color.Lime);
      Assert.Equal(Color.SteelBlue, r.ResolvedColor);
      r.BorderColor = Color.Red;
      r.UpdateColor(p, Color.Lime);
      Assert.Equal(Color.Red, r.ResolvedColor);
      p.Flags |= PainterFlags.MaskExternal;
      r.UpdateColor(p, Color.Lime);
      Assert.Equal(Color.Lime, r.ResolvedColor);
    }

    [Fact]
    public void PaddingTrimsTheFrameToWholeStepsAndTilesTheEdges()
    {
      IAdornment border = new ImageBorder(WriteBorderFile("padded", PlainFrame(5, 5)));
      Rectangle rc = new Rectangle(0, 0, 60, 40), client = rc;
      // With padding 5, the 44 by 24 interior drops to 40 by 20, the largest multiples of 5 that
      // fit, and the drawn ring shrinks to 56 by 36.
      border.RecalcLayout(AdornmentItem.Clear, ref rc, ref client, 0);
      Assert.Equal(new Rectangle(8, 8, 40, 20), rc);
      border.Color = Color.Red;
      using (Canvas c = new Canvas())
      {
        c.Draw(border, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        Assert.Equal(56 * 36 - 40 * 20, c.Count(Color.Red));
      }

      // A top edge 7 wide tiles to the first whole step past 200.
      using (ResourceFileReader r = new ResourceFileReader(null, WriteBorderFile("edge", Describe(3, 1, 2, 0, 0, 7, 8, -1))))
      {
        Assert.True(((IImageLoader)r).Contains("edge.txt"));
        SpriteSheet sheet = SpriteSheet.LoadSprite(r, Filled(Color.Red));
        Assert.True(sheet.BuildImage(DrawOption.TopEdge, true));
        // 7 × 29 = 203, because 7 × 28 = 196 falls short of 200; the height stays at 8.
        Assert.Equal(new Rectangle(0, 0, 203, 8), sheet.GetFrame(DrawOption.TopEdge).Bounds);
      }
    }

    [Fact]
    public void SegmentSpecsAnchorToEitherSideOrStretch()
    {
      BorderSpec[] specs = new BorderSpec[2];
      specs[0].Sources = SourceFlags.FromLeft | SourceFlags.FromTop | SourceFlags.StretchWidth;
      specs[0].X = 2; specs[0].Y = 3; specs[0].Width = 4; specs[0].Height = 5;
      specs[1].X = 6; specs[1].Y = 7; specs[1].Width = 2; specs[1].Height = 1;
      BorderPainterBase r = StockPainter(ImageBorderType.Arch, "Arch").CreateRenderer();
      // Spec 0 is anchored left and top with a stretched width: 10 + 2 = 12, 20 + 3 = 23, and the
      // width is 100 - 2 - 4 = 94. Spec 1 has no flags and lands from the far sides: 110 - 6 - 2 =
      // 102 and 120 - 7 - 1 = 112, with a size of 6 by 7.
      Assert.Equal(new[] { new Rectangle(12, 23, 94, 5), new Rectangle(102, 112, 6, 7) },
        r.ComputeSegmentBounds(specs, new Rectangle(10, 20, 100, 100)));
      // An empty spec array gives null, not an empty array.
      Assert.Null(r.ComputeSegmentBounds(new BorderSpec[0], Rectangle.Empty));
    }
  }
}
