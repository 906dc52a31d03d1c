/*
 * Defines an objective that checks collectibles of one collection, either requiring the whole
 * collection or comparing how many items of it the Sim has against a threshold. The Amount value
 * chooses between the two outputs in Run, with 0 meaning the complete collection.
 */
#region

using System;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.Shared;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class CollectionUniqueObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "collected_item_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // The collection is written directly on the test tuple and is set before the
                // Amount check, so both branches carry it.
                testTunable.Set<TunableEnum>("collection_type", PropertyMethods.GetObjectProp(this.Compo, "CollectionId"));

                var amount = PropertyValueMethods.GetInt32Value(this.Compo, "Amount");

                // Amount 0 sets complete_collection and returns early, so neither threshold nor
                // objective_completion_type is written; Amount 3, for example, skips this branch
                // and exports a threshold of 3 under the chosen Comparison.
                if (amount == 0)
                {
                    testTunable.Set<TunableBasic>("complete_collection", "True");

                    return;
                }
                
                testTunable.HandleTupleExport("threshold", PropertyMethods.GetObjectProp(this.Compo, "Amount"), PropertyMethods.GetObjectProp(this.Compo, "Comparison"));

                this.Tuning.Set<TunableVariant>("objective_completion_type", "use_test_result");
            }
        }
        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("CollectionId", new StringPlug { Label = "Collection ID", DefaultValue = "Unidentified <<< Any", PresetDirectory = "Collection" });
            schema.Add(ThresholdUtil.CreateComparisonItem("Comparison", 1, "Comparison"));
            // The label states the meaning of 0 that Run relies on, so changing either one means
            // changing the other.
            schema.Add(ThresholdUtil.CreateValueItem("Amount", 0, "Amount (0 = Complete Collection)", 1, 0));
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if a collection is complete, or if the Sim has a specified number of objects from the collection.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Unique Collectibles from Collection Objective";

        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
