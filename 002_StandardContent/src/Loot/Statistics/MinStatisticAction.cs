/*
 * Adds a Loot action that sets a chosen statistic to its minimum. It uses the same build and
 * export scripts as the max and exact-value actions, exporting the "statistic_set_min" variant
 * instead. The schema is the same participant, statistic, chance, tests and ignore-global set.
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
	public class MinStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Set Statistic to Min";

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			// Defaults to a preset from the statistics preset directory; export writes it as
			// "stat".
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
		/// Only the variant name changes between the min, max and exact-value actions.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null) => new SetStatisticExportScript { Variant = "statistic_set_min" };

		/// <summary>
		/// Generates the referenced statistic and handles the test condition property.
		/// </summary>
		public BuildScript GetBuildScript(Component component, object parameter = null) => new SetStatisticBuildScript();
	}
}
