/*
 * Changes every buff or statistic in a tag category by a fixed amount for a participant. Export
 * goes through SetStatisticCategoryExportScript under the "statistic_change_by_category" variant.
 * The base writes the category, and this class's NewExportScript then picks the "stat_change" form
 * of "change" and writes the amount. The percentage sibling shares the same variant and differs
 * only in the change form and in the bounds on its value.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Tuning;
using Constructor.Scripts.StandardMethods;
using LootAction = Constructor.Tuning.TunableTuple;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Commodities;
using Constructor.PropertyNodes.Plugs.References;

namespace StandardContent.Loot.Statistics
{
    [AcceptedByElement(typeof(Loot))]
    public class ChangeStatisticCategoryAction : StandardCompoPlug, IExportableTuningCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Change Buff or Statistic by Category (Fixed Amount)";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { Variant = "statistic_change_by_category" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            // The category is free text with presets drawn from the StatisticTag directory. It is
            // exported as an enum value, so it has to match a tag name; the default is
            // "Angry_Buffs".
            schema.Add("Category", new StringPlug() { Label = "Category", PresetDirectory = "StatisticTag", DefaultValue = "Angry_Buffs" });
            schema.Add("Value", new DoublePlug() { DefaultValue = 0, Label = "Value", Increment = 100 });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : SetStatisticCategoryExportScript
        {

            /// <summary>
            /// Runs the base first so "statistic_category" is set, then selects the fixed-amount
            /// change. Entering 50, for example, writes change_amount 50 under "stat_change".
            /// </summary>
            protected override void Run(LootAction actionTunable)
            {
                base.Run(actionTunable);
                actionTunable
                    .SetVariant<TunableTuple>("change", "stat_change")
                    .Set<TunableBasic>("change_amount", PropertyMethods.GetObjectProp(Compo, "Value", true));
            }
        }
    }
}
