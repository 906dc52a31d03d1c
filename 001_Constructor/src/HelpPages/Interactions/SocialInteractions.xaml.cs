/*
 * A help page for social interactions under the Interactions category, order 1, whose constructor
 * loads its XAML content.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.Interactions
{
	[HelpPage(Label = "Social Interactions", Category = "Interactions", Order = 1)]
	public partial class SocialInteractions : UserControl
	{
		public SocialInteractions()
		{
			InitializeComponent ();
		}
	}
}
