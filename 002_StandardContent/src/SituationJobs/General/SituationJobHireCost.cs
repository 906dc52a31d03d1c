/*
 * Exports one non-negative integer, entered in the editor as "Value" with a default of 100, as the
 * situation job's hire_cost tuning. GetExportScript returns a fresh script that reads the property
 * back by that id.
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
    public class SituationJobHireCost : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Hire Cost";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Increment 50 is the plug's step size, and Minimum 0 keeps the cost non-negative; the
            // default of 100 is two steps above zero.
            schema.Add("Value", new IntegarPlug { Label = "Value", Minimum = 0, DefaultValue = 100, Increment = 50});
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set("hire_cost", Compo.GetObjectProp("Value"));
            }
        }
    }
}
