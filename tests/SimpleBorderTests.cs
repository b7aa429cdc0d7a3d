/*
 * Draws SimpleBorder and SimpleBorderCore edges onto small transparent canvases and checks the
 * rectangles handed back, the painted pixels and the shade colours worked out from a base colour.
 * It also checks SimpleBorder inside an Embed ImageBorder with host colours, and how CalcEdge
 * shrinks a rectangle for each line type and side flag.
 */
using System.Drawing;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class SimpleBorderTests
  {
    /// <summary>
    /// A mid grey, so that both the lighter and the darker shades can be read in the tests below.
    /// </summary>
    static readonly Color Gray = Color.FromArgb(150, 150, 150);

    /// <summary>
    /// width is the number of one-pixel lines for each type: 0 for None, 1 for a single line, 2 for
    /// a pair.
    /// </summary>
    [Theory]
    [InlineData(SimpleBorderType.None, 0)]
    [InlineData(SimpleBorderType.Color, 1)]
    [InlineData(SimpleBorderType.Dark, 1)]
    [InlineData(SimpleBorderType.Light, 1)]
    [InlineData(SimpleBorderType.SunkenOuter, 1)]
    [InlineData(SimpleBorderType.SunkenInner, 1)]
    [InlineData(SimpleBorderType.RaisedOuter, 1)]
    [InlineData(SimpleBorderType.RaisedInner, 1)]
    [InlineData(SimpleBorderType.Raised, 2)]
    [InlineData(SimpleBorderType.Etched, 2)]
    [InlineData(SimpleBorderType.Bump, 2)]
    [InlineData(SimpleBorderType.Sunken, 2)]
    public void EachTypePaintsItsLinesAndLeavesTheRectangleInside(SimpleBorderType type, int width)
    {
      IAdornment border = new SimpleBorder(type, Gray);
      Rectangle full = new Rectangle(0, 0, 20, 20);
      // For example, Raised on 20 by 20 gives (2, 2, 16, 16): 256 untouched pixels and 144 painted
      // ones.
      Rectangle inner = Rectangle.Inflate(full, -width, -width);
      using (Canvas c = new Canvas(20, 20))
      {
        Assert.Equal(inner, c.Draw(border, AdornmentItem.Clear, full));
        // A transparent count equal to the inner area shows every pixel outside the inner
        // rectangle was painted and none inside it.
        Assert.Equal(inner.Width * inner.Height, c.Count(Color.FromArgb(0)));
        // The first pixel inside the border must stay untouched.
        Assert.Equal(0, c[width, width].A);
      }
      // Layout must give the same inset without painting anything.
      Rectangle rc = full, client = full;
      border.RecalcLayout(AdornmentItem.Clear, ref rc, ref client, 0);
      Assert.Equal(inner, rc);
    }

    [Fact]
    public void InsideAnEmbedBorderItDrawsInTheBordersColour()
    {
      IAdornment embed = new ImageBorder(ImageBorderType.Embed);
      embed.Host = new FrameHost();
      using (Canvas c = new Canvas())
      {
        c.Draw(embed, AdornmentItem.Clear, new Rectangle(0, 0, 60, 40));
        // Clear is drawn first; the Border item then hands back a 2-pixel inset.
        Assert.Equal(new Rectangle(2, 2, 56, 36), c.Draw(embed, AdornmentItem.Border, new Rectangle(0, 0, 60, 40)));
        // Sunken: the shadow and the dark shadow of SteelBlue (70, 130, 180) at the top left.
        Assert.Equal(Color.FromArgb(53, 98, 135).ToArgb(), c[0, 5].ToArgb());
        Assert.Equal(Color.FromArgb(35, 65, 90).ToArgb(), c[1, 5].ToArgb());
      }
      // Layout for the Border item must agree with the rectangle the Border draw handed back.
      Rectangle rc = new Rectangle(0, 0, 60, 40), client = rc;
      embed.RecalcLayout(AdornmentItem.Border, ref rc, ref client, 0);
      Assert.Equal(new Rectangle(2, 2, 56, 36), rc);
    }

    [Fact]
    public void TheShadesComeFromTheColour()
    {
      using (Canvas c = new Canvas(10, 10))
      {
        Rectangle r = new Rectangle(0, 0, 10, 10);
        // There is no Adjust flag here, so r stays 10 by 10 and each later edge repaints the same
        // outer ring.
        SimpleBorderCore.DrawEdge(c.Gx, ref r, BorderCoreType.RaisedOuter | BorderCoreType.RaisedInner,
          BorderCoreFlag.Rect, Gray, false);
        // On grey 150 the outer raised line is 200 on the left and 75 on the right.
        Assert.Equal(Color.FromArgb(200, 200, 200), c[0, 5]);
        Assert.Equal(Color.FromArgb(75, 75, 75), c[9, 5]);
        // The inner raised line is 171 on the left and 113 on the right.
        Assert.Equal(Color.FromArgb(171, 171, 171), c[1, 5]);
        Assert.Equal(Color.FromArgb(113, 113, 113), c[8, 5]);

        // DarkOuter on white gives 192 on the right side.
        SimpleBorderCore.DrawEdge(c.Gx, ref r, BorderCoreType.DarkOuter, BorderCoreFlag.Rect, Color.White, false);
        Assert.Equal(Color.FromArgb(192, 192, 192), c[9, 5]);
        // LightOuter on (240, 0, 30) gives (255, 0, 40).
        SimpleBorderCore.DrawEdge(c.Gx, ref r, BorderCoreType.LightOuter, BorderCoreFlag.Rect,
          Color.FromArgb(240, 0, 30), false);
        Assert.Equal(Color.FromArgb(255, 0, 40), c[9, 5]);
      }
    }

    [Fact]
    public void SwapFlatAdjustAndMiddleChangeWhatIsPaintedAndHandedBack()
    {
      using (Canvas c = new Canvas(10, 10))
      {
        // Swap moves the Left line over to x 9, and without Adjust, r is not changed.
        Rectangle r = new Rectangle(0, 0, 10, 10);
        SimpleBorderCore.DrawEdge(c.Gx, ref r, BorderCoreType.Outer, BorderCoreFlag.Left | BorderCoreFlag.Swap,
          Color.Red, false);
        Assert.Equal(new Rectangle(0, 0, 10, 10), r);
        Assert.Equal(Color.Red.ToArgb(), c[9, 4].ToArgb());
        Assert.Equal(0, c[0, 4].A);
      }
      using (Canvas c = new Canvas(10, 10))
      {
        // Adjust shrinks r on the three sides given, and Middle fills the inside with the colour.
        Rectangle r = new Rectangle(0, 0, 10, 10);
        SimpleBorderCore.DrawEdge(c.Gx, ref r, BorderCoreType.DarkOuter,
          BorderCoreFlag.Left | BorderCoreFlag.Top | BorderCoreFlag.Right | BorderCoreFlag.Adjust | BorderCoreFlag.Middle,
          Color.White, false);
        // The bottom is not in the flags, so the height drops by only the top pixel: 10 becomes 9.
        Assert.Equal(new Rectangle(1, 1, 8, 9), r);
        Assert.Equal(Color.FromArgb(192, 192, 192), c[0, 4]);
        // The inside pixel at (5, 5) shows the Middle fill in white.
        Assert.Equal(Color.White.ToArgb(), c[5, 5].ToArgb());
        Assert.Equal(0, c[9, 4].A);
      }
    }

    [Fact]
    public void CalcEdgeTakesAPixelALineFromTheSidesItIsGiven()
    {
      Rectangle r = new Rectangle(0, 0, 100, 50);
      // Two lines on all four sides: 100 by 50 becomes (2, 2, 96, 46).
      SimpleBorderCore.CalcEdge(ref r, BorderCoreType.Outer | BorderCoreType.Inner, BorderCoreFlag.Rect, false);
      Assert.Equal(new Rectangle(2, 2, 96, 46), r);
      // One line on the left and bottom moves x to 3 and reduces the width to 95 and the height to
      // 45.
      SimpleBorderCore.CalcEdge(ref r, BorderCoreType.Outer, BorderCoreFlag.Left | BorderCoreFlag.Bottom, false);
      Assert.Equal(new Rectangle(3, 2, 95, 45), r);
      // With the last argument true, the Right line is taken from the left edge: x moves to 4 and
      // the width drops to 94.
      SimpleBorderCore.CalcEdge(ref r, BorderCoreType.Inner, BorderCoreFlag.Right, true);
      Assert.Equal(new Rectangle(4, 2, 94, 45), r);
      SimpleBorderCore.CalcEdge(ref r, BorderCoreType.DarkOuter, BorderCoreFlag.Right, false);
      Assert.Equal(new Rectangle(4, 2, 94, 45), r);
    }
  }
}
