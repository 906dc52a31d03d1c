/*
 * Defines an objective type that passes once a number of Sim-minutes have gone by since the game
 * started, and exports it into objective tuning. SetupSchema declares Value and ValueComparison,
 * and the export script turns them into the test's threshold. GetExportScript creates a new
 * NewExportScript on each call. That script selects the total_time_played test variant, ties
 * completion to the test result and sets use_sim_time.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Collections;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;

namespace StandardContent.Objectives.Types
{
    /// <summary>
    /// Handles the total time played objective script.
    /// </summary>
    [AcceptedByElement(typeof(Objective))]
    public class TotalTimePlayedObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region Classes
        protected class NewBuildScript : BuildScript
        {
            #region Methods
            protected override void Run()
            {
                this.BuildCollectionCompos("Values");
            }
            #endregion
        }

        /// <summary>
        /// Represents the new export script for the total time played objective.
        /// </summary>
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            #region Methods
            protected override TunableTuple GetTestTunable()
            {
                return base.Tuning.SetVariant<TunableTuple>("objective_test", "total_time_played");
            }

            protected override void Run(TunableTuple testTunable)
            {
                base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // The comparison id here is ValueComparison, not the Comparison used by the club
                // gatherings objective; each export must use the id that its own SetupSchema
                // declared.
                ThresholdUtil.HandleTupleExport(testTunable, "threshold", base.Compo.GetObjectProp("Value"), base.Compo.GetObjectProp("ValueComparison"));

                // Tunable values are written as text, hence the string True; the flag makes the
                // threshold count Sim time, which matches the Sim-minutes described in the help
                // text.
                testTunable.Set("use_sim_time", "True");
            }
            #endregion
        }
        #endregion

        #region Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass if a certain amount of Sim-minutes have passed since the game was started.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Total Time Played Objective";
        #endregion

        #region Methods
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ThresholdUtil.CreateComparisonItem("ValueComparison", 1, "Value (Comparison)"));

            // Value is the threshold amount that is compared using ValueComparison when the
            // objective is exported.
            schema.Add(ThresholdUtil.CreateValueItem("Value", 30, "Value", 100));
        }
        #endregion
    }
}
