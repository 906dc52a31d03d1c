/*
 * Defines a loot action that changes buffs or statistics by category tag, by a percentage. Export
 * goes through NewExportScript, which first lets the base SetStatisticCategoryExportScript fill
 * the statistic_change_by_category entry and then adds the percent change taken from Value.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Commodities;
using StandardContent.Shared;
using StandardContent.TestConditions;

namespace StandardContent.Actions.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class ChangeStatisticCategoryPercentAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Change Buff or Statistic by Category (Percentage)";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript
			{
				Variant = "statistic_change_by_category"
			};
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

			// Category is a free string, prefilled with Angry_Buffs.
			schema.Add("Category", new StringPlug("Category", "StatisticTag")
			{
				DefaultValue = "Angry_Buffs"
			});
			// Value cannot go below 0 and steps by 10 in the editor, for example 0, 10, 20.
			schema.Add("Value", new DoublePlug
			{
				DefaultValue = 0,
				Label = "Value",
				Minimum = 0,
				Increment = 10
			});

			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		public class NewExportScript :
			SetStatisticCategoryExportScript
		{
			protected override void Run(TunableTuple actionTunable)
			{
				// The base Run goes first. Then the percent_change variant is selected under
				// change, and its percent_change_amount is set to the Value number.
				base.Run(actionTunable);

				actionTunable
					.SetVariant<TunableTuple>("change", "percent_change")
					.Set("percent_change_amount", Compo.GetObject("Value", true));
			}
		}
	}
}
