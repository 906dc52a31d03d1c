using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.ViewModels;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    /// Common visibility and enable actions for reference handling
    /// </summary>
    public static class CommonRefVisActions
    {
        /// <summary>
        /// Check if the property is set to <see cref="RefTypes.New"/>
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool MustBeNew(Property property) => RefPlug.IsRefType(property.GetParentObjectProp(),
            RefTypes.New);

        /// <summary>
        /// Check that the property is not set to <see cref="RefTypes.None"/>
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public static bool MustNotBeNone(Property property) => !RefPlug.IsRefType(property.GetParentObjectProp(),
            RefTypes.None);
    }
}
