using System.Windows.Controls;

namespace Constructor.Views
{
    /// <summary>
    /// Edits a boolean property.
    /// </summary>
    public partial class BooleanControl : UserControl
    {
        public BooleanControl()
        {
            InitializeComponent();
        }
    }
}
