/*
 * Defines a component, accepted by AdventureMomentSet elements, whose single image property
 * supplies the icon for result notifications that have no icon of their own.
 */
#region

using Constructor.Attributes;
using Constructor.Components;
using Constructor.HelpPages;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Interactions.AdventureMoments;
using StandardContent.Shared.Outcomes;

#endregion

namespace StandardContent.Interactions.AdventureMoments
{
    [AcceptedByElement(typeof(AdventureMomentSet), 0)]
    public class AdventureMomentsDefaultIcon : StandardCompoPlug
    {
        protected override void OnSetup(PropSchema schema)
        {
            // The image is stored under the key Value, and it is the component's only property.
            schema.Add("Value", new ImagePlug());
        }

        public override HelpInfo CompoHelp { get; } = HelpInfo.CreateSimple(
            "Sets the icon for result notifications that don't have their own icons.");
        public override string Label { get; } = "Default Icon";
    }
}
