/*
 * Defines a career test condition on how many hours remain before the Sim's next work shift in one
 * chosen career. The schema adds the career reference and a lower and an upper hour bound. At
 * export, NewExportScript selects the time_until_work test type, writes the career, and puts both
 * bounds into the hours_till_work tuple.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;

namespace StandardContent.TestConditions.Careers;

[AcceptedByElement(typeof(TestConditionSet))]
public class CareerTimeUntilWorkTest : CareerTestBase, ILegacyExportableTuningCompo
{
    public override bool AllowMultiple { get; } = true;

    public override string Label { get; } = "Career Hours Until Work Test";

    /// <summary>
    /// The AutoParticipant value from the TestConExportParams parameter is kept for the participant
    /// export in the shared Run.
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
        schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(StandardContent.Careers.Base.Career))
        {
            Label = "Career",
            PresetDirs = { "Career" },
            DefaultType = RefTypes.Input,
        });

        // The lower bound ranges from -1 to 23 and defaults to -1.
        schema.Add("LowerBound", new IntegarPlug
        {
            Label = "Lower Bound",
            Minimum = -1,
            Maximum = 23,
            DefaultValue = -1
        });

        // The upper bound ranges from 0 to 128 and defaults to 2. With both defaults, the exported
        // window runs from -1 to 2 hours.
        schema.Add("UpperBound", new IntegarPlug
        {
            Label = "Upper Bound",
            Minimum = 0,
            Maximum = 128,
            DefaultValue = 2
        });
    }

    protected class NewExportScript : CareerTestExportScriptBase
    {
        protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
        {
            return testTunable
                .SetVariant<TunableTuple>("test_type", "time_until_work");
        }

        protected override void RunCareer(TunableTuple careerTestTunable)
        {
            careerTestTunable.Set("career", PropGetter.GetRefString(Compo, "SpecificCareer"));
            // Gets the hours_till_work sub-tuple, and both bounds are written into it rather than
            // into the test-type tuple itself.
            var tuple = careerTestTunable.Get<TunableTuple>("hours_till_work");
            tuple.Set("lower_bound", PropGetter.GetObject(Compo, "LowerBound", true));
            tuple.Set("upper_bound", PropGetter.GetObject(Compo, "UpperBound", true));
        }
    }
}
