/*
 * An objective type that passes once enough Sim-minutes have gone by since the game started. Its
 * schema holds a comparison and a value, with the value defaulting to 30. On export, the base
 * class's single-type check runs first. The total_time_played variant is then chosen and filled
 * with the threshold, and the test is told to count Sim time.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class TotalTimePlayedObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if a certain amount of Sim-minutes have passed since the game was started.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Total Time Played Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));
            // The value is a count of Sim-minutes, with 30 as the default.
            schema.Add(ThresholdUtil.CreateValueItem("Value", 30d, "Value", 100));
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Choosing the variant sets objective_test, which the base class checks on any
                // later objective-type component.
                return Tuning.SetVariant<TunableTuple>("objective_test", "total_time_played");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion follows the test result; here it is set before the test fields,
                // unlike in the money objectives.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                ThresholdUtil.HandleTupleExport(testTunable, "threshold", PropGetter.GetObject(Compo, "Value", true), PropGetter.GetObject(Compo, "ValueComparison", true));
                // use_sim_time set to "True" makes the threshold count Sim-minutes, as the help
                // text describes.
                testTunable.Set<TunableBasic>("use_sim_time", "True");
            }
        }

        protected class NewBuildScript : BuildScript
        {
            protected override void Run()
            {
                this.BuildCollectionCompos("Values", null);
            }
        }
    }
}
