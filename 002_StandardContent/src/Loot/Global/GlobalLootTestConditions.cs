/*
 * Adds a Loot component holding one reference, "Value", to a TestConditionSet; several can sit on
 * the same loot. Building the component generates the element behind that reference.
 */
using StandardContent.SituationJobs;
using StandardContent.TestConditions;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Loot.Global;
using StandardContent.Situations;

namespace StandardContent.Loot.Global
{
	[AcceptedByElement(typeof(Loot))]
	public class GlobalLootTestConditions : StandardCompoPlug, IBuildableCompo
	{
		/// <summary>
		/// Several sets can be attached to one loot, each contributing its own referenced condition
		/// set.
		/// </summary>
		public override bool AllowMultiple { get; } = true;

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Defines a test condition that must be met for ANY action in the loot to run. This works by merging the defined conditions onto all existing ones, as well as adding it as the sole conditions for actions that don't have any test conditions.");

		public override string GroupLabel { get; } = "Global";

		public override string Label { get; } = "Global Test Condition Set";

		public override string Notice { get; } = "WARNING: This is applied individually to every action, meaning if the result of the test changes while the loot is running, actions after that may not run.";

		protected override void SetupSchema(PropSchema schema)
		{
			// Single reference slot; LootCooldown also fills it, pointing it at a condition set it
			// generates itself.
			schema.Add(new RefSchemaItemCreator("Value", typeof(TestConditionSet))
			{
				Label = "Value"
			});
		}

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			// Build step: creates the element behind the "Value" reference so the component points
			// at a real condition set.
			return new RelayBuildScript(script =>
			{
				script.Compo.GenerateElement("Value");
			});
		}
	}
}
