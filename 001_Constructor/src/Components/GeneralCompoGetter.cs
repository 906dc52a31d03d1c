/*
 * Finds a parent's Component children and adds user-created ones. The search can keep only enabled
 * components, only those of one plug, or only those whose plug implements an interface. Queries
 * are deferred LINQ, so each enumeration reads the current child list.
 */
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Components
{
    public class GeneralCompoGetter
    {
        /// <summary>
        /// The filters combine on the same sequence, and a null plug means any plug.
        /// </summary>
        public static IEnumerable<Component> GetAll(ICompoParent parent, bool enabledOnly, CompoPlug plug = null)
        {
            IEnumerable<Component> components = parent.ChildNodes.OfType<Component>();

            if (enabledOnly)
                components = components.Where(x => x.IsEnabled);

            if (plug != null)
                components = components.Where(x => x.Plug == plug);

            return components;
        }

        public static IEnumerable<Component> GetAllWherePlugImplements<T>(ICompoParent parent, bool enabledOnly)
        {
            return GetAll(parent, enabledOnly).Where(x => x.Plug is T);
        }

        public static Component GetFirst(ICompoParent parent, bool enabledOnly, CompoPlug plug = null)
        {
            return GetAll(parent, enabledOnly, plug).FirstOrDefault();
        }

        public static Component UserCreate(ICompoParent parent, CompoPlug plug, string label = null)
        {
            // Unlike generated components, user-created ones carry the given label and start
            // expanded.
            var component = new Component { Plug = plug, UserLabel = label, IsUserExpanded = true };
            parent.StandardAddChild(component);
            return component;
        }

        public static IEnumerable<Component> GetBuildableComponents(ICompoParent parent, bool enabledOnly)
        {
            return GetAllWherePlugImplements<IBuildableCompo>(parent, enabledOnly);
        }
    }
}
