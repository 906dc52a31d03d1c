/*
 * Flags an objective as relative to its unlock moment by exporting relative_to_unlock_moment as
 * True; the component has no properties.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;
using Constructor.Tuning;

namespace StandardContent.Objectives.SpecialCases
{
	[AcceptedByElement(typeof(Objective))]
	public class RelativeToUnlockMoment : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		
		public override string Label { get; } = "Relative to Unlock Moment";
		
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Setting this allows for this objective to reset back to zero for\nc" +
		                                                                    "ertain uses, such as for Whim Set activation.");

		/// <summary>
		/// Returns a new setter on each export. Its name and value are fixed, so the output never
		/// depends on the component's state.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new SimpleTuningSetterScript("relative_to_unlock_moment", "True");
		}
	}
}
