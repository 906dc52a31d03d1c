/*
 * Adds an "Additional Walkbys" schedule section to holiday tradition elements. It reuses the
 * SituationSchedule behaviour but reads its data from the tradition's additional_walkbys tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Actions.Loot;
using StandardContent.Shared;

namespace StandardContent.HolidayTraditions.General
{
    [AcceptedByElement(typeof(HolidayTradition), 0)]
    public class HolidayWalkbys : SituationSchedule
    {
        public override string Label { get; } = "Additional Walkbys";

        /// <summary>
        /// Returns the tuple that the inherited schedule logic fills, looked up by name in the
        /// tradition tuning. The cast throws if args is any other IScriptParams type.
        /// </summary>
        protected override TunableTuple GetMainTuple(IScriptParams args)
        {
            // args is the export's ExportScriptParams, as for the other schedules.
            return ((ExportScriptParams)args).Tun.Get<TunableTuple>("additional_walkbys");
        }
    }
}
