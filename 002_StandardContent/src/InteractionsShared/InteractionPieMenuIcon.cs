/*
 * Gives a social or immediate interaction a custom pie menu icon taken from an image property.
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
	[AcceptedByElement(typeof(SocialInteraction))]
	[AcceptedByElement(typeof(ImmediateInteraction))]
	public class InteractionPieMenuIcon : StandardCompoPlug, IExportableTuningCompo
	{
		public override string Label { get; } = "Pie Menu Icon";

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new NewExportScript();
		}

		protected override void SetupSchema(PropSchema schema)
		{
			schema.Add("Value", new ImagePlug
			{
				Label = "Value"
			});
		}

		protected class NewExportScript : ExportScript
		{
			protected override void Run()
			{
				// Switches pie_menu_icon to its enabled variant, picks the resource_key option
				// inside it and stores the image value as that key. Each chained call returns the
				// tunable that the next call works on.
				Tuning.Set<TunableVariant>("pie_menu_icon", "enabled").SetVariant<TunableTuple>("enabled", "resource_key").Set<TunableBasic>("key", PropertyMethods.GetObjectProp(Compo, "Value"));
			}
		}
	}
}
