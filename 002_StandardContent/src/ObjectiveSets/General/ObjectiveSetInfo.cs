/*
 * Component that gives an objective set a display name and description. Export writes both text
 * properties to the tuning as display_name and descriptive_text. It also writes each one's
 * string-table key to a fixed SimData offset, so the same text is present in both the tuning and
 * the SimData.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
namespace StandardContent.ObjectiveSets.General;

[AcceptedByElement(typeof(ObjectiveSet))]
public class ObjectiveSetInfo : StandardCompoPlug, IExportableTuningCompo
{
    public override string Label { get; } = "Objective Set Info";
    /// <summary>
    /// The help text says the component is needed only for sets that appear in the UI.
    /// </summary>
    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("This component allows you to set the name and description. This is only needed for sets that are displayed in the UI, such as for aspiration levels.");
    
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript();
    }
    protected override void SetupSchema(PropSchema schema)
    {
        schema.Add("Name", new TextPlug
        {
            Label = "Name",
        });
        schema.Add("Description", new TextPlug
        {
            Label       = "Description",
            HelpInfo    = HelpInfo.CreateSimple("This exists in the game's code, but doesn't appear to actually be used anywhere.")
        });
    }

    protected class NewExportScript : ExportScript
    {
        protected override void Run()
        {
            // The text properties are written directly, and the key lookups below read the same
            // properties.
            Tuning.Set<TunableBasic>("descriptive_text", Compo.GetObjectProp("Description"));
            Tuning.Set<TunableBasic>("display_name", Compo.GetObjectProp("Name"));
            
            // Write descriptive_text and display_name as overrides in simdata
            SimDataHandler.Write(0x64, STBLManager.I.GetKey(Compo.GetObjectProp("Name")) ?? 0x00);
            SimDataHandler.Write(0x60, STBLManager.I.GetKey(Compo.GetObjectProp("Description")) ?? 0x00);
        }
    }
}
