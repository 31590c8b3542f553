#pragma warning disable 1591

namespace MediaWithKeyPoints {
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Canvas MediaPlayer;
        
        internal System.Windows.Controls.TextBlock speaker;
        
        internal System.Windows.Controls.TextBlock speakerTitle;
        
        internal System.Windows.Controls.TextBlock company;
        
        internal System.Windows.Controls.MediaElement media;
        
        internal System.Windows.Controls.Canvas cnMediaButtonCanvas;
        
        internal System.Windows.Controls.Slider sliderMediaPlayer;
        
        internal System.Windows.Controls.Button btnPlayCanvas;
        
        internal System.Windows.Controls.Canvas playCanvas;
        
        internal System.Windows.Shapes.Ellipse play_Highlight;
        
        internal System.Windows.Controls.Canvas playButton;
        
        internal System.Windows.Controls.Canvas pauseCanvas;
        
        internal System.Windows.Shapes.Ellipse pause_Highlight;
        
        internal System.Windows.Controls.Canvas pauseButton;
        
        internal System.Windows.Controls.Button btnStopCanvas;
        
        internal System.Windows.Shapes.Ellipse stop_Highlight;
        
        internal System.Windows.Shapes.Rectangle stopButton;
        
        internal System.Windows.Controls.Button btnMute_Canvas;
        
        internal System.Windows.Shapes.Ellipse mute_Highlight;
        
        internal System.Windows.Controls.Canvas muteButton;
        
        internal System.Windows.Shapes.Path mute;
        
        internal System.Windows.Controls.TextBlock media_Status;
        
        internal System.Windows.Controls.TextBlock timer;
        
        internal System.Windows.Controls.TextBlock totalTimeText;
        
        internal System.Windows.Controls.TextBlock totalTime;
        
        internal System.Windows.Controls.ScrollViewer scrollKeyPointCanvas;
        
        internal System.Windows.Controls.Canvas cnOuterKeyPoints;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/MediaWithKeyPoints;component/MediaWithKeyPoints.xaml", System.UriKind.Relative));
            this.MediaPlayer = ((System.Windows.Controls.Canvas)(this.FindName("MediaPlayer")));
            this.speaker = ((System.Windows.Controls.TextBlock)(this.FindName("speaker")));
            this.speakerTitle = ((System.Windows.Controls.TextBlock)(this.FindName("speakerTitle")));
            this.company = ((System.Windows.Controls.TextBlock)(this.FindName("company")));
            this.media = ((System.Windows.Controls.MediaElement)(this.FindName("media")));
            this.cnMediaButtonCanvas = ((System.Windows.Controls.Canvas)(this.FindName("cnMediaButtonCanvas")));
            this.sliderMediaPlayer = ((System.Windows.Controls.Slider)(this.FindName("sliderMediaPlayer")));
            this.btnPlayCanvas = ((System.Windows.Controls.Button)(this.FindName("btnPlayCanvas")));
            this.playCanvas = ((System.Windows.Controls.Canvas)(this.FindName("playCanvas")));
            this.play_Highlight = ((System.Windows.Shapes.Ellipse)(this.FindName("play_Highlight")));
            this.playButton = ((System.Windows.Controls.Canvas)(this.FindName("playButton")));
            this.pauseCanvas = ((System.Windows.Controls.Canvas)(this.FindName("pauseCanvas")));
            this.pause_Highlight = ((System.Windows.Shapes.Ellipse)(this.FindName("pause_Highlight")));
            this.pauseButton = ((System.Windows.Controls.Canvas)(this.FindName("pauseButton")));
            this.btnStopCanvas = ((System.Windows.Controls.Button)(this.FindName("btnStopCanvas")));
            this.stop_Highlight = ((System.Windows.Shapes.Ellipse)(this.FindName("stop_Highlight")));
            this.stopButton = ((System.Windows.Shapes.Rectangle)(this.FindName("stopButton")));
            this.btnMute_Canvas = ((System.Windows.Controls.Button)(this.FindName("btnMute_Canvas")));
            this.mute_Highlight = ((System.Windows.Shapes.Ellipse)(this.FindName("mute_Highlight")));
            this.muteButton = ((System.Windows.Controls.Canvas)(this.FindName("muteButton")));
            this.mute = ((System.Windows.Shapes.Path)(this.FindName("mute")));
            this.media_Status = ((System.Windows.Controls.TextBlock)(this.FindName("media_Status")));
            this.timer = ((System.Windows.Controls.TextBlock)(this.FindName("timer")));
            this.totalTimeText = ((System.Windows.Controls.TextBlock)(this.FindName("totalTimeText")));
            this.totalTime = ((System.Windows.Controls.TextBlock)(this.FindName("totalTime")));
            this.scrollKeyPointCanvas = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrollKeyPointCanvas")));
            this.cnOuterKeyPoints = ((System.Windows.Controls.Canvas)(this.FindName("cnOuterKeyPoints")));
        }
    }
}

#pragma warning restore 1591
