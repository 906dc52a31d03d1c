/*
 * Groups component plugs under a label. Plugs starts empty and can be filled but not replaced.
 */
using System.Collections.Generic;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;

namespace Constructor.ViewModels
{
    public class NewComponentPlugGroup
    {
        public string Label { get; set; }

        public List<CompoPlugBase> Plugs { get; } = new List<CompoPlugBase>();
    }
}
