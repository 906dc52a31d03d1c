using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Constructor.ViewModels;

namespace Constructor.Views
{
    /// <summary>
    /// Chooses one preset, or several for a batch add; closes once the choice is applied.
    /// </summary>
    public partial class SelectPresetWindow : Window
    {
        public SelectPresetWindow()
        {
            InitializeComponent();
        }

        private SelectPresetViewModel ViewModel => (SelectPresetViewModel)DataContext;

        private void Presets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ViewModel.SelectedPresets = Presets.SelectedItems.Cast<Preset>().ToArray();
        }

        /// <summary>
        /// Closes once the button's command, which runs after this handler, is done.
        /// </summary>
        private void Select_Click(object sender, RoutedEventArgs e) => Dispatcher.BeginInvoke(new Action(Close));

        private void Window_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is SelectPresetViewModel viewModel)
                viewModel.CallSelectAll += Presets.SelectAll;
        }
    }
}
