/*
 * An objective type that passes once the Sim's total money earned meets a threshold. Its schema
 * holds a comparison and a value, with the value defaulting to 20000. On export, the base check
 * first makes sure no other objective type has set objective_test. The total-simoleons-earned
 * variant is then chosen, and its earned source and threshold are filled in.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class TotalMoneyEarnedObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass when the Sim has earned a specified amount of money since the game started, " +
            "regardless of how much they have in hand or how valuable their home lot is.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Total Money Earned Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
            // The threshold defaults to 20000, the same default the by-tag objective uses.
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000d, "Value", 1000));
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Choosing this variant sets objective_test, which makes any later objective-type
                // component on the same element log an error.
                return Tuning.SetVariant<TunableTuple>("objective_test", "total_simoleons_earned");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Earned source is fixed to TotalMoneyEarned, so cash in hand and home value play
                // no part.
                testTunable.Set<TunableEnum>("earned_source", "TotalMoneyEarned");
                // Value and ValueComparison are combined into the test's threshold tuple.
                ThresholdUtil.HandleTupleExport(testTunable, "threshold", PropGetter.GetObject(Compo, "Value", true), PropGetter.GetObject(Compo, "ValueComparison", true));
                // Completion uses the test result, not an iteration count.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
    }
}
