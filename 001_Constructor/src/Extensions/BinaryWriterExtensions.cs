/*
 * Writes the binary format that BinaryReaderExtensions reads back. An ISerializable is prefixed
 * with its runtime type's key from BinaryHelper.Keys and then serializes itself. A loose value
 * gets a one-byte type code, and an enumerable gets an Int32 count before its items.
 */
using Constructor.GeneralUtilities;
using Constructor.MiscInterfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Constructor.Extensions
{
	public static class BinaryWriterExtensions
	{
		public static void Write (this BinaryWriter b, ISerializable value, object parameter)
		{
			// A runtime type missing from BinaryHelper.Keys makes the indexer throw
			// KeyNotFoundException.
			b.Write(BinaryHelper.Keys[value.GetType()]);
			value.Serialize(b, parameter);
		}
		public static void Write(this BinaryWriter b, IEnumerable<ISerializable> enumerable, object parameter = null)
		{
			// Materialising first means the count and the written items come from a single
			// enumeration.
			var list = enumerable.ToList();

			b.Write(list.Count);
			
			foreach (var value in list) b.Write(value, parameter);
		}
		public static void WriteDynamic(this BinaryWriter b, object value, object parameter = null)
		{
			// Example: the int 5 is written as code 12 followed by 05 00 00 00, and ReadDynamic
			// reads code 12 and returns a boxed int 5.
			switch (value)
			{
				case null: b.Write((byte)0); return;

				// ISerializable is matched first, so any object implementing it is stored as code
				// 1 with its type key; the parameter reaches only this case.
				case ISerializable v: b.Write((byte)1); b.Write(v, parameter); break;
				case bool v: b.Write((byte)2); b.Write(v); break;
				case byte v: b.Write((byte)3); b.Write(v); break;
				case sbyte v: b.Write((byte)4); b.Write(v); break;
				// Arrays carry their element count before the data; for char[] that count is in
				// chars, not bytes, which is what ReadChars expects.
				case byte[] v: b.Write((byte)5); b.Write(v.Length); b.Write(v); break;
				case char v: b.Write((byte)6); b.Write(v); break;
				case char[] v: b.Write((byte)7); b.Write(v.Length); b.Write(v); break;
				case double v: b.Write((byte)8); b.Write(v); break;
				case decimal v: b.Write((byte)9); b.Write(v); break;
				case short v: b.Write((byte)10); b.Write(v); break;
				case ushort v: b.Write((byte)11); b.Write(v); break;
				case int v: b.Write((byte)12); b.Write(v); break;
				case uint v: b.Write((byte)13); b.Write(v); break;
				case long v: b.Write((byte)14); b.Write(v); break;
				case ulong v: b.Write((byte)15); b.Write(v); break;
				case float v: b.Write((byte)16); b.Write(v); break;
				case string v: b.Write((byte)17); b.Write(v); break;

				default: throw new InvalidOperationException($"{value.GetType().Name} is not supported by WriteDynamic.");
			}
		}
	}
}
