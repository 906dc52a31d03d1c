/*
 * Builds the objective type that counts runs of a named game event and writes it into export
 * tuning. OnSetup declares an iteration count and an event name. The export script selects the
 * event_ran_successfully test and sets an iterations completion from the count. It then adds the
 * event as the single entry it writes to test_events.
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
using System;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class EventRanObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the game is programmed to run an event. The default value is \"EncouragedInteractionStarted\", which will run when the Sim performs an encouraged club interaction.");
        public override String GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override String Label { get; } = "Event Ran Objective";

        public ExportScript GetExportScript(Component component, Object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // With Iterations set to 3, iterations_required_to_pass is exported as 3, and the
            // minimum of 1 keeps the count from reaching zero.
            schema.Add("Iterations", new IntegarPlug { Label = "Iterations", DefaultValue = 1, Minimum = 1 });
            schema.Add("Event", new StringPlug("Event", "Event") { DefaultValue = "EncouragedInteractionStarted" });
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "event_ran_successfully");
            }

            protected override void Run(TunableTuple testTunable)
            {
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", PropGetter.GetObject(Compo, "Iterations"));
                // Adds the one configured Event string to test_events as an enum entry.
                testTunable.Get<TunableList>("test_events").Add<TunableEnum>(PropGetter.GetValueAsString(Compo, "Event"));
            }
        }
    }
}
