using System.Windows;
using System.Windows.Controls;
using Constructor.PropertyNodes;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Shows an image property and opens the image selector for it.
    /// </summary>
    public partial class ImageControl : UserControl
    {
        public ImageControl()
        {
            InitializeComponent();
        }

        private void Select_Click(object sender, RoutedEventArgs e)
        {
            new ImageSelectorWindow
            {
                DataContext = new ImageSelectorViewModel { Property = (ObjectProp)DataContext, BaseDirectory = "Icons" }
            }.Show();
        }
    }
}
