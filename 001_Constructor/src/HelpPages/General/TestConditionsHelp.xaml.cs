/*
 * Help page control built from its XAML, tagged Test Conditions in category General, order 2.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.General
{
	[HelpPage (Label = "Test Conditions", Category = "General", Order = 2)]
	public partial class TestConditionsHelp : UserControl
	{
		public TestConditionsHelp ()
		{
			InitializeComponent ();
		}
	}
}
