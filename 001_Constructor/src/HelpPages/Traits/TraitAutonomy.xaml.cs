/*
 * The Autonomy help page in Traits and Buffs, order 3; the constructor builds it from XAML.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Autonomy", Category = "Traits and Buffs", Order = 3)]
	public partial class TraitAutonomy : UserControl
	{
		public TraitAutonomy()
		{
			InitializeComponent ();
		}
	}
}
