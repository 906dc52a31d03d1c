/*
 * Changes every buff or statistic in a tag category by a percentage for a participant. It writes
 * the same "statistic_change_by_category" variant as the fixed-amount action, and the category is
 * written by SetStatisticCategoryExportScript. Its NewExportScript picks the "percent_change" form
 * of "change" instead of "stat_change". The value is limited to zero or more.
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
    public class ChangeStatisticCategoryPercentAction : StandardCompoPlug, IExportableTuningCompo
    {
        override public bool AllowMultiple => true;
        override public string GroupLabel => "Statistic Actions";
        override public string Label => "Change Buff or Statistic by Category (Percentage)";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new NewExportScript() { Variant = "statistic_change_by_category" };
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(ParticipantUtil.CreateParticipantSchemaItem(null, "Participant"));
            schema.Add("Category", new StringPlug() { Label = "Category", PresetDirectory = "StatisticTag", DefaultValue = "Angry_Buffs" });
            // Minimum 0 stops the editor from accepting negative percentages, unlike the
            // fixed-amount action. Each step of the arrows moves the value by 10.
            schema.Add("Value", new DoublePlug() { DefaultValue = 0, Minimum = 0, Label = "Value", Increment = 10 });

            schema.Add(LootUtil.CreateChanceSchemaItem());
            schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
            schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
        }

        public class NewExportScript : SetStatisticCategoryExportScript
        {

            /// <summary>
            /// The base writes the category first; then the percentage goes into
            /// "percent_change_amount". For example, a Value of 20 exports percent_change_amount
            /// 20.
            /// </summary>
            protected override void Run(LootAction actionTunable)
            {
                base.Run(actionTunable);
                actionTunable
                    .SetVariant<TunableTuple>("change", "percent_change")
                    .Set<TunableBasic>("percent_change_amount", PropertyMethods.GetObjectProp(Compo, "Value", true));
            }
        }
    }
}
