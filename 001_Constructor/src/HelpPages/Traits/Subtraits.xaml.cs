/*
 * The Subtraits help page, order 2 under Traits and Buffs; its constructor loads the XAML layout.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Traits
{
	[HelpPage(Label = "Subtraits", Category = "Traits and Buffs", Order = 2)]
	public partial class Subtraits : UserControl
	{
		public Subtraits()
		{
			InitializeComponent ();
		}
	}
}
