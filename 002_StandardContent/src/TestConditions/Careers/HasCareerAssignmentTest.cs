/*
 * Defines a test condition for whether the Sim has an assignment from an active career. It extends
 * StandardCompoPlug directly, so it declares its own participant and Inverted properties and its
 * own export path instead of the shared career one. At export, the script adds a
 * career_assignment_test variant, sets negate when Inverted is checked, and writes the participant
 * under participant rather than subjects. It adds the in_specific_assignment test type only when
 * an assignment is chosen.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class HasCareerAssignmentTest : StandardCompoPlug, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests if the Sim has an assignment from a City Living-style active career.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Has Career Assignment Test";

    /// <summary>
    /// Casts the parameter to TestConExportParams and keeps its AutoParticipant value for the
    /// participant export in Run.
    /// </summary>
    public ExportScript GetExportScript(Component component, object parameter = null)
    {
        return new NewExportScript
        {
            AutoParticipant = ((TestConExportParams)parameter).AutoParticipant
        };
    }

    protected override void OnSetup(PropSchema schema)
    {
        // The participant item is named Participant, the property name that Run reads back.
        schema.Add(Shared.ParticipantUtil.CreateParticipantSchemaItem(null, "Participant", "Participant", "The participant to apply the component to. If this is left empty, the game will decide (usually \"Actor\", but there are exceptions)."));

        schema.Add("Inverted", new BooleanPlug
        {
            Label = "Inverted",
            HelpInfo = HelpInfo.CreateSimple("If checked, the test will pass if the Sim does NOT have an assignment.")
        });

        // Left empty, this property produces no test_type, which makes the test check for any
        // assignment.
        schema.Add(new RefSchemaItemCreator("SpecificAssignment")
        {
            Label = "Specific Assignment (if empty, the test will simply check if the Sim has any assignment at all)",
            PresetDirs = { "CareerAssignment" },
            DefaultType = RefTypes.Input,
        });
    }

    protected class NewExportScript : TestConditionExportScript
    {
        /// <summary>
        /// Adds the career_assignment_test variant to the tuning and returns its tuple, which Run
        /// then fills.
        /// </summary>
        protected override TunableTuple GetTestTunable()
        {
            return Tuning.AddVariant<TunableTuple>("career_assignment_test");
        }

        protected override void Run(TunableTuple testTunable)
        {
            if (PropGetter.GetValueAsBool(Compo, "Inverted"))
            {
                testTunable.Set("negate", "True");
            }

            // The participant is written under the key participant here, unlike the career tests,
            // which use subjects.
            Shared.ParticipantUtil.HandleParticipantPropExport(this, testTunable, "participant", "Participant", AutoParticipant);

            // A null or empty reference string skips the block, so no test_type is written. With
            // an assignment chosen, test_type becomes in_specific_assignment and the assignment
            // field holds that reference string.
            var specificAssignment = PropGetter.GetRefString(Compo, "SpecificAssignment");
            if (!string.IsNullOrEmpty(specificAssignment))
            {
                testTunable
                    .SetVariant<TunableTuple>("test_type", "in_specific_assignment")
                    .Set("assignment", specificAssignment);
            }
        }
    }
}
