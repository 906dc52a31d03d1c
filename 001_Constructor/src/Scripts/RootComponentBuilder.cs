using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.Utilities;

namespace Constructor.Scripts
{
    /// <summary>
    /// Builds the components of an element in the order of the priorities its plug accepts them
    /// with: the higher the priority, the earlier.
    /// </summary>
    public static class RootComponentBuilder
    {
        private static readonly Dictionary<Element, ComponentBuildQueue> queues = new Dictionary<Element, ComponentBuildQueue>();

        /// <summary>
        /// Queues every enabled component of the element and builds them in turn; components
        /// generated on the element meanwhile join the queue (GetInstance) and build as well.
        /// </summary>
        public static void Invoke(this Element element, object parameter = null)
        {
            var queue = new ComponentBuildQueue();

            queues[element] = queue;

            try
            {
                foreach (var component in element.GetAllCompos(true).ToList())
                {
                    queue.AddToQueue(component, element.Plug.GetAcceptedPlugPriority(component.Plug));
                }

                while (queue.TryDequeue(out var component))
                {
                    (component.Plug as ILegacyBuildableCompo)?.GetBuildScript(component, parameter).Invoke(component);
                    FinishBuild(component, parameter);
                }
            }
            finally
            {
                queues.Remove(element);
            }
        }

        /// <summary>
        /// The queue of the element being built, or null.
        /// </summary>
        public static ComponentBuildQueue GetInstance(Element element)
        {
            return queues.TryGetValue(element, out var queue) ? queue : null;
        }

        /// <summary>
        /// After a component's build script: the plug's build hook, then each property that builds
        /// itself (a list its components, a new reference its element).
        /// </summary>
        internal static void FinishBuild(Component component, object parameter)
        {
            component.Plug.OnBuild(component, parameter);

            foreach (var property in component.ChildNodes.OfType<Property>().ToList())
            {
                (property.Plug as IAutobuildableProp)?.Autobuild(property);
            }
        }
    }
}
