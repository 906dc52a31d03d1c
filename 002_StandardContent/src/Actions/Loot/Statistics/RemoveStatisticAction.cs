/*
 * Loot action that removes a statistic from a participant. Its schema matches the min and max
 * actions: participant, statistic reference, chance, test conditions and the ignore-global flag.
 * SetStatisticBuildScript does the build work, and a plain SetStatisticExportScript writes the
 * "statistic_remove" variant with only the "stat" entry.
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
	public class RemoveStatisticAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Remove Statistic";


		///<inheritdoc/>
		public override BuildScript GetBuildScript(Component component, object? parameter = null)
		{
			// The return type here is the non-nullable BuildScript, and a new
			// SetStatisticBuildScript is returned on every call.
			return new SetStatisticBuildScript();
		}

		///<inheritdoc/>
		public ExportScript GetExportScript(Component component, object? parameter = null)
		{
			return new SetStatisticExportScript
			{
				Variant = "statistic_remove"
			};
		}

		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			// Same reference setup as the other single-statistic actions, so the export script can
			// read it by the key "Statistic".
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
