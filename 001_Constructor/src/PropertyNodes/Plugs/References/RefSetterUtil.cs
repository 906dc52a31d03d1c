/*
 * Points a reference property at an existing element or at a typed input string. Each method sets
 * the reference type first and then the sub-property that type reads.
 */
using Constructor.Elements;
using Constructor.NodeBases;

namespace Constructor.PropertyNodes.Plugs.References
{
    public static class RefSetterUtil
    {
        /// <summary>
        /// The generated setters use SetGeneratedValue, while SetUserInput assigns Value directly,
        /// as a user edit would.
        /// </summary>
        public static void SetGeneratedExistingRef(ObjectProperty property, Element element)
        {
            GeneralRefUtil.GetReferenceTypeProperty(property).SetGeneratedValue((uint)RefTypes.Existing);
            ExistingRefUtil.GetElementProperty(property).SetGeneratedValue(new ProjectNodeReference(element));
        }

        public static void SetGeneratedInput(ObjectProperty property, string str)
        {
            GeneralRefUtil.GetReferenceTypeProperty(property).SetGeneratedValue((uint)RefTypes.Input);
            GeneralRefUtil.GetInputProperty(property).SetGeneratedValue(str);
        }

        public static void SetUserInput(ObjectProperty property, string str)
        {
            GeneralRefUtil.GetReferenceTypeProperty(property).Value = (uint)RefTypes.Input;
            GeneralRefUtil.GetInputProperty(property).Value = str;
        }
    }
}
