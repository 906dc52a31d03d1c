/*
 * Adds a hover tooltip to an immediate or social interaction; the export writes the text property
 * into display_tooltip.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.ImmediateInteractions;
using StandardContent.SocialInteractions;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(ImmediateInteraction))]
	[AcceptedByElement(typeof(SocialInteraction))]
	public class InteractionTooltip : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Interaction Tooltip";

		public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("A tooltip will appear when the player hovers over the interaction.");

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Text property holding the tooltip shown to the player.
			schema.Add("Value", new TextPlug
			{
				Label = "Value"
			});
		}

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// Stores the text value under display_tooltip with the variant set to enabled, so
				// one call both switches the tooltip on and fills it.
				Tuning.SetVariant<TunableBasic>("display_tooltip", PropertyMethods.GetObjectProp(Compo, "Value"), "enabled");
			}
		}
	}
}
