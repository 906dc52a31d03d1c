/*
 * Exports show_timeout as False, which hides the remaining time on a visible moodlet and stops it
 * flashing as time runs out. The component has no settings.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Interfaces;
using Constructor.Scripts;
using Constructor.Tuning;

namespace StandardContent.Buffs.SpecialCases
{
	[AcceptedByElement(typeof(Buff))]
	public class HideTimeout : StandardCompoPlug, IExportableTuningCompo
	{
		public void OnExport(ExportScriptParams args,
			object parameter)
		{
			args.Tun.Set<TunableBasic>("show_timeout", "False");
		}

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
			@"If this component is added to a visible Moodlet, the amount of time the buff has left will not be displayed, and it will not flash when the time is running out.");

		public override string GroupLabel { get; } = "Special Cases";

		public override string Label { get; } = "Hide Timeout";
	}
}
