/*
 * Lets a situation list the venues it may run at and writes them into the situation's tuning. The
 * outer component owns a "Values" list of nested Value components, and both building and exporting
 * are relayed to the items in that list. Each item adds its referenced venue's export strings to
 * one shared "venue_types" tuning list.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;

namespace StandardContent.Situations.General
{
    [AcceptedByElement(typeof(Situation), 0)]
    public class SituationVenues : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        public override string Label { get; } = "Allowed Venues";

        public Constructor.Scripts.BuildScript GetBuildScript(Component component, object parameter)
        {
            return new RelayBuildScript(script =>
            {
                // Building is delegated to the components held in the "Values" list rather than
                // done here.
                component.BuildCollectionCompos("Values");
            });
        }

        public Constructor.Scripts.ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // Passes this script's tuning down, so every list item writes into the same tuning
                // object.
                component.ExportCollectionCompos("Values", script.Tuning);
            });
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Items can start from presets in the "Venue" directory, and each item uses the nested
            // Value plug below.
            schema.Add(new ListItemCreator("Values")
            {
                PresetDirectories = { "Venue" },
                Plugs = new CompoPlug[] { CompoPlugReg.Get<Value>() }
            });
        }

        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public Constructor.Scripts.BuildScript GetBuildScript(Component component, object parameter)
            {
                return new RelayBuildScript(script =>
                {
                    component.GenerateElement("Value");
                });
            }

            public Constructor.Scripts.ExportScript GetExportScript(Component component, object parameter = null)
            {
                return new RelayExportScript(script =>
                {
                    // AddRange appends rather than replaces, so two list items that each reference
                    // a venue leave both venues' strings in "venue_types".
                    script.Tuning.Get<Constructor.Tuning.TunableList>("venue_types")
                        .AddRange(component.GetObjectProp("Value", true).GetExportStrings());
                });
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add(new RefSchemaItemCreator("Value") { PresetDirs = { "Venue" } });
            }
        }
    }
}
