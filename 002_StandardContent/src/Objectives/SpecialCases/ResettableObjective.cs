/*
 * Marks an objective as resettable by setting the resettable tunable to True at export; the
 * component carries no properties.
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
	public class ResettableObjective : StandardCompoPlug, IExportableTuningCompo
	{
		public override string GroupLabel { get; } = "Special Cases";
		
		public override string Label { get; } = "Resettable";
		
		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("TDESC Description: Setting this allows for this objective to reset back to zero for\nc" +
		                                                                    "ertain uses, such as for Whim Set activation.");

		/// <summary>
		/// A new setter is made per export; because the name and value are fixed, every use of this
		/// component writes the same single tunable.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new SimpleTuningSetterScript("resettable", "True");
		}
	}
}
