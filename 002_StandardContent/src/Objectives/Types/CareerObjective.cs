/*
 * Defines an objective that tests a Sim's career and an optional level range. The schema offers an
 * optional career reference plus lower and upper level bounds whose defaults, 0 and -1, mean not
 * set. Run writes only the parts that differ from those defaults into a career_test of type
 * career_reference, and completion follows the test result.
 */
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CareerObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region IExportableTuningCompo methods

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        #endregion

        #region CompoPlug overrides

        protected override void SetupSchema(PropSchema schema)
        {
            // Optional: leaving it empty keeps the test from being narrowed to one career.
            schema.Add(new RefSchemaItemCreator("SpecificCareer")
            {
                Label = "Specific Career (optional)",
                PresetDirs = {"Career"},
                DefaultType = RefTypes.Normal
            });

            // Lower bound 0 is the not-set value, so a real bound starts at 1; Run only exports it
            // when it is above 0.
            schema.Add("LowerBound", new IntegarPlug { Label = "Lower Bound", Minimum = 0, DefaultValue = 0 });
            // Upper bound -1 is the auto value and is never exported; any other value, including
            // 0, is written as upper_bound.
            schema.Add("UpperBound", new IntegarPlug { Label = "Upper Bound (-1 = auto)", Minimum = -1, DefaultValue = -1 });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will pass if the Sim has a certain career and is within the specified level range. This does not take into the account the career branch: if you want to test for that, you'll need to add an " +
            '"' + "Additional Test Condition Set" + '"' + " component.");

        #endregion

        #region Overrides

        public override string Label { get; } = "Career Objective";

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        #endregion

        #region Export scripts

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning
                    .SetVariant<TunableTuple>("objective_test", "career_test")
                    .SetVariant<TunableTuple>("test_type", "career_reference");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Calculate overall objective parameters
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                // Get the specific career
                var career = Compo.GetReferenceString("SpecificCareer");
                // With no career chosen, the career variant is left untouched.
                if (!string.IsNullOrEmpty(career))
                {
                    // Specific career
                    testTunable.SetVariant<TunableBasic>("career", "specific_career", career);
                }

                // get the level bounds
                var lowerBound = Compo.GetInt32Value("LowerBound");
                var upperBound = Compo.GetInt32Value("UpperBound");
                // The user_level variant is enabled only when at least one bound is set. Example:
                // lower 3 with upper -1 enables it and writes lower_bound "3" alone; lower 0 with
                // upper 5 writes only upper_bound "5"; lower 0 with upper -1 writes nothing.
                if (lowerBound > 0 || upperBound != -1)
                {
                    // We have bounds
                    var userLevel = testTunable.SetVariant<TunableTuple>("user_level", "enabled");
                    if (lowerBound > 0)
                        userLevel.Set("lower_bound", lowerBound.ToString());
                    if (upperBound != -1)
                        userLevel.Set("upper_bound", upperBound.ToString());
                }
            }
        }

        #endregion
    }
}
