#pragma warning disable 1591

namespace DragAndDrop {
    public partial class DragandDrop : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard rotation;
        
        internal System.Windows.Media.Animation.Storyboard Timer_GameCanvas;
        
        internal System.Windows.Controls.Canvas Page;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Controls.Button btnReset;
        
        internal System.Windows.Controls.ToolTip ttReset;
        
        internal System.Windows.Controls.Button btnShowAnswer;
        
        internal System.Windows.Controls.ToolTip ttShowAnswer;
        
        internal System.Windows.Controls.Button btnSubmit;
        
        internal System.Windows.Controls.ToolTip ttSubmit;
        
        internal System.Windows.Controls.Canvas aniCanvas;
        
        internal System.Windows.Shapes.Path path;
        
        internal System.Windows.Controls.Canvas StartScreen;
        
        internal System.Windows.Controls.TextBlock tblkOverView;
        
        internal System.Windows.Controls.StackPanel stpContainer;
        
        internal System.Windows.Controls.Button StartButton;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/DragAndDrop;component/DragandDrop.xaml", System.UriKind.Relative));
            this.rotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("rotation")));
            this.Timer_GameCanvas = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_GameCanvas")));
            this.Page = ((System.Windows.Controls.Canvas)(this.FindName("Page")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.btnReset = ((System.Windows.Controls.Button)(this.FindName("btnReset")));
            this.ttReset = ((System.Windows.Controls.ToolTip)(this.FindName("ttReset")));
            this.btnShowAnswer = ((System.Windows.Controls.Button)(this.FindName("btnShowAnswer")));
            this.ttShowAnswer = ((System.Windows.Controls.ToolTip)(this.FindName("ttShowAnswer")));
            this.btnSubmit = ((System.Windows.Controls.Button)(this.FindName("btnSubmit")));
            this.ttSubmit = ((System.Windows.Controls.ToolTip)(this.FindName("ttSubmit")));
            this.aniCanvas = ((System.Windows.Controls.Canvas)(this.FindName("aniCanvas")));
            this.path = ((System.Windows.Shapes.Path)(this.FindName("path")));
            this.StartScreen = ((System.Windows.Controls.Canvas)(this.FindName("StartScreen")));
            this.tblkOverView = ((System.Windows.Controls.TextBlock)(this.FindName("tblkOverView")));
            this.stpContainer = ((System.Windows.Controls.StackPanel)(this.FindName("stpContainer")));
            this.StartButton = ((System.Windows.Controls.Button)(this.FindName("StartButton")));
        }
    }
}

#pragma warning restore 1591
