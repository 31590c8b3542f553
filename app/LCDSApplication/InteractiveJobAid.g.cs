#pragma warning disable 1591

namespace LCDSApplication {
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.UserControl uCtrlInteractiveJobAid;
        
        internal System.Windows.Controls.ScrollViewer scrollCanvas;
        
        internal System.Windows.Controls.Canvas cnQuestion;
        
        internal System.Windows.Controls.Canvas cnResetButton;
        
        internal System.Windows.Controls.Button resetButton;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/LCDSApplication;component/InteractiveJobAid.xaml", System.UriKind.Relative));
            this.uCtrlInteractiveJobAid = ((System.Windows.Controls.UserControl)(this.FindName("uCtrlInteractiveJobAid")));
            this.scrollCanvas = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrollCanvas")));
            this.cnQuestion = ((System.Windows.Controls.Canvas)(this.FindName("cnQuestion")));
            this.cnResetButton = ((System.Windows.Controls.Canvas)(this.FindName("cnResetButton")));
            this.resetButton = ((System.Windows.Controls.Button)(this.FindName("resetButton")));
        }
    }
}

#pragma warning restore 1591
