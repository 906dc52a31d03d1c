/*
 * Defines the "Career Days Worked Test". The schema adds a career reference, an active-only
 * checkbox, and a threshold built from a comparison and a value. The export script writes these
 * into the days_worked test type. On export the checkbox is written only when unchecked, and the
 * threshold is handed to ThresholdUtil as two separate properties.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using System;
using StandardContent.Careers.Base;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Careers
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class CareerDaysWorkedTest : CareerTestBase, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Careers";
        public override string Label { get; } = "Career Days Worked Test";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
        }

        protected override void SetupCareerSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(Career))
            {
                Label = "Career",
                PresetDirs = { "Career" },
                DefaultType = RefTypes.Input
            });
            // The box defaults to unchecked, which is the case that exports active_only as False.
            schema.Add("ActiveOnly", new BooleanPlug("Active (Get to Work) Only", false));
            // This key must match the one passed to HandleTupleExport in RunCareer, and so must
            // NumberOfDays below.
            schema.Add(ThresholdUtil.CreateComparisonItem("NumberOfDaysComparison", 1u, "Number of Days (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("NumberOfDays", 1d, "Number of Days", 1, int.MinValue));
        }

        protected class NewExportScript : CareerTestExportScriptBase
        {
            protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
            {
                return testTunable.SetVariant<TunableTuple>("test_type", "days_worked");
            }

            protected override void RunCareer(TunableTuple careerTestTunable)
            {
                // Only an unchecked box is written. A checked box leaves active_only out, while an
                // unchecked one sets it to False.
                if(!Compo.GetValueAsBool("ActiveOnly"))
                {
                    careerTestTunable.Set<TunableBasic>("active_only", "False");
                }
                careerTestTunable.Set<TunableBasic>("career", Compo.GetRefString("SpecificCareer"));
                // The value and the comparison are read by key, and ThresholdUtil combines them
                // into the threshold field.
                ThresholdUtil.HandleTupleExport(careerTestTunable, "threshold", Compo.GetObject("NumberOfDays"), Compo.GetObject("NumberOfDaysComparison"));
            }
        }
    }
}
