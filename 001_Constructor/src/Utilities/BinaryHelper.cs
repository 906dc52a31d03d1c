/*
 * Reads and writes ISerializable objects as binary files or streams. It also keeps a type-to-key
 * table built from 32-bit FNV hashes of type full names. The object does its own reading and
 * writing through a BinaryReader or BinaryWriter, and the optional parameter is passed to it
 * unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Constructor.Interfaces;

namespace Constructor.Utilities
{
    public static class BinaryHelper
    {
        public static Dictionary<Type, uint> Keys { get; } = new Dictionary<Type, uint>();

        /// <summary>
        /// Keys of the types' former full names, for reading files saved before a type was moved.
        /// </summary>
        public static Dictionary<uint, Type> LegacyKeys { get; } = new Dictionary<uint, Type>();

        public static void DeserializeFile(ISerializable obj, string path, object parameter = null)
        {
            // A missing file is not an error, and the object is left as it was.
            if (!File.Exists(path))
                return;

            using (var stream = File.Open(path, FileMode.Open))
                DeserializeStream(stream, obj, parameter);
        }

        public static void DeserializeStream(Stream stream, ISerializable obj, object parameter = null)
        {
            // Disposing the reader also closes the stream, so the stream is unusable afterwards.
            using (var reader = new BinaryReader(stream))
                obj.Deserialize(reader, parameter);
        }

        public static void InitializeKeys(IEnumerable<Type> types)
        {
            // Add throws if the same type is listed twice.
            foreach (var type in types)
                if (typeof(ISerializable).IsAssignableFrom(type))
                    Keys.Add(type, FNVHasher.FNV32(type.FullName));
        }

        public static void SerializeFile(ISerializable obj, string path, object parameter = null)
        {
            using (var stream = File.Open(path, FileMode.OpenOrCreate))
            {
                // Truncating the existing file keeps old bytes from remaining after a shorter
                // write.
                stream.SetLength(0);
                SerializeStream(obj, stream, parameter);
            }
        }

        public static void SerializeStream(ISerializable obj, Stream stream, object parameter = null)
        {
            // As with reading, disposing the writer closes the stream.
            using (var writer = new BinaryWriter(stream))
                obj.Serialize(writer, parameter);
        }
    }
}
