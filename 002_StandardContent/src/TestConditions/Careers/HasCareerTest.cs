/*
 * Defines a career test condition for whether the Sim has any career. A HasCareer checkbox,
 * checked by default, can turn it into a test for having no career. The export script selects the
 * has_career test type and writes has_career only when the box is unchecked. Inverted is handled
 * separately, as the negate flag in the shared Run.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class HasCareerTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim has any career at all.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Has Career Test";

    /// <summary>
    /// The cast to TestConExportParams supplies AutoParticipant for the participant written by the
    /// shared Run.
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
        // This checkbox and Inverted are separate outputs. The checkbox writes has_career False,
        // while Inverted writes negate True on the outer test tuple.
        schema.Add("HasCareer", new BooleanPlug
        {
            Label = "Has Career?",
            DefaultValue = true,
            HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if the Sim does NOT have a career. The difference between this and \"Inverted\" is unknown, but it's an option the game supports and probably preferred.")
        });
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable.SetVariant<TunableTuple>("test_type", "has_career");
        }

        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            // Writes has_career only when the box is unchecked, so the default leaves the field
            // unset. For example, if the box is checked and Inverted is on, the only output is
            // negate True.
            if (!PropGetter.GetValueAsBool(Compo, "HasCareer"))
            {
                careerTestTunable.Set("has_career", "False");
            }
        }
    }
}
