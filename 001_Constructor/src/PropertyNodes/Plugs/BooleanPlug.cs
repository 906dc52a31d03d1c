/*
 * Boolean property plug: edits a value through a BooleanControl bound to the property and turns a
 * user-set value into the code literal true or false, while an unset value yields no code.
 */
using Constructor.ViewModels;
using System.Windows.Controls;
using Constructor.Views;
using Constructor.Scripts;
using Constructor.PropertyNodes.Plugs.Schemas;
using Constructor.Utilities;
using static Constructor.Registry.ElementPlugReg;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for toggling boolean values
    /// </summary>
    public class BooleanPlug : StandardPropPlugBase
    {

        public override object DefaultValue { get; set; } = false;

        public BooleanPlug() : base() { }
        public BooleanPlug(string label, bool defaultValue = false) : this()
        {
            this.Label = label;
            DefaultValue = defaultValue;
        }
        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            // Reads Value, not UserValue, so Value must hold a bool; any bool other than false
            // gives "true".
            return (bool)prop.Value == false ? "false" : "true";

        }

        protected override object GetWrappedContent(ObjectProp property)
        {
            return new BooleanControl() { DataContext = property };
        }
    }
}
