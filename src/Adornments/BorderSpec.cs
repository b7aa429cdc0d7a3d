/*
 * Plain value struct pairing a rectangle's X, Y, Width and Height with a SourceFlags value.
 */
namespace DravoTec.NetIEClient.Adornments
{
  internal struct BorderSpec
  {
    public int X;

    public int Y;

    public int Width;

    public int Height;

    public SourceFlags Sources;
  }
}
