/*
 * Loot action that changes a chosen statistic by a relative amount for a participant. Its schema
 * gathers the participant, the statistic reference, a double "Value", chance, test conditions and
 * the ignore-global flag. Building goes through the shared SetStatisticBuildScript. Exporting goes
 * through NewExportScript, whose base writes the "statistic_change" variant and its "stat" entry
 * before this class adds "amount".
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
	public class ChangeStatisticAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Change Statistic (Add or Remove by Relative Amount)";


		///<inheritdoc/>
		public override BuildScript? GetBuildScript(Component component, object? parameter)
		{
			return new SetStatisticBuildScript();
		}

		///<inheritdoc/>
		public ExportScript? GetExportScript(Component component, object? parameter = null)
		{
			return new NewExportScript
			{
				Variant = "statistic_change"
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
			// The relative amount, exported as "amount"; with the default of 0, an untouched
			// action exports an amount of 0.
			schema.Add("Value", new DoublePlug
			{
				Increment = 100,
				DefaultValue = 0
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
				// The base call adds the statistics variant and the "stat" entry; the amount is
				// then set on that same tuple.
				base.Run(actionTunable);
				actionTunable.Set<TunableBasic>("amount", PropGetter.GetObject(Compo, "Value"));
			}
		}
	}
}
