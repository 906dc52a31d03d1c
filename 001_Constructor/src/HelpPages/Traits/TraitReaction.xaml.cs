/*
 * Help page built from its XAML, tagged Reactions under Traits and Buffs, order 2, whose click
 * handler asks HelpWindow to show the page keyed TestConditionsHelp.
 */
using System.Windows;
using System.Windows.Controls;
using Constructor.Attributes;
using Constructor.Views;

namespace Constructor.HelpPages.Traits
{
	[HelpPage (Label = "Reactions (Emotions and More)", Category = "Traits and Buffs", Order = 2)]
	public partial class TraitReaction : UserControl
	{
		public TraitReaction ()
		{
			InitializeComponent ();
		}

		private void TestConditionsButton_OnClick (object sender, RoutedEventArgs e)
		{
			HelpWindow.SetPage ("TestConditionsHelp");
		}
	}
}
