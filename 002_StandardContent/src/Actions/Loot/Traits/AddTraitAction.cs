/*
 * Defines the Add Trait loot action. Choosing the trait is delegated to a TraitRefHandler, which
 * contributes the schema item in OnSetup and a build step in GetBuildScript. NewExportScript
 * writes the component's Value property directly into the trait field of a trait_add entry.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using Constructor.Utilities;
using StandardContent.Shared;
using StandardContent.Shared.Utilities;
using StandardContent.TestConditions;

namespace StandardContent.Actions.Loot.Traits
{
	[AcceptedByElement(typeof(Loot))]
	public class AddTraitAction :
		StandardCompoPlug,
		ILegacyExportableTuningCompo
	{
		/// <summary>
		/// One handler per action instance, used by both setup and build.
		/// </summary>
		public TraitRefHandler RefHandler { get; } = new TraitRefHandler();

		public override bool AllowMultiple { get; } = true;

		public override string GroupLabel { get; } = "Trait Actions";

		public override string Label { get; } = "Add Trait";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		public override BuildScript GetBuildScript(Component component, object parameter = null)
		{
			return new RelayBuildScript(script =>
			{
				// The handler builds first, passed a null argument, and then the test-condition
				// property is built.
				RefHandler.OnBuild(script, null);
				LootUtil.HandleTestConditionPropertyBuild(script);
			});
		}

		protected override void OnSetup(PropSchema schema)
		{
			schema.Add(ParticipantUtil.CreateParticipantSchemaItem());
			schema.Add(RefHandler.OnSetupSchema());

			schema.Add(LootUtil.CreateChanceSchemaItem());
			schema.Add(LootUtil.CreateTestConditionsSchemaItem<TestConditionSetReference>());
			schema.Add(LootUtil.CreateIgnoreGlobalTestSchemaItem());
		}

		protected class NewExportScript :
			LootActionExportScript
		{
			protected override TunableTuple GetActionTunable(TunableList listTunable)
			{
				return listTunable.AddVariant<TunableTuple>("trait_add");
			}

			protected override void Run(TunableTuple actionTunable)
			{
				// Unlike the remove action, the trait is set directly, with no inner variant.
				actionTunable.Set("trait", Compo.GetObject("Value", true));
			}
		}
	}
}
