/*
 * Component for an aspiration track that holds the name, description and icon. OnSetup declares
 * the three properties, and OnExport copies each value, unchanged, into the track's tuning under
 * its tuning key.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.Tracks.General
{
  /// <summary>
  /// Name, description and icon of an aspiration track. AspirationObjectiveSets copies the icon
  /// onto the screen slams it generates.
  /// </summary>
  [AcceptedByElement(typeof(AspirationTrack), 0)]
  public class AspirationInfo: StandardCompoPlug, IExportableTuningCompo
  {
    public override string Label { get; } = "Aspiration Info";

    public void OnExport(ExportScriptParams args, object parameter)
    {
      // Each schema key maps to one tuning key: Name to display_text, Description to
      // description_text, Icon to icon; the strings here must match those in OnSetup.
      args.Tun.Set<TunableBasic>("display_text", PropGetter.GetObject(args.Compo, "Name"));
      args.Tun.Set<TunableBasic>("description_text", PropGetter.GetObject(args.Compo, "Description"));
      args.Tun.Set<TunableBasic>("icon", PropGetter.GetObject(args.Compo, "Icon"));
    }

    protected override void OnSetup(PropSchema schema)
    {
      // Only Description sets IsMultiLine.
      schema.Add("Name", new TextPlug("Name"));
      schema.Add("Description", new TextPlug("Description") { IsMultiLine = true });
      schema.Add("Icon", new ImagePlug { Label = "Icon" });
    }
  }
}
