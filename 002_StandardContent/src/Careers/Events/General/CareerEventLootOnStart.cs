/*
 * Career event component that holds a single Loot reference and exports it as loot_on_start. It
 * mirrors the on-request loot component, differing only in its label and the tunable name it
 * writes.
 */
namespace StandardContent.Careers.Events.General
{
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;
    using StandardContent.Actions.Loot;

    [AcceptedByElement(typeof(CareerEvent))]
    public class CareerEventLootOnStart : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public override string GroupLabel { get; } = "Loot";

        public override string Label { get; } = "Loot on Start";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Exports the raw stored value; no default is set when it is empty.
            args.Tun.Set<TunableBasic>("loot_on_start", args.Compo.GetObject("Value"));
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
            {
                ShouldAutoBuild = true
            });
        }
    }
}
