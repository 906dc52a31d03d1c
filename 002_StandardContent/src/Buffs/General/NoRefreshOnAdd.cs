/*
 * Exports refresh_on_add as False, so adding the buff to a Sim who already has it does not reset
 * the buff to its maximum duration. The component has no settings.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Buffs.General
{
	[AcceptedByElement(typeof(Buff))]
	public class NoRefreshOnAdd : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(
			ExportScriptParams args,
			object parameter)
		{
			args.Tun.Set<TunableBasic>("refresh_on_add", "False");
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
			@"If this component is added, the buff will NOT reset to its max duration if the game is asked to add it to a Sim who already has it.");

		public override string GroupLabel { get; } = "Special Cases";

		public override string Label { get; } = "No Refresh On Add";
	}
}
