/*
 * Load options valued as distinct single bits, 1 through 16, so they combine with bitwise OR.
 */
namespace DravoTec.NetIEClient.Adornments
{
  internal enum LoadOptions
  {
    Cache = 1,
    Strict = 2,
    Quiet = 4,
    SkipSuffix = 8,
    UseDirectory = 16
  }
}
