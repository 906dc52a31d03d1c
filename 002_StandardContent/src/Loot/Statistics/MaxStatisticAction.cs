/*
 * Adds a Loot action that sets a chosen statistic to its maximum. It shares its build and export
 * scripts with the min and exact-value actions; only the exported variant name differs.
 * LootCooldown adds this action to refill its cooldown commodity.
 */
using StandardContent.Commodities;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Loot.Statistics;
using StandardContent.Shared;

namespace StandardContent.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class MaxStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Set Statistic to Max";

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			// Defaults to picking a preset from the statistics preset directory. The shared export
			// writes this reference as "stat".
			schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
			{
				Label = "Statistic",
				DefaultType = RefTypes.Preset,
				PresetDirGroup = PresetDirectoryGroups.Statistics
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		/// <summary>
		/// The "statistic_set_max" variant is created inside a "statistics" variant entry of the
		/// loot list.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null) => new SetStatisticExportScript { Variant = "statistic_set_max" };

		/// <summary>
		/// Generates the referenced statistic and handles the test condition property.
		/// </summary>
		public BuildScript GetBuildScript(Component component, object parameter = null) => new SetStatisticBuildScript();
	}
}
