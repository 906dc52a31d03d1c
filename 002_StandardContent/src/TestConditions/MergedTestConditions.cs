/*
 * Lets a test condition set pull in the conditions of other referenced sets. Its Values list holds
 * TestConditionValue entries. On export, each entry's referenced set is written straight into the
 * current test list rather than into a nested list of its own, because the entry type overrides
 * IsMergedToExisting.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	[AcceptedByElement(typeof(TestConditionSet))]
	public class MergedTestConditions : StandardCompoPlug, ILegacyExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("All of the specified test conditions will be merged onto the current one. This is useful if you have a set of conditions you want to use multiple times, but also want to use other conditions alongside them.");
		public override string Notice { get; } = "The Sim will need to pass ALL the specified test conditions, not just one set!";
		public override string Label { get; } = "Merged Test Conditions";

		public ExportScript GetExportScript( Component component, object parameter = null )
		{
			// Builds fresh params that hold only the script's tuning, cast to TunableList; any
			// other part type throws InvalidCastException. AutoParticipant and MergedConProps stay
			// null, so the reference scripts skip their merged-conditions step.
			return new RelayExportScript(
				script => PropertyMethods.ExportCollectionCompos( component,
					"Values", script.Tuning, null, new TestConExportParams( (TunableList)script.Tuning ) ) );
		}

		protected override void OnSetup( PropSchema schema )
		{
			schema.Add(
				TestConditionListUtil.CreateSchemaItem<TestConditionValue>(
					"Values", "The test condition to merge onto this one.", true ) );
		}

		public class TestConditionValue : TestConditionSetReference
		{
			/// <summary>
			/// New is the default reference type here; the base reference uses None.
			/// </summary>
			public override RefTypes DefaultType { get; } = RefTypes.New;

			/// <summary>
			/// Makes TestConSetExportScript.Run write into the given list instead of adding a
			/// nested one.
			/// </summary>
			public override bool IsMergedToExisting { get; } = true;
		}
	}
}
