using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constructor.Components;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.Lists;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Edits a list property: its items are components, added one by one or in batches from
    /// presets or elements, and removed by selection.
    /// </summary>
    public partial class ComponentListControl : UserControl
    {
        public ComponentListControl()
        {
            InitializeComponent();
        }

        private CollectionProp Collection => (CollectionProp)DataContext;

        private ListPlug Plug => (ListPlug)Collection.Plug;

        /// <summary>
        /// One accepted plug adds its component at once; several open the component window.
        /// </summary>
        private void Add_Click(object sender, RoutedEventArgs e)
        {
            if (Plug.Limit > 0 && Collection.ChildNodes.OfType<Component>().Count() >= Plug.Limit)
                return;
            if (Plug.AcceptedPlugs.Count() == 1)
                Collection.CreateUserCompo(Plug.AcceptedPlugs.First());
            else
                new NewComponentWindow { Owner = Window.GetWindow(this), DataContext = new NewComponentViewModel { ParentNode = Collection } }.Show();
        }

        /// <summary>
        /// Each chosen element becomes a new item through the plug's batch action.
        /// </summary>
        private void BatchAddElements_Click(object sender, RoutedEventArgs e)
        {
            var info = Plug.BatchAddElements;
            var collection = Collection;
            var itemPlug = Plug.AcceptedPlugs.First();
            SelectElementViewModel viewModel = null;
            viewModel = new SelectElementViewModel(new RelayCommand(() =>
            {
                foreach (var element in viewModel.SelectedElements.ToList())
                    info.Action(collection.CreateUserCompo(itemPlug), element);
            }, () => viewModel.SelectedElement != null))
            {
                ElementPlugs = info.Plugs.ToList(),
                AllowMultiple = true
            };
            new SelectElementWindow { Owner = Window.GetWindow(this), DataContext = viewModel }.Show();
        }

        /// <summary>
        /// Each chosen preset becomes a new item through the plug's batch action.
        /// </summary>
        private void BatchAddPresets_Click(object sender, RoutedEventArgs e)
        {
            var info = Plug.BatchAddPresets;
            var collection = Collection;
            var itemPlug = Plug.AcceptedPlugs.First();
            var viewModel = new SelectPresetViewModel(false) { AllowMultiple = true };
            viewModel.SelectPreset = new RelayCommand(() =>
            {
                foreach (var preset in viewModel.SelectedPresets)
                    info.Action(collection.CreateUserCompo(itemPlug), preset);
            });
            viewModel.Directories = info.Directories;
            viewModel.ExcludedTags = info.ExcludedTags;
            new SelectPresetWindow { Owner = Window.GetWindow(this), DataContext = viewModel }.Show();
        }

        private void Help_Click(object sender, RoutedEventArgs e) => Plug.HelpInfo?.OpenHelpPage();

        private void Remove_Click(object sender, RoutedEventArgs e)
        {
            foreach (var component in Items.SelectedItems.OfType<Component>().ToList())
                component.IsRemoved = true;
        }

        /// <summary>
        /// The batch buttons show only where the list plug offers presets or elements.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(DataContext is CollectionProp))
                return;
            BatchAddPresetsButton.Visibility = Plug.BatchAddPresets.Directories?.Any() == true ? Visibility.Visible : Visibility.Collapsed;
            BatchAddElementsButton.Visibility = Plug.BatchAddElements.Plugs != null ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
