/*
 * Defines a career test condition that passes when the Sim is at one exact career level, chosen as
 * a reference to a CareerLevel preset. The shared career schema gets a single extra property. The
 * export script selects the career_level test type and writes the chosen reference string into it.
 * As with the other career tests, negation and participant are handled by the shared Run.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class CareerLevelTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests the EXACT level of a career, as defined by the Career_Level resource.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Career Level Test";

    /// <summary>
    /// The cast of the parameter to TestConExportParams fails for any other type, and a null
    /// parameter throws when AutoParticipant is read.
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
        // Typed to CareerLevel and offered from CareerLevel presets. It names one exact level
        // rather than a range or a minimum.
        schema.Add(
            new RefSchemaItemCreator("CareerLevel", typeof(StandardContent.Careers.Levels.CareerLevel))
            {
                Label = "Career Level",
                PresetDirs = { "CareerLevel" },
                DefaultType = RefTypes.Input,
            });
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "career_level");
        }

        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            // Writes the reference string of the chosen level as career_level inside the
            // career_level test-type tuple.
            careerTestTunable.Set("career_level", PropGetter.GetRefString(Compo, "CareerLevel"));
        }
    }
}
