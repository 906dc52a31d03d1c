/*
 * Help page control built from its XAML, tagged Sim Filters in category Situations, order 2.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Situations
{
	[HelpPage (Label = "Sim Filters", Category = "Situations", Order = 2)]
	public partial class SimFilters : UserControl
	{
		public SimFilters ()
		{
			InitializeComponent ();
		}
	}
}
