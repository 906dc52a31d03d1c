/*
 * Defines an aspiration category component with a name and an icon, which it exports both to
 * tuning and to SimData. The export script first copies both properties into the tuning's
 * display_text and icon. It then writes the name's string table key and the icon's tunable value
 * at fixed SimData offsets.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;

namespace StandardContent.AspirationCategories {
    [AcceptedByElement(typeof(AspirationCategory))]
    public class AspirationCategoryInfo : StandardCompoPlug, IExportableTuningCompo {
        public override string Label {
            get;
        } = "Aspiration Category Info";

        protected class BaseExportScript : ExportScript {
            protected override void Run() {
                Tuning.Set("display_text", Compo.GetObjectProp("Name"));
                Tuning.Set("icon", Compo.GetObjectProp("Icon"));

                SetSimData();
            }

            private void SetSimData() {
                // If the string table has no key for the name, the ?? turns null into 0 before the
                // cast, so 0 is written.
                SimDataHandler.Write(0x40, (uint) (STBLManager.I.GetKey(Constructor.PropertyNodes.PropertyGetter.GetObjectProp(Compo, "Name")) ?? 0));

                var icon = Constructor.PropertyNodes.PropertyGetter.GetObjectProp(Compo, "Icon");

                SimDataHandler.WriteTGI(0x48, icon.GetPlug<ImagePlug>().GetTunableValue(icon));
            }
        }

        public ExportScript GetExportScript(Component component, object parameter = null) {
            return new BaseExportScript();
        }

        protected override void SetupSchema(PropSchema schema) {
            schema.Add("Name", new TextPlug {Label = "Name"});
            schema.Add("Icon", new ImagePlug {Label = "Icon"});
        }
    }
}
