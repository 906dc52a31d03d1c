/*
 * Creates a top-level element whose Id is derived from its label and made unique among existing
 * root elements. The plug's OnCreate runs before the element is added to the project and an
 * autosave is requested.
 */
using System.Collections.Generic;
using System.Linq;
using Constructor.Projects;
using Constructor.Utilities;

namespace Constructor.Elements
{
    public static class RootElementCreator
    {
        public static RootElement CreateRootElement(ElementPlug plug, string label)
        {
            // The siblings are the project's current top-level elements, used only to avoid Id
            // clashes.
            var siblings = GetElementUtil.GetElements(Project.I, null).Cast<RootElement>();

            var element = new RootElement
            {
                Plug = plug,
                UserLabel = label,
                Id = GenerateUniqueId(label.ToAlphanumeric(), siblings)
            };

            element.Plug.OnCreate(element, false);
            Project.I.StandardAddChild(element);
            Project.I.InvokeAutosave();

            return element;
        }

        /// <summary>
        /// The suffix is appended to the original id, never to the previous attempt. For example,
        /// "Chair" with "Chair" and "Chair2" taken tries "Chair2" and then returns "Chair3". With
        /// no clash it returns defaultId unchanged.
        /// </summary>
        private static string GenerateUniqueId(string defaultId, IEnumerable<RootElement> siblings)
        {
            var result = defaultId;
            var suffix = 2;

            // Materialized once so the sibling query is not re-run on every loop pass.
            var siblingList = siblings.ToList();

            while (siblingList.FirstOrDefault(x => x.Id == result) != null)
            {
                result = $"{defaultId}{suffix}";
                suffix++;
            }

            return result;
        }
    }
}
