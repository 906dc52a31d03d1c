/*
 * Names the subproperty ids that reference properties use for their type, input string, chosen
 * element and new-element plug.
 */
using Constructor.Registry;

namespace Constructor.PropertyNodes.Plugs.References
{
    public static class RefPlugConfig
    {
        public static string ElementPlugPropertyId => "NewElementPlug";
        public static string ElementPropertyId => "Element";
        public static string InputPropertyId => "Input";
        public static string ReferenceTypePropertyId => "ReferenceType";
    }
}
