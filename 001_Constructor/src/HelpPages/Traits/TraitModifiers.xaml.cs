/*
 * The Buff Modifiers help page in the Traits and Buffs category, order 3, built from its XAML
 * markup.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Buff Modifiers", Category = "Traits and Buffs", Order = 3)]
	public partial class TraitModifiers : UserControl
	{
		public TraitModifiers()
		{
			InitializeComponent ();
		}
	}
}
