/*
 * Lets an objective set list loot actions that run when the objective is completed. Export hands
 * the shared tuning to each list entry. Each entry appends its referenced loot's export strings to
 * on_complete_loot_actions. Building each entry generates the element held in its Value property.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    public class ObjectiveSetLoot : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loot actions will run on a Sim after they complete the objective.");
        public override string Label { get; } = "Loot on Completion";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // Only tuning is passed and no SimData handler, so the loot list affects the XML
            // tuning alone.
            return new RelayExportScript(script =>
            {
                // Each Value's export script gets script.Tuning as its target, so every entry
                // writes into the same tuning.
                component.ExportCollectionCompos("Values", script.Tuning);
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The second type argument, Loot, sets what kind of reference each entry holds;
            // ShouldAutoBuild is set for the list.
            schema.Add("Values", ListPlug.Create(typeof(Value), typeof(Actions.Loot.Loot), new ListPlugBuildOptions()
            {
                ShouldAutoBuild = true
            }));
        }

        public class Value : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            public override BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    // Generates the element in the Value property at build time, so a loot defined
                    // inside this entry is built with it.
                    component.GenerateElement("Value");
                });
            }

            public ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // AddRange appends rather than replaces, so several entries collect into one
                    // on_complete_loot_actions list.
                    script.Tuning.Get<TunableList>("on_complete_loot_actions")
                        .AddRange(RefPlug.GetExportStrings(PropGetter.GetObject(component, "Value", true)));
                });
            }

            protected override void OnSetup(PropSchema schema)
            {
                // The single reference property is named Value, matching the name that the build
                // and export steps read.
                schema.Add(new RefSchemaItemCreator("Value", typeof(Actions.Loot.Loot)));
            }
        }
    }
}
