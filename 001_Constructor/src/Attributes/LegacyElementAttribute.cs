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
			// The key is hashed from the type's current full name; OldPath is not read here.
			ElementPlugReg.LegacyBinaryKeys.Add(FNVHasher.FNV32(type.FullName), type);
		}
	}
}
