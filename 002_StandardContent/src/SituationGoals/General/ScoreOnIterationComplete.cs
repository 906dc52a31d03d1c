/*
 * Adds a goal component, listed under Special Cases, whose integer Value the nested export script
 * uses to switch the goal's display to completion only and to enable a score for each completed
 * iteration.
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
    public class ScoreOnIterationComplete : StandardCompoPlug, IExportableTuningCompo {
        // Methods
        public ExportScript GetExportScript(Component component, object parameter = null) => 
            new NewExportScript();

        protected override void SetupSchema(PropSchema schema) {
            // Minimum and default are both 1, so an untouched component exports a score of 1 per
            // iteration.
            schema.Add("Value", new IntegarPlug { 
                Label = "Value",
                Minimum = 1,
                DefaultValue = 1
            }, null);
        }

        // Properties
        public override string GroupLabel { get; } = "Special Cases";

        public override string Label { get; } = "Score on Iteration Complete";

        // Nested Types
        protected class NewExportScript : ExportScript {
            // Methods
            protected override void Run() {
                // display_type is forced to COMPLETION_ONLY whenever this component is exported,
                // whatever the Value is.
                base.Tuning.Set<TunableEnum>("display_type", "COMPLETION_ONLY", null);
                base.Tuning.SetVariant<TunableBasic>("score_on_iteration_complete", PropertyMethods.GetObjectProp(base.Compo, "Value", true), "enabled");
            }
        }
    }
}
