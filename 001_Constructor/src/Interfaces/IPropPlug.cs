using Constructor.HelpPages;
using Constructor.PropertyNodes;
using System;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Describes a property plug: its label, help, hidden flag, a visibility test applied to each
	/// property, and the editor it returns.
	/// </summary>
	public interface IPropPlug
	{
		Func<Property, bool> CheckVisibility { get; set; }
		string Label { get; set; }
		HelpInfo HelpInfo { get; set; }
		bool IsHidden { get; set; }

		object GetEditor(Property prop);
	}
}
