/*
 * Help page control built from its XAML, tagged Objectives under Objectives and Aspirations, order
 * 2.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.ObjectiveSets
{
	[HelpPage (Label = "Objectives", Category = "Objectives and Aspirations", Order = 2)]
	public partial class ObjectiveSets : UserControl
	{
		public ObjectiveSets ()
		{
			InitializeComponent ();
		}
	}
}
