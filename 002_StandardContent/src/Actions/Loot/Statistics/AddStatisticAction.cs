/*
 * Defines the Add Statistic loot action. Its build and export are handed to the shared
 * SetStatisticBuildScript and SetStatisticExportScript, so this class supplies only the property
 * schema and the variant name statistic_add, which the exporter uses for the loot entry.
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
using StandardContent.Commodities;
using StandardContent.Shared;
using StandardContent.TestConditions;

namespace StandardContent.Actions.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class AddStatisticAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Add Statistic";

		public override BuildScript GetBuildScript(Component component, object parameter = null)
		{
			return new SetStatisticBuildScript();
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			// The Variant string is the only export detail specific to this action.
			return new SetStatisticExportScript
			{
				Variant = "statistic_add"
			};
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());

			// The statistic reference defaults to an input field and offers presets from the
			// Statistics directory group.
			schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
			{
				Label = "Statistic",
				DefaultType = RefTypes.Input,
				PresetDirGroup = PresetDirectoryGroups.Statistics,
			});

			// Chance, test conditions and the ignore-global-test flag come from LootUtil, the same
			// trio used by the other loot actions here.
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}
	}
}
