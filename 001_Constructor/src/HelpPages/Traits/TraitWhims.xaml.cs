/*
 * Help page control built from its XAML, tagged Whims under Traits and Buffs, order 2.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Whims", Category = "Traits and Buffs", Order = 2)]
	public partial class TraitWhims : UserControl
	{
		public TraitWhims()
		{
			InitializeComponent ();
		}
	}
}
