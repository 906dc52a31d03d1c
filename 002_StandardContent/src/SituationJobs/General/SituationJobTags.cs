/*
 * Lets a situation job carry a list of tags. The outer plug declares a list property, "Values",
 * whose items are Value components. Its export script hands that list to ExportCollectionCompos.
 * Each item's own export script then appends its tag string to the job's tags tuning list. Each
 * item also builds a "Value" element and labels itself in the editor with its current tag.
 */
namespace StandardContent.SituationJobs.General
{
    #region Using Directives

    using Constructor.Attributes;
    using Constructor.Components;
    using Constructor.Components.Templates;
    using Constructor.Elements;
    using Constructor.NodeBases;
    using Constructor.Projects;
    using Constructor.PropertyNodes;
    using Constructor.PropertyNodes.Plugs;
    using Constructor.PropertyNodes.Plugs.Schemas;
    using Constructor.Scripts;
    using Constructor.Scripts.StandardExportScripts;
    using Constructor.Scripts.StandardMethods;
    using Constructor.Tuning;

    #endregion

    [AcceptedByElement(typeof(SituationJob))]
    public class SituationJobTags : StandardCompoPlug, IExportableTuningCompo
    {
        public override string Label { get; } = "Tags";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Presets come from the SituationJobTag directory, the same one the item's string plug
            // uses. Value is the only plug registered for list items.
            schema.Add(new ListItemCreator("Values")
            {
                PresetDirectories = { "SituationJobTag" },
                Plugs = new CompoPlug[] { CompoPlugReg.Get<Value>() },
                Label = "Values"
            });
        }


        public class NewExportScript : ExportScript
        {
            protected override void Run()
            {
                // The outer script writes nothing itself; the tags entries come from the item
                // scripts that run through the collection export.
                Compo.ExportCollectionCompos(this, "Values");
            }
        }

        public class Value : ListValueComponentPlug, IExportableTuningCompo, IBuildableCompo
        {
            public BuildScript GetBuildScript(Component component, object parameter)
            {
                // The relay ignores its script argument and acts on the captured component.
                return new RelayBuildScript(script => 
                {
                    component.GenerateElement("Value");
                });
            }

            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    // Each exported item adds one string to the shared tags list, so the list
                    // holds one entry per item.
                    script.Tuning.Get<TunableList>("tags").Add(component.GetStringValue("Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // The editor label is the raw Value property's text; its Value must be non-null,
                // or ToString throws.
                return component.GetObjectProp("Value").Value.ToString();
            }

            protected override void SetupSchema(PropSchema schema)
            {
                // The default, Role_Guest, is what a newly added item exports until the user
                // changes it.
                schema.Add("Value", new StringPlug { Label = "Tag", PresetDirectory = "SituationJobTag", DefaultValue = "Role_Guest", Notice = "Note: The game does not allow custom tags. The tag must already exist in the game to work."});
            }
        }
    }   
}
