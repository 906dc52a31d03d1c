/*
 * Reads back what the BinaryWriter extensions write. ReadDynamic uses a one-byte flag to pick a
 * primitive or an object. Objects are stored as a uint type key followed by their own fields:
 * ReadObject maps the key to a type through BinaryHelper, creates an instance and lets it
 * deserialize itself with the caller's parameter. ReadCollection repeats this after an int32
 * count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Constructor.Interfaces;

namespace Constructor.Utilities
{
    public static class BinaryReaderExtensions
    {
        public static void ReadCollection<T>(this BinaryReader b, ICollection<T> collection, object parameter = null)
            where T: ISerializable
        {
            var count = b.ReadInt32();
            for (var i = 0; i < count; i++)
            {
                // Each element goes through ReadObject, so the stream must hold a type key per
                // item; a key for a type that is not T throws InvalidCastException.
                var import = (T) b.ReadObject(parameter);
                collection.Add(import);
            }
        }
        public static object ReadDynamic(this BinaryReader b, object parameter = null)
        {
            // Flag values must match WriteDynamic's; for example flag 12 is followed by a
            // four-byte int, and flag 5 by an int32 length and then that many bytes.
            int type = b.ReadByte(); //flag byte
            switch (type)
            {
                case 0:
                    return null;
                case 1:
                    return b.ReadObject(parameter);
                case 2:
                    return b.ReadBoolean();
                case 3:
                    return b.ReadByte();
                case 4:
                    return b.ReadSByte();
                case 5:
                    return b.ReadBytes(b.ReadInt32());
                case 6:
                    return b.ReadChar();
                case 7:
                    return b.ReadChars(b.ReadInt32());
                case 8:
                    return b.ReadDouble();
                case 9:
                    return b.ReadDecimal();
                case 10:
                    return b.ReadInt16();
                case 11:
                    return b.ReadUInt16();
                case 12:
                    return b.ReadInt32();
                case 13:
                    return b.ReadUInt32();
                case 14:
                    return b.ReadInt64();
                case 15:
                    return b.ReadUInt64();
                case 16:
                    return b.ReadSingle();
                case 17:
                    return b.ReadString();
                default:
                    throw new IndexOutOfRangeException(string.Format("{0} is not valid for ReadDynamic.", type));
            }
        }
        public static ISerializable ReadObject(this BinaryReader b, object parameter)
        {
            // The Type-to-key table is inverted on every call so keys can be looked up; a key not
            // in it falls back to LegacyKeys before failing.
            var dict = BinaryHelper.Keys.Invert();
            var key = b.ReadUInt32();
            Type type = null;
            if (dict.ContainsKey(key))
                type = dict[key];
            else if (BinaryHelper.LegacyKeys.ContainsKey(key))
                type = BinaryHelper.LegacyKeys[key];
            else
                throw new Exception(string.Format("Key {0} not defined", key));
            // Passing true lets a non-public parameterless constructor be used.
            var obj = (ISerializable) Activator.CreateInstance(type, true);
            obj.Deserialize(b, parameter);
            return obj;
        }
    }
}
