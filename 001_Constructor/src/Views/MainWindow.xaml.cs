using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// The project window: element list, element tabs and the project commands.
    /// </summary>
    public partial class MainWindow : Window
    {
        private readonly MainViewModel viewModel;

        public MainWindow(MainViewModel viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            DataContext = viewModel;
            viewModel.CallOpenNewElementWindow += () =>
                new NewElementWindow { Owner = this, DataContext = new NewElementViewModel() }.ShowDialog();
            // The errors an export logs are the user's to see.
            ExportManager.Exported += errors =>
            {
                if (errors.Count > 0)
                    MessageBox.Show(this, string.Join(Environment.NewLine, errors), "Export");
            };
        }

        private void CloseDock_Click(object sender, RoutedEventArgs e)
        {
            viewModel.Docks.Remove((ObservableObject)((FrameworkElement)sender).DataContext);
        }

        private void Elements_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            viewModel.OpenElementCommand.Execute(Elements.SelectedItem);
        }

        /// <summary>
        /// Deleting an element only flags the project, so unsaved changes are written here.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            if (Project.I?.NeedsSave == true)
                Project.I.InvokeAutosave();
        }
    }
}
