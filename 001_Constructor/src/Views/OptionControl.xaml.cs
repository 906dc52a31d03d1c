using System.Windows.Controls;

namespace Constructor.Views
{
    /// <summary>
    /// Chooses one of an option plug's options.
    /// </summary>
    public partial class OptionControl : UserControl
    {
        public OptionControl()
        {
            InitializeComponent();
        }
    }
}
