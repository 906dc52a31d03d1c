/*
 * Makes an immediate interaction cheat-only: its export sets the cheat tunable to True, and it has
 * no properties to configure.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Scripts.StandardBuildScripts;
using StandardContent.ImmediateInteractions;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(ImmediateInteraction))]
	public class CheatInteraction : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Cheat Interaction";

		public override string GroupLabel { get; } = "Accessibility";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the interaction will only be available through the Shift+Click menu with testingcheats true.");

		/// <summary>
		/// Returns a new setter each time. The name and value are fixed, so every instance exports
		/// the same thing.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new SimpleTuningSetterScript("cheat", "True");
		}
	}
}
