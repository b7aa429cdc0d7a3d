/*
 * Paints GradientBackground over a whole canvas through its public Draw and samples pixel colours,
 * with a tolerance, to check the direction of each type, the radial fill, extra colour stops, the
 * blend from EffectArea or from Position and Factor, the laid-out area and colours taken from a
 * host ambient.
 */
using System.Drawing;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class GradientBackgroundTests
  {
    /// <summary>
    /// Covers the full canvas and passes Color.Empty as the external colour; the caller disposes
    /// the returned Canvas.
    /// </summary>
    static Canvas Paint(GradientBackground gb, int width = 100, int height = 100)
    {
      Canvas c = new Canvas(width, height);
      gb.Draw(c.Gx.Graphics, new Rectangle(0, 0, width, height), Color.Empty);
      return c;
    }

    static GradientBackground RedToBlue(GradientType type)
    {
      GradientBackground gb = new GradientBackground(type);
      gb.ColorFrom = Color.Red;
      gb.ColorTo = Color.Blue;
      // With an effect area of 100 the ramp runs linearly across the whole rectangle, so the
      // middle comes out halfway between the two colours.
      gb.EffectArea = 100;
      return gb;
    }

    [Fact]
    public void DrawPaintsFromColorFromToColorTo()
    {
      GradientBackground gb = RedToBlue(GradientType.Vertical);
      using (Canvas c = Paint(gb))
      {
        Canvas.Near(Color.Red, c[50, 0]);
        // Halfway from red (255, 0, 0) to blue (0, 0, 255) is about (128, 0, 127), at y 50 of 100.
        Canvas.Near(Color.FromArgb(128, 0, 127), c[50, 50]);
        Canvas.Near(Color.Blue, c[50, 99]);
      }

      ((IAdornment)gb).Color = Color.Orchid;
      // Color is also writable through IAdornment and reads back the value it was given.
      Assert.Equal(Color.Orchid, ((IAdornment)gb).Color);
    }

    [Theory]
    [InlineData(GradientType.Horizontal, 0, 50, 99, 50)]
    [InlineData(GradientType.ForwardDiagonal, 0, 0, 99, 99)]
    [InlineData(GradientType.BackwardDiagonal, 99, 0, 0, 99)]
    [InlineData(GradientType.Angled, 50, 0, 50, 99)]
    public void EachLinearTypeRunsInItsDirection(GradientType type, int x1, int y1, int x2, int y2)
    {
      GradientBackground gb = RedToBlue(type);
      // Only the Angled row depends on this: at 90 degrees it runs from top to bottom, so red at
      // (50, 0) and blue at (50, 99).
      gb.Angle = 90;
      using (Canvas c = Paint(gb))
      {
        Canvas.Near(Color.Red, c[x1, y1], 24);
        Canvas.Near(Color.Blue, c[x2, y2], 24);
      }
    }

    [Fact]
    public void RadialFillsTheCornersWithColorFromAndTheCentreWithColorTo()
    {
      GradientBackground gb = RedToBlue(GradientType.Radial);
      using (Canvas c = Paint(gb))
      {
        // The corners lie outside the radial fill and must match ColorFrom exactly, while the
        // centre only needs to come near ColorTo.
        Assert.Equal(Color.Red.ToArgb(), c[0, 0].ToArgb());
        Assert.Equal(Color.Red.ToArgb(), c[99, 99].ToArgb());
        Canvas.Near(Color.Blue, c[50, 50], 24);
      }
    }

    [Fact]
    public void ThreeColoursAreEvenStopsOrTheirOwnPositions()
    {
      GradientBackground gb = new GradientBackground(GradientType.Vertical);
      gb.Colors.Add(Color.Red);
      gb.Colors.Add(Color.Lime);
      gb.Colors.Add(Color.Blue);
      // With no positions the three colours are spaced evenly, so Lime falls in the middle.
      using (Canvas c = Paint(gb))
        Canvas.Near(Color.Lime, c[50, 50]);

      gb.Position.Add(0f);
      gb.Position.Add(0.2f);
      gb.Position.Add(1f);
      // With positions 0, 0.2 and 1, Lime sits at y 20, and y 60 lies halfway between 0.2 and 1,
      // so it is about halfway from Lime to Blue.
      using (Canvas c = Paint(gb))
      {
        Canvas.Near(Color.Lime, c[50, 20]);
        Canvas.Near(Color.FromArgb(0, 128, 127), c[50, 60], 24);
      }
    }

    [Fact]
    public void TheBlendComesFromEffectAreaOrFromPositionAndFactor()
    {
      GradientBackground gb = RedToBlue(GradientType.Vertical);
      gb.EffectArea = 20;
      // An effect area of 20, the default, reaches ColorTo at a fifth of the height.
      using (Canvas c = Paint(gb))
      {
        // Half of the 20-pixel reach: y 10 is at the midpoint colour, and everything beyond y 20,
        // such as y 50, is pure blue.
        Canvas.Near(Color.FromArgb(128, 0, 127), c[50, 10], 24);
        Assert.Equal(Color.Blue.ToArgb(), c[50, 50].ToArgb());
      }

      gb.Position.Add(0f);
      gb.Position.Add(1f);
      gb.Factor.Add(1f);
      gb.Factor.Add(1f);
      // Factors of 1 at both positions give ColorTo almost straight away, so y 2 is already blue.
      using (Canvas c = Paint(gb))
        Canvas.Near(Color.Blue, c[50, 2], 4);

      // Counts that differ leave the plain gradient.
      gb.Factor.Add(1f);
      // The midpoint colour at y 50 shows that neither the factors nor the EffectArea 20 blend
      // shape the ramp any more.
      using (Canvas c = Paint(gb))
        Canvas.Near(Color.FromArgb(128, 0, 127), c[50, 50]);
    }

    [Fact]
    public void TheLaidOutAreaSpansTheGradient()
    {
      GradientBackground gb = RedToBlue(GradientType.Vertical);
      Rectangle r = new Rectangle(0, 0, 100, 100);
      Rectangle area = new Rectangle(0, 0, 100, 200);
      ((IAdornment)gb).RecalcLayout(AdornmentItem.Frame, ref r, ref area, 0);
      // The layout area is 200 pixels high, so the ramp now spans it, and y 99 of the 100-pixel
      // canvas sits near its midpoint.
      using (Canvas c = Paint(gb))
        Canvas.Near(Color.FromArgb(128, 0, 127), c[50, 99]);
    }

    [Fact]
    public void EmptyColoursComeFromTheHostAmbient()
    {
      FrameHost host = new FrameHost();
      GradientBackground gb = new GradientBackground(GradientType.Horizontal);
      gb.EffectArea = 100;
      ((IAdornment)gb).Host = host;
      // FrameHost gives Foreground as Navy and Background as LightSteelBlue; these fill the
      // colours left empty.
      Assert.Equal(Color.Navy, gb.ColorFrom);
      Assert.Equal(Color.LightSteelBlue, gb.ColorTo);

      gb.ColorTo = Color.Red;
      // Setting a colour marks the host dirty exactly once.
      Assert.Equal(1, host.DirtyCalls);
      using (Canvas c = Paint(gb))
      {
        // ColorFrom is still empty, so it is painted in the host's Navy, next to the explicit Red.
        Canvas.Near(Color.Navy, c[0, 50], 24);
        Canvas.Near(Color.Red, c[99, 50], 24);
      }
    }
  }
}
