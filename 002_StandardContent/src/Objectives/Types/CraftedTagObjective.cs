/*
 * Defines an objective type that iterates each time the Sim crafts an object carrying tags from a
 * list, optionally filtered by quality. The schema holds a list of TagValue entries, an iteration
 * count of at least 1, and a quality comparison with a quality resource reference. Run exports the
 * list entries against the crafted_item test tuple through ExportCollectionCompos, then the
 * quality threshold and the iteration count. Each TagValue switches skill_or_item to
 * crafted_tagged_item and appends its tag to that branch's tag_set, so the tag tuning comes
 * entirely from the nested entries.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;
using System;

namespace StandardContent.Objectives.Types
{
	[AcceptedByElement(typeof(Objective))]
	public class CraftedTagObjective : StandardCompoPlug, IExportableTuningCompo
	{
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim crafts an object with a specified tag. \"Crafting\" refers to any object instance created by a Sim, such as cooking food or painting. The difference between using this and \"Owned Object Objective\" is that the objective will iterate every time the Sim crafts a new object rather than counting the objects they currently own.");

        public override string GroupLabel { get; } = "■ Objective Types (Only One Allowed)";

        public override string Label { get; } = "Object Crafted with Tag Objective";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void SetupSchema(PropSchema schema)
        {
            // Every entry is a TagValue component whose own export script writes the tag; with no
            // entries, this objective leaves skill_or_item unset.
            schema.Add(new ListItemCreator("ObjectTags")
            {
                PresetDirectories = { "ObjectTag" },
                Plugs = new[] { CompoPlugReg.Get<TagValue>() },
                Label = "Object Tags"
            });

            schema.Add("Iterations", new IntegarPlug()
            {
                Label = "Iterations",
                DefaultValue = 1,
                Minimum = 1
            });

            schema.Add(ThresholdUtil.CreateComparisonItem("QualityComparison", ComparisonOption.GreaterOrEqual, "Quality Comparison"));
            schema.Add(new RefSchemaItemCreator("Quality")
            {
                DefaultType = RefTypes.Local,
                PresetDirs = { "CommodityBasedObjectStateValue" },
                Label = "Quality Resource"
            });
        }

		public CraftedTagObjective() { }

		protected class NewExportScript : ObjectiveTypeExportScript
		{
			protected override TunableTuple GetTestTunable()
			{
				return Tuning.SetVariant<TunableTuple>("objective_test", "crafted_item");
			}

			protected override void Run(TunableTuple testTunable)
			{
                // Runs the ObjectTags entries with testTunable; TagValue's script casts its
                // parameter to TunableTuple, so whatever reaches it must be that tuple or the cast
                // throws InvalidCastException.
                PropertyMethods.ExportCollectionCompos(this, "ObjectTags", testTunable);

                ThresholdUtil.HandleVariantExport(testTunable, "quality_threshold", PropertyMethods.GetObjectProp(Compo, "Quality"), PropertyMethods.GetObjectProp(Compo, "QualityComparison"), "enabled");

                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations")
                    .Set("iterations_required_to_pass", PropertyMethods.GetObjectProp(Compo, "Iterations"));
            }
        }

        public class TagValue : ListValueComponentPlug, IExportableTuningCompo
        {
            public ExportScript GetExportScript(Component component, object parameter)
            {
                return new RelayExportScript(script =>
                {
                    var test = (TunableTuple)parameter;
                    // Each entry selects crafted_tagged_item and adds one enum, named by its Value
                    // string, to tag_set.
                    test.SetVariant<TunableTuple>("skill_or_item", "crafted_tagged_item")
                        .Get<TunableList>("tag_set").Add<TunableEnum>(PropertyValueMethods.GetStringValue(component, "Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // The list shows each entry by its tag string, e.g. an entry left at its default
                // is labelled Undefined.
                return PropertyGetter.GetObjectProp(component, "Value").Value.ToString();
            }

            protected override void SetupSchema(PropSchema schema)
            {
                schema.Add("Value", new StringPlug()
                {
                    Label = "Tag",
                    DefaultValue = "Undefined",
                    PresetDirectory = "ObjectTag"
                });
            }
        }
	}
}
