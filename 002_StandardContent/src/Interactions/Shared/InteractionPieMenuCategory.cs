/*
 * Component for social, mixer, immediate and super interactions that writes the referenced pie
 * menu category into the interaction's category tunable. The schema holds a PieMenuCategory
 * reference that defaults to a typed input value. At export, the relay script copies that value
 * straight into category.
 */
using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using StandardContent.Interactions.Immediate;
using StandardContent.Interactions.Mixer;
using StandardContent.Interactions.Social;
using StandardContent.Interactions.Super;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Tuning;
using StandardContent.PieMenuCategories;
using Constructor.Interfaces;
using Constructor.Utilities;

namespace StandardContent.Interactions.Shared
{
    [AcceptedByElement(typeof(SocialInteraction))]
    [AcceptedByElement(typeof(MixerInteraction))]
    [AcceptedByElement(typeof(ImmediateInteraction))]
    [AcceptedByElement(typeof(SuperInteraction))]
    public class InteractionPieMenuCategory : StandardCompoPlug, ILegacyExportableTuningCompo
    {
        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple("Sets the pie menu category for the interaction. If the pie menu category is already set by an outcome template, this component will override it.");
        public override string Label { get; } = "Pie Menu Category";

        public ExportScript GetExportScript(Component component, object parameter = null)
        {
            return new RelayExportScript(script =>
            {
                // SocialExportScript fills category only when it is unset, so its default does not
                // replace a value already written here.
                script.Tuning.Set<TunableBasic>("category", script.Compo.GetObject("Value"));
            });
        }

        protected override void OnSetup(PropSchema schema)
        {
            // The reference is auto-built, and its default is given as typed input rather than a
            // picked element.
            schema.Add(new RefSchemaItemCreator("Value", typeof(PieMenuCategory))
            {
                Label = "Value",
                DefaultType = RefTypes.Input,
                DefaultInput = "129388 <<< Actions",
                ShouldAutoBuild = true
            });
        }
    }
}
