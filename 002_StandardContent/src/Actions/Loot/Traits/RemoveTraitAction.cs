/*
 * Defines the Remove Trait loot action: a participant, a Trait reference stored as Value, chance
 * and tests. Export writes a trait_remove entry whose trait field is switched to the
 * specific_trait variant, which holds the chosen trait.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using StandardContent.TestConditions;
using StandardContent.Traits;

namespace StandardContent.Actions.Loot.Traits
{
	[AcceptedByElement(typeof(Loot))]
	public class RemoveTraitAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Trait Actions";

		public override string Label { get; } = "Remove Trait";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		public override BuildScript GetBuildScript(Component component, object parameter = null)
		{
			return new RelayBuildScript(script =>
			{
				// Only the test-condition property gets an explicit build step; the trait
				// reference is marked ShouldAutoBuild.
				LootUtil.HandleTestConditionPropertyBuild(script);
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			// Named Value because Run reads the trait under that name.
			schema.Add(new RefSchemaItemCreator("Value", typeof(Trait))
			{
				ShouldAutoBuild = true
			});

			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		protected class NewExportScript :
			LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.AddVariant<TunableTuple>("trait_remove");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// The result nests three levels: trait, then the specific_trait variant, then its
				// specific_trait field holding the chosen reference.
				actionTunable
					.SetVariant<TunableTuple>("trait", "specific_trait")
					.Set("specific_trait", Compo.GetObject("Value", true));
			}
		}
	}
}
