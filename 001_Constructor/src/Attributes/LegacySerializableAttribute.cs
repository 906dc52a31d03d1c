/*
 * Registers the decorated type in BinaryHelper.LegacyKeys, keyed by the FNVHasher.FNV32 hash of an
 * old path, so that stored hash maps to it.
 */
using Constructor.Utilities;
using System;

namespace Constructor.Attributes
{
	public class LegacySerializableAttribute : ActionAttributeBase
	{
		public LegacySerializableAttribute(string oldPath)
		{
			OldPath = oldPath;
		}

		public string OldPath { get; set; }

		public override void Execute(Type type)
		{
			BinaryHelper.LegacyKeys.Add(FNVHasher.FNV32(OldPath), type);
		}
	}
}
