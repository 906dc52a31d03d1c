/*
 * Adds a statistic to a loot participant. The shared SetStatisticBuildScript does the building.
 * Export goes through SetStatisticExportScript with its Variant set to "statistic_add", and no
 * subclass is needed because the schema adds no fields beyond participant, statistic reference,
 * chance and tests.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Commodities;
using StandardContent.Shared;
using StandardContent.TestConditions;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class AddStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {
        /// <summary>
        /// AllowMultiple lets one loot hold several of these, for example one per statistic.
        /// </summary>
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Add Statistic";


        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new SetStatisticBuildScript();
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The Variant string picks the loot action type written by the shared export script.
            // This class differs from RemoveStatisticAction only in this value and in its label.
            return new SetStatisticExportScript() { Variant = "statistic_add" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            // The statistic is chosen by reference to a Commodity, and the picker draws its
            // presets from the statistics directory group.
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) { Label = "Statistic", DefaultType = RefTypes.AwareObject, PresetDirGroup = PresetDirectoryGroups.Statistics });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }
    }
}
