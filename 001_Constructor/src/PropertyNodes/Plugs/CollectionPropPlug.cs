using Constructor.Components;
using System.Collections.Generic;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// Base class for all meta plugs that support <seealso cref="ListProp"/>s.
    /// </summary>
    public abstract class CollectionPropPlug : PropPlugBase
    {
        /// <summary>
        /// A list of the plugs that are supported in the assemble menu
        /// </summary>
        public abstract IEnumerable<CompoPlugBase> AcceptedPlugs { get; set; }
    }
}
