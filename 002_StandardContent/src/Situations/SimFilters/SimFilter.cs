/*
 * Defines the sim_filter tuning element, a TunableSimFilter from filters.tunable whose content
 * comes entirely from its components.
 */
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Situations.SimFilters
{
    /// <summary>
    /// Sim filter; each filter-type component adds one entry to _filter_terms.
    /// </summary>
    public class SimFilter : TuningPlug
    {
        public override string GroupLabel { get; } = "Subordinate Types";
        public override string Label { get; } = "Sim Filter";
        /// <summary>
        /// This has no initializer, so it is null and the type offers no preset folders.
        /// </summary>
        public override List<string> PresetDirs { get; }

        /// <summary>
        /// Adds no components on creation, whether generated or not.
        /// </summary>
        public override void OnCreate(Element element, bool isGenerated)
        {
        }

        protected override void OnBuild(Element element) => RootComponentBuilder.Invoke(element);

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Only tuning is written; unlike Statistic, no SimData goes with it.
            ExportManager.ExportComponents(element, tuning);
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo()
            {
                Class = "TunableSimFilter",
                InstanceType = "sim_filter",
                Module = "filters.tunable"
            };
        }
    }
}
