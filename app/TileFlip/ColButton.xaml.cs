/*
 * A user control whose code does nothing beyond loading its XAML-declared content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace TileFlip
{
    public partial class ColButton : UserControl
    {
        public ColButton()
        {
            // Named child fields stay null until this call builds the markup.
            InitializeComponent();
        }
    }
}
