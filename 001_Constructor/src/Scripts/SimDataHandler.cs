using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// A copy of a SimData template (a path relative to the program's folder, such as
    /// "SimData/Buff.data") whose values are written at fixed offsets, little-endian.
    /// </summary>
    public class SimDataHandler
    {
        private readonly MemoryStream stream = new MemoryStream();
        private readonly BinaryWriter writer;

        public SimDataHandler(string templatePath)
        {
            using (var template = File.OpenRead(templatePath))
            {
                template.CopyTo(stream);
            }

            writer = new BinaryWriter(stream);
        }

        /// <summary>
        /// The patched copy, at position 0.
        /// </summary>
        public Stream Stream
        {
            get
            {
                stream.Position = 0;
                return stream;
            }
        }

        public void Write(int offset, bool value) => At(offset).Write(value);

        public void Write(int offset, int value) => At(offset).Write(value);

        public void Write(int offset, uint value) => At(offset).Write(value);

        public void Write(int offset, long value) => At(offset).Write(value);

        public void Write(int offset, ulong value) => At(offset).Write(value);

        public void Write(int offset, float value) => At(offset).Write(value);

        /// <summary>
        /// A resource key from "TTTTTTTT:GGGGGGGG:IIIIIIIIIIIIIIII": the instance, type and group.
        /// </summary>
        public void WriteTGI(int offset, string tgi)
        {
            SimDataBuilder.WriteResourceKey(At(offset), tgi);
        }

        /// <summary>
        /// A list takes maxCount slots of 8 bytes from offset on; values past maxCount are
        /// dropped and unused slots keep the template's bytes. An enum value fills the first 4
        /// bytes of its slot.
        /// </summary>
        public void WriteList<T>(int offset, IList<T> values, int maxCount, bool isEnum = false)
        {
            WriteSlots(offset, values.Select(x => unchecked((ulong)Convert.ToInt64(x))), maxCount, 8, isEnum);
        }

        /// <summary>
        /// The instance keys that the "Value" references of the compo's "Values" list export, one
        /// slot of itemSize bytes each.
        /// </summary>
        public void WriteReferenceList(int offset, IHasProps compo, int maxCount, int itemSize = 8)
        {
            var keys = RefPlug.GetExportStrings(compo.GetCollection("Values")).Select(x => Convert.ToUInt64(x));

            WriteSlots(offset, keys, maxCount, itemSize, false);
        }

        private BinaryWriter At(int offset)
        {
            stream.Position = offset;
            return writer;
        }

        private void WriteSlots(int offset, IEnumerable<ulong> values, int maxCount, int itemSize, bool isEnum)
        {
            var i = 0;

            foreach (var value in values.Take(maxCount))
            {
                if (isEnum)
                {
                    At(offset + i * itemSize).Write((uint)value);
                }
                else
                {
                    At(offset + i * itemSize).Write(value);
                }

                i++;
            }
        }
    }
}
