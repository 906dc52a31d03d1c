/*
 * Adds an objective set component whose presence alone exports complete_only_in_sequence as True.
 * It has no properties.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;

namespace StandardContent.ObjectiveSets.SpecialCases
{
    [AcceptedByElement(typeof (ObjectiveSet))]
    public class CompleteOnlyInSequence : StandardCompoPlug, IExportableTuningCompo
    {
        public ExportScript GetExportScript(Component component, object? parameter = null)
        {
            // The setter script writes a fixed value, so adding the component is the only way to
            // turn the flag on.
            return new SimpleTuningSetterScript("complete_only_in_sequence", "True");
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Aspirations that will only start progress if all previous track aspirations are complete.");
        public override string GroupLabel => "Special Cases";
        public override string Label => "Complete Only In Sequence";
    }
}
