/*
 * Defines an objective that passes or fails on a Sim's exact career level. The schema holds one
 * reference to a CareerLevel preset, and the export script writes it into a career_test whose
 * test_type is career_level. Completion is taken from the test result rather than counted, so Run
 * sets no iteration count.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CareerLevelObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region IExportableTuningCompo methods

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        #endregion

        #region CompoPlug overrides

        protected override void SetupSchema(PropSchema schema)
        {
            // A single reference with no range or count, so the export compares against one level
            // only.
            schema.Add(new RefSchemaItemCreator("CareerLevel")
            {
                Label = "Career Level",
                PresetDirs = {"CareerLevel"},
                DefaultType = RefTypes.Normal
            });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass if the Sim is at EXACTLY the specified career level, as defined by the Career_Level resource.");

        #endregion

        #region Overrides

        public override string Label { get; } = "Career Level Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Chains two variants: objective_test becomes career_test, and inside it test_type
                // becomes career_level. The inner tuple is returned, so fields set on testTunable
                // land at that depth.
                return Tuning
                    .SetVariant<TunableTuple>("objective_test", "career_test")
                    .SetVariant<TunableTuple>("test_type", "career_level");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Calculate overall objective parameters
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // Get the career level
                var level = Compo.GetReferenceString("CareerLevel");
                // The reference string is written without an empty check, so an unset reference is
                // exported as whatever GetReferenceString returns.
                testTunable.Set("career_level", level);
            }
        }

        #endregion
    }
}
