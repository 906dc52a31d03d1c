/*
 * Abstract list entry component for social outcome loot lists; its single Value property
 * references a Loot element and is marked ShouldAutoBuild.
 */
using Constructor.Components.Templates;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;
using StandardContent.Actions.Loot;

namespace StandardContent.Interactions.Social.Templates.Bases
{
    public abstract class SocialLootValue : ListValueComponentPlug
    {
        protected override void OnSetup(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Loot))
            {
                ShouldAutoBuild = true
            });
        }
    }
}
