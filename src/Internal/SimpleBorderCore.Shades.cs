using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  public partial struct SimpleBorderCore
  {
    /// <summary>
    /// The +1 lets pure white map to round values: 255 gives 192 for shadow and 128 for darkShadow.
    /// Black stays 0. Results never exceed 192, so no clamp is needed.
    /// </summary>
    private static void GetDarkShades(Color baseColor, out Color shadow, out Color darkShadow)
    {
      int num3 = baseColor.R + 1;
      int num4 = baseColor.G + 1;
      int num5 = baseColor.B + 1;
      shadow = Color.FromArgb(num3 * 3 / 4, num4 * 3 / 4, num5 * 3 / 4);
      darkShadow = Color.FromArgb(num3 / 2, num4 / 2, num5 / 2);
    }

    /// <summary>
    /// Brightens by a third or a seventh and clamps at 255. For example, 150 gives 200 for
    /// highlight and 171 for softHighlight, while 240 clamps to 255.
    /// </summary>
    private static void GetLightShades(Color baseColor, out Color highlight, out Color softHighlight)
    {
      int num3 = baseColor.R;
      int num4 = baseColor.G;
      int num5 = baseColor.B;
      highlight = Color.FromArgb(Math.Min(0xff, num3 + (num3 / 3)), Math.Min(0xff, num4 + (num4 / 3)), Math.Min(0xff, num5 + (num5 / 3)));
      softHighlight = Color.FromArgb(Math.Min(0xff, num3 + (num3 / 7)), Math.Min(0xff, num4 + (num4 / 7)), Math.Min(0xff, num5 + (num5 / 7)));
    }

    private static void GetShades(Color baseColor, out Color shadow, out Color darkShadow, out Color highlight, out Color softHighlight)
    {
      GetDarkShades(baseColor, out shadow, out darkShadow);
      GetLightShades(baseColor, out highlight, out softHighlight);
    }
  }
}
