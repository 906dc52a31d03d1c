/*
 * Sets a commodity's decay_rate tuning from one non-negative integer prop named Value, which is
 * copied unchanged on export.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;

namespace StandardContent.Commodities.General
{
    [AcceptedByElement(typeof(Commodity))]
    public class CommodityDecayRate : StandardCompoPlug, IExportableTuningCompo
    {
        protected override void OnSetup(PropSchema schema)
        {
            // With the default of 0, an untouched component exports a decay_rate of 0. The minimum
            // of 0 keeps negative rates out.
            schema.Add(new PropSchemaItem("Value", new IntegarPlug()
            {
                Label = "Value",
                DefaultValue = 0,
                Minimum = 0
            }));
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            //building final string
            args.Tun.Set("decay_rate",  args.Compo.GetObject("Value"));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sets the decay rate for the commodity. The default value is 1, which will make it decay every Sim minute.");

        public override string Label { get; } = "Decay Rate";
    }
}
