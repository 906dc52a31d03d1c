/*
 * Sets the pie menu category of a social, mixer or immediate interaction from a reference
 * property. The build step generates the referenced element. The export step then writes the same
 * Value into the category tunable.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using Constructor.Tuning;
using StandardContent.ImmediateInteractions;
using StandardContent.MixerInteractions;
using StandardContent.PieMenuCategories;
using StandardContent.SocialInteractions;

namespace StandardContent.InteractionsShared
{
	[AcceptedByElement(typeof(SocialInteraction))]
	[AcceptedByElement(typeof(MixerInteraction))]
	[AcceptedByElement(typeof(ImmediateInteraction))]
	public class InteractionPieMenuCategory : StandardCompoPlug, IBuildableCompo, IExportableTuningCompo
	{
		public override string Label { get; } = "Pie Menu Category";

		public BuildScript GetBuildScript(Component component, object parameter)
		{
			return new RelayBuildScript(delegate(BuildScript script)
			{
				ElementMethods.GenerateElement(script.Compo, "Value");
			});
		}

		public ExportScript GetExportScript(Component component, object parameter = null)
		{
			return new RelayExportScript(delegate(ExportScript script)
			{
				// Writes the stored reference value directly, without resolving it to an element
				// as the build step does.
				script.Tuning.Set<TunableBasic>("category", PropertyMethods.GetObjectProp(script.Compo, "Value"));
			});
		}

		protected override void SetupSchema(PropSchema schema)
		{
			// Defaults to a file reference with the input text shown; only PieMenuCategory
			// elements are accepted.
			schema.Add(new RefSchemaItemCreator("Value", typeof(PieMenuCategory))
			{
				Label = "Value",
				DefaultType = RefTypes.File,
				DefaultInput = "129388 <<< Actions"
			});
		}
	}
}
