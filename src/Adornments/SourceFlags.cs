/*
 * Single-bit values 1, 2, 4 and 8, combined in BorderSpec.Sources.
 */
namespace DravoTec.NetIEClient.Adornments
{
  internal enum SourceFlags
  {
    FromLeft = 1,
    FromTop = 2,
    StretchWidth = 4,
    StretchHeight = 8
  }
}
