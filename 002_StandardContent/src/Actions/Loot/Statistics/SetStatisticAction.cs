/*
 * Loot action that sets a participant's statistic to an exact value. The schema adds a double
 * "Value" to the usual participant, statistic, chance, test condition and ignore-global items. The
 * shared SetStatisticBuildScript builds it. NewExportScript extends SetStatisticExportScript: the
 * base writes the "statistic_set" variant and "stat", then the subclass adds "value".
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
	public class SetStatisticAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Set Statistic to Exact Value";


		///<inheritdoc/>
		public override BuildScript? GetBuildScript(Component component, object? parameter = null)
		{
			return new SetStatisticBuildScript();
		}

		///<inheritdoc/>
		public ExportScript GetExportScript(Component component, object? parameter = null)
		{
			return new NewExportScript
			{
				Variant = "statistic_set"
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
			// No DefaultValue is given here, unlike ChangeStatisticAction's Value, which sets 0.
			schema.Add("Value", new DoublePlug
			{
				Increment = 100
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		///<inheritdoc/>
		public class NewExportScript : SetStatisticExportScript
		{
			///<inheritdoc/>
			protected override void Run(TunableTuple actionTunable)
			{
				base.Run(actionTunable);
				// Written after base.Run, so "value" lands in the same tuple as "stat"; the key
				// differs from ChangeStatisticAction's "amount".
				actionTunable.Set<TunableBasic>("value", PropGetter.GetObject(Compo, "Value"));
			}
		}
	}
}
