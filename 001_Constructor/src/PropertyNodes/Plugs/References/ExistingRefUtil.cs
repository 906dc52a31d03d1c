/*
 * Reads the element chosen by a reference property of the Existing reference type, and builds a
 * label from it.
 */
using System;
using Constructor.Elements;
using Constructor.NodeBases;

namespace Constructor.PropertyNodes.Plugs.References
{
    public class ExistingRefUtil
    {
        public static string GenerateLabel(ObjectProperty property)
        {
            // Like GetElement, this throws when the reference type is not Existing.
            return GetElement(property)?.Label ?? "Existing Reference (unset)";
        }

        public static Element GetElement(ObjectProperty property)
        {
            if (!GeneralRefUtil.IsRefType(property, RefTypes.Existing))
                throw new Exception("GetElement: Reference type is not set to Existing");

            // An unset element value gives null, and so does a node that is not an Element.
            return ((ProjectNodeReference)GetElementProperty(property).Value)?.Node as Element;
        }

        public static ObjectProperty GetElementProperty(ObjectProperty property)
        {
            return PropertyGetter.GetObjectProp(property, RefPlugConfig.ElementPropertyId);
        }
    }
}
