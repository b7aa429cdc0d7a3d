namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// The values are single bits and can be combined, as with SourceFlags.
  /// </summary>
  internal enum LoadOptions
  {
    Cache = 1,
    Strict = 2,
    Quiet = 4
  }
}
