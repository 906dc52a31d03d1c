/*
 * Component for Loot elements that merges the element's loot actions onto an existing loot through
 * a generated Python script, instead of writing tuning. Its export script registers the shared
 * LootInjectorScript generator with the current PythonScriptManager. It then records a merger from
 * this element's tuning instance key to the int reference chosen under Merge To.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Utilities;
using StandardContent.PythonScripts;

namespace StandardContent.Actions.Loot {
    [AcceptedByElement(typeof(Loot))]
    public class LootInjector : StandardCompoPlug, ILegacyExportableTuningCompo {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Using a Python script, the defined loot actions will be merged to a loot resource that's already in the game. " +
            "For example, merging onto the \"loot_Commodity_CareerBenefit_Agent_Main_Level\" loot (109228, intended for the \"Perform Friendly Interactions\" daily task) will cause the loot to run every time the Sim performs a friendly social interaction. " +
            "Participants will work the same as the loot it's merged to. " +
            "Note: This creates a GLOBAL merge - if used on a generated element, it will act exactly the same as if it were a root element and won't take into account the trait or buff used to generate it.");

        public override string Label { get; } = "Loot Injector (Script)";

        public ExportScript GetExportScript(Component component, object parameter) {
            return new RelayExportScript(o => {
                // Called once for every exported injector component, before the merger is
                // recorded.
                PythonScriptManager.Current.AddGenerator(LootInjectorScript.I);
                var element = o.Compo.GetParentElement();
                // Loot, the element type this component is accepted by, derives from TuningPlug,
                // so the cast holds there.
                var tuning = (TuningPlug) element.Plug;
                LootInjectorScript.I.AddMerger(tuning.GetTuningInstanceKey(element),
                    o.Compo.GetRefInt("Loot"));
            });
        }

        protected override void OnSetup(PropSchema schema) {
            // The key Loot must match the GetRefInt lookup in the export script.
            schema.Add(new RefSchemaItemCreator("Loot") { PresetDir = "Loot", Label = "Merge To", DefaultType = RefTypes.Input });
        }
    }

}
