using System;
using System.Windows;

namespace Constructor.Views
{
    /// <summary>
    /// Picks an element type and label; closes once the element is created.
    /// </summary>
    public partial class NewElementWindow : Window
    {
        public NewElementWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Closes once the button's command, which runs after this handler, is done.
        /// </summary>
        private void Create_Click(object sender, RoutedEventArgs e) => Dispatcher.BeginInvoke(new Action(Close));
    }
}
