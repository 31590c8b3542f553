#pragma warning disable 1591

namespace TileFlip {
    public class RowButton : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Canvas rowButton;
        
        internal System.Windows.Shapes.Ellipse rowButton_Ellipse;
        
        internal System.Windows.Shapes.Path rowButton_Path;
        
        private bool _contentLoaded;
        
        public RowButton() {
            InitializeComponent();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/tileflip;component/RowButton.xaml", System.UriKind.Relative));
            this.rowButton = ((System.Windows.Controls.Canvas)(this.FindName("rowButton")));
            this.rowButton_Ellipse = ((System.Windows.Shapes.Ellipse)(this.FindName("rowButton_Ellipse")));
            this.rowButton_Path = ((System.Windows.Shapes.Path)(this.FindName("rowButton_Path")));
        }
    }
}

#pragma warning restore 1591
