/*
 * Supplies the editable name, description, image and calendar icon of a situation and copies them
 * into the situation's tuning on export. OnSetup registers four schema entries, and the nested
 * export script reads each one back by the same key, so the keys in both places must stay in step.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Situations.Base.General
{
    [AcceptedByElement(typeof(Situation), 0)]
    public class SituationInfo : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Situation Info";

        public ExportScript GetExportScript(Component component, object parameter = null)
            => new NewExportScript();

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Name", new TextPlug("Name"));
            schema.Add("Description", new TextPlug("Description"));
            schema.Add("Image", new ImagePlug { Label = "Image" });
            schema.Add("Icon", new ImagePlug { Label = "Calendar Icon" });
        }

        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                Tuning.Set<TunableBasic>("_display_name", Compo.GetObject("Name", true));
                // The "Image" entry feeds "_icon" while the separate "Icon" entry, labelled
                // Calendar Icon, feeds "calendar_icon", so the two images are set independently.
                Tuning.Set<TunableBasic>("_icon", Compo.GetObject("Image", true));

                Tuning.Set<TunableBasic>("calendar_icon", Compo.GetObject("Icon", true));
                Tuning.Set<TunableBasic>("situation_description", Compo.GetObject("Description", true));
            }
        }
    }
}
