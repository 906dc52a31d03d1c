/*
 * Code-behind for a control that shows a referenced element and opens it. The open button acts
 * only when the bound property's value is a node reference whose node is an element; it then asks
 * the main view model to open that element.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Elements;
using Constructor.NodeBases;
using Constructor.PropertyNodes;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Shows the element a property refers to and opens it.
    /// </summary>
    public partial class ElementReferenceControl : UserControl
    {
        public ElementReferenceControl()
        {
            InitializeComponent();
        }

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            // The data context must be an ObjectProp or the cast throws; any other value, or a
            // reference to a non-element node, makes the click do nothing.
            if (((ObjectProp)DataContext).Value is SerializableNodeReference reference && reference.Node is Element element)
                MainViewModel.I.OpenElement(element);
        }
    }
}
