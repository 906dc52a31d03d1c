/*
 * Base for property plugs: each one supplies an editor for a property and can carry a visibility
 * check, help, a hidden flag and a label.
 */
using Constructor.HelpPages;
using System;

namespace Constructor.PropertyNodes.Plugs
{
	public abstract class PropertyPlug : IPropertyPlug
	{
		public abstract object GetEditor(Property property);
		public Func<Property, bool> CheckVisibility { get; set; }
		/// <summary>
		/// Starts as HelpInfo.Empty rather than null.
		/// </summary>
		public HelpInfo HelpInfo { get; set; } = HelpInfo.Empty;
		public bool IsHidden { get; set; }
		public string Label { get; set; }
	}
}
