/*
 * Adds a tuning option for social interactions: when the component is exported, the interaction's
 * target_type becomes TARGET_AND_GROUP, so it applies to the whole social group rather than only
 * the target Sim.
 */
namespace StandardContent.Interactions.Social.General
{
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.Scripts;
    using Constructor.Tuning;

    [AcceptedByElement(typeof(StandardContent.Interactions.Social.SocialInteraction))]
    public class EffectEntireGroup : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If the Sim is in a social group with multiple Sims, the interaction will effect the entire group rather than just the target.");

        public override string Notice { get; } = "Loot actions that are intended to apply to the entire group should have \"Listeners\" as the participant rather than \"TargetSim\"";

        public override string Label { get; } = "Effect Entire Group";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The args and parameter only carry the tuning being exported. Writing target_type
            // replaces whatever value earlier export steps put there.
            args.Tun.Set<TunableBasic>("target_type", "TARGET_AND_GROUP");
        }
    }
}
