/*
 * Help page built from its XAML, tagged Aspirations under Objectives and Aspirations, order 2,
 * whose click handler switches HelpWindow to the page keyed ObjectiveSets.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;
using Constructor.Views;

namespace Constructor.HelpPages.ObjectiveSets
{
	[HelpPage (Label = "Aspirations", Category = "Objectives and Aspirations", Order = 2)]
	public partial class AspirationTracks : UserControl
	{
		public AspirationTracks ()
		{
			InitializeComponent ();
		}

		private void ObjectiveButtons_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("ObjectiveSets");
		}
	}
}
