/*
 * Lets the user pick an element from the current project and store it as a node reference in an
 * ObjectProp. ElementPlugs lists the allowed plugs, and when it holds exactly one, that plug is
 * selected at once. Selecting a plug searches Projects.Project.I for elements with that plug,
 * sorts them by Label and wraps the view in a SourceController that searches Label. SelectElement
 * writes the first selected element as a SerializableNodeReference. SelectAll only raises
 * CallSelectAll when AllowMultiple is set.
 */
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.Utilities;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;

namespace Constructor.ViewModels
{
    public class SelectElementViewModel : ObservableObject
    {
        public SelectElementViewModel()
        {
            // Enabled only while SelectedElements has a first item.
            SelectElement = new RelayCommand(SelectElement_Execute, () => SelectedElement != null);
            SelectAll = new RelayCommand(SelectAll_Execute);
        }
        /// <summary>
        /// Lets the caller supply the select behaviour. SelectAll is left null with this overload.
        /// </summary>
        public SelectElementViewModel(RelayCommand selectElementCommand)
        {
            SelectElement = selectElementCommand;
        }

        private void SelectAll_Execute()
        {
            if (!AllowMultiple)
                return;
            CallSelectAll?.Invoke();
        }
        private void SelectElement_Execute()
        {
            // Only the first element is stored even when several are selected. The cast requires
            // the element to be a ProjectNode, or it throws InvalidCastException.
            Property.Value = new SerializableNodeReference((ProjectNode)SelectedElement);
        }
        private void SetupElementsView()
        {
            // The whole project tree is searched again each time the plug changes.
            IEnumerable<Element> elements = GetElementUtil.SearchTreeForElementsWithPlug(Projects.Project.I, SelectedPlug);
            ElementsView = CollectionViewSource.GetDefaultView(elements);
            ElementsView.SortDescriptions.Add(new SortDescription(nameof(Element.Label), ListSortDirection.Ascending));
        }
        private void SetupSearchController()
        {
            // Only search strings are supplied here, with no extra filters.
            SearchController = new SourceController
            {
                CollectionView = ElementsView,
                GetSearchStrings = obj =>
                {
                    Element element = (Element)obj;
                    return new[] { element.Label };
                }
            };
            SearchController.ApplyFilters();
        }

        #region Bindable Commands
        public RelayCommand SelectElement { get; }
        #endregion

        private bool allowMultiple;
        public bool AllowMultiple
        {
            get => allowMultiple;
            set
            {
                if (allowMultiple == value)
                    return;
                allowMultiple = value;
                OnPropertyChanged(nameof(AllowMultiple));
            }
        }
        public event System.Action CallSelectAll;
        private List<ElementPlug> elementPlugs;
        public List<ElementPlug> ElementPlugs
        {
            get => elementPlugs;
            set
            {
                if (Equals(elementPlugs, value))
                    return;
                elementPlugs = value;
                OnPropertyChanged(nameof(ElementPlugs));
                // With exactly one plug no choice is needed. With several, SelectedPlug stays as
                // it was until the user picks. Precondition: value must not be null.
                if (elementPlugs.Count() == 1)
                    SelectedPlug = elementPlugs[0];
            }
        }
        private ICollectionView elementsView;
        public ICollectionView ElementsView
        {
            get => elementsView;
            set
            {
                if (Equals(elementsView, value))
                    return;
                elementsView = value;
                OnPropertyChanged(nameof(ElementsView));
            }
        }
        private string[] excludedTags;
        public string[] ExcludedTags
        {
            get => excludedTags;
            set
            {
                if (Equals(excludedTags, value))
                    return;
                excludedTags = value;
                OnPropertyChanged(nameof(ExcludedTags));
            }
        }
        private ObjectProp property;
        public ObjectProp Property
        {
            get => property;
            set
            {
                if (Equals(property, value))
                    return;
                property = value;
                OnPropertyChanged(nameof(Property));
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
        private RelayCommand selectAll;
        public RelayCommand SelectAll
        {
            get => selectAll;
            set
            {
                if (Equals(selectAll, value))
                    return;
                selectAll = value;
                OnPropertyChanged(nameof(SelectAll));
            }
        }
        /// <summary>
        /// Null when SelectedElements is null or empty.
        /// </summary>
        public Element SelectedElement => SelectedElements?.FirstOrDefault();
        private IEnumerable<Element> selectedElements;
        public IEnumerable<Element> SelectedElements
        {
            get => selectedElements;
            set
            {
                if (Equals(selectedElements, value))
                    return;
                selectedElements = value;
                // SelectedElement is derived from this sequence, so its change is announced too.
                OnPropertyChanged(nameof(SelectedElement));
                OnPropertyChanged(nameof(SelectedElements));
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
                // The element view is rebuilt before the controller so that the controller wraps
                // the new view, not the one for the previous plug.
                SetupElementsView();
                SetupSearchController();
            }
        }
    }
}
