/*
 * Declares a disposable contract for fetching icons and images by name, reading short and string
 * values, checking and resolving names and paths with LoadOptions, and deriving a prefixed loader.
 */
using System;
using System.Drawing;

namespace DravoTec.NetIEClient.Adornments
{
  internal interface IImageLoader : IDisposable
  {
    Icon GetIcon(string name);

    Image GetImage(string name);

    int ReadShort();

    string ReadString();

    bool Contains(string name);

    void Reset();

    string Resolve(string path, string fileName, string extension, LoadOptions options);

    IImageLoader WithPrefix(string prefix);
  }
}
