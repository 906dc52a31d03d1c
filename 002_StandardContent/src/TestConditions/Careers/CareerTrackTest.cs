/*
 * Defines a career test condition that checks whether the Sim is on one chosen career track. Its
 * single property is a reference to a CareerTrack preset. The export script selects the
 * career_track test type and writes that reference as career_track, while negation and participant
 * come from the shared Run.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class CareerTrackTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override string Label { get; } = "Career Track Test";

    /// <summary>
    /// The parameter must be a TestConExportParams, whose AutoParticipant value is copied into the
    /// script.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript
        {
            AutoParticipant = ((TestConExportParams)parameter).AutoParticipant
        };
    }

    protected override void SetupCareerSchema(PropSchema schema)
    {
        // Typed to CareerTrack and offered from CareerTrack presets.
        schema.Add(new RefSchemaItemCreator("CareerTrack", typeof(StandardContent.Careers.Tracks.CareerTrack))
        {
            Label = "Career Track",
            PresetDirs = { "CareerTrack" },
            DefaultType = RefTypes.Input,
        });
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "career_track");
        }

        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            // Exports the reference string of the chosen track as career_track.
            careerTestTunable.Set("career_track", PropGetter.GetRefString(Compo, "CareerTrack"));
        }
    }
}
