/*
 * Trait component with no properties; its presence alone makes export set hide_relationships to
 * True on the trait tuning.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement( typeof( Trait ) )]
	public class HideRelationships : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Hide Relationships";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			args.Tun.Set<TunableBasic>( "hide_relationships", "True" );
		}
	}
}
