/*
 * Reads back the binary format produced by BinaryWriterExtensions. An object is prefixed with a
 * UInt32 type key that is looked up in BinaryHelper.Keys to choose the type to construct. A loose
 * value is prefixed with a one-byte type code, and a collection with an Int32 count. Reads must
 * therefore follow the exact order and form of the writes.
 */
using Constructor.GeneralUtilities;
using Constructor.MiscInterfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace Constructor.Extensions
{
	public static class BinaryReaderExtensions
	{
		/// <summary>
		/// Appends to the collection without clearing it first; a count of zero or less adds
		/// nothing.
		/// </summary>
		public static void ReadCollection<T>(this BinaryReader b, ICollection<T> collection, object parameter = null) where T : ISerializable
		{
			var count = b.ReadInt32();

			for (var i = 0; i < count; i++)
			{
				var item = (T)b.ReadObject(parameter);
				collection.Add(item);
			}
		}
		public static object ReadDynamic(this BinaryReader b, object parameter = null)
		{
			var valueCode = b.ReadByte();

			switch (valueCode)
			{
				case 0: return null;
				case 1: return b.ReadObject(parameter);
				case 2: return b.ReadBoolean();
				case 3: return b.ReadByte();
				case 4: return b.ReadSByte();
				case 5: return b.ReadBytes(b.ReadInt32());
				case 6: return b.ReadChar();
				case 7: return b.ReadChars(b.ReadInt32());
				case 8: return b.ReadDouble();
				case 9: return b.ReadDecimal();
				case 10: return b.ReadInt16();
				case 11: return b.ReadUInt16();
				case 12: return b.ReadInt32();
				case 13: return b.ReadUInt32();
				case 14: return b.ReadInt64();
				case 15: return b.ReadUInt64();
				case 16: return b.ReadSingle();
				case 17: return b.ReadString();

				// An unknown code means the stream is out of step with what WriteDynamic wrote.
				default: throw new IndexOutOfRangeException($"{valueCode} is not valid for ReadDynamic.");
			}
		}
		public static ISerializable ReadObject(this BinaryReader b, object parameter)
		{
			// Invert turns the type-to-key map into key-to-type, and it throws if two types share
			// a key.
			var reverseKeys = BinaryHelper.Keys.Invert();
			var key = b.ReadUInt32();

			if (!reverseKeys.ContainsKey(key)) throw new Exception($"ReadObject: {key} is not defined");

			// The true argument lets types with only a non-public parameterless constructor be
			// created; the same parameter is then handed to Deserialize.
			var newObj = (ISerializable)Activator.CreateInstance(reverseKeys[key], true);
			newObj.Deserialize(b, parameter);
			return newObj;
		}
	}
}
