/*
 * Lets the user pick a sim filter reference for a situation job and exports it as the job's
 * additional_filter_for_user_selection tuning. SetupSchema declares one reference property,
 * "Value", typed to SimFilter. The export script reads that property back by the same id and
 * writes it as read, so the two ids must stay in step.
 */
namespace StandardContent.SituationJobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardMethods;
    using StandardContent.SimFilters;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobAdditionalFilter : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Additional Filter for User Selection";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The default is raw text input holding a preset reference string rather than a
            // selection from the project.
            schema.Add(new RefSchemaItemCreator("Value", typeof(SimFilter))
            {
                Label = "Value",
                DefaultInput = "30732 <<< filter_ages_ctyae",
                DefaultType = RefTypes.Raw_Input,
            });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set("additional_filter_for_user_selection", Compo.GetObjectProp("Value"));
            }
        }
    }
}
