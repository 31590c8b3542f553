#pragma warning disable 1591

namespace MediaPlayer {
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Shapes.Rectangle BorderRect;
        
        internal System.Windows.Controls.Canvas transcriptCanvas;
        
        internal System.Windows.Media.Animation.Storyboard CanvasMoveRight;
        
        internal System.Windows.Media.Animation.Storyboard CanvasMoveLeft;
        
        internal System.Windows.Controls.TextBlock txtBlkTranscriptHeading;
        
        internal System.Windows.Controls.ScrollViewer transcript_scrollVwrRight;
        
        internal System.Windows.Controls.TextBlock textBlockTranscript;
        
        internal System.Windows.Controls.Grid Grid_videoTemplate;
        
        internal System.Windows.Controls.MediaElement mediaElement_video;
        
        internal System.Windows.Controls.Canvas transcript_Canvas;
        
        internal System.Windows.Media.Animation.Storyboard CanvasMoveDown;
        
        internal System.Windows.Media.Animation.Storyboard CanvasMoveUp;
        
        internal System.Windows.Shapes.Rectangle transcript_background;
        
        internal System.Windows.Controls.ScrollViewer transcript_scrollVwr;
        
        internal System.Windows.Controls.TextBlock textBlock_videoTranscript;
        
        internal System.Windows.Controls.Canvas Player_Controls;
        
        internal System.Windows.Media.Animation.Storyboard PlayerControlsHide;
        
        internal System.Windows.Media.Animation.Storyboard PlayerControlsShow;
        
        internal System.Windows.Controls.Canvas Play_Pause_Seek_Controls;
        
        internal System.Windows.Controls.Button button_video_stop;
        
        internal System.Windows.Controls.Primitives.ToggleButton toggleButton_video_playPause;
        
        internal System.Windows.Controls.Slider slider_videoScrubber;
        
        internal System.Windows.Controls.TextBlock textBlock_videoTimeDisplay;
        
        internal System.Windows.Controls.Canvas Volume_Controls;
        
        internal System.Windows.Controls.Primitives.ToggleButton toggleButton_sound;
        
        internal System.Windows.Controls.Slider slider_volume;
        
        internal System.Windows.Controls.Canvas FS_CC_Controls;
        
        internal System.Windows.Controls.Primitives.ToggleButton toggleButton_video_cc;
        
        internal System.Windows.Controls.Primitives.ToggleButton toggleButton_video_fullScreen;
        
        internal System.Windows.Controls.Primitives.ToggleButton toggleButton_video_transcript;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/MediaPlayer;component/MainPage.xaml", System.UriKind.Relative));
            this.BorderRect = ((System.Windows.Shapes.Rectangle)(this.FindName("BorderRect")));
            this.transcriptCanvas = ((System.Windows.Controls.Canvas)(this.FindName("transcriptCanvas")));
            this.CanvasMoveRight = ((System.Windows.Media.Animation.Storyboard)(this.FindName("CanvasMoveRight")));
            this.CanvasMoveLeft = ((System.Windows.Media.Animation.Storyboard)(this.FindName("CanvasMoveLeft")));
            this.txtBlkTranscriptHeading = ((System.Windows.Controls.TextBlock)(this.FindName("txtBlkTranscriptHeading")));
            this.transcript_scrollVwrRight = ((System.Windows.Controls.ScrollViewer)(this.FindName("transcript_scrollVwrRight")));
            this.textBlockTranscript = ((System.Windows.Controls.TextBlock)(this.FindName("textBlockTranscript")));
            this.Grid_videoTemplate = ((System.Windows.Controls.Grid)(this.FindName("Grid_videoTemplate")));
            this.mediaElement_video = ((System.Windows.Controls.MediaElement)(this.FindName("mediaElement_video")));
            this.transcript_Canvas = ((System.Windows.Controls.Canvas)(this.FindName("transcript_Canvas")));
            this.CanvasMoveDown = ((System.Windows.Media.Animation.Storyboard)(this.FindName("CanvasMoveDown")));
            this.CanvasMoveUp = ((System.Windows.Media.Animation.Storyboard)(this.FindName("CanvasMoveUp")));
            this.transcript_background = ((System.Windows.Shapes.Rectangle)(this.FindName("transcript_background")));
            this.transcript_scrollVwr = ((System.Windows.Controls.ScrollViewer)(this.FindName("transcript_scrollVwr")));
            this.textBlock_videoTranscript = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock_videoTranscript")));
            this.Player_Controls = ((System.Windows.Controls.Canvas)(this.FindName("Player_Controls")));
            this.PlayerControlsHide = ((System.Windows.Media.Animation.Storyboard)(this.FindName("PlayerControlsHide")));
            this.PlayerControlsShow = ((System.Windows.Media.Animation.Storyboard)(this.FindName("PlayerControlsShow")));
            this.Play_Pause_Seek_Controls = ((System.Windows.Controls.Canvas)(this.FindName("Play_Pause_Seek_Controls")));
            this.button_video_stop = ((System.Windows.Controls.Button)(this.FindName("button_video_stop")));
            this.toggleButton_video_playPause = ((System.Windows.Controls.Primitives.ToggleButton)(this.FindName("toggleButton_video_playPause")));
            this.slider_videoScrubber = ((System.Windows.Controls.Slider)(this.FindName("slider_videoScrubber")));
            this.textBlock_videoTimeDisplay = ((System.Windows.Controls.TextBlock)(this.FindName("textBlock_videoTimeDisplay")));
            this.Volume_Controls = ((System.Windows.Controls.Canvas)(this.FindName("Volume_Controls")));
            this.toggleButton_sound = ((System.Windows.Controls.Primitives.ToggleButton)(this.FindName("toggleButton_sound")));
            this.slider_volume = ((System.Windows.Controls.Slider)(this.FindName("slider_volume")));
            this.FS_CC_Controls = ((System.Windows.Controls.Canvas)(this.FindName("FS_CC_Controls")));
            this.toggleButton_video_cc = ((System.Windows.Controls.Primitives.ToggleButton)(this.FindName("toggleButton_video_cc")));
            this.toggleButton_video_fullScreen = ((System.Windows.Controls.Primitives.ToggleButton)(this.FindName("toggleButton_video_fullScreen")));
            this.toggleButton_video_transcript = ((System.Windows.Controls.Primitives.ToggleButton)(this.FindName("toggleButton_video_transcript")));
        }
    }
}

#pragma warning restore 1591
