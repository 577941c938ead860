// Stand-in for the maker's Portation library: XML (de)serialization of files and byte arrays.
using System;
using System.IO;
using System.Xml.Serialization;

namespace FMB.Portation
{
    public sealed class FileStore
    {
        public static FileStore Instance { get; } = new FileStore();

        public void XmlSerialize<T>(T value, string path)
        {
            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        /// <summary>
        /// Returns false, with a default value, when the bytes are not XML of type T.
        /// </summary>
        public bool XmlDeserialize<T>(byte[] data, out T value)
        {
            try
            {
                using (var stream = new MemoryStream(data))
                {
                    value = (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                    return true;
                }
            }
            catch (InvalidOperationException)
            {
                value = default;
                return false;
            }
        }
    }
}
