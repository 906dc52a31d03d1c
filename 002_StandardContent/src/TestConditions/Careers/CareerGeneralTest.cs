/*
 * Defines the "Career Test", which matches a career, a range of career level numbers, or both. The
 * schema offers an optional career reference plus lower and upper bounds, and the export script
 * writes the career_reference test type. Each part is written only when it differs from its
 * neutral default, so an untouched component writes nothing inside career_reference.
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
using Constructor.PropertyNodes.Plugs;
using Constructor.HelpPages;
using StandardContent.Shared;

namespace StandardContent.TestConditions.Careers
{
    [AcceptedByElement(typeof(TestConditionSet), 0)]
    public class CareerGeneralTest : CareerTestBase, ILegacyExportableTuningCompo
    {
        public override string GroupLabel { get; } = "Careers";
        public override string Label { get; } = "Career Test";
        public override bool AllowMultiple { get; } = true;
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Tests for a specific career or career level (unlike Career Level Test, this doesn't take track into account, only the number).");

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { AutoParticipant = ((TestConExportParams)parameter).AutoParticipant };
        }

        protected override void SetupCareerSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("SpecificCareer", typeof(Career))
            {
                Label = "Specific Career (optional)",
                DefaultType = RefTypes.Input,
                Mode = RefSchemaItemCreator.TypeMode.Automatic
            });
            // The minimum and the default are both 0, and RunCareer treats 0 as no lower bound.
            schema.Add("LowerBound", new IntegarPlug() { Label = "Lower Bound", Minimum = 0, DefaultValue = 0 });
            // -1 is the sentinel for no upper bound. Any other value, including 0, is exported.
            schema.Add("UpperBound", new IntegarPlug() { Label = "Upper Bound (-1 = auto)", Minimum = -1, DefaultValue = -1 });
        }

        protected class NewExportScript : CareerTestExportScriptBase
        {
            protected override TunableTuple GetCareerTestTunable(TunableTuple testTunable)
            {
                return testTunable.SetVariant<TunableTuple>("test_type", "career_reference");
            }

            protected override void RunCareer(TunableTuple careerTestTunable)
            {
                string corePath = Compo.GetRefString("SpecificCareer");
                // An empty reference leaves the career variant unset, so no specific career is
                // written.
                if(!string.IsNullOrEmpty(corePath))
                {
                    careerTestTunable.SetVariant<TunableBasic>("career", "specific_career", corePath);
                }
                int lowerBound = Compo.GetValueAsInt32("LowerBound");
                int upperBound = Compo.GetValueAsInt32("UpperBound");
                // user_level is enabled only when at least one bound is set. For example, lower 0
                // and upper -1 writes nothing; lower 2 and upper -1 writes only lower_bound 2;
                // lower 0 and upper 5 writes only upper_bound 5.
                if(lowerBound > 0 || upperBound != -1)
                {
                    TunableTuple levelTuple = careerTestTunable.SetVariant<TunableTuple>("user_level", "enabled");
                    if(lowerBound > 0)
                    {
                        // lower_bound is exported as the integer's decimal text.
                        levelTuple.Set<TunableBasic>("lower_bound", lowerBound.ToString());
                    }
                    if(upperBound != -1)
                    {
                        levelTuple.Set<TunableBasic>("upper_bound", upperBound.ToString());
                    }
                }
            }
        }
    }
}
