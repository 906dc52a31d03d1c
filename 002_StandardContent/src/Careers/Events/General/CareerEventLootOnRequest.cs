/*
 * Career event component that holds a single Loot reference and exports it as loot_on_request. The
 * reference is declared with auto-build on, and it is written to the tuning exactly as stored,
 * with no checks or conversion.
 */
namespace StandardContent.Careers.Events.General
{
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Tuning;
    using Constructor.Utilities;
    using StandardContent.Actions.Loot;

    [AcceptedByElement(typeof(CareerEvent))]
    public class CareerEventLootOnRequest : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

        public override string GroupLabel { get; } = "Loot";

        public override string Label { get; } = "Loot on Request";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Passes the stored reference object as is; this component never changes it.
            args.Tun.Set<TunableBasic>("loot_on_request", args.Compo.GetObject("Value"));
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
