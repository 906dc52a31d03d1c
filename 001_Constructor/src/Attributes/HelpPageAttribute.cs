/*
 * Attribute giving a help page a label, category and sort order.
 */
using System;

namespace Constructor.Attributes
{
	public class HelpPageAttribute : Attribute
	{
		public string Label { get; set; }
		public string Category { get; set; }
		public int Order { get; set; }
	}
}
