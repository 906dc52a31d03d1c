using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Controls;

namespace Constructor.HelpPages.CommonBlocks
{
	public partial class AddListItemBlock : UserControl, INotifyPropertyChanged
	{
		/// <summary>
		/// Starts null, unlike the other blocks. Assigning null again raises no event.
		/// </summary>
		private string _listName;

		public AddListItemBlock ()
		{
			InitializeComponent ();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string ListName
		{
			get => _listName;
			set
			{
				// string.Equals handles null on either side, so the first non-null value always
				// notifies.
				if (string.Equals (_listName, value, System.StringComparison.Ordinal))
					return;
				_listName = value;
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
	}
}
