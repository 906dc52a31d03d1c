/*
 * Defines an objective that passes when the total money a Sim has earned meets a threshold, with
 * no tag filter. The schema has only a comparison and a value. The export script picks the
 * total_simoleons_earned test, fixes its earned source, writes the threshold tuple and completes
 * on the test result.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class TotalMoneyEarnedObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "total_simoleons_earned");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The earned source is a constant rather than a property, so this objective has no
                // Tag field; earnings filtered by tag use a separate test in the by-tag objective.
                testTunable.Set<TunableEnum>("earned_source", "TotalMoneyEarned");

                testTunable.HandleTupleExport("threshold", PropertyMethods.GetObjectProp(this.Compo, "Value"), PropertyMethods.GetObjectProp(this.Compo, "ValueComparison"));

                // Completion follows the test result directly, with no iteration count.
                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", 20000, "Value", 1000));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim has earned a specified amount of money since the game started, regardless of how much they have in hand or how valuable their home lot is.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Total Money Earned Objective";

        #endregion
        
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
