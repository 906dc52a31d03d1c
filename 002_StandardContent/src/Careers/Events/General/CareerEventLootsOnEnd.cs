/*
 * Career event component that holds a list of Loot references and exports them as the loots_on_end
 * list. Each list row is a Value component with one auto-built Loot reference, and on export every
 * row's reference is written into a single tunable list.
 */
namespace StandardContent.Careers.Events.General
{
    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.HelpPages;
    using Constructor.Interfaces;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Lists;
    using Constructor.PropertyNodes.Plugs.References;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Utilities;
    using StandardContent.Actions.Loot;

    [AcceptedByElement(typeof(CareerEvent))]
    public class CareerEventLootsOnEnd : StandardCompoPlug, IExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Loot";

        public override string Label { get; } = "Loots on End";

        protected override void OnSetup(PropSchema schema)
        {
            // The list is created with Value as the row type and Loot as the referenced type, and
            // auto-build is on for the list as well as for each row.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Loot), new ListPlugBuildOptions
            {
                ShouldAutoBuild = true
            }));
        }

        public void OnExport(ExportScriptParams args, object parameter)
        {
            // Turns the Values collection into reference strings in one call. An empty collection
            // goes straight to this helper with no special handling.
            args.Tun.ListReferenceExportStrings("loots_on_end", args.Compo.GetCollection("Values"));
        }

        /// <summary>
        /// Row type for the Values list, holding one Loot reference under the name Value.
        /// </summary>
        public class Value : ListValueComponentPlug
        {
            protected override void OnSetup(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
                {
                    ShouldAutoBuild = true
                });
            }
        }
    }
}
