using System.Windows.Controls;

namespace Constructor.Views
{
    /// <summary>
    /// Edits a string or text property.
    /// </summary>
    public partial class TextControl : UserControl
    {
        public TextControl()
        {
            InitializeComponent();
        }
    }
}
