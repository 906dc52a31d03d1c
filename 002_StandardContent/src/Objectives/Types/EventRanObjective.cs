/*
 * Defines an objective that advances each time a named game event runs and passes after a set
 * count of runs. SetupSchema declares Iterations and Event. The export script selects the
 * event_ran_successfully test, and Run writes the count into the completion type and the event
 * into the test's event list.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class EventRanObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "event_ran_successfully");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Iterations, which its plug keeps at 1 or more, becomes
                // iterations_required_to_pass, so the default of 1 needs a single run of the
                // event.
                this.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set<TunableBasic>("iterations_required_to_pass", PropertyMethods.GetObjectProp(this.Compo, "Iterations"));
                
                // test_events is a list fetched with Get and given one enum entry; the event is
                // read as a string value, while the other properties are passed as property
                // objects.
                testTunable.Get<TunableList>("test_events").Add<TunableEnum>(PropertyValueMethods.GetStringValue(this.Compo, "Event"));
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Iterations", new IntegarPlug { Label = "Iterations", DefaultValue = 1, Minimum = 1 });
            schema.Add("Event", new StringPlug { Label = "Event", PresetDirectory = "Event", DefaultValue = "EncouragedInteractionStarted" });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the game is programmed to run an event. The default value is \"EncouragedInteractionStarted\", which will run when the Sim performs an encouraged club interaction.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Event Ran Objective";

        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
