/*
 * Removes every buff or statistic in a tag category from a participant. Export uses
 * SetStatisticCategoryExportScript directly under the "statistic_remove_by_category" variant, so
 * only the category is written. No build script is supplied.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using Constructor.PropertyNodes.Plugs.References;
using LootAction = Constructor.Tuning.TunableTuple;
using StandardContent.Shared;
using StandardContent.Commodities;
using StandardContent.TestConditions;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class RemoveStatisticCategoryAction : StandardCompoPlug, IExportableTuningCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Remove Buffs or Statistics by Category";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            // No subclass is needed: the base Run writes "statistic_category", and removal takes
            // no amount.
            return new SetStatisticCategoryExportScript() { Variant = "statistic_remove_by_category" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            // Must name a statistic tag, because the value is exported as an enum. The default is
            // "Angry_Buffs".
            schema.Add("Category", new StringPlug() { Label = "Category", PresetDirectory = "StatisticTag", DefaultValue = "Angry_Buffs" });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }
    }
}
