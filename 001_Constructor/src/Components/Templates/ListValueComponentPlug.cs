/*
 * Base plug for list-entry components, several of which may sit on one element. Each component's
 * label comes from its Value object property; the label is null when that property is absent, so
 * the component falls back to its other labels.
 */
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Utilities;

namespace Constructor.Components.Templates
{
	public abstract class ListValueComponentPlug : StandardCompoPlug
	{
		public override bool AllowMultiple { get; } = true;
		public override string Label { get; } = "(Undefined)";

		protected internal override string GenerateLabel(Component component)
		{
			var valueProp = component.GetObject("Value", false);
			return valueProp == null ? null : RefPlug.GenerateLabel(valueProp);
		}
	}
}
