/*
 * Loot action that sets a participant's statistic to a random value between two bounds. Besides
 * the usual participant, statistic, chance, test condition and ignore-global items, its schema has
 * two doubles, LowerBound and UpperBound. Building uses SetStatisticBuildScript. NewExportScript
 * lets the base write the "statistic_set_in_range" variant and "stat", then adds "lower_bound" and
 * "upper_bound".
 */
using System;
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
	public class SetStatisticRandomAction : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Statistic Actions";
		///<inheritdoc/>
		public override string Label { get; } = "Set Statistic to Random Value in Range";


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
				Variant = "statistic_set_in_range"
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
			// LowerBound sets no DefaultValue, while UpperBound defaults to 100; both step by 100,
			// so one click raises the upper bound to 200.
			schema.Add("LowerBound", new DoublePlug
			{
				Increment = 100,
				Label = "Lower Bound"
			});
			schema.Add("UpperBound", new DoublePlug
			{
				Increment = 100,
				Label = "Upper Bound",
				DefaultValue = 100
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
				// base.Run writes "stat" first; the bounds are then added to the same tuple, read
				// from LowerBound and UpperBound.
				base.Run(actionTunable);
				actionTunable.Set<TunableBasic>("lower_bound", PropGetter.GetObject(Compo, "LowerBound"));
				actionTunable.Set<TunableBasic>("upper_bound", PropGetter.GetObject(Compo, "UpperBound"));
			}
		}
	}
}
