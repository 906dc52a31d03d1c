/*
 * Gives social, mixer, immediate and super interactions a pie menu icon. OnSetup declares one
 * image property, Value, and the export writes it as the resource key of an enabled pie_menu_icon.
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
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Mixer;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(MixerInteraction))]
    [AcceptedByElement(typeof(ImmediateInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class InteractionPieMenuIcon : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override string Label { get; } = "Pie Menu Icon";

        #region Export

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The lambda does the export work through the script's own Tuning and Compo, so the
            // component argument is not used.
            return new RelayExportScript(script =>
            {
                // The variant is set to enabled with no check here on whether an image was chosen.
                // The image property object is passed straight through as the resource key.
                script.Tuning.Set<TunableVariant>("pie_menu_icon", "enabled")
                    .SetVariant<TunableTuple>("enabled", "resource_key")
                    .Set<TunableBasic>("key", PropGetter.GetObject(script.Compo, "Value"));
            });
        }

        #endregion

        #region Plug

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("Value", new ImagePlug { Label = "Value" });
        }

        #endregion
    }
}
