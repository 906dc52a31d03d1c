/*
 * The Trait Core Buffs help page, order 1 under Traits and Buffs, whose constructor loads its XAML
 * content.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Trait Core Buffs", Category = "Traits and Buffs", Order = 1)]
	public partial class TraitCoreBuffs : UserControl
	{
		public TraitCoreBuffs()
		{
			InitializeComponent ();
		}
	}
}
