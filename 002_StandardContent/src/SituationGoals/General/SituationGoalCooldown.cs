/*
 * Adds a goal component whose integer Value, in Sim minutes according to its help text, the nested
 * export script writes unchanged to the goal's _cooldown tuning.
 */
namespace StandardContent.SituationGoals.General {
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Scripts.StandardMethods;
    using Constructor.HelpPages;
    using Constructor.NodeBases;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using System.Xml.Serialization;

    [AcceptedByElement(typeof(SituationGoal))]
    public class SituationGoalCooldown : StandardCompoPlug, IExportableTuningCompo {
        // Methods
        public ExportScript GetExportScript(Component component, object parameter = null) => 
            new NewExportScript();

        protected override void SetupSchema(PropSchema schema) {
            // With Minimum and DefaultValue both at 1, an untouched component exports a one-minute
            // cooldown.
            schema.Add("Value", new IntegarPlug { 
                Label = "Value",
                Minimum = 1,
                DefaultValue = 1
            }, null);
        }

        // Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Once the Sim has completed the goal, it won't appear again for this amount of Sim minutes.");

        public override string Label { get; } = "Cooldown";

        // Nested Types
        protected class NewExportScript : ExportScript {
            // Methods
            protected override void Run() {
                // The value is written without conversion, so 60 entered here exports as _cooldown
                // 60, an hour of Sim time.
                base.Tuning.Set<TunableBasic>("_cooldown", PropertyMethods.GetObjectProp(base.Compo, "Value", true));
            }
        }
    }
}
