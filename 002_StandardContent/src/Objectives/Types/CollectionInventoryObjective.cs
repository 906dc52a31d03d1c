/*
 * Defines an objective type that passes once the Sim holds a set number of collectibles from a
 * chosen collection in inventory. SetupSchema gives the component two properties, CollectionId and
 * Amount, and GetExportScript hands out a fresh NewExportScript whose two overrides write them
 * into tuning. GetTestTunable picks the collected_item_test variant of objective_test, and Run
 * fills in the completion type and the test type.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.NodeBases;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

#endregion

namespace StandardContent.Objectives.Types
{
    [AcceptedByElement(typeof(Objective), 0)]
    public class CollectionInventoryObjective : StandardCompoPlug, IExportableTuningCompo
    {
        protected class NewExportScript : ObjectiveTypeExportScript
        {
            protected override TunableTuple GetTestTunable()
            {
                return this.Tuning.SetVariant<TunableTuple>("objective_test", "collected_item_test");
            }

            protected override void Run(TunableTuple testTunable)
            {
                // Completion is counted in iterations, and Amount becomes the number required;
                // because its plug has Minimum 1, at least one iteration is always needed.
                this.Tuning.SetVariant<TunableTuple>("objective_completion_type", "iterations").Set<TunableBasic>("iterations_required_to_pass", PropertyMethods.GetObjectProp(this.Compo, "Amount"));
                
                // Unlike the unique-collection objective, the collection is nested inside a
                // collection_type variant of test_type rather than set directly on the test tuple.
                testTunable.SetVariant<TunableTuple>("test_type", "collection_type").Set<TunableEnum>("collection_type", PropertyMethods.GetObjectProp(this.Compo, "CollectionId"));
            }
        }

        #region Overrides of StandardCompoPlug

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add("CollectionId", new StringPlug { Label = "Collection ID", DefaultValue = "Unidentified <<< Any", PresetDirectory = "Collection" });
            schema.Add("Amount", new IntegarPlug { Label = "Amount Required", DefaultValue = 1, Minimum = 1 });
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The objective will pass if the Sim has at least the specified number of collectibles in their inventory.");

        public override string GroupLabel => "■ Objective Types (Only One Allowed)";

        public override string Label => "Collectibles in Inventory Objective";

        #endregion

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript();
        }
    }
}
