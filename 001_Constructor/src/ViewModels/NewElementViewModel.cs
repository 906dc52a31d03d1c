/*
 * Offers every registered element plug, grouped by GroupLabel, for creating a new root element.
 * The groups are built once per instance from ElementPlugReg.Instances. The constructor wraps them
 * in a sorted view and selects the first group. That group's setter builds a plug view and a
 * SourceController that sorts by Priority and then Label, and it selects the first plug. Selecting
 * a plug copies its Label into Label, which the user may then edit. CreateElement needs both a
 * plug and a non-empty Label, and it hands the new root element to MainViewModel.I to open.
 */
using Constructor.Elements;
using Constructor.Registry;
using Constructor.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Constructor.ViewModels
{
    /// <summary>
    /// Named bucket of element plugs that share a GroupLabel. It is filled only by GetPlugGroups.
    /// </summary>
    public class NewElementPlugGroup
    {
        public string Label { get; set; }
        public List<ElementPlug> Plugs { get; } = new List<ElementPlug>();
    }
    public class NewElementViewModel : ObservableObject
    {
        /// <summary>
        /// Property initializers run before the constructor body, so the view setup in the
        /// constructor already sees the populated groups.
        /// </summary>
        public IEnumerable<NewElementPlugGroup> PlugGroups { get; } = GetPlugGroups();

        private static IEnumerable<NewElementPlugGroup> GetPlugGroups()
        {
            List<NewElementPlugGroup> groups = new List<NewElementPlugGroup>();
            // Groups follow the first-seen order of GroupLabel as the registry's Values enumerate
            // them. For example, labels X, Y, X give group X with two plugs and group Y with one.
            foreach (ElementPlug plug in ElementPlugReg.Instances.Values)
            {
                NewElementPlugGroup group = groups.FirstOrDefault(x => x.Label == plug.GroupLabel);
                if (group == null)
                    group = groups.AddAndReturn(new NewElementPlugGroup { Label = plug.GroupLabel });
                group.Plugs.Add(plug);
            }
            return groups;
        }

        public NewElementViewModel()
        {
            // Unlike component creation, an empty or null Label keeps this command disabled even
            // when a plug is selected.
            CreateElement = new RelayCommand(CreateElement_Execute, () => !string.IsNullOrEmpty(Label) && SelectedPlug != null);
            MoreInfo = new RelayCommand(MoreInfo_Execute, () => SelectedPlug != null);
            PlugGroupsView = CollectionViewSource.GetDefaultView(PlugGroups);
            PlugGroupsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            PlugGroupsView.SortDescriptions.Add(new SortDescription(nameof(NewElementPlugGroup.Label), ListSortDirection.Ascending));
            // This must run after PlugGroupsView is assigned, since it reads that view to find the
            // first group in sorted order.
            AutoSelectFirstPlugGroup();
        }

        private void AutoSelectFirstPlug()
        {
            // When the new group has no plugs, SelectedPlug and Label keep the values from the
            // previous group.
            if (SelectedGroup.Plugs.Count > 0)
                SelectedPlug = PlugsView.Cast<ElementPlug>().FirstOrDefault();
        }
        private void AutoSelectFirstPlugGroup()
        {
            if (PlugGroups.Any())
            {
                SelectedGroup = PlugGroupsView.Cast<NewElementPlugGroup>().FirstOrDefault();
            }
        }
        private void CreateElement_Execute()
        {
            RootElement newRootElement = RootElementCreator.CreateRootElement(SelectedPlug, Label);
            // The created root element goes straight to the shared main view model to be opened.
            MainViewModel.I.OpenElement(newRootElement);
        }
        private void MoreInfo_Execute()
        {
            SelectedPlug.HelpInfo.OpenHelpPage();
        }
        private string[] SearchController_GetSearchStrings(object arg)
        {
            ElementPlug plug = (ElementPlug)arg;
            return new[] { plug.Label };
        }
        private void SetupPlugsView()
        {
            // No sort is added to this view here. Ordering is added through
            // SearchController.CollectionView in SetupSearchController.
            PlugsView = CollectionViewSource.GetDefaultView(SelectedGroup.Plugs);
        }
        private void SetupSearchController()
        {
            // Only search strings are supplied, with no add-filter callback, unlike the component
            // dialog's controller.
            SearchController = new SourceController(PlugsView, SearchController_GetSearchStrings);
            // Higher Priority comes first, and ties are ordered by Label. For example, priorities
            // 2 and 5 put the 5 first, and two plugs at 5 are ordered alphabetically.
            SearchController.CollectionView.SortDescriptions.Add(new SortDescription(nameof(ElementPlug.Priority), ListSortDirection.Descending));
            SearchController.CollectionView.SortDescriptions.Add(new SortDescription(nameof(ElementPlug.Label), ListSortDirection.Ascending));
            SearchController.ApplyFilters();
        }

        #region Bindable Properties
        private string label;
        public string Label
        {
            get => label;
            set
            {
                if (string.Equals(label, value))
                    return;
                label = value;
                OnPropertyChanged(nameof(Label));
            }
        }

        private NewElementPlugGroup selectedGroup;
        public NewElementPlugGroup SelectedGroup
        {
            get => selectedGroup;
            set
            {
                if (Equals(selectedGroup, value))
                    return;
                selectedGroup = value;
                OnPropertyChanged(nameof(SelectedGroup));
                SetupPlugsView();
                SetupSearchController();
                AutoSelectFirstPlug();
            }
        }

        private ElementPlug selectedPlug;
        public ElementPlug SelectedPlug
        {
            get => selectedPlug;
            set
            {
                if (Equals(selectedPlug, value))
                    return;
                selectedPlug = value;
                OnPropertyChanged(nameof(SelectedPlug));
                // Replaces whatever label the user typed each time the plug changes. It becomes
                // null when the selection is cleared, which disables CreateElement.
                Label = SelectedPlug?.Label;
            }
        }

        private ICollectionView plugGroupsView;
        public ICollectionView PlugGroupsView
        {
            get => plugGroupsView;
            set
            {
                if (Equals(plugGroupsView, value))
                    return;
                plugGroupsView = value;
                OnPropertyChanged(nameof(PlugGroupsView));
            }
        }

        private ICollectionView plugsView;
        public ICollectionView PlugsView
        {
            get => plugsView;
            set
            {
                if (Equals(plugsView, value))
                    return;
                plugsView = value;
                OnPropertyChanged(nameof(PlugsView));
            }
        }

        private SourceController searchController;
        public SourceController SearchController
        {
            get => searchController;
            set
            {
                if (Equals(searchController, value))
                    return;
                searchController = value;
                OnPropertyChanged(nameof(SearchController));
            }
        }
        #endregion

        #region Bindable Commands
        public RelayCommand CreateElement { get; }
        public RelayCommand MoreInfo { get; }
        #endregion
    }
}
