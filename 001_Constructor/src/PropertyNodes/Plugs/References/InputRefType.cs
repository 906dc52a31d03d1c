/*
 * Reference type with Id 3 whose value is a typed string rather than an element: the setters
 * switch the reference's type subproperty to Input and store the string in the input subproperty,
 * and export returns that string.
 */
using Constructor.Elements;
using Constructor.PropertyNodes.Plugs;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;
using Constructor.ViewModels;

namespace Constructor.PropertyNodes.Plugs.References
{
    /// <summary>
    /// A type of reference that is used to get a string to include for other values
    /// </summary>
    public class InputRefType : RefTypeBase
    {
        public override uint Id { get; } = 3;
        /// <summary>
        /// Private constructor; the single shared Instance is used instead.
        /// </summary>
        private InputRefType() { }
        public static ObjectProp GetInputSubprop(ObjectProp refProp) => refProp.GetObject(RefPlugConfig.InputPropertyId);

        public static void SetGeneratedInput(ObjectProp refProp, string str)
        {
            SetTypeToInput(refProp);
            var input = GetInputSubprop(refProp);
            // Unlike SetUserInput, the string goes through SetGenValue, while the type is still
            // assigned through Value.
            input.SetGenValue(str);
        }
        public static void SetUserInput(ObjectProp prop, string str)
        {
            RefPlug.GetRefTypeSubprop(prop).Value = (uint)RefTypes.Input;
            GetInputSubprop(prop).Value = str;
        }
        private static void SetTypeToInput(ObjectProp refProp)
        {
            var refType = RefPlug.GetRefTypeSubprop(refProp);
            refType.Value = (uint)RefTypes.Input;
        }

        /* Constructor Functions */
        public override string GenerateLabel(ObjectProp prop) => GetInputSubprop(prop)?.Value?.ToString() ?? "Unset Game Reference";
        /// <summary>
        /// Input references never point to an element.
        /// </summary>
        public override Element GetElement(ObjectProp prop) => null;
        /// <summary>
        /// Export text is read from the input subproperty through GetUncommentedValue.
        /// </summary>
        public override string GetSingleExportString(ObjectProp prop) => ObjectProp.GetUncommentedValue(prop, "Input");

        public static InputRefType Instance { get; } = new InputRefType();
    }
}
