/*
 * The Occasional Buffs help page under Traits and Buffs at order 3; the constructor loads its XAML
 * content.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Occasional Buffs", Category = "Traits and Buffs", Order = 3)]
	public partial class TraitOccasionalBuffs : UserControl
	{
		public TraitOccasionalBuffs()
		{
			InitializeComponent ();
		}
	}
}
