/*
 * Sends a lot trait's list of loot references into the "exit_lot_loot" tuning list. The outer
 * compo owns a "Values" list of Value entries and, on export, hands the whole shared tuning to
 * every entry through ExportCollectionCompos. Each Value then appends the export strings of its
 * single referenced Loot to that one list.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Elements;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Actions.Loot;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Attributes;
using Constructor.Components.Templates;
using Constructor.Utilities;

namespace StandardContent.LotTraits.Actions
{
    [AcceptedByElement(typeof(LotTrait), 0)]
    public class LootOnLotExit : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Writes nothing itself; every entry of "Values" is exported against the same tuning
            // object, so entries add to one shared output rather than producing their own.
            return new RelayExportScript(script => PropertyMethods.ExportCollectionCompos(component, "Values", script.Tuning));
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Each list entry is a Value compo, and Loot is given as the element type the list
            // deals with.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(StandardContent.Actions.Loot.Loot), new ListPlugBuildOptions { ShouldAutoBuild = true }));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loots will run when the buff is added through gameplay.");
        public override string GroupLabel { get; } = "■ Actions";
        public override string Label { get; } = "Loot on Exit";

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                // Each entry appends to the same "exit_lot_loot" list, so two entries referencing
                // two loots leave both loots' export strings in that list.
                return new RelayExportScript(script => script.Tuning.Get<TunableList>("exit_lot_loot").AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true))));
            }

            protected override void OnSetup(PropSchema schema)
            {
                // A single reference to a Loot element, which the export script above reads back
                // under the name "Value".
                schema.Add(new RefSchemaItemCreator("Value", typeof(StandardContent.Actions.Loot.Loot)) { ShouldAutoBuild = true });
            }
        }
    }
}
