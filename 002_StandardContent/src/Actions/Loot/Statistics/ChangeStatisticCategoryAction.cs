/*
 * Loot action that changes buffs or statistics chosen by category, by a fixed amount. Unlike the
 * single-statistic actions, it stores a category string in place of a statistic reference. It
 * exports through SetStatisticCategoryExportScript with the "statistic_change_by_category"
 * variant. NewExportScript lets the base write "statistic_category", then adds the amount.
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
	public class ChangeStatisticCategoryAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Change Buff or Statistic by Category (Fixed Amount)";


		///<inheritdoc/>
		public ExportScript GetExportScript(Component component, object? parameter = null)
		{
			return new NewExportScript
			{
				Variant = "statistic_change_by_category"
			};
		}

		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			
			// Stored as plain text but exported by the base script as a TunableEnum entry named
			// "statistic_category".
			schema.Add("Category", new StringPlug("Category", "StatisticTag")
			{
				DefaultValue = "Angry_Buffs"
			});
			schema.Add("Value", new DoublePlug
			{
				Increment = 100,
				DefaultValue = 0,
				Label = "Value"
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		///<inheritdoc/>
		public class NewExportScript : SetStatisticCategoryExportScript
		{
			///<inheritdoc/>
			protected override void Run(TunableTuple actionTunable)
			{
				base.Run(actionTunable);
				// Selects the "stat_change" variant of the "change" entry and writes
				// "change_amount" from Value into the tuple that SetVariant returns.
				actionTunable.SetVariant<TunableTuple>("change", "stat_change").Set<TunableBasic>("change_amount", PropGetter.GetObject(Compo, "Value"));
			}
		}
	}
}
