using System.Windows;
using System.Windows.Controls;
using Constructor.Components;

namespace Constructor.Views
{
    /// <summary>
    /// A component: enable, expand, rename, delete, help, and the editors of its properties.
    /// </summary>
    public partial class ComponentView : UserControl
    {
        public ComponentView()
        {
            InitializeComponent();
        }

        private Component Component => (Component)DataContext;

        private void Delete_Click(object sender, RoutedEventArgs e) => Component.IsRemoved = true;

        private void Help_Click(object sender, RoutedEventArgs e) => Component.Plug.CompoHelp.OpenHelpPage();

        private void Rename_Click(object sender, RoutedEventArgs e) => LabelSetterWindow.Open(Component, Window.GetWindow(this));
    }
}
