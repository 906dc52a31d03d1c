/*
 * Component for both whim set kinds that exports the text shown under a whim. It stores one Value
 * text property and, through a legacy relay export script, writes it as whim_reason in the tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.WhimSets
{
    [AcceptedByElement(typeof(WhimSet))]
    [AcceptedByElement(typeof(WhimSetObjectiveless))]
    public class WhimReason : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Whim Reason";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // The lambda runs when the script executes, so the property is read at that point
                // rather than when the script is created.
                script.Tuning.Set<TunableBasic>("whim_reason", PropGetter.GetObject(component, "Value"));
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new TextPlug("Value"));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The text displayed under the whim, for example \"(From Custom Trait)\"");
    }
}
