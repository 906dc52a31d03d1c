/*
 * Restricts an immediate interaction to the currently selected Sim by adding an identity test to
 * the exported global tests. The component has no properties of its own, so the export script is
 * its only effect.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using StandardContent.ImmediateInteractions;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(ImmediateInteraction))]
	public class ActiveSimOnlyInteraction : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Active Sim Only";

		public override string GroupLabel { get; } = "Accessibility";

		public override string Notice { get; } = "This is only valid for interactions that are added to a Sim. If the interaction is added to an object, this will prevent it from appearing at all.";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("If this component is added, the interaction will only appear on the currently selected Sim.");

		/// <summary>
		/// Each export appends a new identity entry to the test_globals list and sets
		/// subjects_match to True on it. Nothing is read from the component.
		/// </summary>
		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				script.Tuning.Get<TunableList>("test_globals").AddVariant<TunableTuple>("identity").Set<TunableBasic>("subjects_match", "True");
			});
		}
	}
}
