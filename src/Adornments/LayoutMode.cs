/*
 * Two layout choices, Fit = 1 and Fill = 2; no member is zero.
 */
namespace DravoTec.NetIEClient.Adornments
{
  internal enum LayoutMode
  {
    Fit = 1,
    Fill = 2
  }
}
