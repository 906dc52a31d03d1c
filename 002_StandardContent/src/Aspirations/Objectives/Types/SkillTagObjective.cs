/*
 * Adds the "Skill Tag Objective" type. The schema takes a skill tag, a quantity of skills and a
 * level threshold split into a comparison and a value, both built by ThresholdUtil.
 * NewExportScript writes a skill_tag objective_test judged by its result and copies tag and
 * quantity as given. It hands the level pair to ThresholdUtil.HandleTupleExport under
 * skill_threshold, so the comparison and value are only meaningful together.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class SkillTagObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will complete when the Sim has a specified number of skills with a specified tag at a specified level. For example, \"Achieve level 2 in 4 mental skills\"");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Skill Tag Objective";
        protected override void OnSetup(PropSchema schema)
        {
            // The tag defaults to Skill_All and is written unchanged to skill_tag.
            schema.Add("SkillTag", new StringPlug("Skill Tag", "SkillTag") { DefaultValue = "Skill_All" });
            // Minimum 1, and the value is written unchanged to skill_quantity; for example, 4
            // exports skill_quantity 4.
            schema.Add("Quantity", new IntegarPlug
            {
                Label = "Quantity",
                DefaultValue = 1,
                Minimum = 1,
                HelpInfo = HelpInfo.CreateSimple("If defined, the Sim will need to have multiple skills of the specified value.")
            });
            // Both threshold items are created here under the names LevelComparison and Level,
            // which Run reads back; renaming one breaks the export.
            schema.Add(ThresholdUtil.CreateComparisonItem("LevelComparison", 1, "Level (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Level", default, "Level", 1, 0));
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "skill_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                testTunable.Set<TunableBasic>("skill_quantity", PropGetter.GetObject(Compo, "Quantity"));
                testTunable.Set<TunableBasic>("skill_tag", PropGetter.GetObject(Compo, "SkillTag"));
                
                // Builds the skill_threshold tuple inside testTunable from the Level value and its
                // comparison.
                ThresholdUtil.HandleTupleExport(testTunable,
                    "skill_threshold",
                    PropGetter.GetObject(Compo, "Level"),
                    PropGetter.GetObject(Compo, "LevelComparison"));
            }
        }
    }
}
