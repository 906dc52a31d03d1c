/*
 * Builds the objective type that counts crafts made with a chosen skill and writes it into export
 * tuning. OnSetup declares the skill, an iteration count, a quality comparison and a quality
 * resource. The export script selects the crafted_item test and points its crafted_with_skill
 * branch at the skill. It then exports the quality threshold and sets an iterations completion
 * from the count.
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
using StandardContent.Shared;
using System;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CraftedSkillObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim crafts an object using a specified skill. \"Crafting\" refers to any object instance created by a Sim, such as cooking food or painting.");
        public override String GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override String Label { get; } = "Object Crafted with Skill Objective";

        public ExportScript GetExportScript(Component component, Object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Skill") { Label = "Skill", DefaultType = RefTypes.Input, PresetDirs = { "Skill" } });
            // Minimum 1 keeps iterations_required_to_pass at one or more, and with the default a
            // single qualifying craft meets the count.
            schema.Add("Iterations", new IntegarPlug { Label = "Iterations", DefaultValue = 1, Minimum = 1 });
            schema.Add(ThresholdUtil.CreateComparisonItem("QualityComparison", 1, "Quality Comparison"));
            // This is paired with QualityComparison at export, where the resource and the
            // comparison go to ThresholdUtil together for quality_threshold.
            schema.Add(new RefSchemaItemCreator("Quality") { DefaultType = RefTypes.Input, PresetDirs = { "CommodityBasedObjectStateValue" }, Label = "Quality Resource" });
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "crafted_item");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Selecting crafted_with_skill under skill_or_item and filling skill_to_test in
                // one chain places the skill inside that branch's tuple.
                testTunable.SetVariant<TunableTuple>("skill_or_item", "crafted_with_skill").Set<TunableBasic>("skill_to_test", PropGetter.GetObject(Compo, "Skill"));
                // Writes quality_threshold into the test tuple from the Quality resource and
                // QualityComparison, passing "enabled" as the helper's last argument.
                ThresholdUtil.HandleVariantExport(testTunable, "quality_threshold", PropGetter.GetObject(Compo, "Quality"), PropGetter.GetObject(Compo, "QualityComparison"), "enabled");
                // Completion is set on Tuning here, as the tag and event objectives set it,
                // so it lands in the objective tuple.
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", PropGetter.GetObject(Compo, "Iterations"));
            }
        }
    }
}
