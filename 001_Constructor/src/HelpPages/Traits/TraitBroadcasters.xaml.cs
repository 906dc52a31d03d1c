/*
 * The Broadcasters help page, listed under Traits and Buffs at order 3, with content loaded from
 * XAML.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Broadcasters", Category = "Traits and Buffs", Order = 3)]
	public partial class TraitBroadcasters : UserControl
	{
		public TraitBroadcasters()
		{
			InitializeComponent ();
		}
	}
}
