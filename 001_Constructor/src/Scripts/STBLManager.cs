using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Constructor.Projects;
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// Gives each text property a string key and collects the texts, which the export writes as
    /// one English string table of the project. Each export starts with a new instance.
    /// </summary>
    public class STBLManager
    {
        private readonly Dictionary<uint, string> strings = new Dictionary<uint, string>();

        public static STBLManager I { get; private set; } = new STBLManager();

        /// <summary>
        /// Null when the property holds no text. A value of the form "0x..." is a key of an
        /// existing string, returned as it stands (anything after a space is a comment). Other
        /// text is keyed by the project id and the property's node key, so the key stays the same
        /// from one export to the next.
        /// </summary>
        public uint? GetKey(ObjectProp property)
        {
            var text = property?.Value?.ToString();

            if (string.IsNullOrEmpty(text))
            {
                return null;
            }

            if (text.StartsWith("0x"))
            {
                return Convert.ToUInt32(text.StripAt(" "), 16);
            }

            var key = FNVHasher.FNV32($"{Project.I.Id}_{property.Key}");

            strings[key] = text;

            return key;
        }

        internal static void Reset()
        {
            I = new STBLManager();
        }

        /// <summary>
        /// Queues the collected texts as a version 5 string table, if there are any. The top byte
        /// of the instance is the language (0, English); the rest comes from the project id.
        /// </summary>
        internal void QueueStringTable(ExportManager export)
        {
            if (strings.Count == 0)
            {
                return;
            }

            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            var entries = strings.Select(x => (Key: x.Key, Text: Encoding.UTF8.GetBytes(x.Value))).ToList();

            writer.Write(Encoding.ASCII.GetBytes("STBL"));
            writer.Write((ushort)5);
            writer.Write((byte)0);
            writer.Write((ulong)entries.Count);
            writer.Write((ushort)0);
            // The size the strings would take with a terminator each.
            writer.Write((uint)entries.Sum(x => x.Text.Length + 1));

            foreach (var entry in entries)
            {
                writer.Write(entry.Key);
                writer.Write((byte)0);
                writer.Write((ushort)entry.Text.Length);
                writer.Write(entry.Text);
            }

            export.QueueTGIResource(stream, 0x220557DA, FNVHasher.FNV64(Project.I.Id, false) & 0x00FFFFFFFFFFFFFF, 0x80000000);
        }
    }
}
