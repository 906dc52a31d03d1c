/*
 * Removes a statistic from a loot participant. It shares SetStatisticBuildScript and
 * SetStatisticExportScript with the add action, and only the "statistic_remove" variant passed to
 * export sets it apart. The schema needs no amount, only participant, statistic reference, chance
 * and tests.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Shared;
using StandardContent.Commodities;
using StandardContent.TestConditions;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class RemoveStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
    {        
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Remove Statistic";


        public BuildScript GetBuildScript(Component component, object parameter = null)
        {
            return new SetStatisticBuildScript();
        }

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // The remove action has no extra fields, so the shared export script is used as it is,
            // with only the Variant string changed.
            return new SetStatisticExportScript() { Variant = "statistic_remove" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity)) { Label = "Statistic", DefaultType = RefTypes.AwareObject, PresetDirGroup = PresetDirectoryGroups.Statistics });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }
    }
}
