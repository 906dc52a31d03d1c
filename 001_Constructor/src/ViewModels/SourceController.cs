using System;
using System.ComponentModel;
using System.Linq;

namespace Constructor.ViewModels
{
    /// <summary>
    /// Filters a collection view by the search text and by optional extra tests.
    /// </summary>
    public class SourceController : ObservableObject
    {
        /// <summary>
        /// Held as object, so that filtering without a view never loads the WPF view types.
        /// </summary>
        private object collectionView;
        private string searchText;

        public SourceController() { }

        public SourceController(ICollectionView collectionView, Func<object, string[]> getSearchStrings)
        {
            CollectionView = collectionView;
            GetSearchStrings = getSearchStrings;
        }

        public SourceController(ICollectionView collectionView, Func<object, string[]> getSearchStrings, Func<object, bool> shouldAdd)
            : this(collectionView, getSearchStrings)
        {
            ShouldAdd = shouldAdd;
        }

        /// <summary>
        /// Further tests an item must pass, besides ShouldAdd and the search text.
        /// </summary>
        public Func<object, bool>[] AdditionalFilters { get; set; }

        /// <summary>
        /// May be null (no project open); filtering then does nothing.
        /// </summary>
        public ICollectionView CollectionView
        {
            get => (ICollectionView)collectionView;
            set => collectionView = value;
        }

        public Func<object, string[]> GetSearchStrings { get; set; }

        public Func<object, bool> ShouldAdd { get; set; }

        public string SearchText
        {
            get => searchText;
            set
            {
                if (string.Equals(searchText, value, StringComparison.Ordinal))
                    return;
                searchText = value;
                OnPropertyChanged(nameof(SearchText));
                ApplyFilters();
            }
        }

        public void ApplyFilters()
        {
            if (collectionView != null)
                SetFilter();
        }

        /// <summary>
        /// An item passes when ShouldAdd and every additional filter accept it and, for a non-blank
        /// search text, one of its search strings contains the text, ignoring case.
        /// </summary>
        public bool Matches(object item)
        {
            if (ShouldAdd != null && !ShouldAdd(item))
                return false;
            if (AdditionalFilters != null && AdditionalFilters.Any(filter => !filter(item)))
                return false;
            if (string.IsNullOrWhiteSpace(SearchText))
                return true;
            string text = SearchText.Trim();
            return GetSearchStrings?.Invoke(item)?.Any(s => s != null && s.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0) == true;
        }

        private void SetFilter()
        {
            CollectionView.Filter = Matches;
            CollectionView.Refresh();
        }
    }
}
