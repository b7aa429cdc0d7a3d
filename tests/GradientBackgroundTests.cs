using System.Drawing;
using DravoTec.NetIEClient.Adornments;
using DravoTec.NetIEClient.Internal;
using DravoTec.NetIEClient.Stubs;
using Xunit;

namespace DravoTec.NetIEClient.Tests
{
  public class GradientBackgroundTests
  {
    [Fact]
    public void DrawPaintsVerticalGradientFromColorFromToColorTo()
    {
      GradientBackground gb = new GradientBackground(GradientType.Vertical);
      gb.ColorFrom = Color.Red;
      gb.ColorTo = Color.Blue;
      gb.EffectArea = 100;
      using (Bitmap bmp = new Bitmap(20, 100))
      using (Graphics g = Graphics.FromImage(bmp))
      {
        gb.Draw(g, new Rectangle(0, 0, 20, 100), Color.Empty);
        
        Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel(10, 98).ToArgb());
      }
    }
  }
}
