/*
 * Trait component that attaches super interactions to a trait. A Values list of SuperInteraction
 * references is exported through RefListExport under the super_affordances key. The component
 * shows no help text.
 */
using Constructor.Components.Templates;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Tuning;
using StandardContent.Interactions.Super;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement(typeof(Trait))]
	public class TraitSuperInteractions : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.Empty;

		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Add Super Interactions";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			// The parameter is ignored; only the Values list feeds the export.
			args.RefListExport("super_affordances", "Values");
		}

		protected override void OnSetup( PropSchema schema )
		{
			// The list and each entry's reference both target the SuperInteraction element type
			// and are auto-built.
			schema.Add( "Values", ListPlug.Create( typeof( Value ), typeof( SuperInteraction ), ListPlugBuildOptions.AutoBuild ) );
		}

		public class Value : ListValueComponentPlug
		{
			protected override void OnSetup( PropSchema schema )
			{
				schema.Add( new RefSchemaItemCreator( "Value", typeof( SuperInteraction ) ) { ShouldAutoBuild = true } );
			}
		}
	}
}
