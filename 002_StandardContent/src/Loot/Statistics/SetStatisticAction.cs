/*
 * Adds a Loot action that sets a chosen statistic to an exact value. The schema is the shared
 * statistic action set plus a numeric "Value". Building reuses the shared build script. Export
 * uses a subclass of the shared export script: it writes the statistic first, then adds the value
 * to the same "statistic_set" tuple.
 */
using StandardContent.Commodities;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Tuning;
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Loot.Statistics;
using StandardContent.Shared;
using Constructor.Scripts.StandardMethods;

namespace StandardContent.Loot.Statistics
{
	[AcceptedByElement(typeof(Loot))]
	public class SetStatisticAction : StandardCompoPlug, IExportableTuningCompo, IBuildableCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Statistic Actions";

		public override string Label { get; } = "Set Statistic to Exact Value";

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			schema.Add(new RefSchemaItemCreator("Statistic", typeof(Commodity))
			{
				Label = "Statistic",
				DefaultType = RefTypes.Preset,
				PresetDirGroup = PresetDirectoryGroups.Statistics
			});
			// The number written as the target value. Only an increment of 100 is set here, with
			// no minimum or maximum.
			schema.Add("Value", new DoublePlug
			{
				Increment = 100.0
			});
			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditions.TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		public ExportScript GetExportScript(Component component, object parameter = null) => new NewExportScript { Variant = "statistic_set" };

		public BuildScript GetBuildScript(Component component, object parameter = null) => new SetStatisticBuildScript();

		/// <summary>
		/// Extends the shared export with the value field written into the same action tuple.
		/// </summary>
		public class NewExportScript : SetStatisticExportScript
		{
			protected override void Run(TunableTuple actionTunable)
			{
				// The base writes "stat" before "value" is added next to it.
				base.Run(actionTunable);
				actionTunable.Set<TunableBasic>("value", Compo.GetObjectProp("Value"));
			}
		}
	}
}
