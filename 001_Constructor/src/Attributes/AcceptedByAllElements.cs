/*
 * Adds the component plug registered for the decorated type to the accepted list of every element
 * plug, each entry with priority -1.
 */
using Constructor.Components;
using Constructor.Elements;
using Constructor.Registry;
using System;

namespace Constructor.Attributes
{
	public class AcceptedByAllElements : ActionAttributeBase
	{
		public override int ActionPriority => -1;
		public int Priority { get; set; }

		public override void Execute(Type type)
		{
			CompoPlugBase instance = CompoPlugReg.Get(type);
			// Only element plugs already registered when this runs are covered.
			foreach (ElementPlug plug in ElementPlugReg.Instances.Values)
			{
				plug.AcceptedComponentPlugs.Add(new AcceptedCompoPlug(instance, -1));
			}
		}
	}
}
