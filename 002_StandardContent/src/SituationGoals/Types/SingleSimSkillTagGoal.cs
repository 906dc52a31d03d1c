/*
 * Adds a single-Sim goal that completes when a set number of skills carrying a given tag reach a
 * level. Its schema holds the tag (default "Skill_All"), a quantity of at least 1, and a
 * comparison and level pair. Export selects the "skill_tag" variant of "_goal_test", then writes
 * the quantity and tag. Last, it passes the level and comparison to ThresholdUtil to build the
 * "skill_threshold" entry.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.ExportFunctions;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Commodities;
using StandardContent.Shared;

namespace StandardContent.SituationGoals.Types
{
    [AcceptedByElement(typeof(SituationGoal))]
    public class SingleSimSkillTagGoal : SingleSimGoal
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The goal will complete when at least one skill with a specified tag reaches a certain value. If the goal is added when the skill is already of that value, it will complete when the skill increases.");

        public override string Label { get; } = "Single Sim Skill Tag Goal";

        public override ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript();

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("SkillTag", new StringPlug { Label = "Skill Tag", PresetDirectory = "SkillTag", DefaultValue = "Skill_All" });
            // A minimum of 1 keeps the exported skill_quantity from being zero or negative.
            schema.Add("Quantity", new IntegarPlug { Label = "Quantity", DefaultValue = 1, Minimum = 1, HelpInfo = HelpInfo.CreateSimple("If defined, the Sim will need to have multiple skills of the specified value.") });
            schema.Add(ThresholdUtil.CreateComparisonItem("LevelComparison", 1u, "Level (Comparison)"));
            schema.Add(ThresholdUtil.CreateValueItem("Level", 2d, "Level", 1, 0));
        }

        public class NewExportScript : SingleSimExportScript
        {
            /// <summary>
            /// SetVariant picks the "skill_tag" option of "_goal_test" and returns its tuple, which
            /// the base script then passes to Run(testTunable).
            /// </summary>
            protected override TunableTuple GetTestTunable() => this.Tuning.SetVariant<TunableTuple>("_goal_test", "skill_tag");

            protected override void Run(TunableTuple testTunable)
            {
                testTunable.Set<TunableBasic>("skill_quantity", this.Compo.GetObjectProp("Quantity"));
                testTunable.Set<TunableBasic>("skill_tag", this.Compo.GetObjectProp("SkillTag"));

                // The level value and its comparison are exported together as the
                // "skill_threshold" tuple rather than as separate fields.
                ThresholdUtil.HandleTupleExport(testTunable, "skill_threshold", this.Compo.GetObjectProp("Level"), this.Compo.GetObjectProp("LevelComparison"));
            }
        }
    }
}
