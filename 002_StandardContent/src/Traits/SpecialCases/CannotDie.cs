/*
 * Trait component with no properties; whenever it is present, export sets the trait's can_die
 * value to False.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement(typeof(Trait))]
	public class CannotDie : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Immune to Death";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			args.Tun.Set<TunableBasic>( "can_die", "False" );
		}
	}
}
