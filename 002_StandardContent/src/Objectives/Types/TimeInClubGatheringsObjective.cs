/*
 * Defines an objective type that passes once the Sim has spent a total amount of time in club
 * gatherings, and exports it into objective tuning. SetupSchema declares a Comparison property and
 * a Value property. The nested export script reads them back by the same string ids to build the
 * test's threshold. GetExportScript returns a new NewExportScript on every call, so export scripts
 * are not shared between components.
 */
namespace StandardContent.Objectives.Types
{
    using Constructor;
    using Constructor.Attributes;
    using Constructor.Collections;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;
    using StandardContent.InteractionsShared;
    using StandardContent.Shared;

    /// <summary>
    /// Handles the goal script for the time in club gatherings objective.
    /// </summary>
    [AcceptedByElement(typeof(Objective))]
    public class TimeInClubGatheringsObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass when the Sim has spent a total amount of time in club gatherings.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Time in Club Gatherings Objective";
        #endregion

        #region Methods
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // These ids must match the GetObjectProp lookups in NewExportScript.Run; Value and
            // Comparison only mean something together, because they form one threshold.
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1, "Comparison"));

            schema.Add(ThresholdUtil.CreateValueItem("Value", 0, "Value", 60));
        }
        #endregion

        #region Classes
        /// <summary>
        /// Represents the new time in club gatherings export script.
        /// </summary>
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            #region Methods
            protected override TunableTuple GetTestTunable()
            {
                // Selects the time_in_club_gatherings variant of objective_test and returns its
                // tuple, into which Run writes the threshold.
                return base.Tuning.SetVariant<TunableTuple>(
                    "objective_test",
                    "time_in_club_gatherings");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion follows the test result rather than an iteration count, so the
                // threshold alone decides when the objective passes.
                base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // The threshold tuple is built from the Value and Comparison properties.
                ThresholdUtil.HandleTupleExport(
                    testTunable,
                    "threshold",
                    base.Compo.GetObjectProp("Value"),
                    base.Compo.GetObjectProp("Comparison"));
            }
            #endregion
        }
        #endregion
    }
}
