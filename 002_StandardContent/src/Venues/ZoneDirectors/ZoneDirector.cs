/*
 * Element type for zone directors: it builds its root components and exports by letting each
 * attached component write into the tuning. It maps to the SchedulingZoneDirector class of the
 * venues.scheduling_zone_director module with instance type zone_director.
 */
using Constructor;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Tuning;
using System.Collections.Generic;

namespace StandardContent.Venues.ZoneDirectors
{
    public class ZoneDirector : TuningPlug
    {
        public override string Label { get; } = "Zone Director";
        public override string GroupLabel { get; } = "Subordinate Types";
        public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;
        public override List<string> PresetDirs { get; } = new List<string>() { "ZoneDirector" };

        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Nothing is written here directly; the tuning content comes from the attached
            // components, such as the type, schedule and special-case ones.
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Module = "venues.scheduling_zone_director",
                Class = "SchedulingZoneDirector",
                InstanceType = "zone_director"
            };
        }

        protected override void OnBuild(Element element)
        {
            RootComponentBuilder.Invoke(element, null);
        }
    }
}
