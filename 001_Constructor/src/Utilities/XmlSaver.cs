/*
 * Writes an object as XML to a file or stream with XmlSerializer, creating the file's directory
 * first.
 */
using System.IO;
using System.Xml.Serialization;

namespace Constructor.Utilities
{
    public static class XmlSaver
    {
        public static void SaveFile(object obj, string fileName)
        {
            AutoCreateDirectory(fileName);
            using (var stream = File.Open(fileName, FileMode.OpenOrCreate))
            {
                // Truncating an existing file keeps a shorter document from leaving old bytes
                // behind.
                stream.SetLength(0);
                SaveStream(obj, stream);
            }
        }

        public static void SaveStream(object obj, Stream stream)
        {
            // The serializer uses the object's runtime type, not a declared one.
            var serializer = new XmlSerializer(obj.GetType());
            serializer.Serialize(stream, obj);
        }

        private static void AutoCreateDirectory(string fileName)
        {
            var dir = Path.GetDirectoryName(fileName);
            // A bare file name has no directory part, so no directory is created.
            if (!string.IsNullOrEmpty(dir))
                Directory.CreateDirectory(dir);
        }
    }
}
