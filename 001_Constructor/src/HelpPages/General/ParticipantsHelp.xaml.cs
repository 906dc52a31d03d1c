/*
 * Help page control built from its XAML, tagged Participants in category General, order 3.
 */
using System.Windows.Controls;
using Constructor.Attributes;

namespace Constructor.HelpPages.General
{
	[HelpPage (Label = "Participants", Category = "General", Order = 3)]
	public partial class ParticipantsHelp : UserControl
	{
		public ParticipantsHelp ()
		{
			InitializeComponent ();
		}
	}
}
