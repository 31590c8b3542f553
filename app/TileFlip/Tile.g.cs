#pragma warning disable 1591

namespace TileFlip {
    public partial class Tile : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard flap_Animation;
        
        internal System.Windows.Controls.Canvas flap;
        
        internal System.Windows.Media.ImageBrush flap_Background_Image;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/tileflip;component/Tile.xaml", System.UriKind.Relative));
            this.flap_Animation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap_Animation")));
            this.flap = ((System.Windows.Controls.Canvas)(this.FindName("flap")));
            this.flap_Background_Image = ((System.Windows.Media.ImageBrush)(this.FindName("flap_Background_Image")));
        }
    }
}

#pragma warning restore 1591
