using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Constructor.Views;

namespace Constructor.HelpPages.CommonBlocks
{
	public partial class AddElementBlock : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Stays UNDEFINED until the host page assigns PlugName.
		/// </summary>
		private string _plugName = "UNDEFINED";

		public AddElementBlock ()
		{
			InitializeComponent ();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string PlugName
		{
			get => _plugName;
			set
			{
				// Strings that are equal under ordinal comparison return early, so bindings aren't
				// notified needlessly.
				if (string.Equals (_plugName, value, System.StringComparison.Ordinal))
					return;
				_plugName = value;
				OnPropertyChanged ();
			}
		}

		// This method is called by the Set accessor of each property.
		// The CallerMemberName attribute that is applied to the optional propertyName
		// parameter causes the property name of the caller to be substituted as an argument.
		protected virtual void OnPropertyChanged ([CallerMemberName] string propertyName = null)
		{
			PropertyChanged?.Invoke (this, new PropertyChangedEventArgs (propertyName));
		}

		private void ButtonBase_OnClick (object sender, RoutedEventArgs e)
		{
			// Opens the Elements page. The string isn't checked against the ElementsHelp class.
			HelpWindow.SetPage ("ElementsHelp");
		}
	}
}
