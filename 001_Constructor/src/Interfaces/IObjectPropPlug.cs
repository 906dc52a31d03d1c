using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes;

namespace Constructor.Interfaces
{
	/// <summary>
	/// Property plug with a default value and a notice text.
	/// </summary>
	public interface IObjectPropPlug : IPropPlug
	{
		object DefaultValue { get; set; }
		string Notice { get; set; }
	}
}
