/*
 * Has no props, so adding the component is the whole setting. On export it writes the fixed enum
 * value FIXUP_USING_TIME_ELAPSED into the commodity's _time_passage_fixup_type field.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Commodities.General
{
    [AcceptedByElement(typeof(Commodity))]
    public class CommodityDecayOffLot : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            //building final string
            args.Tun.Set<TunableEnum>("_time_passage_fixup_type", "FIXUP_USING_TIME_ELAPSED");
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the commodity will decay when not in the world or while playing a different household (the effect is applied the next time the Sim is instanced, based on the amount of time passed).");

        public override string Label { get; } = "Decay Off Lot";
    }
}
