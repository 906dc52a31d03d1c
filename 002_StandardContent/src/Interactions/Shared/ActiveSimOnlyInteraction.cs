/*
 * Component that, on legacy export, adds an identity test with subjects_match set to True to the
 * interaction's test_globals list, limiting the interaction to the selected Sim. Only immediate
 * interactions accept it, and the help text and notice are what the editor shows.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts.StandardExportScripts;

namespace StandardContent.Interactions.Shared
{
    [Constructor.Attributes.AcceptedByElement(typeof(StandardContent.Interactions.Immediate.ImmediateInteraction))]
    public class ActiveSimOnlyInteraction : StandardCompoPlug, Constructor.Interfaces.ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the interaction will only appear on the currently selected Sim.");
        public override string GroupLabel { get; } = "Accessibility";
        public override string Label { get; } = "Active Sim Only";
        public override string Notice { get; } = "This is only valid for interactions that are added to a Sim. If the interaction is added to an object, this will prevent it from appearing at all.";

        public Constructor.Scripts.ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // The test is added as a variant entry of test_globals, beside whatever global
                // tests other components place in the same list.
                script.Tuning.Get<Constructor.Tuning.TunableList>("test_globals")
                    .AddVariant<Constructor.Tuning.TunableTuple>("identity")
                    .Set<Constructor.Tuning.TunableBasic>("subjects_match", "True");
            });
        }
    }
}
