/*
 * Resolves the elements an object property refers to, expanding snippets into the generated
 * elements they list. If the referenced element has a snippet component, that component's flags
 * hold a count and numbered node references. Each reference that points at a GeneratedElement is
 * returned in place of the snippet element itself.
 */
using System.Collections.Generic;
using Constructor.Components.SpecialComponents;
using Constructor.MiscNodes;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Registry;
using Constructor.Utilities;

namespace Constructor.Elements
{
    public static class SnippetSupportedElementGetter
    {
        public static IEnumerable<Element> Get(ObjectProp property)
        {
            var element = RefPlug.GetReferencedElement(property);
            if (element is null) { return new List<GeneratedElement>(); }

            var compo = CompoFinderUtil.GetFirstCompo(element,
                CompoPlugReg.Get<IsSnippetComponentPlug>(), true);
            if (compo is null) { return new Element[] { element }; }

            // The flags Snippet_Element0 to Snippet_Element{count-1} are read. With a count of 3,
            // these are Element0, Element1 and Element2, and any entry that is not a generated
            // element is skipped.
            var count = (int)Flag.Get(compo, "Snippet_ElementCount").Value;
            var result = new List<GeneratedElement>();
            for (var i = 0; i < count; i++)
            {
                if (Flag.Get(compo, $"Snippet_Element{i}").Value is SerializableNodeReference nodeRef
                    && nodeRef.Node is GeneratedElement owned)
                {
                    result.Add(owned);
                }
            }
            return result;
        }
        /// <summary>
        /// Elements come first, followed by the single export string when the reference type is
        /// Input.
        /// </summary>
        public static IEnumerable<object> GetElementsOrInputString(ObjectProp property)
        {
            var result = new List<object>();
            if (RefPlug.GetReferencedElement(property) != null)
            {
                result.AddRange(Get(property));
            }
            if (RefPlug.IsRefType(property, RefTypes.Input))
            {
                result.Add(RefPlug.GetSingleExportString(property));
            }
            return result;
        }
    }
}
