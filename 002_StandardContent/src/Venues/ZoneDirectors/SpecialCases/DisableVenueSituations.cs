/*
 * Optional zone director component whose only export effect is writing
 * allow_venue_background_situations as False. Per its help text, this makes the director override
 * the venue's own zone director instead of both running together.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Venues.ZoneDirectors.SpecialCases
{
    [AcceptedByElement(typeof(ZoneDirector))]
    public class DisableVenueSituations : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Special Cases";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the zone director will override the venue\'s zone director, otherwise both zone directors will take effect.");
        public override string Label { get; } = "Disable Venue Situations";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("allow_venue_background_situations", "False");
        }

    }
}
