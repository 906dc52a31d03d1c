using Constructor.Projects;
using Constructor.Registry;
using Constructor.Utilities;
using System;

namespace Constructor.Attributes
{
	public class LegacyElementAttribute : ActionAttributeBase
	{
		public LegacyElementAttribute(string oldPath)
		{
			OldPath = oldPath;
		}

		public string OldPath { get; set; }

		public override void Execute(Type type)
		{
			// The key is hashed from the old path, which files saved under that path hold.
			ElementPlugReg.LegacyBinaryKeys.Add(FNVHasher.FNV32(OldPath), type);
		}
	}
}
