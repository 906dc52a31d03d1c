using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constructor.Elements;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Chooses one existing element, or several for a batch add; closes once the choice is
    /// applied.
    /// </summary>
    public partial class SelectElementWindow : Window
    {
        public SelectElementWindow()
        {
            InitializeComponent();
        }

        private void Elements_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((SelectElementViewModel)DataContext).SelectedElements = Elements.SelectedItems.Cast<Element>().ToList();
        }

        /// <summary>
        /// Closes once the button's command, which runs after this handler, is done.
        /// </summary>
        private void Select_Click(object sender, RoutedEventArgs e) => Dispatcher.BeginInvoke(new Action(Close));

        private void Window_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is SelectElementViewModel viewModel)
                viewModel.CallSelectAll += Elements.SelectAll;
        }
    }
}
