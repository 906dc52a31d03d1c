/*
 * Help page control built from its XAML, tagged Components in category General, order 1.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.General
{
	[HelpPage (Label = "Components", Category = "General", Order = 1)]
	public partial class ComponentsHelp : UserControl
	{
		public ComponentsHelp ()
		{
			InitializeComponent ();
		}
	}
}
