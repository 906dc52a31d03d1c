/*
 * Stores the aspiration points an objective awards. Export writes the same value to the
 * satisfaction_points tuning entry, and writes it as a 32-bit integer to SimData offset 68.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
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
  public class ObjectiveSatisfactionPoints: StandardCompoPlug, ILegacyExportableTuningCompo
  {
    public override string Label { get; } = "Aspiration Points";

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The Sim will earn aspiration points from completing the objective.");

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
      return new RelayExportScript(script =>
        {
          script.Tuning.Set("satisfaction_points", PropGetter.GetObject(script.Compo, "Value", true));
          script.SimDataHandler.Write(68, PropGetter.GetValueAsInt32(script.Compo, "Value"));
        } 
      );
    }

    protected override void OnSetup(PropSchema schema)
    {
      // The editor value starts at 0, has a minimum of 0 and steps by 50, so entries run 0, 50,
      // 100 and upward. Tuning gets the property object itself, while SimData gets the value
      // converted to Int32.
      schema.Add("Value", new IntegarPlug {Label = "Value", Minimum = 0, Increment = 50, DefaultValue = 0});
    }
  }
}
