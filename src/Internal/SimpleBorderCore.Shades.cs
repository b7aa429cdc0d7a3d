/*
 * Derives four shades from a base colour for the border routines. The two darker ones scale each
 * channel plus one by 3/4 and by 1/2. The two lighter ones add a third or a seventh of each
 * channel, capped at 255.
 */
using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Internal
{
  public partial struct SimpleBorderCore
  {
    private static void GetDarkShades(Color baseColor, out Color shadow, out Color darkShadow)
    {
      // Adding one lets white map to 192 and 128: (255+1)*3/4 = 192 and 256/2 = 128. Black gives 0
      // for both.
      int r = baseColor.R + 1;
      int g = baseColor.G + 1;
      int b = baseColor.B + 1;
      // The three-argument FromArgb yields opaque colours, so the base colour's alpha is not
      // carried over.
      shadow = Color.FromArgb(r * 3 / 4, g * 3 / 4, b * 3 / 4);
      darkShadow = Color.FromArgb(r / 2, g / 2, b / 2);
    }

    private static void GetLightShades(Color baseColor, out Color highlight, out Color softHighlight)
    {
      int r = baseColor.R;
      int g = baseColor.G;
      int b = baseColor.B;
      // For example, a channel of 200 gives 200+66 = 266, capped to 255, and 200+28 = 228 for
      // softHighlight; a channel of 0 stays 0.
      highlight = Color.FromArgb(Math.Min(0xff, r + (r / 3)), Math.Min(0xff, g + (g / 3)), Math.Min(0xff, b + (b / 3)));
      softHighlight = Color.FromArgb(Math.Min(0xff, r + (r / 7)), Math.Min(0xff, g + (g / 7)), Math.Min(0xff, b + (b / 7)));
    }

    private static void GetShades(Color baseColor, out Color shadow, out Color darkShadow, out Color highlight, out Color softHighlight)
    {
      GetDarkShades(baseColor, out shadow, out darkShadow);
      GetLightShades(baseColor, out highlight, out softHighlight);
    }
  }
}
