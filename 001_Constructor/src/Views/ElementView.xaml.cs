/*
 * Code-behind for an element tab. Its data context is a dock header, and both buttons act on that
 * header's element: one opens the component picker for it and the other renames it.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Elements;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// The tab of an open element: its components, add component and rename.
    /// </summary>
    public partial class ElementView : UserControl
    {
        public ElementView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Read at each click, so the buttons always act on the header currently bound.
        /// </summary>
        private Element Element => ((ElementDockHeader)DataContext).Element;

        private void AddComponent_Click(object sender, RoutedEventArgs e)
        {
            // Shown modeless with the tab's window as owner, so it stays above that window while
            // several components are added.
            new NewComponentWindow
            {
                Owner = Window.GetWindow(this),
                DataContext = new NewComponentViewModel { ParentNode = Element }
            }.Show();
        }

        private void Rename_Click(object sender, RoutedEventArgs e) => LabelSetterWindow.Open(Element, Window.GetWindow(this));
    }
}
