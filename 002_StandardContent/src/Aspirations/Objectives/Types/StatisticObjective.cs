/*
 * Adds the "Skill or Statistic Objective" type. The schema holds a statistic reference plus a
 * comparison and a value. BaseExportScript writes a "statistic" objective_test whose threshold is
 * exported as a variant with value_threshold chosen. The completion type is use_test_result, so
 * the objective depends only on the test passing.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class StatisticObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim is of a certain skill level or has a statistic of a certain threshold.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Notice { get; } = "If the statistic is a skill, the object will check the skill level, otherwise it will check the exact value.";

        public override string Label { get; } = "Skill or Statistic Objective";

        protected override void OnSetup(PropSchema schema)
        {
            // References Commodity elements and offers presets from the Statistics group.
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(StandardContent.Commodities.Commodity))
            {
                PresetDirGroup = PresetDirectoryGroups.Statistics,
                DefaultType = RefTypes.Input,
                ShouldAutoBuild = true
            });
            // The value and its comparison are paired, and Run reads both back by these names.
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 1, "Value", 1));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "statistic");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // stat receives the Statistic reference object as read from the component.
                testTunable.Set<TunableBasic>("stat", PropGetter.GetObject(Compo, "Statistic"));
                    // Unlike the tuple form that HandleTupleExport writes for the skill-tag and
                    // club types, the threshold here is written as a variant with value_threshold
                    // picked as its option.
                    ThresholdUtil.HandleVariantExport(
                    testTunable, 
                    "threshold", 
                    PropGetter.GetObject(Compo, "Value"),
                    PropGetter.GetObject(Compo, "ValueComparison"),
                    "value_threshold"
                    );
                // Targets the objective's own tuning rather than testTunable.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
    }
}
