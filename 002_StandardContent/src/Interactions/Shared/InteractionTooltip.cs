/*
 * Component for social and immediate interactions that shows a tooltip on hover by setting the
 * display_tooltip variant to enabled with the Value text. The schema holds one TextPlug named
 * Value, which the relay export script copies into the tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using StandardContent.Interactions.Immediate;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Interfaces;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Interactions.Social;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(ImmediateInteraction))]
    public class InteractionTooltip : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("A tooltip will appear when the player hovers over the interaction.");
        public override string Label { get; } = "Interaction Tooltip";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // The variant is switched to its enabled branch whenever this component is
                // present, whatever Value holds.
                script.Tuning.SetVariant<TunableBasic>("display_tooltip", script.Compo.GetObject("Value"), "enabled");
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new TextPlug("Value"));
        }
    }
}
