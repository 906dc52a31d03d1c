using System.Windows;
using System.Windows.Input;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Lists the saved projects and creates new ones; gives way to the main window once a
    /// project is open.
    /// </summary>
    public partial class LauncherWindow : Window
    {
        public LauncherWindow()
        {
            InitializeComponent();
        }

        private void Projects_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ((LauncherViewModel)DataContext).LoadProject.Execute(Projects.SelectedItem);
        }
    }
}
