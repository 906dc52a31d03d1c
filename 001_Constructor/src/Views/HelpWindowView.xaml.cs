/*
 * Keeps at most one help window. Open builds the window from the given pages on its first call and
 * reuses it until it closes. The tree has one expanded node per category, and each child node
 * holds its page type in Tag. Selecting a child, or calling ShowPage, puts a new instance of that
 * type in the page area.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.Views
{
    /// <summary>
    /// The help window: the pages grouped by category, ordered by Order then Label, beside the
    /// open page.
    /// </summary>
    internal partial class HelpWindowView : Window
    {
        /// <summary>
        /// Cleared by the Closed handler, so the next Open builds a fresh window from the pages
        /// then passed; while the window is open, the pages argument is ignored.
        /// </summary>
        private static HelpWindowView instance;

        private HelpWindowView(IEnumerable<(Type Type, HelpPageAttribute Info)> pages)
        {
            InitializeComponent();
            // Categories sort by the lowest Order among their pages, then by name; a category
            // holding pages with Order 5 and 1 sorts as 1.
            var groups = pages.GroupBy(page => page.Info.Category)
                .OrderBy(group => group.Min(page => page.Info.Order)).ThenBy(group => group.Key);
            foreach (var group in groups)
            {
                var node = new TreeViewItem { Header = group.Key, IsExpanded = true };
                foreach (var page in group.OrderBy(page => page.Info.Order).ThenBy(page => page.Info.Label))
                    node.Items.Add(new TreeViewItem { Header = page.Info.Label, Tag = page.Type });
                Tree.Items.Add(node);
            }
        }

        /// <summary>
        /// Shows the one help window, creating it if it is not open.
        /// </summary>
        public static HelpWindowView Open(IEnumerable<(Type Type, HelpPageAttribute Info)> pages)
        {
            if (instance == null)
            {
                instance = new HelpWindowView(pages);
                instance.Closed += (sender, e) => instance = null;
            }
            instance.Show();
            instance.Activate();
            return instance;
        }

        /// <summary>
        /// Each call creates a new page, so nothing carries over between visits; the page type
        /// needs a public parameterless constructor.
        /// </summary>
        public void ShowPage(Type pageType) => Page.Content = Activator.CreateInstance(pageType);

        private void Tree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Category nodes carry no Tag, so selecting one keeps the current page.
            if ((e.NewValue as TreeViewItem)?.Tag is Type pageType)
                ShowPage(pageType);
        }
    }
}
