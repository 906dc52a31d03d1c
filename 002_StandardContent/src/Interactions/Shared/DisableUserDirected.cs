/*
 * Component for social and super interactions that turns off user-directed use of the interaction.
 * On export it sets allow_user_directed to False, and it is listed under the Accessibility group.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Interactions.AdventureMoments;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class DisableUserDirected : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            // The value is fixed and the component has no properties, so adding the component is
            // what decides the setting.
            args.Tun.Set<TunableBasic>("allow_user_directed", "False");
        }

        public override string GroupLabel { get; } = "Accessibility";
        public override string Label { get; } = "Disable User Directed";
    }
}
