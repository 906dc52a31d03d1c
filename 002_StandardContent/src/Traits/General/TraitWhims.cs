/*
 * A trait whims component that takes all of its behaviour from the shared whims base. It sets only
 * the trait values: a priority of one and a cooldown timer of minus one, with its own help page.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Traits.General;
using StandardContent.Traits.Restrictions;

namespace StandardContent.Traits.General
{
    [AcceptedByElement(typeof(Trait))]
    public class TraitWhims : StandardContent.Shared.WhimsCompoBase
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateComplex("This component lets you add whims that Sims may receive if they have the trait.", "TraitWhims", "More Info About Trait Whims");
        public override int Priority { get; } = 1;
        public override int CooldownTimer { get; } = -1;
    }
}
