using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Constructor.Views;

namespace Constructor.HelpPages.CommonBlocks
{
	public partial class AddComponentBlock : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Both names stay UNDEFINED until the host page sets them.
		/// </summary>
		private string _categoryName = "UNDEFINED";
		private string _plugName = "UNDEFINED";

		public AddComponentBlock ()
		{
			InitializeComponent ();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string CategoryName
		{
			get => _categoryName;
			set
			{
				// An ordinal match returns early, so an equal value raises no PropertyChanged. A
				// difference in casing still counts as a change.
				if (string.Equals (_categoryName, value, System.StringComparison.Ordinal))
					return;
				_categoryName = value;
				OnPropertyChanged ();
			}
		}

		public string PlugName
		{
			get => _plugName;
			set
			{
				// Same rule as CategoryName: an unchanged value raises no event.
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
			// Links to the Components page by its string name.
			HelpWindow.SetPage ("ComponentsHelp");
		}
	}
}
