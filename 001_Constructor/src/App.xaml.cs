using System;
using System.Windows;
using Constructor.Attributes;
using Constructor.HelpPages;
using Constructor.Projects;
using Constructor.ViewModels;
using Constructor.Views;

namespace Constructor
{
    /// <summary>
    /// Starts the program: data paths are relative to the program's folder, the types are
    /// registered, then the launcher is shown until a project is open.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            Environment.CurrentDirectory = AppContext.BaseDirectory;
            RunOnStartupAttribute.ExecuteAll();
            HelpInfo.PageOpener = HelpWindow.SetPage;
            Project.Opened += Project_Opened;
            new LauncherWindow { DataContext = new LauncherViewModel() }.Show();
        }

        /// <summary>
        /// The launcher's create or load has opened a project: the main window, with the one view
        /// model made now that the project exists, replaces the launcher.
        /// </summary>
        private void Project_Opened(Project project)
        {
            Project.Opened -= Project_Opened;
            var launcher = MainWindow;
            MainWindow = new Views.MainWindow(new MainViewModel());
            MainWindow.Show();
            launcher.Close();
        }
    }
}
