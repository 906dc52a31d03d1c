/*
 * Marks a commodity as permanent. It has no props, and its export only writes the fixed text False
 * to remove_on_convergence.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;

namespace StandardContent.Commodities.General
{
    [AcceptedByElement(typeof(Commodity))]
    public class PermanentCommodity : StandardCompoPlug, IExportableTuningCompo
    {
        public void OnExport(ExportScriptParams args, object parameter)
        {
            args.Tun.Set("remove_on_convergence", "False");
        }
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the component will NOT be removed when its value is lowered to 0. It will last until manually removed, either by a loot action or when its owning buff is removed, depending on how it's added.");

        public override string Label { get; } = "Is Permanent";
    }
}
