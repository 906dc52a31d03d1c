/*
 * Defines the situation job element type: how it is created, built and exported to situation_job
 * tuning. When a user creates one, it receives an info component named after the element and a
 * cost component. On export, the element's own components are written first, and then fixed
 * statistic and location filter terms are appended. After that, the spawner tag and the hire flag
 * are filled in only where the components left them unset, so values the user supplied take
 * priority.
 */
using System.Collections.Generic;
using Constructor;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Registry;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Situations.Base.General;
using StandardContent.Situations.Jobs.General;

namespace StandardContent.Situations.Jobs
{
    public class SituationJob : TuningPlug
    {
        public override HelpInfo HelpInfo { get; } = HelpInfo.CreateWithPageOnly("Situations");

        public override string GroupLabel { get; } = "Subordinate Types";

        public override string Label { get; } = "Situation Job";

        public override List<string> PresetDirs { get; } = new List<string> { "SituationJob" };

        public override void OnCreate(Element element, bool isGenerated)
        {
            // Generated elements skip the default components; only user-created jobs get them.
            if (isGenerated) return;

            var situationJobInfoCompo = element.CreateUserCompo(CompoPlugReg.Get<SituationJobInfo>(), null);
            // Seeds the job's Name with the element label so a new job starts with a usable name.
            situationJobInfoCompo.GetObject("Name").Value = element.Label;

            element.CreateUserCompo(CompoPlugReg.Get<SituationCost>(), null);
        }

        protected override void OnBuild(Element element)
        {
            // Delegates the whole build to the standard root component builder, with no parameter.
            RootComponentBuilder.Invoke(element, null);
        }

        protected override void Export(Element element, TuningHeader tuning)
        {
            // Component export must run before the IsTunableSet checks below, or those checks
            // would see nothing set and always write their defaults.
            ExportManager.ExportComponents(element, tuning);
            TuneStatistics(tuning);

            // Adds the visitor-arrival spawner tag only when no component filled sim_spawner_tags.
            if (!tuning.IsTunableSet("sim_spawner_tags"))
                tuning.Get<TunableList>("sim_spawner_tags").Add<TunableEnum>("Spawn_VisitorArrival");

            // A job with no hire_cost tuned is marked as not hireable.
            if (!tuning.IsTunableSet("hire_cost"))
                tuning.Set<TunableBasic>("can_be_hired", "False");
        }

        protected override TuningTypeInfo GetTuningTypeInfo(Element element)
        {
            return new TuningTypeInfo
            {
                Class = "SituationJob", InstanceType = "situation_job", Module = "situations.situation_job"
            };
        }

        /// <summary>
        /// Adds one statistic_set_in_range entry for the given stat id, with a fixed range of 75 to
        /// 100.
        /// </summary>
        private void CommonTuneStatistic(string id, TunableList listTunable)
        {
            var variant = listTunable.AddVariant<TunableTuple>("statistic_set_in_range");
            variant.Set<TunableBasic>("stat", id);

            var range = variant.Get<TunableTuple>("value_range");
            range.Set<TunableBasic>("lower_bound", "75");
            range.Set<TunableBasic>("upper_bound", "100");
        }

        private void TuneStatistics(TuningHeader tuning)
        {
            var statisticsTunable = tuning.Get<TunableList>("commodities");

            // Each call appends a separate entry, so these five stats end up as five list items in
            // this order.
            CommonTuneStatistic("16652", statisticsTunable);
            CommonTuneStatistic("16654", statisticsTunable);
            CommonTuneStatistic("16655", statisticsTunable);
            CommonTuneStatistic("16656", statisticsTunable);
            CommonTuneStatistic("16657", statisticsTunable);
            
            var locationTunable = tuning.Get<TunableList>("location_based_filter_terms");

            // Each Add creates a new reference entry, so the two ids become two separate location
            // filter terms.
            locationTunable.Add<TunableVariant>("reference").Set<TunableBasic>("reference", "203033");
            locationTunable.Add<TunableVariant>("reference").Set<TunableBasic>("reference", "212643");
        }
    }
}
