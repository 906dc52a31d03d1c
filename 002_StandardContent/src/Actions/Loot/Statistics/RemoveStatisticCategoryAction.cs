/*
 * Loot action that removes buffs or statistics chosen by category. It stores a category string in
 * place of a statistic reference and has no amount field. The export therefore uses
 * SetStatisticCategoryExportScript unchanged: the "statistic_remove_by_category" variant with only
 * the "statistic_category" entry.
 */
using Constructor.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Interfaces;
using Constructor.Registry;
using StandardContent;
using StandardContent.Shared;

namespace StandardContent.Actions.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot), 0)]
	public class RemoveStatisticCategoryAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Remove Buffs or Statistics by Category";


		///<inheritdoc/>
		public ExportScript GetExportScript(Component component, object? parameter = null)
		{
			// Shares its export path with ChangeStatisticCategoryAction, which differs only by
			// adding the change amount.
			return new SetStatisticCategoryExportScript
			{
				Variant = "statistic_remove_by_category"
			};
		}

		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			
			// Read by the key "Category" in SetStatisticCategoryExportScript and written there as
			// a TunableEnum, so the key must stay as it is.
			schema.Add("Category", new StringPlug("Category", "StatisticTag")
			{
				DefaultValue = "Angry_Buffs"
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}
	}
}
