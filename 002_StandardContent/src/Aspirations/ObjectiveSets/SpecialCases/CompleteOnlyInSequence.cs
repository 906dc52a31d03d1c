/*
 * An optional component, accepted only by ObjectiveSet, that on export sets one basic tunable to
 * "True". It has no properties, so adding the component is the whole setting.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Aspirations.ObjectiveSets.SpecialCases
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    public class CompleteOnlyInSequence : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Aspirations that will only start progress if all previous track aspirations are complete.");
        public override string GroupLabel { get; } = "Special Cases";
        public override string Label { get; } = "Complete Only In Sequence";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Written as the string "True", because basic tunables here take text values.
            args.Tun.Set<TunableBasic>("do_not_register_events_on_load", "True");
        }
    }
}
