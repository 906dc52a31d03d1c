/*
 * Defines an objective type that completes when the Sim has enough skills with a given tag at a
 * given level, and exports it into objective tuning. SetupSchema declares the SkillTag, Quantity,
 * LevelComparison and Level properties. The nested export script reads those same property ids
 * back by string, so renaming one side without the other breaks export. GetExportScript hands out
 * a fresh NewExportScript on each call, and that script selects the skill_tag test variant and
 * fills it in.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Collections;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.InteractionsShared;
using StandardContent.Shared;

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class SkillTagObjective : StandardCompoPlug, IExportableTuningCompo
    {
        #region Classes
        /// <summary>
        /// Represents the new skill tag export script.
        /// </summary>
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            #region Methods
            /// <summary>
            /// Switches objective_test to its skill_tag variant and returns that tuple, which is
            /// the one the skill fields belong in.
            /// </summary>
            protected override TunableTuple GetTestTunable()
            {
                return base.Tuning.SetVariant<TunableTuple>("objective_test", "skill_tag");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion is pinned to use_test_result, so passing follows the skill_tag test
                // instead of an iteration count.
                base.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");

                testTunable.Set("skill_quantity", base.Compo.GetObjectProp("Quantity"));
                testTunable.Set("skill_tag", base.Compo.GetObjectProp("SkillTag"));
                // ThresholdUtil combines Level and LevelComparison into the single skill_threshold
                // entry, so both properties must exist on the compo.
                ThresholdUtil.HandleTupleExport(
                    testTunable, "skill_threshold", base.Compo.GetObjectProp("Level"), base.Compo.GetObjectProp("LevelComparison"));
            }
            #endregion
        }
        #endregion

        #region Properties
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "The objective will complete when the Sim has a specified number of skills with a specified tag at a " +
            "specified level. For example, \"Achieve level 2 in 4 mental skills\"");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Skill Tag Objective";
        #endregion

        #region Methods
        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(
                "SkillTag",
                new StringPlug
                {
                    Label = "Skill Tag",
                    PresetDirectory = "SkillTag",
                    DefaultValue = "Skill_All"
                });

            // The plug's Minimum stops Quantity from being set below 1, so at least one matching
            // skill is always asked for.
            schema.Add(
                "Quantity",
                new IntegarPlug
                {
                    Label = "Quantity",
                    DefaultValue = 1,
                    Minimum = 1,
                    HelpInfo = HelpInfo.CreateSimple("If defined, the Sim will need to have multiple skills of the specified value.")
                });

            schema.Add(ThresholdUtil.CreateComparisonItem("LevelComparison", 1, "Level (Comparison)"));

            schema.Add(ThresholdUtil.CreateValueItem("Level", 0, "Level", 1, 0));
        }
        #endregion
    }
}
