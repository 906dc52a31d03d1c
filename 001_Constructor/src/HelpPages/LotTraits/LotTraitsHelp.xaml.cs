/*
 * Help page control built from its XAML, tagged Lot Traits in its own category, order 1.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.LotTraits
{
	[HelpPage(Label = "Lot Traits", Category = "Lot Traits", Order = 1)]
	public partial class LotTraitsHelp : UserControl
	{
		public LotTraitsHelp ()
		{
			InitializeComponent ();
		}
	}
}
