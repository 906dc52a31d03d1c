/*
 * Stores one text Value as an objective's display text. Export writes it to the display_text
 * tuning entry, and writes its string table key to the SimData field at offset 64.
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

namespace StandardContent.Aspirations.Objectives.General
{
  [AcceptedByElement(typeof(Objective), 0)]
  public class ObjectiveDisplayText: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Display Text";

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
        {
          script.Tuning.Set("display_text", PropGetter.GetObject(script.Compo, "Value", true));
          // If the text has no string table key, GetValueOrDefault writes the key type's default
          // value rather than failing.
          script.SimDataHandler.Write(64, STBLManager.I.GetKey(PropGetter.GetObject(script.Compo, "Value", true)).GetValueOrDefault());
        } 
      );
    }
    
    protected override void OnSetup(PropSchema schema)
    {
      schema.Add("Value", new TextPlug("Value"));
    }
  }
}
