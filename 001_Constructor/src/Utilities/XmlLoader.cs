/*
 * Reads an object of type T from an XML file or stream with XmlSerializer.
 */
using System.IO;
using System.Xml.Serialization;

namespace Constructor.Utilities
{
    public static class XmlLoader
    {
        public static T LoadFile<T>(string fileName)
        {
            // A missing file gives default(T) rather than an exception, and that is null for
            // reference types.
            if (!File.Exists(fileName))
                return default(T);

            using (var stream = File.Open(fileName, FileMode.Open))
                return LoadStream<T>(stream);
        }

        public static T LoadStream<T>(Stream stream)
        {
            var serializer = new XmlSerializer(typeof(T));
            return (T)serializer.Deserialize(stream);
        }
    }
}
