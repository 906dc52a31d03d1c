/*
 * Help page control built from its XAML, tagged Situation Goals in category Situations, order 2.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Situations
{
	[HelpPage (Label = "Situation Goals", Category = "Situations", Order = 2)]
	public partial class SituationGoals : UserControl
	{
		public SituationGoals ()
		{
			InitializeComponent ();
		}
	}
}
