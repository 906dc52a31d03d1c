/*
 * Trait component with no properties. When present, export sets persistable to False, which per
 * its help text keeps the trait from surviving saves, reloads and lot changes.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Traits.SpecialCases
{
	[AcceptedByElement( typeof( Trait ) )]
	public class NonPersistable : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the trait will not persist when the game is saved or reloaded or when switching lots.");

		public override string GroupLabel { get; } = "Special Cases";
		public override string Label { get; } = "Non-Persistable";

		public void OnExport( ExportScriptParams args, object parameter )
		{
			args.Tun.Set<TunableBasic>( "persistable", "False" );
		}
	}
}
