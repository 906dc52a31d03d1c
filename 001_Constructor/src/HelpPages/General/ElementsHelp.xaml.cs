/*
 * Help page control built from its XAML, tagged Elements in category General, order 0.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.General
{
	[HelpPage (Label = "Elements", Category = "General", Order = 0)]
	public partial class ElementsHelp : UserControl
	{
		public ElementsHelp ()
		{
			InitializeComponent ();
		}
	}
}
