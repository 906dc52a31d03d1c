/*
 * Defines an objective type that iterates when the Sim crafts an object with a chosen skill,
 * optionally filtered by quality. The schema holds a skill reference, an iteration count of at
 * least 1, and a quality comparison paired with a quality resource reference; both references
 * default to local. The export script selects the crafted_item test and points its skill_or_item
 * variant at crafted_with_skill with the skill reference. It then exports the quality threshold
 * and sets completion to count iterations.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using System;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class CraftedSkillObjective : StandardCompoPlug, IExportableTuningCompo
	{
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim crafts an object using a specified skill. \"Crafting\" refers to any object instance created by a Sim, such as cooking food or painting.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Object Crafted with Skill Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Skill")
            {
                Label = "Skill",
                DefaultType = RefTypes.Local,
                PresetDirs = { "Skill" },
            });
            schema.Add("Iterations", new IntegarPlug()
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });


            // The comparison and the Quality reference below are exported together as one
            // threshold by Run.
            schema.Add(ThresholdUtil.CreateComparisonItem("QualityComparison", ComparisonOption.GreaterOrEqual, "Quality Comparison"));
            schema.Add(new RefSchemaItemCreator("Quality")
            {
                DefaultType = RefTypes.Local,
                PresetDirs = { "CommodityBasedObjectStateValue" },
                Label = "Quality Resource"
            });
        }

		public CraftedSkillObjective() { }

		protected class NewExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning.SetVariant<TunableTuple>("objective_test", "crafted_item");
			}

			protected override void Run(TunableTuple testTunable)
			{
                // skill_or_item is a single variant, so choosing crafted_with_skill here excludes
                // the crafted_tagged_item branch used by the tag-based objective.
                testTunable.SetVariant<TunableTuple>("skill_or_item", "crafted_with_skill")
                    .Set("skill_to_test", PropertyMethods.GetObjectProp(Compo, "Skill"));

                // Called unconditionally, unlike the zero-checked counts in other objective types;
                // whatever the quality reference holds is passed with its comparison and the
                // enabled option name.
                ThresholdUtil.HandleVariantExport(testTunable, "quality_threshold", PropertyMethods.GetObjectProp(Compo, "Quality"), PropertyMethods.GetObjectProp(Compo, "QualityComparison"), "enabled");

                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set("iterations_required_to_pass", PropertyMethods.GetObjectProp(Compo, "Iterations"));
            }
        }
	}
}
