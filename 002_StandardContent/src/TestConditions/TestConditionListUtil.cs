/*
 * Shared helpers for test-condition lists. One builds the schema entry for a list of set
 * references. The other exports a list's components into the tuning list carried by
 * TestConExportParams.
 */
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	public static class TestConditionListUtil
	{
		public static PropSchemaItem CreateSchemaItem<T>( string propertyId = "TestConditionSets",
			string helpText =
				"At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.",
			bool shouldAutoBuild = false ) where T : CompoPlugBase
		{
			// Unlike TestConditionSet.CreateListPlug, auto-build defaults to off here, and the
			// list plug is already wrapped in a schema item under propertyId.
			return new PropSchemaItem(
				propertyId,
				ListPlug.Create( typeof( T ), typeof( TestConditionSet ),
					new ListPlugBuildOptions
					{
						Label = "Test Condition Sets",
						HelpInfo = HelpInfo.CreateComplex(
							helpText,
							"TestConditionsHelp",
							"More About Test Conditions" ),
						ShouldAutoBuild = shouldAutoBuild
					} ) );
		}

		public static void OnExport( CollectionProp prop, TestConExportParams parameters )
		{
			// Every component in the list receives the same params object, so AutoParticipant and
			// MergedConProps reach each one.
			ExportManager.ExportComponents( prop, parameters.ListTunable, parameters: parameters );
		}
	}
}
