/*
 * Trait component with no properties; its presence makes export set the trait's npc_only value to
 * True.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement( typeof( Trait ) )]
	public class TraitNPCOnly : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "NPC Only";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			args.Tun.Set<TunableBasic>( "npc_only", "True" );
		}
	}
}
