/*
 * Writes values in the format the BinaryReader extensions read back. An ISerializable object is
 * prefixed by its type's uint key from BinaryHelper.Keys and then writes its own fields.
 * Collections get an int32 count first. WriteDynamic adds a one-byte flag naming the value's kind
 * so ReadDynamic can choose the matching read.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Constructor.Interfaces;

namespace Constructor.Utilities
{
    public static class BinaryWriterExtensions
    {
        /// <summary>
        /// The key lookup uses the exact runtime type, so a type missing from Keys throws
        /// KeyNotFoundException before anything is written.
        /// </summary>
        public static void Write (this BinaryWriter b, ISerializable value, object parameter)
        {
            //Save type
            b.Write(BinaryHelper.Keys[value.GetType()]);
            value.Serialize(b, parameter);
        }
        public static void Write (this BinaryWriter b, IEnumerable<ISerializable> enumerable, object parameter = null)
        {
            // Materialising the sequence first gives the count to write ahead of the items and
            // enumerates the source only once.
            var list = enumerable.ToList();
            b.Write(list.Count);
            foreach (var i in list)
            {
                // Each item carries its own type key, so a collection may mix ISerializable types;
                // for two items the output is count 2, then key and fields for each.
                b.Write(i, parameter);
            }
        }

        public static void WriteDynamic(this BinaryWriter b, object value, object parameter = null)
        {
            // Null gets flag 0 alone, with no payload.
            if (value == null)
            {
                b.Write((byte) 0); //Write flag
                return;
            }

            switch (value)
            {
                // Flag 1 is followed by the type key and the object's own fields, the layout
                // ReadObject expects.
                case ISerializable x:
                    b.Write((byte) 1); //Write flag
                    b.Write(x, parameter);
                    return;
                case bool x:
                    b.Write((byte) 2); //Write flag
                    b.Write(x);
                    return;
                case byte x:
                    b.Write((byte) (3)); //Write flag
                    b.Write(x);
                    return;
                case sbyte x:
                    b.Write((byte) (4)); //Write flag
                    b.Write(x);
                    return;
                case byte[] x:
                    b.Write((byte) (5)); //Write flag
                    // The length prefix tells ReadDynamic how many bytes follow; a three-byte
                    // array becomes flag 5, int32 3, then the three bytes.
                    b.Write(x.Length);
                    b.Write(x);
                    return;
                case char x:
                    b.Write((byte) (6)); //Write flag
                    b.Write(x);
                    return;
                case char[] x:
                    b.Write((byte) (7)); //Write flag
                    // The count is in characters, matching ReadChars on the reading side.
                    b.Write(x.Length);
                    b.Write(x);
                    return;
                case double x:
                    b.Write((byte) (8)); //Write flag
                    b.Write(x);
                    return;
                case decimal x:
                    b.Write((byte) (9)); //Write flag
                    b.Write(x);
                    return;
                case short x:
                    b.Write((byte) (10)); //Write flag
                    b.Write(x);
                    return;
                case ushort x:
                    b.Write((byte) (11)); //Write flag
                    b.Write(x);
                    return;
                case int x:
                    b.Write((byte) (12)); //Write flag
                    b.Write(x);
                    return;
                case uint x:
                    b.Write((byte) (13)); //Write flag
                    b.Write(x);
                    return;
                case long x:
                    b.Write((byte) (14)); //Write flag
                    b.Write(x);
                    return;
                case ulong x:
                    b.Write((byte) (15)); //Write flag
                    b.Write(x);
                    return;
                case float x:
                    b.Write((byte) (16)); //Write flag
                    b.Write(x);
                    return;
                case string x:
                    b.Write((byte) (17)); //Write flag
                    b.Write(x);
                    return;
                default:
                    // Any other type, such as a DateTime or a list, throws without writing a flag.
                    throw new System.InvalidOperationException(value.GetType().Name + " is not supported by WriteDynamic.");
            }
        }
    }
}
