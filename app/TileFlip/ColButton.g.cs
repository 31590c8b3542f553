#pragma warning disable 1591

namespace TileFlip {
    public partial class ColButton : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Canvas colButton;
        
        internal System.Windows.Shapes.Path colButton_Path;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/tileflip;component/ColButton.xaml", System.UriKind.Relative));
            this.colButton = ((System.Windows.Controls.Canvas)(this.FindName("colButton")));
            this.colButton_Path = ((System.Windows.Shapes.Path)(this.FindName("colButton_Path")));
        }
    }
}

#pragma warning restore 1591
