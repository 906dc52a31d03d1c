/*
 * Adds a single-Sim goal that completes when a chosen statistic or skill meets a threshold. Its
 * schema holds a Commodity reference plus a comparison and value pair. Building generates the
 * referenced statistic element. Export selects the "statistic" variant of "_goal_test", writes the
 * stat reference, and builds the threshold as a variant. It also sets the root
 * "objective_completion_type" to use the test result.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Commodities;
using StandardContent.Shared;

namespace StandardContent.SituationGoals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class SingleSimStatisticGoal : SingleSimGoal, IBuildableCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when the Sim's statistic is of a certain value. If the goal is added when the statistic is already of that value, it will count once it changes (for example, the goal is to reach level 2 of a skill, but the Sim is already level 2, so the goal will instead be to gain a skill point). If the statistic is a skill, the value refers to the skill level, otherwise it refers to the exact value.");

        public override string Label { get; } = "Single Sim Skill or Statistic Goal";

        /// <summary>
        /// Building generates the element behind the Statistic reference, so a newly referenced
        /// statistic is created along with the goal.
        /// </summary>
        public BuildScript GetBuildScript(Component component, object parameter = null) => new RelayBuildScript(script => component.GenerateElement("Statistic"));

        public override ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void SetupSchema(PropSchema schema)
        {
            // The reference is typed to Commodity, and its presets come from the statistics
            // directory group.
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) { PresetDirGroup = PresetDirectoryGroups.Statistics, DefaultType = RefTypes.Method });
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1u, "Value (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 2d, "Value", 1, int.MinValue));
        }

        public class NewExportScript : SingleSimExportScript
        {
            protected override TunableTuple GetTestTunable() => this.Tuning.SetVariant<TunableTuple>("_goal_test", "statistic");

            protected override void Run(TunableTuple testTunable)
            {
                testTunable.Set<TunableBasic>("stat", this.Compo.GetObjectProp("Statistic"));

                // Unlike the skill-tag goal's tuple export, the threshold here is written as a
                // variant under "threshold", with "value_threshold" as the chosen option.
                ThresholdUtil.HandleVariantExport(testTunable, "threshold", this.Compo.GetObjectProp("Value"), this.Compo.GetObjectProp("ValueComparison"), "value_threshold");

                // This goes on the tuning root, not the test tuple.
                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
    }
}
