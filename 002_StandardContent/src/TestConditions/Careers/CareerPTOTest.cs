/*
 * Defines a career test condition that compares the Sim's available paid days off in one chosen
 * career against a threshold. The schema adds a Career reference plus a comparison and value pair
 * for days available. At export, NewExportScript selects the pto_amount test type, writes the
 * career reference, and passes the comparison and value to ThresholdUtil, which builds
 * required_pto_available.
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
public class CareerPTOTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests the amount of paid days off the Sim has available to take.");

    public override string GroupLabel { get; } = "Careers";

    public override string Label { get; } = "Career PTO Available Test";

    /// <summary>
    /// The AutoParticipant value read from the TestConExportParams parameter is handed to the
    /// script so that the shared Run can fill in subjects.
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
        // Names the career whose paid days off are checked. It is exported as the career field.
        schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(StandardContent.Careers.Base.Career))
        {
            Label = "Career",
            PresetDirs = { "Career" },
            DefaultType = RefTypes.Input,
        });

        // This comparison and the value item below form one threshold. For example, with the
        // default value of 1, the chosen comparison is applied to one available day.
        schema.Add(Shared.ThresholdUtil.CreateComparisonItem("DaysAvailableComparison", 1U, "Days Available Comparison"));
        schema.Add(Shared.ThresholdUtil.CreateValueItem("DaysAvailableValue", 1, "Days Available", 1, 0));
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "pto_amount");
        }

        /// <summary>
        /// Writes the career reference, then the threshold tuple built from the DaysAvailableValue
        /// and DaysAvailableComparison properties.
        /// </summary>
        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            careerTestTunable.Set("career", PropGetter.GetRefString(Compo, "SpecificCareer"));
            Shared.ThresholdUtil.HandleTupleExport(careerTestTunable, "required_pto_available", PropGetter.GetObject(Compo, "DaysAvailableValue", true), PropGetter.GetObject(Compo, "DaysAvailableComparison", true));
        }
    }
}
