using System.Windows;
using System.Windows.Controls;
using Constructor.PropertyNodes;

namespace Constructor.Views
{
    /// <summary>
    /// Frames a property editor with the property's label, notice, help and drop-down menu.
    /// </summary>
    public partial class PropertyWrapper : UserControl
    {
        public static readonly DependencyProperty WrappedContentProperty =
            DependencyProperty.Register(nameof(WrappedContent), typeof(object), typeof(PropertyWrapper));

        public static readonly DependencyProperty DropDownMenuSourceProperty =
            DependencyProperty.Register(nameof(DropDownMenuSource), typeof(object), typeof(PropertyWrapper));

        public PropertyWrapper()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The menu items (Reset, Select Preset, ...) the plug offers for the property.
        /// </summary>
        public object DropDownMenuSource
        {
            get => GetValue(DropDownMenuSourceProperty);
            set => SetValue(DropDownMenuSourceProperty, value);
        }

        /// <summary>
        /// The editor of the property's value.
        /// </summary>
        public object WrappedContent
        {
            get => GetValue(WrappedContentProperty);
            set => SetValue(WrappedContentProperty, value);
        }

        private void Help_Click(object sender, RoutedEventArgs e) => ((Property)DataContext).Plug.HelpInfo?.OpenHelpPage();
    }
}
