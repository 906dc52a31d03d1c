/*
 * An objective type that passes after the Sim completes a set number of whims. Its schema holds
 * one integer, Iterations, which defaults to 1 and has a minimum of 1. On export, after the base
 * single-type check, the whim_completed_test variant is chosen. Completion is then set to the
 * iterations variant, with Iterations as the required count.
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

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class WhimsObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The test will pass when the Sim has completed a certain number of whims.");
        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override string Label { get; } = "Whims Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The minimum of 1 keeps the required count from being zero or negative.
            schema.Add("Iterations", new IntegarPlug()
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Choosing the variant sets objective_test, so a second objective-type component
                // on this element logs an error instead of exporting.
                return Tuning.SetVariant<TunableTuple>("objective_test", "whim_completed_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Only the completion type is configured; the test tuple returned by
                // GetTestTunable gets no fields, and iterations_required_to_pass takes the
                // Iterations value.
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set<TunableBasic>("iterations_required_to_pass", PropGetter.GetObject(Compo, "Iterations", true));
            }
        }
    }
}
