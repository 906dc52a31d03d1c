/*
 * Adds the "Time in Club Gatherings Objective" type, whose schema holds only a comparison and a
 * value built by ThresholdUtil. NewExportScript writes a time_in_club_gatherings objective_test
 * judged by its result. It passes the value and comparison together to
 * ThresholdUtil.HandleTupleExport, which fills the test's threshold tuple.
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
    public class TimeInClubGatheringsObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass when the Sim has spent a total amount of time in club gatherings.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Time in Club Gatherings Objective";
        
        protected override void OnSetup(PropSchema schema)
        {
            // Named Comparison and Value, the keys Run reads back.
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1, "Comparison"));
            schema.Add(ThresholdUtil.CreateValueItem("Value", default, "Value", 60));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "time_in_club_gatherings");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The objective completes on the test result rather than on an iteration count.
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                
                // Writes the threshold tuple from the value and comparison pair.
                ThresholdUtil.HandleTupleExport(testTunable,
                    "threshold",
                    PropGetter.GetObject(Compo, "Value"),
                    PropGetter.GetObject(Compo, "Comparison"));
            }
        }
    }
}
