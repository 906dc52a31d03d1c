/*
 * Help-page block with no logic beyond loading its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Constructor.HelpPages.CommonBlocks
{
    public partial class BuffFeature : UserControl
    {
        public BuffFeature()
        {
            InitializeComponent();
        }

    }
}
