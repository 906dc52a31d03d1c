/*
 * Lets a Loot element carry one or more test condition sets which, per its help text, are merged
 * onto the conditions of every action in the loot. The schema holds a single auto-built reference
 * named "Value" of type TestConditions.TestConditionSet. LootCooldown fetches this plug from
 * CompoPlugReg and fills that reference with its own generated set.
 */
using Constructor.Utilities;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using Constructor.Interfaces;
using Constructor.Registry;
using StandardContent;
using StandardContent.Shared;

namespace StandardContent.Actions.Loot.Global
{
	[AcceptedByElement(typeof(Loot), 0)]
	public class GlobalLootTestConditions : StandardCompoPlug
	{
		///<inheritdoc/>
		public override bool AllowMultiple { get; } = true;
		///<inheritdoc/>
		public override string GroupLabel { get; } = "Global";
		///<inheritdoc/>
		public override string Label { get; } = "Global Test Condition Set";
		///<inheritdoc/>
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a test condition that must be met for ANY action in the loot to run. This works by merging the defined conditions onto all existing ones, as well as adding it as the sole conditions for actions that don't have any test conditions.");
		///<inheritdoc/>
		public override string Notice { get; } = "WARNING: This is applied individually to every action, meaning if the result of the test changes while the loot is running, actions after that may not run.";


		///<inheritdoc/>
		protected override void OnSetup(PropSchema schema)
		{
			// LootCooldown reads this property by the key "Value", so the key must stay in step
			// with that lookup.
			schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditions.TestConditionSet))
			{
				Label = "Value",
				ShouldAutoBuild = true
			});
		}
	}
}
