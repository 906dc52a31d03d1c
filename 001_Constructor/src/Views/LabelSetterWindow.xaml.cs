/*
 * Opens a modal rename dialog bound to a new label setter view model, and the view model closes
 * the window by raising CallClose.
 */
using System.Windows;
using Constructor.Interfaces;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Renames an element or component.
    /// </summary>
    public partial class LabelSetterWindow : Window
    {
        public LabelSetterWindow()
        {
            InitializeComponent();
        }

        public static void Open(IHasSettableLabel labelledObject, Window owner)
        {
            var viewModel = new LabelSetterViewModel { LabelledObject = labelledObject };
            var window = new LabelSetterWindow { Owner = owner, DataContext = viewModel };
            viewModel.CallClose += window.Close;
            // ShowDialog blocks until the window closes, so Open returns only after the dialog is
            // gone.
            window.ShowDialog();
        }
    }
}
