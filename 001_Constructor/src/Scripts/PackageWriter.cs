using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Constructor.Scripts
{
    /// <summary>
    /// A package file in the DBPF 2.1 layout: a 96-byte header, the resources stored uncompressed,
    /// then the index with one 32-byte entry per resource. A resource added twice under the same
    /// type, group and instance keeps the last content.
    /// </summary>
    internal class PackageWriter
    {
        private readonly Dictionary<(uint Type, uint Group, ulong Instance), byte[]> resources =
            new Dictionary<(uint Type, uint Group, ulong Instance), byte[]>();

        public void Add(uint type, uint group, ulong instance, byte[] data)
        {
            resources[(type, group, instance)] = data;
        }

        public void Save(string fileName)
        {
            using (var writer = new BinaryWriter(File.Create(fileName)))
            {
                writer.Write(new byte[96]);

                var offsets = new List<uint>();

                foreach (var data in resources.Values)
                {
                    offsets.Add((uint)writer.BaseStream.Position);
                    writer.Write(data);
                }

                var indexOffset = (uint)writer.BaseStream.Position;
                var i = 0;

                // Index type 0: each entry holds all of its fields.
                writer.Write(0u);

                foreach (var resource in resources)
                {
                    writer.Write(resource.Key.Type);
                    writer.Write(resource.Key.Group);
                    writer.Write((uint)(resource.Key.Instance >> 32));
                    writer.Write((uint)resource.Key.Instance);
                    writer.Write(offsets[i++]);
                    // The high bit of the file size marks an entry of the extended layout.
                    writer.Write((uint)resource.Value.Length | 0x80000000);
                    writer.Write(resource.Value.Length);
                    // Not compressed, committed.
                    writer.Write((ushort)0);
                    writer.Write((ushort)1);
                }

                writer.Seek(0, SeekOrigin.Begin);
                writer.Write(Encoding.ASCII.GetBytes("DBPF"));
                writer.Write(2);
                writer.Write(1);
                writer.Seek(36, SeekOrigin.Begin);
                writer.Write(resources.Count);
                writer.Write(0);
                writer.Write(4 + 32 * resources.Count);
                writer.Seek(60, SeekOrigin.Begin);
                writer.Write(3);
                writer.Write(indexOffset);
            }
        }
    }
}
