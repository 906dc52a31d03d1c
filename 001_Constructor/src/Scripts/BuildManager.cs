using System.Collections.Generic;
using System.Linq;
using Constructor.Components;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.Projects;
using Constructor.PropertyNodes;

namespace Constructor.Scripts
{
    /// <summary>
    /// One build of the project. While it runs it is Active, and the scripts record in it the
    /// components and generated values they (re)made; generated content of the rebuilt elements
    /// that no script recorded is removed at the end.
    /// </summary>
    public class BuildManager
    {
        private readonly HashSet<Element> builtElements = new HashSet<Element>();

        /// <summary>
        /// The build that is running, or null.
        /// </summary>
        public static BuildManager Active { get; private set; }

        public HashSet<Component> UsedComponents { get; } = new HashSet<Component>();

        public HashSet<ObjectProp> UsedProperties { get; } = new HashSet<ObjectProp>();

        /// <summary>
        /// Builds the root elements flagged NeedsRebuild, lower plug priority first, then cleans
        /// up each of them and clears its flag.
        /// </summary>
        public static void StartBuild()
        {
            var roots = Project.I.ChildNodes.OfType<RootElement>().Where(x => x.NeedsRebuild)
                .OrderBy(x => x.Plug.Priority).ToList();

            Active = new BuildManager();

            try
            {
                foreach (var root in roots)
                {
                    Active.BuildElement(root);
                }

                foreach (var root in roots)
                {
                    Active.RemoveUnused(root);
                    root.NeedsRebuild = false;
                }
            }
            finally
            {
                Active = null;
            }
        }

        /// <summary>
        /// Builds the element through its plug, once per build: an element asked for again keeps
        /// its first build.
        /// </summary>
        public void BuildElement(Element element)
        {
            if (builtElements.Add(element))
            {
                element.Plug.OnBuild(element);
            }
        }

        /// <summary>
        /// Removes the generated elements this build did not build and the generated components it
        /// did not use, and resets the generated values it did not set.
        /// </summary>
        private void RemoveUnused(ProjectOrProjectNode node)
        {
            foreach (var child in node.ChildNodes.ToList())
            {
                if (child is GeneratedElement element && !builtElements.Contains(element)
                    || child is Component { IsGenerated: true } component && !UsedComponents.Contains(component))
                {
                    child.IsRemoved = true;
                    continue;
                }

                if (child is ObjectProp { GeneratedValue: not null } prop && !UsedProperties.Contains(prop))
                {
                    prop.SetGenValue(null);
                }

                RemoveUnused(child);
            }
        }
    }
}
