/*
 * Holds a career track's display text and images as four editor fields (Name, Description, Icon
 * and Image) and copies them into the track tuning on export. The name fills two tuning fields,
 * and the "image" field always gets a fixed key instead of a property.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Utilities;
using Constructor.Tuning;

namespace StandardContent.Careers.Tracks.General
{
    [AcceptedByElement(typeof(CareerTrack))]
    public class CareerTrackInfo : StandardCompoPlug, ILegacyExportableTuningCompo    {
        public ExportScript GetExportScript(Component component, object parameter)
        {
            return new RelayExportScript(script =>
            {
                // Values are read from the component in the script, not from the component passed
                // to GetExportScript.
                script.Tuning.Set<TunableBasic>("career_description", PropGetter.GetObject(script.Compo, "Description"));
                script.Tuning.Set<TunableBasic>("career_name", PropGetter.GetObject(script.Compo, "Name"));
                // The same Name text goes into both the regular and the gender-neutral name
                // fields.
                script.Tuning.Set<TunableBasic>("career_name_gender_neutral", PropGetter.GetObject(script.Compo, "Name"));
                script.Tuning.Set<TunableBasic>("icon", PropGetter.GetObject(script.Compo, "Icon"));
                // The Image property feeds "icon_high_res"; the "image" field below is always a
                // fixed key no matter what is set in the editor.
                script.Tuning.Set<TunableBasic>("icon_high_res", PropGetter.GetObject(script.Compo, "Image"));
                script.Tuning.Set<TunableBasic>("image", "2f7d0004:00000000:6665077284098fa2");
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            // Description is edited as multi-line text; Name is single-line.
            schema.Add("Description", new TextPlug("Description")
            {
                IsMultiLine = true
            });
            schema.Add("Icon", new ImagePlug()
            {
                Label = "Icon"
            });
            schema.Add("Image", new ImagePlug()
            {
                Label = "Image"
            });
        }

        public override string Label { get; } = "Career Track Info";
    }
}
