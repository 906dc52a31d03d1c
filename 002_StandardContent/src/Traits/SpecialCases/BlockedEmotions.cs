/*
 * Trait component that lists moods the trait excludes. The user fills a Values list of mood
 * references, which can be batch-added from the Mood preset directory. Export hands that list to
 * RefListExport under the excluded_mood_types key.
 */
using System.Collections.Generic;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Elements;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement(typeof(Trait))]
	public class BlockedEmotions : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple( "Sims with the trait will never be able to get into any of the specified emotions, as any buff causing them will be blocked." );

		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Blocked Emotions";
		public override string Notice { get; } = "WARNING: This will prevent the Sim from receiving ANY buff that causes the specified emotions, including those that have an additional effect on gameplay. It will also make goals that require the emotion impossible to complete.";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// The parameter is unused; the reference list in Values is the only input.
			args.RefListExport( "excluded_mood_types", "Values" );
		}

		protected override void OnSetup( PropSchema schema )
		{
			// Entries can be added in bulk from the Mood presets and are built automatically.
			schema.Add( "Values", ListPlug.Create( typeof( Value ), new ListPlugBuildOptions
			{
				BatchAddPresetDirectories = new List<string> { "Mood" },
				ShouldAutoBuild = true
			} ) );
		}

		protected class Value : ListValueComponentPlug
		{
			protected override void OnSetup( PropSchema schema )
			{
				// Each entry defaults to the Input reference type, with choices drawn from Mood
				// presets.
				schema.Add( new RefSchemaItemCreator( "Value" ) { PresetDirs = { "Mood" }, DefaultType = RefTypes.Input, ShouldAutoBuild = true } );
			}
		}
	}
}
