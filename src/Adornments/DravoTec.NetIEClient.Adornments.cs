/*
 * Provides design-time serialization for image borders and loads images, icons and binary records
 * from resources. ImageBorderTypeConverter lets a designer rebuild an ImageBorder from its
 * constructor and expand its properties. BorderState groups an owning painter, a mutex and a
 * border type, set up through Initialize. ResourceFileReader returns images and icons from a
 * resource set, and once Contains has loaded an entry it reads shorts and strings from it until
 * Reset. CompositeResourceSource asks each added loader in turn for images and icons, sends reads,
 * Contains, Reset, Resolve and WithPrefix only to the first loader, and disposes every loader.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Collections;
using System.Resources;
using System.IO;
using System.ComponentModel.Design.Serialization;

namespace DravoTec.NetIEClient.Adornments
{
    internal class ImageBorderTypeConverter : TypeConverter
    {
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Answering true for InstanceDescriptor lets code serialization write the value as a
            // constructor call.
            if (destinationType == typeof(InstanceDescriptor))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        public override object? ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo? culture, object? vsrc, Type? destinationType)
        {
            if (destinationType == typeof(InstanceDescriptor))
            {
#pragma warning disable
                // The Type property is read by reflection on the value's runtime type, so the
                // value must expose a public property named Type.
                object propType = vsrc.GetType().GetProperty("Type").GetValue(vsrc, null);
                var ci = typeof(ImageBorder).GetConstructor(new Type[] { typeof(ImageBorderType) });
                // Passing false as isComplete tells the serializer that the constructor call alone
                // does not rebuild the object, so its other properties are serialized as well.
                var obj = new InstanceDescriptor(ci, new object[] { propType }, false);
                return obj;
#pragma warning restore
            }
            return base.ConvertTo (context, culture, vsrc, destinationType);
        }

        /// <summary>
        /// Together with GetPropertiesSupported returning true, this lets a property grid expand
        /// the value into its own properties.
        /// </summary>
        public override PropertyDescriptorCollection? GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
namespace DravoTec.NetIEClient.Adornments
{
    /// <summary>
    /// Because this is a struct, copies made after Initialize share the same owner and Mutex
    /// object, but a BorderType set on one copy is not seen by the others.
    /// </summary>
    internal struct BorderState
    {
        internal PainterBase Owner;
        internal System.Threading.Mutex SyncMutex;
        internal ImageBorderType BorderType;

        public void Initialize(PainterBase owner)
        {
            this.Owner = owner;
            // The parameterless Mutex constructor creates an unnamed mutex that the calling thread
            // does not own.
            this.SyncMutex = new System.Threading.Mutex();
        }
    }
}
namespace DravoTec.NetIEClient.Adornments
{
    internal sealed class ResourceFileReader : IImageLoader
    {
        internal const string ResourcePrefix = "Res.";

        /// <summary>
        /// Set only by a successful Contains, so ReadShort and ReadString need one first.
        /// </summary>
        private BinaryReader reader;
        private System.Resources.ResourceManager resourceManager;
        private ResourceSet resourceSet;
        private byte[] data;
        private string prefix;

        public ResourceFileReader(string? prefix, string resName)
        {
            this.prefix = prefix;
            if (this.prefix == null)
            {
                // With no prefix, resName is opened directly as a resources file instead of
                // going through a resource manager.
                this.resourceSet = new ResourceSet(resName);
                return;
            }
            // The prefix and resName are joined with no separator, so any separator must
            // already be in one of them.
            this.resourceManager = AdornmentUtilities.CreateResourceManager(this.prefix + resName);
            // Asks for the invariant-culture set, creating it if needed and trying parent
            // cultures.
            this.resourceSet = this.resourceManager.GetResourceSet(System.Globalization.CultureInfo.InvariantCulture, true, true);
        }

        #region IImageLoader Members

        public Icon? GetIcon(string name)
        {
            // The lookup ignores case, and the cast throws if the entry under that name is not an
            // Icon.
            return (Icon?)this.resourceSet.GetObject(name, true);
        }

        public Image? GetImage(string name)
        {
            return (Image?)this.resourceSet.GetObject(name, true);
        }

        public int ReadShort()
        {
            return this.reader.ReadInt16();
        }

        public string? ReadString()
        {
            return this.reader.ReadString();
        }

        public bool Contains(string name)
        {
            // Entries are expected to be base64 strings, and a hit replaces the current reader, so
            // later reads start at the beginning of this entry.
            string? text = (string?)this.resourceSet.GetObject(name, true);
            if (text == null)
                return false;
            this.data = Convert.FromBase64String(text);
            MemoryStream stream = new MemoryStream(this.data, false);
            this.reader = new BinaryReader(stream);
            return true;
        }

        public void Reset()
        {
            if (this.reader != null)
            {
                this.reader.Close();
                this.reader = null;
            }
        }

        /// <summary>
        /// Builds a file name pattern, for example path "img\a.png", fileName "btn01.bmp", no
        /// extension and only UseDirectory set give "img" + "\" + "btn01", trimmed to "img\btn",
        /// then "img\btn{0:d2}.bmp".
        /// </summary>
        public string Resolve(string path, string fileName, string? extension, LoadOptions options)
        {
            string baseName = Path.GetFileNameWithoutExtension(fileName);
            System.Text.StringBuilder builder = new System.Text.StringBuilder(128);
            string? directory = Path.GetDirectoryName(path);
            if (directory != null && directory.Length != 0)
            {
                builder.Append(directory);
                builder.Append(Path.DirectorySeparatorChar);
            }
            builder.Append(baseName);
            // Only a trailing "01" is removed, and SkipSuffix keeps it.
            if (((options & LoadOptions.SkipSuffix) == 0) && baseName.EndsWith("01"))
                builder.Length -= 2;
            if ((options & LoadOptions.UseDirectory) != 0)
                builder.Append("{0:d2}");
            // Path.GetExtension includes the dot, so an explicit extension is appended exactly as
            // given and needs its own dot.
            string ext = extension ?? Path.GetExtension(fileName);
            builder.Append(ext);
            return builder.ToString();
        }

        /// <summary>
        /// "." returns this same reader, and a reader opened from a file without a prefix returns
        /// null. Otherwise, for example, "..\skins\x.png" gives directory "skins" and a new reader
        /// on prefix + "skins".
        /// </summary>
        public IImageLoader? WithPrefix(string path)
        {
            if (path == ".")
                return this;
            if (this.resourceManager == null)
                return null;
            string? directory = Path.GetDirectoryName(path);
            if (directory.StartsWith(@"..\"))
                directory = directory.Substring(3);
            return new ResourceFileReader(this.prefix, directory);
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Closes any open record reader before the resource set is released.
            this.Reset();
            this.resourceManager = null;
            if (this.resourceSet != null)
            {
                this.resourceSet.Dispose();
                this.resourceSet = null;
            }
        }
        #endregion
    }
}

namespace DravoTec.NetIEClient.Adornments
{
    internal sealed class CompositeResourceSource : IImageLoader
    {
        /// <summary>
        /// Loaders in the order added, which sets lookup priority.
        /// </summary>
        private ArrayList sources;

        public CompositeResourceSource()
        {
            this.sources = new ArrayList();
        }

        internal void AddSource(IImageLoader source)
        {
            this.sources.Add(source);
        }

        #region IImageLoader Members

        public Icon? GetIcon(string name)
        {
            Icon? icon = null;
            foreach (object item in this.sources)
            {
                IImageLoader source = (IImageLoader)item;
                // The first loader returning non-null wins, and later loaders are not asked.
                icon = source.GetIcon(name);
                if (icon != null)
                    return icon;
            }
            return null;
        }

        public Image? GetImage(string name)
        {
            Image? image = null;
            foreach (object item in this.sources)
            {
                IImageLoader source = (IImageLoader)item;
                image = source.GetImage(name);
                if (image != null)
                    return image;
            }
            return null;
        }

        public int ReadShort()
        {
            // With no loaders added, the ArrayList indexer throws ArgumentOutOfRangeException here
            // and in the other first-loader members.
            return ((IImageLoader)this.sources[0]).ReadShort();
        }

        public string? ReadString()
        {
            return ((IImageLoader) (this.sources[0])).ReadString();
        }

        public bool Contains(string name)
        {
            return ((IImageLoader)this.sources[0]).Contains(name);
        }

        public void Reset()
        {
            ((IImageLoader)this.sources[0]).Reset();
        }

        public string Resolve(string path, string fileName, string? extension, LoadOptions options)
        {
            return ((IImageLoader)this.sources[0]).Resolve(path, fileName, extension, options);
        }

        public IImageLoader? WithPrefix(string path)
        {
            return ((IImageLoader)this.sources[0]).WithPrefix(path);
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes every added loader, so the composite owns them once they are added.
        /// </summary>
        public void Dispose()
        {
            foreach (object item in this.sources)
            {
                IImageLoader source = (IImageLoader)item;
                source.Dispose();
            }
        }
        #endregion
    }
}
