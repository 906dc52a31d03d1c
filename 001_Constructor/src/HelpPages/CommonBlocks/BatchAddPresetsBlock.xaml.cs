/*
 * Help-page block that exposes a bindable ListName with change notification and, on a button
 * click, asks the help window to show the page named "ElementsHelp".
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Constructor.Views;

namespace Constructor.HelpPages.CommonBlocks
{
    /// <summary>
    /// Interaction logic for BatchAddPresetsBlock.xaml
    /// </summary>
    public partial class BatchAddPresetsBlock : UserControl, INotifyPropertyChanged
    {
        public BatchAddPresetsBlock()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string _ListName;
        public string ListName
        {
            get { return _ListName; }
            set
            {
                // Ordinal comparison means only an exact character change raises PropertyChanged;
                // setting the same text again, or null over null, does nothing.
                if (string.Equals(_ListName, value, StringComparison.Ordinal)) return;
                _ListName = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the ListName setter raises the
        /// event for "ListName".
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private void ButtonBase_OnClick(object sender, RoutedEventArgs e)
        {
            HelpWindow.SetPage("ElementsHelp");
        }
    }
}
