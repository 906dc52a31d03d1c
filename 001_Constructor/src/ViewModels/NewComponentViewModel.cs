/*
 * Drives the dialog for adding a child component under a node. Setting ParentNode groups the plugs
 * that node accepts by GroupLabel, wraps the groups in a sorted view and selects the first one.
 * Selecting a group rebuilds the plug view and wraps it in a SourceController whose filter asks
 * each plug whether it may be added to ParentNode. It then selects the first plug left in the
 * view. Both commands stay disabled while no plug is selected, so ParentNode must be set before
 * anything else, because every later step reads it.
 */
using Constructor.Components;
using Constructor.Interfaces;
using Constructor.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Constructor.ViewModels
{
    public class NewComponentViewModel : ObservableObject
    {
        /// <summary>
        /// Node that receives new components: its accepted plugs define PlugGroups, and it is the
        /// argument to each plug's ShouldAdd filter.
        /// </summary>
        private IHasCompos parentNode;
        private NewComponentPlugGroup selectedGroup;
        private string label;
        private IEnumerable<NewComponentPlugGroup> plugGroups;
        private ICollectionView plugGroupsView;
        private ICollectionView plugsView;
        private SourceController searchController;
        private CompoPlugBase selectedPlug;

        public NewComponentViewModel()
        {
            // CanExecute reads SelectedPlug, so creation stays disabled whenever
            // AutoSetPlugToFirst finds an empty view and stores null. Label is not required here.
            CreateComponent = new RelayCommand(CreateComponent_Execute, () => SelectedPlug != null);
            MoreInfo = new RelayCommand(MoreInfo_Execute, () => SelectedPlug != null);
        }

        public RelayCommand CreateComponent { get; }
        public string Label
        {
            get => label;
            set
            {
                // The static string.Equals handles null on either side, and returning early avoids
                // raising PropertyChanged when nothing changed.
                if (string.Equals(label, value))
                    return;
                label = value;
                OnPropertyChanged(nameof(Label));
            }
        }
        public RelayCommand MoreInfo { get; }
        public IHasCompos ParentNode
        {
            get => parentNode;
            set
            {
                if (Equals(parentNode, value))
                    return;
                parentNode = value;
                OnPropertyChanged(nameof(ParentNode));
                // Order matters: the groups are rebuilt from the new node before the view wraps
                // them, and SelectedGroup is set last so its setter builds the plug view and
                // search controller from the new groups.
                SetupPlugGroups();
                SetupPlugGroupsView();
                // If the node accepts no plugs, SelectedGroup keeps its previous value, which may
                // belong to the former parent node.
                if (PlugGroups.Any())
                {
                    // Takes the first group in the view's sorted order, not the order the groups
                    // were built in.
                    SelectedGroup = PlugGroupsView.Cast<NewComponentPlugGroup>().FirstOrDefault();
                }
            }
        }
        public IEnumerable<NewComponentPlugGroup> PlugGroups
        {
            get => plugGroups;
            private set
            {
                if (Equals(plugGroups, value))
                    return;
                plugGroups = value;
                OnPropertyChanged(nameof(PlugGroups));
            }
        }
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
        public NewComponentPlugGroup SelectedGroup
        {
            get => selectedGroup;
            set
            {
                if (Equals(selectedGroup, value))
                    return;
                selectedGroup = value;
                OnPropertyChanged(nameof(SelectedGroup));
                // The controller is given PlugsView and runs ApplyFilters before the first plug is
                // taken from the view, so that selection happens after filtering. Precondition:
                // value must not be null, because SetupPlugsView reads SelectedGroup.Plugs.
                SetupPlugsView();
                SetupSearchController();
                AutoSetPlugToFirst();
            }
        }
        public CompoPlugBase SelectedPlug
        {
            get => selectedPlug;
            set
            {
                if (Equals(selectedPlug, value))
                    return;
                selectedPlug = value;
                OnPropertyChanged(nameof(SelectedPlug));
            }
        }

        /// <summary>
        /// FirstOrDefault yields null for an empty view, which disables both commands.
        /// </summary>
        private void AutoSetPlugToFirst() => SelectedPlug = PlugsView.Cast<CompoPlugBase>().FirstOrDefault();

        private void CreateComponent_Execute()
        {
            // Label may be null or empty here. It is passed to the creator and is copied to
            // UserLabel only when it has text.
            Components.Component newComponent = CompoCreatorUtil.CreateUserCompo(ParentNode, SelectedPlug, Label);
            if (!string.IsNullOrEmpty(Label)) newComponent.UserLabel = Label;
            // Reapplying the filters asks each plug's ShouldAdd again against ParentNode now that
            // the new component has been created.
            SearchController.ApplyFilters();
        }

        private void MoreInfo_Execute()
        {
            SelectedPlug.CompoHelp.OpenHelpPage();
        }
        private string[] SearchController_GetSearchStrings(object arg)
        {
            // The controller only sees items of PlugsView, which are the CompoPlugBase entries of
            // SelectedGroup.Plugs, so the cast holds for those.
            CompoPlugBase plug = (CompoPlugBase)arg;
            return new[] { plug.Label };
        }
        private bool SearchController_ShouldAdd(object obj)
        {
            CompoPlugBase plug = (CompoPlugBase)obj;
            return plug.ShouldAdd(ParentNode);
        }
        private void SetupPlugGroups()
        {
            List<NewComponentPlugGroup> groups = new List<NewComponentPlugGroup>();
            // Groups keep the order in which each GroupLabel is first seen. For example, plugs
            // labelled A, B, A give group A with two plugs, then group B with one.
            foreach (CompoPlugBase plug in ParentNode.GetAcceptedComponentPlugs())
            {
                NewComponentPlugGroup group = groups.FirstOrDefault(x => x.Label == plug.GroupLabel);
                if (group == null)
                    group = groups.AddAndReturn(new NewComponentPlugGroup { Label = plug.GroupLabel });
                group.Plugs.Add(plug);
            }
            PlugGroups = groups;
        }
        private void SetupPlugGroupsView()
        {
            // SetupPlugGroups always assigns a new list, so GetDefaultView returns a new view for
            // each parent node and the sort descriptions below start from an empty set.
            PlugGroupsView = CollectionViewSource.GetDefaultView(PlugGroups);
            PlugGroupsView.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));
            PlugGroupsView.SortDescriptions.Add(new SortDescription(nameof(NewComponentPlugGroup.Label), ListSortDirection.Ascending));
        }
        private void SetupPlugsView()
        {
            PlugsView = CollectionViewSource.GetDefaultView(SelectedGroup.Plugs);
            PlugsView.SortDescriptions.Add(new SortDescription(nameof(CompoPlugBase.Label), ListSortDirection.Ascending));
        }
        private void SetupSearchController()
        {
            // Each group gets its own controller, which replaces the previous one. It is wired to
            // the plug-level search strings and the ShouldAdd filter.
            SearchController = new SourceController(PlugsView, SearchController_GetSearchStrings, SearchController_ShouldAdd);
            SearchController.ApplyFilters();
        }
    }
}
