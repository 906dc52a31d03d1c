using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.Utilities;

namespace Constructor.Views
{
    /// <summary>
    /// Edits a decimal property: typed text (with a decimal point, as the tuning writes it) is stored
    /// as a double, clamped to the plug's range, and the arrows step by the plug's increment.
    /// </summary>
    public partial class DoubleControl : UserControl
    {
        public DoubleControl()
        {
            InitializeComponent();
        }

        private ObjectProp Property => (ObjectProp)DataContext;

        private DoublePlug Plug => (DoublePlug)Property.Plug;

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Commit();
        }

        private void Box_LostFocus(object sender, RoutedEventArgs e) => Commit();

        /// <summary>
        /// Text that is no number is dropped and the stored value shown again.
        /// </summary>
        private void Commit()
        {
            if (double.TryParse(Box.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value) && double.IsFinite(value))
                SetNumber(value);
            Box.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
        }

        private void Down_Click(object sender, RoutedEventArgs e) => SetNumber(GetNumber() - Plug.Increment);

        /// <summary>
        /// A preset value such as "0.5 &lt;&lt;&lt; Half" counts by its number.
        /// </summary>
        private double GetNumber() => double.TryParse(Convert.ToString(Property.Value, CultureInfo.InvariantCulture)?.StripAt(" <<<"),
            NumberStyles.Float, CultureInfo.InvariantCulture, out double value) ? value : 0;

        private void SetNumber(double value) => Property.Value = Math.Clamp(value, Plug.Minimum, Plug.Maximum);

        private void Up_Click(object sender, RoutedEventArgs e) => SetNumber(GetNumber() + Plug.Increment);
    }
}
