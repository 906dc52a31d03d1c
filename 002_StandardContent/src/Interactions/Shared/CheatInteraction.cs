/*
 * Component for immediate interactions that, on export, sets the cheat flag to True on the
 * interaction tuning, so that, per its help text, the interaction only shows in the Shift+Click
 * menu with testingcheats on. It writes directly through OnExport instead of returning a relay
 * export script.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using StandardContent.Interactions.Immediate;
using Constructor.Scripts;
using Constructor.Interfaces;
using Constructor.Tuning;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(ImmediateInteraction))]
    public class CheatInteraction : StandardCompoPlug, IExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the interaction will only be " +
            "available through the Shift+Click menu with testingcheats true.");
        public override string GroupLabel { get; } = "Accessibility";
        public override string Label { get; } = "Cheat Interaction";

        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set<TunableBasic>("cheat", "True");
        }
    }
}
