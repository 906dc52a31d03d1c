/*
 * Trait component holding a list of loot references to run on trait addition. Each Value entry
 * references one Loot element. Export passes the Values list to RefListExport under the
 * loot_on_trait_add key.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using StandardContent.Actions.Loot;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement(typeof(Trait))]
	public class LootOnTraitAddition : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("The specified loot will run when a Sim is added to the game or when the trait is added through gameplay. This is commonly used for adding default character values from Parenthood.");

		public override string Label { get; } = "Loot on Trait Addition";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// The parameter is ignored; only the Values list feeds the export.
			args.RefListExport("loot_on_trait_add", "Values");
		}

		protected override void OnSetup( PropSchema schema )
		{
			// The list and each entry's reference both target the Loot element type, with the
			// shared AutoBuild options.
			schema.Add( "Values", ListPlug.Create( typeof( Value ), typeof( Loot ), ListPlugBuildOptions.AutoBuild ) );
		}

		public class Value : ListValueComponentPlug
		{
			protected override void OnSetup( PropSchema schema )
			{
				schema.Add( new RefSchemaItemCreator( "Value", typeof( Loot ) ) { ShouldAutoBuild = true } );
			}
		}
	}
}
