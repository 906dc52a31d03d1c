/*
 * Finds which element plug a reference property of the New type has selected, and labels the
 * property with it.
 */
using Constructor.Elements;

namespace Constructor.PropertyNodes.Plugs.References
{
    public static class NewRefUtil
    {
        public static string GenerateLabel(ObjectProperty property)
        {
            var plug = GetSelectedPlug(property);
            // With no selection this gives "New " with nothing after it.
            return $"New {plug?.Label}";
        }

        public static ElementPlug GetSelectedPlug(ObjectProperty property)
        {
            var refPlug = property.GetPlug<RefPlug>();
            var elementPlugProperty = PropertyGetter.GetObjectProp(property, RefPlugConfig.ElementPlugPropertyId, false);
            var elementPlugId = elementPlugProperty?.Value;

            if (elementPlugId == null)
                return null;

            // The stored value is an option id, which the ref plug maps to a registry key naming
            // the element plug.
            return ElementPlugRegistry.Get(refPlug.OptionIdToKeyDictionary[(uint)elementPlugId]);
        }
    }
}
