/*
 * Finds Element nodes by plug, either among a node's direct children or across the whole project
 * tree from Project.I. Direct-child queries are deferred LINQ, while the tree search walks
 * recursively and returns a finished list.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.Projects;

namespace Constructor.Elements
{
    public static class GeneralElementGetter
    {
        public static IEnumerable<Element> GetAll(IProjectOrProjectNode parent, ElementPlug plug = null)
        {
            IEnumerable<Element> elements = parent.ChildNodes.OfType<Element>();

            if (plug != null)
                elements = elements.Where(x => x.Plug == plug);

            return elements;
        }

        public static IEnumerable<Element> GetAllThroughoutTree(ElementPlug plug)
        {
            var list = new List<Element>();

            list.AddRange(SearchElementTree(Project.I, plug));

            return list.ToList();
        }

        public static IEnumerable<Element> GetAllWherePlugImplements<T>(IProjectOrProjectNode parent)
        {
            return GetAll(parent).Where(x => x.Plug is T);
        }

        public static Element GetFirst(ProjectOrProjectNode parent, ElementPlug plug)
        {
            return GetAll(parent, plug).FirstOrDefault(x => x.Plug == plug);
        }

        private static IEnumerable<Element> SearchElementTree(IProjectOrProjectNode node, ElementPlug plug)
        {
            var list = new List<Element>();

            // The walk is depth-first and pre-order, so a match comes before the matches nested
            // inside it. Every element is searched whether or not it matches, so an element of the
            // plug inside another one is also found.
            foreach (var element in node.ChildNodes.OfType<Element>())
            {
                if (element.Plug == plug)
                    list.Add(element);

                list.AddRange(SearchElementTree(element, plug));
            }

            return list;
        }
    }
}
