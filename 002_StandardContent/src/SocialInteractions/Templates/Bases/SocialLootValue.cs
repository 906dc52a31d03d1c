/*
 * Base plug for one entry in a social's Loot list. Its schema declares a Value reference to a
 * Loot, and its build script generates the Value element. SocialLootData later reads that
 * reference, together with the per-outcome flags, to fill each outcome's loot_list.
 */
using Constructor.Components;
using Constructor.Components.Templates;
using Constructor.Scripts;
using Constructor.Scripts.StandardExportScripts;
using Constructor.Scripts.StandardMethods;
using StandardContent.Loot;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.PropertyNodes.Plugs.Schemas;

namespace StandardContent.SocialInteractions.Templates.Bases
{
    /// <summary>
    /// Represents a single outcome value for <see cref="SocialTemplate"/>.
    /// </summary>
    public abstract class SocialLootValue : ListValueComponentPlug, IBuildableCompo
    {
        #region Methods
        public BuildScript GetBuildScript(Component component, object parameter)
        {
            // The delegate captures component, so the returned script builds that compo's Value
            // element.
            RelayBuildScript buildScript = new RelayBuildScript(delegate
            {
                component.GenerateElement("Value");
            });

            return buildScript;
        }

        protected override void SetupSchema(PropSchema schema)
        {
            schema.Add(new RefSchemaItemCreator("Value", typeof(Loot.Loot)));
        }
        #endregion
    }
}
