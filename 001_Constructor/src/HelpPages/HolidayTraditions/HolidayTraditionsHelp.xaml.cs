/*
 * Help page built from its XAML, tagged Holiday Traditions in its own category, order 1, whose
 * click handler asks HelpWindow to show the page keyed SituationGoals.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;
using Constructor.Views;

namespace Constructor.HelpPages.HolidayTraditions
{
	[HelpPage (Label = "Holiday Traditions", Category = "Holiday Traditions", Order = 1)]
	public partial class HolidayTraditionsHelp : UserControl
	{
		public HolidayTraditionsHelp ()
		{
			InitializeComponent ();
		}

		private void SituationGoalsButton_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("SituationGoals");
		}
	}
}
