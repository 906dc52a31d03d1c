using System;
using Constructor.Elements;
using Constructor.Interfaces;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.Utilities;

namespace Constructor.Scripts.StandardMethods
{
    /// <summary>
    /// Element helpers for component scripts.
    /// </summary>
    public static class ElementMethods
    {
        /// <summary>
        /// Generates and builds the new element that the reference id asks for, after
        /// setupBeforeBuild; null when the reference is not of the New type.
        /// </summary>
        public static Element GenerateElement(this IHasProps node, string id, Action<ObjectProp, Element> setupBeforeBuild = null)
        {
            return NewRefType.GenerateElement(node.GetObject(id), (element, prop) => setupBeforeBuild?.Invoke(prop, element));
        }
    }
}
