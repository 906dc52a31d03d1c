/*
 * A buff flag compo with no properties: when present, export sets reloot_on_add to "True"; when
 * absent, nothing is written, so that tunable is left unset.
 */
using Constructor;
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Buffs.Actions
{
	[AcceptedByElement(typeof(Buff))]
	public class RelootOnAdd : StandardCompoPlug, IExportableTuningCompo
	{
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the game will reapply the actions defined in \"Loot on Addition\" if the game is instructed to add the buff even when the Sim already has it.");
		public override string GroupLabel { get; } = "Actions";
		public override string Label { get; } = "Reloot on Add";

		public void OnExport(ExportScriptParams args, object parameter)
		{
			// Nothing is read from args.Compo and the parameter is ignored; only the compo's
			// presence matters.
			args.Tun.Set<TunableBasic>("reloot_on_add", "True");
		}
	}
}
