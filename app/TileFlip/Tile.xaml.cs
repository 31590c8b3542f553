/*
 * A user control whose constructor only builds the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;

namespace TileFlip
{
    public partial class Tile : UserControl
    {
        public Tile()
        {
            // Creates the markup's elements, so code after this call can use named children.
            InitializeComponent();
        }
    }
}
