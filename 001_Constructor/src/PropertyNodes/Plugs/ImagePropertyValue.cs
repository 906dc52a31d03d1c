/*
 * Serializable pair of strings, Path then Value, written and read in that order; ToString shows
 * Value.
 */
using Constructor.MiscInterfaces;
using System.IO;

namespace Constructor.PropertyNodes.Plugs
{
	public class ImagePropertyValue : ISerializable
	{
		public string Path { get; set; }
		public string Value { get; set; }

		public void Deserialize(BinaryReader b, object parameter = null)
		{
			Path = b.ReadString();
			Value = b.ReadString();
		}

		public void Serialize(BinaryWriter b, object parameter = null)
		{
			// BinaryWriter.Write(string) throws on null, so both strings must be set before
			// saving.
			b.Write(Path);
			b.Write(Value);
		}

		public override string ToString() => Value;
	}
}
