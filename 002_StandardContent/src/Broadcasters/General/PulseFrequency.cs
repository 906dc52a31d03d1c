/*
 * Pulse frequency component for broadcasters. Exporting sets the tuning's "frequency" variant to
 * "on_pulse" and writes the component's "Value" into its "cooldown_time". Per the help text,
 * having this component makes the broadcaster run repeatedly instead of once on entry into the
 * constraints.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Broadcasters.General;

[AcceptedByElement(typeof(Broadcaster))]
public class PulseFrequency : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override string Label { get; } = "Pulse Frequency";
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component exists, the broadcaster will be run every X Sim minutes. " +
                                                                       "If it doesn't exist, the broadcaster will be run as soon as the Sim " +
                                                                       "enters the constraints, and will not be run again until they leave and go back.");

    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new RelayExportScript( script =>
        {
            // This uses SetVariant, not the AddVariant calls that the constraint and effect
            // components use on lists. It sets the single "frequency" choice of the tuning.
            var cooldownInstance = script.Tuning.SetVariant<TunableTuple>("frequency", "on_pulse");
            cooldownInstance.Set<TunableBasic>("cooldown_time", PropGetter.GetObject(script.Compo, "Value"));
        });
    }
    protected override void OnSetup(PropSchema schema)
    {
        // The cooldown defaults to 6, has a minimum of 0 and changes in steps of 6.
        schema.Add(new PropSchemaItem("Value", new IntegarPlug()
        {
            Label = "Value",
            DefaultValue = 6,
            Minimum = 0,
            Increment = 6
        }));
    }
}
