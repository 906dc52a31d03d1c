using System;
using System.IO;
using System.Text;

namespace Constructor.Scripts
{
    /// <summary>
    /// Writes a whole SimData ("DATA") resource record by record, in the order they are called.
    /// All values are little-endian; every offset in this format counts from the position of the
    /// field that holds it, and int.MinValue stands for no offset.
    /// </summary>
    public class SimDataBuilder
    {
        public SimDataBuilder()
        {
            Stream = new MemoryStream();
            Writer = new BinaryWriter(Stream);
        }

        public MemoryStream Stream { get; }

        public BinaryWriter Writer { get; }

        /// <summary>
        /// The 24-byte header of version 0x100. The table infos start at tableInfoOffset; the one
        /// schema follows the row data, which ends at rowDataSize, and 8 bytes of padding.
        /// </summary>
        public void BuildHeader(int tableInfoOffset, int tableCount, int rowDataSize)
        {
            Writer.Write(Encoding.ASCII.GetBytes("DATA"));
            Writer.Write(0x100);
            Writer.Write(tableInfoOffset - 8);
            Writer.Write(tableCount);
            Writer.Write(rowDataSize + 8 - 16);
            Writer.Write(1);
        }

        /// <summary>
        /// One 28-byte table info.
        /// </summary>
        public void BuildTableInfo(int nameOffset, uint nameHash, int schemaOffset, int dataType, int rowSize, int rowOffset, int rowCount = 1)
        {
            Writer.Write(nameOffset);
            Writer.Write(nameHash);
            Writer.Write(schemaOffset);
            Writer.Write(dataType);
            Writer.Write(rowSize);
            Writer.Write(rowOffset);
            Writer.Write(rowCount);
        }

        /// <summary>
        /// A vector: the offset of its first item and the number of items.
        /// </summary>
        public void BuildTableDataBase(int offset, int count)
        {
            Writer.Write(offset);
            Writer.Write(count);
        }

        /// <summary>
        /// A resource key from text of the form "TTTTTTTT:GGGGGGGG:IIIIIIIIIIIIIIII" (hex).
        /// </summary>
        public void WriteResourceKey(string tgi)
        {
            WriteResourceKey(Writer, tgi);
        }

        /// <summary>
        /// A resource key: the instance, then the type and the group.
        /// </summary>
        public void WriteResourceKey(uint type, uint group, ulong instance)
        {
            Writer.Write(instance);
            Writer.Write(type);
            Writer.Write(group);
        }

        public void WriteSchemaHeader(int nameOffset, uint nameHash, uint schemaHash, uint schemaSize, int columnOffset, uint columnCount)
        {
            Writer.Write(nameOffset);
            Writer.Write(nameHash);
            Writer.Write(schemaHash);
            Writer.Write(schemaSize);
            Writer.Write(columnOffset);
            Writer.Write(columnCount);
        }

        /// <summary>
        /// One 20-byte column; offset is the column's position within the row.
        /// </summary>
        public void WriteSchemaColumn(int nameOffset, uint nameHash, int dataType, int flags, int offset, int schemaOffset)
        {
            Writer.Write(nameOffset);
            Writer.Write(nameHash);
            Writer.Write((ushort)dataType);
            Writer.Write((ushort)flags);
            Writer.Write(offset);
            Writer.Write(schemaOffset);
        }

        internal static void WriteResourceKey(BinaryWriter writer, string tgi)
        {
            var parts = tgi.Split(':');

            writer.Write(Convert.ToUInt64(parts[2], 16));
            writer.Write(Convert.ToUInt32(parts[0], 16));
            writer.Write(Convert.ToUInt32(parts[1], 16));
        }
    }
}
