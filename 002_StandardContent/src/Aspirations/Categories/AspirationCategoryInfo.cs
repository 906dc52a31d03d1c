/*
 * Adds a Name text and an Icon image to an aspiration category. A single relay export script
 * writes both properties twice: once as tuning values, and once as binary SimData fields at
 * offsets 64 and 72.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.Categories
{
  [AcceptedByElement(typeof(AspirationCategory), 0)]
  public class AspirationCategoryInfo: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Aspiration Category Info";

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
      {
        script.Tuning.Set("display_text", PropGetter.GetObject(script.Compo, "Name", true));
        script.Tuning.Set("icon", PropGetter.GetObject(script.Compo, "Icon", true));

        // GetKey returns a nullable string table key for the name. GetValueOrDefault makes a name
        // without a key write the key type's default value instead of failing.
        script.SimDataHandler.Write(64, STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Name", true)).GetValueOrDefault());

        var imgObjProp = PropGetter.GetObject(script.Compo, "Icon", true);
        // The Icon property is converted through its own ImagePlug to get the TGI that is written
        // at offset 72.
        script.SimDataHandler.WriteTGI(72, imgObjProp.GetPlug<ImagePlug>().GetTunableValue(imgObjProp));
      });
    }

    protected override void OnSetup(PropSchema schema)
    {
      schema.Add("Name", new TextPlug("Name"));
      schema.Add("Icon", new ImagePlug {Label = "Icon"});
    }
  }
}
