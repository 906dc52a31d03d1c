/*
 * Base for plugs of collection properties, which requires each one to state the component plugs it
 * accepts.
 */
using Constructor.Components;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs
{
	public abstract class CollectionPropertyPlug : PropertyPlug
	{
		public abstract IEnumerable<CompoPlug> AcceptedPlugs { get; set; }
	}
}
