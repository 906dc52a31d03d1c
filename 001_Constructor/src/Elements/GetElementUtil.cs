/*
 * Extension methods that find Element children of a project or project node, either among the
 * direct children or by walking the whole element tree. Elements match when their Plug compares
 * equal to the given plug, or, for GetElementsThatImplement, when the plug is of type T.
 */
using Constructor.Components;
using Constructor.Components.SpecialComponents;
using Constructor.Interfaces;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace Constructor.Elements
{
    public static class GetElementUtil
    {
        /// <summary>
        /// With a null plug, every direct Element child is returned. The result is a lazy query
        /// over ChildNodes, so it reflects the children present when it is enumerated.
        /// </summary>
        public static IEnumerable<Element> GetElements(this IProjectOrProjectNode parent, ElementPlug plug = null)
        {
            var result = parent.ChildNodes.OfType<Element>();
            if (plug != null)
            {
                result = result.Where(x => x.Plug == plug);
            }
            return result;
        }
        public static IEnumerable<Element> GetElementsThatImplement<T>(this IProjectOrProjectNode parent)
        {
            return parent.GetElements().Where(x => x.Plug is T);
        }
        public static Element GetFirstElementWithPlug(this ProjectOrProjectNode parent, ElementPlug plug)
        {
            // Returns null when no direct child carries the plug.
            return parent.GetElements(plug).FirstOrDefault(x => x.Plug == plug);
        }
        /// <summary>
        /// The project itself is never a candidate; only its descendant elements are searched.
        /// </summary>
        public static IEnumerable<Element> SearchTreeForElementsWithPlug(this Projects.Project project, ElementPlug plug)
        {
            var list = new List<Element>();
            list.AddRange(SearchElementTree(project, plug));
            return list.ToList();
        }

        /// <summary>
        /// Depth-first and pre-order: a matching child is added before its own descendants.
        /// Recursion continues through every Element child, matching or not, but never through
        /// other node types.
        /// </summary>
        private static IEnumerable<Element> SearchElementTree(this IProjectOrProjectNode node, ElementPlug plug)
        {
            var collected = new List<Element>();
            foreach (var child in node.ChildNodes.OfType<Element>())
            {
                if (child.Plug == plug)
                {
                    collected.Add(child);
                }
                collected.AddRange(child.SearchElementTree(plug));
            }
            return collected;
        }
    }
}
