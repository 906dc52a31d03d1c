/*
 * Holds the display text and icon for a situation job and spreads them over four tuning entries on
 * export. The schema declares Name, Description and Icon. Run writes Name twice, to display_name
 * and to tooltip_name, so the two always carry the same text. Description goes to job_description.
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
    using Constructor.Tuning;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobInfo : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Situation Job Info";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("Name", new TextPlug { Label = "Name" });
            schema.Add("Description", new TextPlug { Label = "Description" });
            schema.Add("Icon", new ImagePlug { Label = "Icon" });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // Each write targets a distinct key, so the order of these four lines does not
                // affect the result.
                Tuning.Set("display_name", Compo.GetObjectProp("Name"));
                Tuning.Set("icon", Compo.GetObjectProp("Icon"));
                Tuning.Set("job_description", Compo.GetObjectProp("Description"));
                Tuning.Set("tooltip_name", Compo.GetObjectProp("Name"));
            }
        }
    }
}
