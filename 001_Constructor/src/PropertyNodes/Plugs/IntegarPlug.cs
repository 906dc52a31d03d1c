/*
 * Integer property plug: edits through an IntegarControl and emits the user value's text as set
 * code, or nothing when the value is unset.
 */
using Constructor.ViewModels;
using System;
using System.Windows.Controls;
using Constructor.Views;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Interfaces;
using Constructor.Utilities;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for setting integers
    /// </summary>
    public class IntegarPlug : StandardPropPlugBase, Interfaces.ITuningValuePlug
    {
        public string GetTunableValue(ObjectProp property)
        {
            return property.Value.ToString().StripAt(" <<<");
        }


        protected override object GetWrappedContent(ObjectProp property)
        {
            return new IntegarControl() { DataContext = property, };
        }

        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            // Emitted unquoted, so a user value of 42 becomes the literal 42.
            return prop.UserValue.ToString();
        }

        public override object DefaultValue { get; set; } = 0;
        /// <summary>
        /// Increment, Maximum and Minimum are not read here; by default they give a step of 1 over
        /// the whole Int32 range.
        /// </summary>
        public int Increment { get; set; } = 1;
        public int Maximum { get; set; } = Int32.MaxValue;
        public int Minimum { get; set; } = Int32.MinValue;
    }
}
