/*
 * Defines a career test condition for whether the Sim has a career outfit. It adds no properties
 * and fills in nothing for its test type. Its exported tuning is therefore just the
 * has_career_outfit test type, plus negate when Inverted is checked and the participant written by
 * the shared Run.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class HasCareerOutfitTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim has a career outfit.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Has Career Outfit Test";

    /// <summary>
    /// The AutoParticipant value read from the TestConExportParams parameter is kept for the shared
    /// participant export.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript
        {
            AutoParticipant = ((TestConExportParams)parameter).AutoParticipant
        };
    }

    /// <summary>
    /// Adds nothing to the shared career schema.
    /// </summary>
    protected override void SetupCareerSchema(PropSchema schema)
    {
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "has_career_outfit");
        }

        /// <summary>
        /// Writes nothing, so the has_career_outfit tuple is exported with no fields of its own.
        /// </summary>
        protected override void RunCareer(TunableTuple careerTestTunable)
        {
        }
    }
}
