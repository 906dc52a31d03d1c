/*
 * Adds a goal component with one string property, Value, chosen from the Audio presets, which the
 * nested export script reads back and writes to the goal's audio_sting_on_complete tuning.
 */
namespace StandardContent.SituationGoals.General {
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Scripts.StandardMethods;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using System.Xml.Serialization;

    [AcceptedByElement(typeof(SituationGoal))]
    public class AudioOnGoalComplete : StandardCompoPlug, IExportableTuningCompo {
        // Methods
        public ExportScript GetExportScript(Component component, object parameter = null) => 
            new NewExportScript();

        protected override void SetupSchema(PropSchema schema) {
            // The export copies whatever string is stored without checking it, so this default is
            // what gets exported until the value is changed.
            schema.Add("Value", new StringPlug { 
                Label = "Value",
                PresetDirectory = "Audio",
                DefaultValue = "39b2aa4a:00000000:ed52c39bcc2a7111"
            }, null);
        }

        // Properties
        public override string Label { get; } = "Audio on Goal Complete";

        // Nested Types
        public class NewExportScript : ExportScript {
            // Methods
            protected override void Run() {
                // The value is set directly on the goal's tuning rather than inside a nested
                // tuple.
                base.Tuning.Set<TunableBasic>("audio_sting_on_complete", PropertyMethods.GetObjectProp(base.Compo, "Value", true));
            }
        }
    }
}
