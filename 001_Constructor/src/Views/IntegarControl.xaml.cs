using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs;
using Constructor.Utilities;

namespace Constructor.Views
{
    /// <summary>
    /// Edits an integer property: typed text is stored as an int, clamped to the plug's range,
    /// and the arrows step by the plug's increment.
    /// </summary>
    public partial class IntegarControl : UserControl
    {
        public IntegarControl()
        {
            InitializeComponent();
        }

        private ObjectProp Property => (ObjectProp)DataContext;

        private IntegarPlug Plug => (IntegarPlug)Property.Plug;

        private void Box_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
                Commit();
        }

        private void Box_LostFocus(object sender, RoutedEventArgs e) => Commit();

        /// <summary>
        /// Text that is no integer is dropped and the stored value shown again.
        /// </summary>
        private void Commit()
        {
            if (long.TryParse(Box.Text, out long value))
                SetNumber(value);
            Box.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();
        }

        private void Down_Click(object sender, RoutedEventArgs e) => SetNumber(GetNumber() - Plug.Increment);

        /// <summary>
        /// A preset value such as "5 &lt;&lt;&lt; Five" counts by its number.
        /// </summary>
        private long GetNumber() => long.TryParse(Property.Value?.ToString().StripAt(" <<<"), out long value) ? value : 0;

        private void SetNumber(long value) => Property.Value = (int)Math.Clamp(value, Plug.Minimum, Plug.Maximum);

        private void Up_Click(object sender, RoutedEventArgs e) => SetNumber(GetNumber() + Plug.Increment);
    }
}
