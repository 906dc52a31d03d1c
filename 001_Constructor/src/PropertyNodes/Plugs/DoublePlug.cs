using System.Globalization;
using Constructor.Utilities;
using Constructor.Views;

namespace Constructor.PropertyNodes.Plugs
{
    /// <summary>
    /// A Plug for setting decimal numbers
    /// </summary>
    public class DoublePlug : StandardPropPlugBase, Interfaces.ITuningValuePlug
    {
        public string GetTunableValue(ObjectProp property)
        {
            // Written with a decimal point whatever the culture; a null Value gives null.
            return (property.Value as System.IConvertible)?.ToString(CultureInfo.InvariantCulture).StripAt(" <<<");
        }

        protected override object GetWrappedContent(ObjectProp property)
        {
            return new DoubleControl() { DataContext = property, };
        }

        public override string GetSetCode(ObjectProp prop)
        {
            if (prop.UserValue == null) return null;
            return System.Convert.ToString(prop.UserValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Callers may give any number; read it through Convert.ToDouble.
        /// </summary>
        public override object DefaultValue { get; set; } = 0.0;
        public double Increment { get; set; } = 1;
        public double Maximum { get; set; } = double.MaxValue;
        public double Minimum { get; set; } = double.MinValue;
    }
}
