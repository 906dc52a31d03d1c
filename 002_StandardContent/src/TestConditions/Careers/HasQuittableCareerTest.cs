/*
 * Defines a career test condition for whether the Sim has a career that can be quit. A
 * HasQuittableCareer checkbox, checked by default, flips the test to passing when there is no such
 * career. The export script selects the has_quittable_career test type and writes
 * has_quittable_career False only when the box is cleared. Negation through Inverted and the
 * participant both come from the shared Run.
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
public class HasQuittableCareerTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim has a career that can be quit. This basically means anything that isn't school, unless the player has a modded unquittable career.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Has Quittable Career Test";

    /// <summary>
    /// Reads AutoParticipant from the parameter, which must be a TestConExportParams, for the
    /// shared participant export.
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
        // This checkbox and Inverted write different things. The checkbox writes
        // has_quittable_career into the test-type tuple, and Inverted writes negate into the outer
        // test tuple.
        schema.Add("HasQuittableCareer", new BooleanPlug
        {
            Label = "Has Quittable Career?",
            DefaultValue = true,
            HelpInfo = HelpInfo.CreateSimple("If unchecked, the test will pass if the Sim does NOT have a quittable career. The difference between this and \"Inverted\" is unknown, but it's an option the game supports and probably preferred.")
        });
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable.SetVariant<TunableTuple>("test_type", "has_quittable_career");
        }

        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            // Writes has_quittable_career only when the box is unchecked, so the default output
            // has no such field. For example, if the box is unchecked and Inverted is off, the
            // output is has_quittable_career False and no negate.
            if (!PropGetter.GetValueAsBool(Compo, "HasQuittableCareer"))
            {
                careerTestTunable.Set("has_quittable_career", "False");
            }
        }
    }
}
