/*
 * Builds the objective type that counts crafts of objects carrying tags from a list, and writes it
 * into export tuning. Each list entry is a TagValue component. The export script selects the
 * crafted_item test and hands the test tuple to the tag entries through ExportCollectionCompos.
 * Each entry's own export script then adds its tag to tag_set under the crafted_tagged_item
 * branch. Quality and iteration settings are exported in the same way as in the skill-based craft
 * objective.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using System;
using System.Collections.Generic;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CraftedTagObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will iterate when the Sim crafts an object with a specified tag. \"Crafting\" refers to any object instance created by a Sim, such as cooking food or painting. The difference between using this and \"Owned Object Objective\" is that the objective will iterate every time the Sim crafts a new object rather than counting the objects they currently own.");
        public override String GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override String Label { get; } = "Object Crafted with Tag Objective";

        public ExportScript GetExportScript(Component component, Object parameter = null)
        {
            return new NewExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            // Batch-adding from the ObjectTag presets lets several tags be added at once, and each
            // one becomes a TagValue entry.
            schema.Add("ObjectTags", ListPlug.Create(typeof(TagValue), new ListPlugBuildOptions { BatchAddPresetDirectories = new List<String> { "ObjectTag" }, Label = "Object Tags" }));
            schema.Add("Iterations", new IntegarPlug { Label = "Iterations", DefaultValue = 1, Minimum = 1 });
            schema.Add(ThresholdUtil.CreateComparisonItem("QualityComparison", 1, "Quality Comparison"));
            schema.Add(new RefSchemaItemCreator("Quality") { DefaultType = RefTypes.Input, PresetDirs = { "CommodityBasedObjectStateValue" }, Label = "Quality Resource" });
        }

        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "crafted_item");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // testTunable goes in as the export parameter, and TagValue's script casts it back
                // to TunableTuple before writing its tag into it.
                PropertyMethods.ExportCollectionCompos(this, "ObjectTags", testTunable);
                ThresholdUtil.HandleVariantExport(testTunable, "quality_threshold", PropGetter.GetObject(Compo, "Quality"), PropGetter.GetObject(Compo, "QualityComparison"), "enabled");
                Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", PropGetter.GetObject(Compo, "Iterations"));
            }
        }

        public class TagValue : ListValueComponentPlug, ILegacyExportableTuningCompo
        {
            /// <summary>
            /// parameter has no default here because the cast below needs the test tuple from the
            /// parent's export, and a value of any other type throws at the cast.
            /// </summary>
            public ExportScript GetExportScript(Component component, Object parameter)
            {
                // Each entry selects crafted_tagged_item under skill_or_item and appends its own
                // Value to tag_set as one enum.
                return new RelayExportScript(script =>
                {
                    ((TunableTuple)parameter).SetVariant<TunableTuple>("skill_or_item", "crafted_tagged_item").Get<TunableList>("tag_set").Add<TunableEnum>(PropGetter.GetValueAsString(component, "Value"));
                });
            }

            protected override string GenerateLabel(Component component)
            {
                // The entry's label in the list is its tag string.
                return PropGetter.GetObject(component, "Value").Value.ToString();
            }

            protected override void OnSetup(PropSchema schema)
            {
                // Undefined is the placeholder that a new entry exports until a tag is picked from
                // ObjectTag.
                schema.Add("Value", new StringPlug("Tag") { PresetDirectory = "ObjectTag", DefaultValue = "Undefined" });
            }
        }
    }
}
