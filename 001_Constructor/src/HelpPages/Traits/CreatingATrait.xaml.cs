/*
 * A help page on creating a trait in the Traits and Buffs category, order 1, built from its XAML.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Creating A Trait", Category = "Traits and Buffs", Order = 1)]
	public partial class CreatingATrait : UserControl
	{
		public CreatingATrait()
		{
			InitializeComponent ();
		}
	}
}
