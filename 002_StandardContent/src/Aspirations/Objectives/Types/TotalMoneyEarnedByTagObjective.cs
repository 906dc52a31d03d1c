/*
 * An objective type that passes once the Sim has earned a threshold amount of money from one tag.
 * Its schema holds a tag string and a comparison and value pair. On export, the base check first
 * makes sure no other objective type has set objective_test. The test variant is then chosen and
 * filled with the tag and threshold, and completion is set to use the test result.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class TotalMoneyEarnedByTagObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass when the Sim earns a specified amount of simoleons from a tag. " +
            "For example, with the Royalty_Books tag, the objective will be to earn simoleons by writing.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Total Money Earned by Tag Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The tag is kept as a free string and written as an enum value, so it must match a
            // tag name exactly.
            schema.Add("Tag", new StringPlug("Tag", "MoneyTag"));
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
            // The threshold defaults to 20000.
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000d, "Value", 1000));
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Setting the variant marks objective_test as set, which is what
                // ObjectiveTypeExportScript checks for on any later objective-type component.
                return Tuning.SetVariant<TunableTuple>("objective_test", "total_simoleons_earned_by_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Unlike TotalMoneyEarnedObjective, no earned_source is set; the tag alone chooses
                // which earnings count.
                testTunable.Set<TunableEnum>("tag_to_test", PropGetter.GetObject(Compo, "Tag", true));
                // Value and ValueComparison are combined into one threshold tuple on the test.
                ThresholdUtil.HandleTupleExport(testTunable, "threshold", PropGetter.GetObject(Compo, "Value", true), PropGetter.GetObject(Compo, "ValueComparison", true));
                // Completion follows the test result rather than counting iterations.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
    }
}
