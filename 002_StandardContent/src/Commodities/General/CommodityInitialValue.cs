/*
 * Sets a commodity's starting value. Unlike the other commodity components it uses the legacy
 * export interface: GetExportScript returns a relay script whose callback fills the initial_tuning
 * tuple. The callback turns on _use_stat_value_on_init and writes InitialValue as text into
 * _value.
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

namespace StandardContent.Commodities.General
{
    [AcceptedByElement(typeof(Commodity))]
    public class CommodityInitialValue : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The callback reads the component captured from this method's argument, not from the
            // script, so the value always comes from the component the script was made for.
            return new RelayExportScript(script =>
            {
                var compo = script.Tuning.Get<TunableTuple>("initial_tuning");
                compo.Set("_use_stat_value_on_init", "True");
                compo.Set("_value", component.GetValueAsString("InitialValue", true));
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The minimum of 0 keeps the start value non-negative, and the increment is 60. A
            // value of 120 is exported as the string 120.
            schema.Add(new PropSchemaItem("InitialValue", new IntegarPlug()
            {
                Label = "Initial Value",
                DefaultValue = 0,
                Minimum = 0,
                Increment = 60
            }));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sets the default value of the commodity when it is added. This has no effect if the commodity is added via a loot action that sets the value itself.");

        public override string Label { get; } = "Initial Value";
    }
}
