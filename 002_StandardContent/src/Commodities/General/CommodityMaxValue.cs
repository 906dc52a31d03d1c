/*
 * Overrides a commodity's maximum with one non-negative integer, written to max_value_tuning on
 * export. When the component is absent, this code writes nothing to that field.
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
    public class CommodityMaxValue : StandardCompoPlug, IExportableTuningCompo
    {
        protected override void OnSetup(PropSchema schema)
        {
            // If the user never changes it, the default of 10 is exported as is.
            schema.Add("MaxValue", new IntegarPlug()
            {
                Label = "Max Value",
                DefaultValue = 10,
                Minimum = 0,
                Increment = 60
            });
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            //building final string
            args.Tun.Set("max_value_tuning", args.Compo.GetObject("MaxValue"));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sets the maximum value of the commodity. If this commodity isn't added, it will be automatically set to the maximum state value.");

        public override string Label { get; } = "Max Value Override";
    }
}
