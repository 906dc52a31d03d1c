/*
 * Zone director type that schedules Sims through a list of shift lists instead of one
 * desired-situations tuple. Its schema holds a ShiftLists list property. On export each shift list
 * is written into the situation_shifts tuning list, and each ShiftList, being a SituationSchedule,
 * fills its own new entry there.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Careers.Levels;
using StandardContent.Interactions.Immediate;
using StandardContent.Shared;
using System.Collections.Generic;

namespace StandardContent.Venues.ZoneDirectors.Types
{
    [AcceptedByElement(typeof(ZoneDirector))]
    public class SimpleSchedulingZoneDirector : ZoneDirectorTypeBase, IExportableTuningCompo
    {
        public override string Label { get; } = "Venue: Simple Scheduling Zone Director";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("A simple zone director that spawns Sims.");

        public override string GroupLabel { get; } = "■ Types (Only One Allowed)";

        public override TunableTuple GetSituationEntriesTuple(IScriptParams args)
        {
            // This type has no single situations tuple, so callers asking for one get null; its
            // schedules are exported per shift list instead.
            return null;
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Compo.ExportCollectionCompos("ShiftLists", args.Tun.Get<TunableList>("situation_shifts"), args.SimDataHandler);
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("ShiftLists", ListPlug.Create(typeof(ShiftList), new ListPlugBuildOptions() { Label = "Shift Lists", ShouldAutoBuild = true }));
        }

        public class ShiftList : SituationSchedule
        {
            public override string Label { get; } = "Shift List";

            protected override TunableTuple GetMainTuple(IScriptParams args)
            {
                // Treats args.Tun as the situation_shifts list passed down by OnExport, appends a
                // tuple for this shift list, selects its curve_based shift_curve variant and
                // returns the tuple that variant yields.
                return ((TunableList)((ExportScriptParams)args).Tun).Add<TunableTuple>().SetVariant<TunableTuple>("shift_curve", "curve_based");
            }
        }
    }
}
