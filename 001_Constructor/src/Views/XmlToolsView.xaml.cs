using System.Windows.Controls;

namespace Constructor.Views
{
    /// <summary>
    /// The XML tools tab; the code offers it only its title.
    /// </summary>
    public partial class XmlToolsView : UserControl
    {
        public XmlToolsView()
        {
            InitializeComponent();
        }
    }
}
