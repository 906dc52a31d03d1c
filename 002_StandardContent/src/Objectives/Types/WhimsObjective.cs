/*
 * Defines an objective type that passes after the Sim completes a set number of whims, and exports
 * it into objective tuning. Unlike the threshold-based objective types, completion here is counted
 * by iterations. The export script selects the whim_completed_test variant, then sets an
 * iterations completion type from the Iterations property. GetExportScript returns a new script on
 * each call.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Collections;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    /// <summary>
    /// Handles the goal script for the whims objective.
    /// </summary>
    [AcceptedByElement(typeof(InteractionsShared.Objective))]
    public class WhimsObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region Classes
        /// <summary>
        /// Represents the new whims export script.
        /// </summary>
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            #region Methods
            protected override TunableTuple GetTestTunable()
            {
                return base.Tuning.SetVariant<TunableTuple>("objective_test", "whim_completed_test");
            }

            /// <summary>
            /// Nothing is written into testTunable here; the pass count goes on the iterations
            /// completion variant instead.
            /// </summary>
            protected override void Run(TunableTuple testTunable)
            {
                // SetVariant returns the iterations tuple, so the count is written inside it; with
                // Iterations at 3, iterations_required_to_pass becomes 3.
                base.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set("iterations_required_to_pass", base.Compo.GetObjectProp("Iterations"));
            }
            #endregion
        }
        #endregion

        #region Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The test will pass when the Sim has completed a certain number of whims.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Whims Objective";
        #endregion

        #region Methods
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The Minimum of 1 stops a required whim count below 1 from being entered.
            schema.Add(
                "Iterations",
                new IntegarPlug
                {
                    Label = "Iterations",
                    DefaultValue = 1,
                    Minimum = 1
                });
        }
        #endregion
    }
}
