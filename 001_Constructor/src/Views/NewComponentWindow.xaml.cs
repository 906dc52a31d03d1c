using System.Windows;

namespace Constructor.Views
{
    /// <summary>
    /// Adds components to an element or list; stays open so several can be added.
    /// </summary>
    public partial class NewComponentWindow : Window
    {
        public NewComponentWindow()
        {
            InitializeComponent();
        }

        private void Close_Click(object sender, RoutedEventArgs e) => Close();
    }
}
