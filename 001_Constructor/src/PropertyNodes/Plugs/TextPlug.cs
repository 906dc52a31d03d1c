using Constructor.Interfaces;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Scripts;
using Constructor.Utilities;
using Constructor.ViewModels;
using Constructor.Views;
using System;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for setting editable text displayed to the user
    /// </summary>
    public class TextPlug : StandardPropPlugBase, Interfaces.ITuningValuePlug
    {
        public TextPlug(string label)
        {
            this.Label = label;
        }

        /// <summary>
        /// Indicates weather the text should be multi-line
        /// </summary>
        public bool IsMultiLine { get; set; }

        /// <summary>
        /// If the property's value is an STBL and the property doesn't have a value, the key will be used instead. Otherwise, 0
        /// </summary>
        public static uint GetKey(ObjectProp property) => STBLManager.I.GetKey(property) ?? 0;

        /// <summary>
        /// Values already written as "0x..." keys are cut at the first space; other text is
        /// resolved through its string table key.
        /// </summary>
        public string GetTunableValue(ObjectProp property)
        {
            var value = property.Value?.ToString();
            if (value == null) return null;
            if (value.StartsWith("0x")) return value.StripAt(" ");
            var key = GetKey(property);
            // A key of 0 means none, so nothing is exported; otherwise uppercase hex, such as
            // 0x1A2B.
            return key == 0 ? null : $"0x{key:X}";
        }


        protected override object GetWrappedContent(ObjectProp property)
        {
            return new TextControl() { DataContext = property, };
        }

        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            return prop.UserValue.ToString().ToCodeLiteral();
        }

        public override object DefaultValue { get; set; }
    }
}
