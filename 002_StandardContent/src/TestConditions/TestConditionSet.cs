/*
 * Defines the element type for a test condition set, plus helpers around it. Other components
 * reference sets through list plugs built by CreateListPlug. When a reference is exported,
 * ExportTestCons writes the set's own components into the given tuning list, sharing one
 * TestConExportParams.
 */
using System;
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.TestConditions
{
	public class TestConditionSet : ElementPlug
	{
		public override int DisplayPriority { get; } = -1;
		public override string GroupLabel { get; } = "Inline Elements";
		public override HelpInfo HelpInfo { get; } = HelpInfo.Empty;

		public override string Label { get; } = "Test Condition Set";
		public override List<string> PresetDirs { get; } = null;

		public static ListPlug CreateListPlug(string helpText = "At least one test condition set must pass to take effect. Only one set is required to pass, but all conditions within that set must pass.", bool shouldAutoBuild = true, Type type = null )
		{
			// Without an explicit entry type, list entries are plain TestConditionSetReference
			// components, which nest each referenced set in its own list.
			if ( type == null )
				type = typeof(TestConditionSetReference);

			return ListPlug.Create(
				type,
				typeof( TestConditionSet ),
				new ListPlugBuildOptions
				{
					Label = "Test Condition Sets",
					HelpInfo = HelpInfo.CreateComplex(
						helpText,
						"TestConditionsHelp",
						"More About Test Conditions" ),
					ShouldAutoBuild = shouldAutoBuild
				} );
		}

		public void Build( Element element )
		{
			RootComponentBuilder.Invoke( element );
		}

		/// <summary>
		/// TestConSetExportScript calls this for the primary reference and for each merged one, all
		/// with the same info.
		/// </summary>
		public void ExportTestCons( Element element, TunableList valueListTunable, TestConExportParams info )
		{
			ExportManager.ExportComponents( element, valueListTunable, parameters: info );
		}

		public override void OnCreate( Element element, bool isGenerated ) { }

		public static TunableTuple GetTestTunable( TuningPart part, string name )
		{
			// Returns null when part is not a TunableList; otherwise appends a tuple variant to
			// the list.
			return ( part as TunableList )?.AddVariant<TunableTuple>( "user_running_interaction" );
		}
	}
}
