using System.Windows;
using Constructor.Scripts;

namespace Constructor.Views
{
    /// <summary>
    /// Shows the Python module that the project's export writes, as the last export made it.
    /// </summary>
    public partial class PythonWindow : Window
    {
        public PythonWindow()
        {
            InitializeComponent();
            Script.Text = PythonScriptManager.Current.GetScript();
        }

        private void Close_Click(object sender, RoutedEventArgs e) => Close();
    }
}
