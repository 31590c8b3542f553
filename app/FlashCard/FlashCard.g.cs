#pragma warning disable 1591

namespace FlashCard {
    public partial class FlashCard : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard Timer_StartTimer;
        
        internal System.Windows.Media.Animation.Storyboard Timer_UpdateMilliSeconds;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Controls.TextBlock progressBar_Title;
        
        internal System.Windows.Shapes.Rectangle progressBar_Back;
        
        internal System.Windows.Shapes.Rectangle progressBar_Front;
        
        internal System.Windows.Controls.TextBlock timer_Header_Text;
        
        internal System.Windows.Controls.TextBlock minute_Timer;
        
        internal System.Windows.Controls.TextBlock millisecond_Timer;
        
        internal System.Windows.Shapes.Rectangle HighlightRect;
        
        internal System.Windows.Controls.ContentControl ccBigFlap;
        
        internal System.Windows.Controls.Canvas BigFlap;
        
        internal System.Windows.Controls.TextBlock textBlockStatement;
        
        internal System.Windows.Controls.Image imgArrow;
        
        internal System.Windows.Controls.TextBlock txtFlip;
        
        internal System.Windows.Controls.TextBlock txtCongrats;
        
        internal System.Windows.Controls.Button Submit;
        
        internal System.Windows.Controls.ToolTip ttSubmit;
        
        internal System.Windows.Controls.Button Reset;
        
        internal System.Windows.Controls.ToolTip ttReset;
        
        internal System.Windows.Shapes.Rectangle gameShadow;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/FlashCard;component/FlashCard.xaml", System.UriKind.Relative));
            this.Timer_StartTimer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_StartTimer")));
            this.Timer_UpdateMilliSeconds = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_UpdateMilliSeconds")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.progressBar_Title = ((System.Windows.Controls.TextBlock)(this.FindName("progressBar_Title")));
            this.progressBar_Back = ((System.Windows.Shapes.Rectangle)(this.FindName("progressBar_Back")));
            this.progressBar_Front = ((System.Windows.Shapes.Rectangle)(this.FindName("progressBar_Front")));
            this.timer_Header_Text = ((System.Windows.Controls.TextBlock)(this.FindName("timer_Header_Text")));
            this.minute_Timer = ((System.Windows.Controls.TextBlock)(this.FindName("minute_Timer")));
            this.millisecond_Timer = ((System.Windows.Controls.TextBlock)(this.FindName("millisecond_Timer")));
            this.HighlightRect = ((System.Windows.Shapes.Rectangle)(this.FindName("HighlightRect")));
            this.ccBigFlap = ((System.Windows.Controls.ContentControl)(this.FindName("ccBigFlap")));
            this.BigFlap = ((System.Windows.Controls.Canvas)(this.FindName("BigFlap")));
            this.textBlockStatement = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockStatement")));
            this.imgArrow = ((System.Windows.Controls.Image)(this.FindName("imgArrow")));
            this.txtFlip = ((System.Windows.Controls.TextBlock)(this.FindName("txtFlip")));
            this.txtCongrats = ((System.Windows.Controls.TextBlock)(this.FindName("txtCongrats")));
            this.Submit = ((System.Windows.Controls.Button)(this.FindName("Submit")));
            this.ttSubmit = ((System.Windows.Controls.ToolTip)(this.FindName("ttSubmit")));
            this.Reset = ((System.Windows.Controls.Button)(this.FindName("Reset")));
            this.ttReset = ((System.Windows.Controls.ToolTip)(this.FindName("ttReset")));
            this.gameShadow = ((System.Windows.Shapes.Rectangle)(this.FindName("gameShadow")));
            this.StartScreen = ((System.Windows.Controls.Canvas)(this.FindName("StartScreen")));
            this.tblkOverView = ((System.Windows.Controls.TextBlock)(this.FindName("tblkOverView")));
            this.stpContainer = ((System.Windows.Controls.StackPanel)(this.FindName("stpContainer")));
            this.StartButton = ((System.Windows.Controls.Button)(this.FindName("StartButton")));
        }
    }
}

#pragma warning restore 1591
