/*
 * Help page control built from its XAML, tagged Loot in category Loot Actions, order 1.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Loots
{
	[HelpPage(Label = "Loot", Category = "Loot Actions", Order = 1)]
	public partial class LootsHelp : UserControl
	{
		public LootsHelp ()
		{
			InitializeComponent ();
		}
	}
}
