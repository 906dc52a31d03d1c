/*
 * Builds the objective type that checks a Sim's progress on one collection and writes it into
 * export tuning. OnSetup declares a collection ID, a comparison and an amount. The nested export
 * script selects the collected_item_test variant of objective_test, writes the collection type,
 * and then branches on the amount. Zero asks for the complete collection; any other value becomes
 * a threshold, and the objective's completion then uses the test result.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using System;

namespace StandardContent.Aspirations.Objectives.Types
{
    [AcceptedByElement(typeof(Objective))]
    public class CollectionUniqueObjective : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if a collection is complete, or if the Sim has a specified number of objects from the collection.");
        public override String GroupLabel { get; } = "■ Objective Types (Only One Allowed)";
        public override String Label { get; } = "Unique Collectibles from Collection Objective";

        public ExportScript GetExportScript(Component component, Object parameter = null)
        {
            return new BaseExportScript();
        }

        protected override void OnSetup(PropSchema schema)
        {
            schema.Add("CollectionId", new StringPlug("Collection ID") { DefaultValue = "Unidentified <<< Any", PresetDirectory = "Collection" });
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1, "Comparison"));
            // Amount defaults to 0, and Run treats 0 as "complete collection" rather than as a
            // count.
            schema.Add(ThresholdUtil.CreateValueItem("Amount", 0, "Amount (0 = Complete Collection)", 1));
        }

        protected class BaseExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return Tuning.SetVariant<TunableTuple>("objective_test", "collected_item_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                testTunable.Set<TunableEnum>("collection_type", PropGetter.GetObject(Compo, "CollectionId"));
                var value = PropGetter.GetValueAsInt32(Compo, "Amount");
                // Amount 0 sets complete_collection to True and skips the threshold, while Amount
                // 5 with the chosen comparison exports a threshold of 5 instead.
                if (value == 0)
                {
                    testTunable.Set<TunableBasic>("complete_collection", "True");
                }
                else
                {
                    ThresholdUtil.HandleTupleExport(testTunable, "threshold", PropGetter.GetObject(Compo, "Amount"), PropGetter.GetObject(Compo, "Comparison"));
                    // This is written on Tuning rather than testTunable, so the completion type
                    // sits in the objective beside objective_test.
                    Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
                }
            }
        }
    }
}
