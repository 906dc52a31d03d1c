using System;
using System.Windows;

namespace Constructor.Views
{
    /// <summary>
    /// Chooses a stock or custom image for an image property, and imports or deletes custom
    /// images.
    /// </summary>
    public partial class ImageSelectorWindow : Window
    {
        public ImageSelectorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes once the button's command, which runs after this handler, is done.
        /// </summary>
        private void Select_Click(object sender, RoutedEventArgs e) => Dispatcher.BeginInvoke(new Action(Close));
    }
}
