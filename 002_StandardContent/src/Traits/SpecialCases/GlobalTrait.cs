/*
 * On export, registers the shared auto-trait script generator and adds to it the tuning instance
 * key of the trait element that carries this component.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using StandardContent.PythonScripts;

namespace StandardContent.Traits.SpecialCases {
    [AcceptedByElement(typeof(Trait))]
    public class GlobalTrait : StandardCompoPlug, IExportableTuningCompo {
        public override string GroupLabel => "Special Cases";
        public override string Label => "Global Trait (Script)";
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The trait automatically be added to all Sims when they" +
            " load onto the lot. This should generally only be used on hidden traits. It won't work as intended with personality" +
            " traits since there's a limit built into the code, and the global trait won't be added if the Sim already has" +
            " the maximum amount of personality traits.");

        /// <summary>
        /// Runs once per export of this component. Each call passes the same shared
        /// AddAutoTraitScript.I to AddGenerator, so every global trait feeds that one generator
        /// rather than creating its own.
        /// </summary>
        public void OnExport(ExportScriptParams args, object parameter) {
            PythonScriptManager.Current.AddGenerator(AddAutoTraitScript.I);
            Element el = args.Compo.GetParentElement();
            // The cast throws InvalidCastException if the parent element's plug is not a
            // TuningPlug, because the instance key is read from that plug.
            TuningPlug plug = (TuningPlug)el.Plug;
            AddAutoTraitScript.I.AddTrait(plug.GetTuningInstanceKey(el));
        }
    }
}
