/*
 * Plugs that build their properties from a schema. Initialize creates a PropSchema for the
 * component, lets the subclass declare entries in OnSetup, then creates the props. The class
 * implements ILegacyBuildableCompo, so CompoFinder queues its newly created components on the root
 * builder. Its default build script does nothing.
 */
using System.Collections.Generic;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;

namespace Constructor.Components
{
    public abstract class StandardCompoPlug : CompoPlugBase, ILegacyBuildableCompo
    {
        protected StandardCompoPlug()
        {
        }

        /// <summary>
        /// Static, so one dictionary is shared by all plugs and keyed by plug instance.
        /// </summary>
        internal static Dictionary<StandardCompoPlug, IEnumerable<PropSchemaItem>> Schema { get; } = new Dictionary<StandardCompoPlug, IEnumerable<PropSchemaItem>>();

        public virtual BuildScript GetBuildScript(Component compo, object parameter)
        {
            return new EmptyBuildScript();
        }

        public override void Initialize(Component compo)
        {
            var schema = new PropSchema(compo);

            // OnSetup must run before CreateProps so the declared entries exist when the props are
            // created.
            OnSetup(schema);
            schema.CreateProps();
        }

        protected virtual void OnSetup(PropSchema schema)
        {
        }

        public sealed class EmptyBuildScript : BuildScript
        {
            protected override void Run()
            {
            }
        }
    }
}
