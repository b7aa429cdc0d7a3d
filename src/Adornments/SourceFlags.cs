namespace DravoTec.NetIEClient.Adornments
{
  /// <summary>
  /// The values are distinct bits meant to be combined. Without the Flags attribute, combinations
  /// print as plain numbers.
  /// </summary>
  internal enum SourceFlags
  {
    Option1 = 1,
    Option2 = 2,
    Option3 = 4,
    Option4 = 8
  }
}
