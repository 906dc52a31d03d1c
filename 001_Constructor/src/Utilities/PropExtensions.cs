/*
 * Extension methods that let a property be cloned, turned into a generated element, or asked for
 * its reference's export strings, label, target and type. Each one passes its arguments unchanged
 * to a static helper of the cloning or reference code, so callers can write prop.GenerateElement()
 * without naming the helper.
 */
using System;
using System.Collections.Generic;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;

namespace Constructor.Utilities
{
    /// <summary>
    /// The reference and clone helpers called on a property itself.
    /// </summary>
    public static class PropExtensions
    {
        /// <summary>
        /// A null targetId is passed through as is, and the clone helper decides what it means.
        /// </summary>
        public static Property CloneProp(this Property source, IHasProps target, string targetId = null)
            => CompoCloner.CloneProp(source, target, targetId);

        public static Element GenerateElement(this ObjectProp prop) => NewRefType.GenerateElement(prop);

        public static Element GenerateElement(this ObjectProp prop, Action<Element> setupBeforeBuild)
            => NewRefType.GenerateElement(prop, setupBeforeBuild);

        /// <summary>
        /// This callback takes the element first; ElementMethods.GenerateElement turns its own
        /// (prop, element) callback into this order.
        /// </summary>
        public static Element GenerateElement(this ObjectProp prop, Action<Element, ObjectProp> setupBeforeBuild)
            => NewRefType.GenerateElement(prop, setupBeforeBuild);

        public static IEnumerable<string> GetExportStrings(this ObjectProp prop) => RefPlug.GetExportStrings(prop);

        public static string GenerateLabel(this ObjectProp prop) => RefPlug.GenerateLabel(prop);

        public static Element GetReferencedElement(this ObjectProp prop) => RefPlug.GetReferencedElement(prop);

        public static bool IsRefType(this ObjectProp prop, RefTypes type) => RefPlug.IsRefType(prop, type);

        public static void SetGenElement(this ObjectProp prop, Element element) => ExistingRefType.SetGenElement(prop, element);
    }
}
