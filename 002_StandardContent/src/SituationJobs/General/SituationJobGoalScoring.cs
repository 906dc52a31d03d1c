/*
 * Exports one non-negative integer, entered in the editor as "Value" with a default of 10, as the
 * situation job's goal_scoring tuning. GetExportScript returns a fresh script that reads the
 * property back by that same id.
 */
namespace StandardContent.SituationJobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobGoalScoring : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Goal Scoring";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Value", new IntegarPlug { Label = "Value", Minimum = 0, DefaultValue = 10 });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // The property object is passed straight to the tuning, with no conversion to a
                // number here.
                Tuning.Set("goal_scoring", Compo.GetObjectProp("Value"));
            }
        }
    }
}
