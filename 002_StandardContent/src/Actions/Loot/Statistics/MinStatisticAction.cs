/*
 * Loot action that sets a participant's statistic to its minimum, the counterpart of
 * MaxStatisticAction. Its schema carries the participant, the statistic reference, chance, test
 * conditions and the ignore-global flag, with no amount. Building uses the shared
 * SetStatisticBuildScript, which generates the statistic element and then handles the test
 * condition property. Export uses SetStatisticExportScript directly with the "statistic_set_min"
 * variant, writing only the "stat" entry.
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
	public class MinStatisticAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Set Statistic to Min";


		///<inheritdoc/>
		public override BuildScript? GetBuildScript(Component component, object? parameter = null)
		{
			return new SetStatisticBuildScript();
		}

		///<inheritdoc/>
		public ExportScript GetExportScript(Component component, object? parameter = null)
		{
			// The variant name is the only difference from the max action's export.
			return new SetStatisticExportScript
			{
				Variant = "statistic_set_min"
			};
		}

		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodities.Commodity))
			{
				Label = "Statistic",
				DefaultType = RefTypes.Input,
				PresetDirGroup = PresetDirectoryGroups.Statistics
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}
	}
}
