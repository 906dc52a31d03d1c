/*
 * Defines an objective that passes when the Sim is in a given career branch. The schema holds one
 * reference to a CareerTrack preset, and the export script writes it into a career_test with
 * test_type career_track. Completion is taken from the test result.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CareerTrackObjective : StandardCompoPlug, IExportableTuningCompo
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
            // Only one track can be chosen, and the reference is offered from the CareerTrack
            // preset directory.
            schema.Add(new RefSchemaItemCreator("CareerTrack")
            {
                Label = "Career Track",
                PresetDirs = {"CareerTrack"},
                DefaultType = RefTypes.Normal
            });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass if the Sim is in the specified career branch.");

        #endregion

        #region Overrides

        public override string Label { get; } = "Career Track Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                // Returns the inner career_track tuple, so the track set in Run sits inside
                // objective_test/career_test.
                return Tuning
                    .SetVariant<TunableTuple>("objective_test", "career_test")
                    .SetVariant<TunableTuple>("test_type", "career_track");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Calculate overall objective parameters
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // Get the career track
                var track = Compo.GetReferenceString("CareerTrack");
                // The reference string is set without an empty check, so an unchosen track is
                // exported as GetReferenceString returns it.
                testTunable.Set("career_track", track);
            }
        }

        #endregion
    }
}
