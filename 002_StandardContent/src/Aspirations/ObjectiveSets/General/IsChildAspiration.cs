/*
 * Flags an objective set as part of a child aspiration. A relay export script writes
 * is_child_aspiration True into the tuning and true into the SimData handler, and the component
 * has no properties.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;

namespace StandardContent.Aspirations.ObjectiveSets.General
{
    [AcceptedByElement(typeof(ObjectiveSet))]
    public class IsChildAspiration : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("When creating a child aspiration, all objective sets should have this component.");
        public override string Label { get; } = "Is Child Aspiration";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript((ExportScript script) =>
            {
                script.Tuning.Set<TunableBasic>(
                    tunableName: "is_child_aspiration",
                    value: "True"
                );
                // The flag is written to SimData as well as the tuning, so both outputs carry it.
                script.SimDataHandler.Write(104, true);
            });
        }
    }
}
