/*
 * Help page built from its XAML, tagged Goaled Events in category Situations, order 2, whose click
 * handler asks HelpWindow to show the page keyed SituationGoals.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;
using Constructor.Views;

namespace Constructor.HelpPages.Situations
{
	[HelpPage (Label = "Goaled Events", Category = "Situations", Order = 2)]
	public partial class GoaledEvents : UserControl
	{
		public GoaledEvents ()
		{
			InitializeComponent ();
		}

		private void SituationGoalsButton_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("SituationGoals");
		}
	}
}
