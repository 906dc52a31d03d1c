using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

using Constructor.Elements;
using Constructor.Projects;
using Constructor.Scripts;
using Constructor.Views;
using Constructor.NodeBases;
using Constructor.Utilities;
using Microsoft.Win32;

namespace Constructor.ViewModels
{
    public class MainViewModel : ObservableObject
    {
        #region Properties
        public static MainViewModel I { get; private set; }

        public ObservableCollection<ObservableObject> Docks { get; } = new ObservableCollection<ObservableObject>();
        public event Action CallOpenNewElementWindow;

        public RelayCommand BuildAllElements { get; }
        public RelayCommand<RootElement> DeleteElement { get; }
        /// <summary>
        /// The view is null when no project is loaded, and the ?. calls in the constructor then
        /// skip sorting.
        /// </summary>
        public ICollectionView ElementsView => Project.I != null ? System.Windows.Data.CollectionViewSource.GetDefaultView(
            Project.I.ChildNodes) : null;
        public SourceController ElementViewController { get; }
        public RelayCommand Export { get; }
        public RelayCommand<RootElement> OpenElementCommand { get; }
        public RelayCommand OpenHelpWindow { get; }
        public RelayCommand OpenNewElementWindow { get; }
        public RelayCommand OpenPythonWindow { get; }
        public RelayCommand OpenXmlTools { get; }
        public RelayCommand SaveProject { get; }
        public RelayCommand RenameDebug { get; }
        #endregion

        #region Constructor
        public MainViewModel()
        {
            I = this;

            OpenNewElementWindow = new RelayCommand(() => CallOpenNewElementWindow?.Invoke());
            ElementViewController = new SourceController
            {
                CollectionView = ElementsView,
                GetSearchStrings = arg =>
                {
                    var vm = (Element)arg;
                    return new[] { vm.Label, vm.Plug.Label };
                }
            };
            // Elements are sorted by plug priority, highest first, then by plug label, then by
            // element label. So two elements with equal priority under the same plug appear in
            // label order.
            ElementViewController.CollectionView?.SortDescriptions.Add(new SortDescription("Plug.DisplayPriority", ListSortDirection.Descending));
            ElementViewController.CollectionView?.SortDescriptions.Add(new SortDescription("Plug.Label", ListSortDirection.Ascending));
            ElementViewController.CollectionView?.SortDescriptions.Add(new SortDescription("Label", ListSortDirection.Ascending));
            ElementViewController.ApplyFilters();
            OpenElementCommand = new RelayCommand<RootElement>(OpenElement);
            DeleteElement = new RelayCommand<RootElement>(element =>
            {
                // The confirmation appears only when the user setting is on. Answering No leaves
                // the element untouched.
                if ((bool)UserConfig.I["ShowDeleteConfirmation"])
                {
                    if (System.Windows.MessageBox.Show("Are you sure you want to delete the Element '" + element.Label +
                                                       "'?", "The Sims 4 Mod Constructor", System.Windows.MessageBoxButton.YesNo) ==
                        System.Windows.MessageBoxResult.No)
                        return;
                }
                // The element is flagged as removed rather than taken out of the list here, and
                // the project is marked as needing a save.
                element.IsRemoved = true;
                Project.I.NeedsSave = true;
            });
            Export = new RelayCommand(() =>
            {
                var saveFileDialog = new SaveFileDialog { Filter = @"Package (*.package)|*.package|All Files|*" };
                var result = saveFileDialog.ShowDialog();
                // Cancelling the dialog stops before anything is saved or built.
                if (result != true) return;
                // The project is saved and a build is started before the package is exported to
                // the chosen path.
                Project.I.InvokeAutosave();
                BuildManager.StartBuild();
                ExportManager.Export(saveFileDialog.FileName);
            });
            RenameDebug = new RelayCommand(() =>
            {
                var inputString =
                    Microsoft.VisualBasic.Interaction.InputBox("Enter a new name", "DEBUG: Rename", Project.I.Header.Name);
                if (!string.IsNullOrEmpty(inputString))
                {
                    Project.I.Header.Name = inputString;
                    // The id is rebuilt from the user and the new name. For example, user "user1"
                    // and name "Pets" give "user1_Pets".
                    Project.I.Header.Id = $"{Project.I.Header.User}_{Project.I.Header.Name}";
                }
            });
            // This handler closes the dock of any removed node that is an Element, whichever code
            // removed it.
            ProjectNode.Removed += node =>
            {
                if (node is Element e)
                {
                    CloseElement(e);
                }
            };

            SaveProject = new RelayCommand(() => Project.I.InvokeAutosave());
            BuildAllElements = new RelayCommand(() =>
            {
                // Marks every root element for rebuild so that the build started next includes all
                // of them.
                foreach (var element in Project.I.ChildNodes.OfType<RootElement>())
                {
                    element.NeedsRebuild = true;
                }

                BuildManager.StartBuild();
            });
            // Each call adds a new XML tools dock and selects it. No existing one is reused.
            OpenXmlTools = new RelayCommand(() => ((XMLToolsDockHeader)Docks.AddAndReturn(new XMLToolsDockHeader())).IsSelected = true);
            OpenHelpWindow = new RelayCommand(() => Views.HelpWindow.Open());
            OpenPythonWindow = new RelayCommand(() => new PythonWindow().ShowDialog());
        }
        #endregion

        #region Methods
        public void CloseElement(Element element)
        {
            // Does nothing when the element has no open dock.
            var selectedDock = Docks.OfType<ElementDockHeader>().FirstOrDefault(x => x.Element == element);
            if (selectedDock != null)
                Docks.Remove(selectedDock);
        }

        public void OpenElement(Element element)
        {
            // The currently selected element dock is deselected first, so only the opened
            // element's dock ends up selected.
            var selectedDock = GetSelectedDock();
            if (selectedDock != null)
                selectedDock.IsSelected = false;

            var element_dock = Docks.OfType<ElementDockHeader>().FirstOrDefault(x => x.Element == element);
            if (element_dock == null)
                element_dock = (ElementDockHeader)Docks.AddAndReturn(new ElementDockHeader
                {
                    Element = element
                });
            
            element_dock.IsSelected = true;
        }

        /// <summary>
        /// Returns the first element dock flagged as selected, or null. Other dock types are
        /// ignored.
        /// </summary>
        private ElementDockHeader GetSelectedDock()
        {
            return Docks.OfType<ElementDockHeader>().FirstOrDefault(x => x.IsSelected);
        }
        #endregion
    }
}
