/*
 * Help-page block exposing a bindable OpenText string that starts as "Open Element: Value" and
 * raises PropertyChanged when it changes.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Constructor.HelpPages.CommonBlocks
{
    public partial class OpenElementBlock : UserControl,  INotifyPropertyChanged
    {
        public OpenElementBlock()
        {
            InitializeComponent();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private string _openText = "Open Element: Value";
        public string OpenText {
            get { return _openText; }
            set
            {
                // Ordinal equality skips the event when the new text matches exactly, so bindings
                // refresh only on a real change.
                if (string.Equals(_openText, value, StringComparison.Ordinal)) return;
                _openText = value;
                OnPropertyChanged();
            }
        }

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
