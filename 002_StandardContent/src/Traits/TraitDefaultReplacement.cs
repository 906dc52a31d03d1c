/*
 * A default replacement component for traits that reuses the shared base and points it at the
 * "Trait" preset directory, the same directory the Trait element lists in its PresetDirs.
 */
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.Components.SpecialComponents;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using Constructor.Attributes;

namespace StandardContent.Traits
{
    [AcceptedByElement(typeof(StandardContent.Traits.Trait))]
    public class TraitDefaultReplacement : DefaultReplacementCompoPlugBase
    {
        public override string PresetDirectory { get; } = "Trait";
    }
}
