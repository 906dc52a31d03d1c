/*
 * Lets the user choose the sim filter that picks Sims for a situation job and exports it as the
 * job's filter tuning. SetupSchema declares one reference property, "Value", typed to SimFilter.
 * The export script reads it back by that id and writes it unchanged.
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
    public class SituationJobSimFilter : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Sim Filter";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // The reference setup and default are identical to SituationJobAdditionalFilter; only
            // the tuning key on export differs.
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
                // The property id "Value" here must match the one registered in SetupSchema.
                Tuning.Set("filter", Compo.GetObjectProp("Value"));
            }
        }
    }
}
