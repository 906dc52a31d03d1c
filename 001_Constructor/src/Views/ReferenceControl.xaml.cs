using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constructor.PropertyNodes;
using Constructor.PropertyNodes.Plugs.References;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Edits a reference through its child properties, shows what it refers to and opens the new
    /// or existing element.
    /// </summary>
    public partial class ReferenceControl : UserControl
    {
        public ReferenceControl()
        {
            InitializeComponent();
        }

        private ObjectProp Property => (ObjectProp)DataContext;

        private void Open_Click(object sender, RoutedEventArgs e)
        {
            var element = RefPlug.GetReferencedElement(Property);
            if (element != null)
                MainViewModel.I.OpenElement(element);
        }

        private void RefreshLabel() => LabelText.Text = RefPlug.GenerateLabel(Property);

        /// <summary>
        /// The label follows the child properties, whose values make it.
        /// </summary>
        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(DataContext is ObjectProp))
                return;
            foreach (var child in Property.ChildNodes.OfType<ObjectProp>())
                child.PropertyChanged += (s, args) => RefreshLabel();
            RefreshLabel();
        }
    }
}
