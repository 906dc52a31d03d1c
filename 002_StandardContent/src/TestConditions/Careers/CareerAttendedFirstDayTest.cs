/*
 * Defines the "Career Attended First Day Test". The career schema holds one career reference. The
 * export script selects the attended_first_day test type and writes that reference as its career
 * value. GetExportScript carries the AutoParticipant from the export parameter into the script.
 */
using Constructor.Attributes;
using Constructor.Utilities;
using StandardContent.Careers.Base;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Tuning;

namespace StandardContent.TestConditions.Careers
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class CareerAttendedFirstDayTest : CareerTestBase, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Careers";
        public override string Label { get; } = "Career Attended First Day Test";
        public override bool AllowMultiple { get; } = true;

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The parameter must be a TestConExportParams. A null or other-typed argument throws
            // on the cast.
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
        }

        protected override void SetupCareerSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(Career))
            {
                Label = "Career",
                DefaultType = RefTypes.Input,
                Mode = RefSchemaItemCreator.TypeMode.Automatic
            });
        }

        protected class NewExportScript : CareerTestExportScriptBase
        {
            protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
            {
                // Selecting the attended_first_day variant under test_type returns its tuple, and
                // that tuple is where the career reference is written.
                return testTunable.SetVariant<TunableTuple>("test_type", "attended_first_day");
            }

            protected override void RunCareer(TunableTuple careerTestTunable)
            {
                // This is written unconditionally, using whatever the SpecificCareer reference
                // holds.
                careerTestTunable.Set<TunableBasic>("career", Compo.GetRefString("SpecificCareer"));
            }
        }
    }
}
