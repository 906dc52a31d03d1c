/*
 * Help page built from its XAML, tagged Situations in its own category, order 1; two click
 * handlers send HelpWindow to the pages keyed SimFilters and GoaledEvents, both also in category
 * Situations.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;
using Constructor.Views;

namespace Constructor.HelpPages.Situations
{
	[HelpPage (Label = "Situations", Category = "Situations", Order = 1)]
	public partial class Situations : UserControl
	{
		public Situations ()
		{
			InitializeComponent ();
		}

		private void SimFilterButton_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("SimFilters");
		}

		private void GoaledEventsButton_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("GoaledEvents");
		}
	}
}
