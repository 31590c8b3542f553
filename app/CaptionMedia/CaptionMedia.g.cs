#pragma warning disable 1591

namespace CaptionMedia {
    public partial class captionMedia : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard Timer_GameCanvas;
        
        internal System.Windows.Media.Animation.Storyboard rotation;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Controls.Image expertImage;
        
        internal System.Windows.Controls.TextBlock text_title;
        
        internal System.Windows.Controls.TextBlock text_list;
        
        internal System.Windows.Controls.Canvas playButton;
        
        internal System.Windows.Media.GradientStop playButton_gradientStop1;
        
        internal System.Windows.Media.GradientStop playButton_gradientStop2;
        
        internal System.Windows.Controls.Canvas pauseButton;
        
        internal System.Windows.Media.GradientStop pauseButton_gradientStop1;
        
        internal System.Windows.Media.GradientStop pauseButton_gradientStop2;
        
        internal System.Windows.Media.GradientStop pauseButton_gradientStop3;
        
        internal System.Windows.Media.GradientStop pauseButton_gradientStop4;
        
        internal System.Windows.Controls.Border borderPlayPause;
        
        internal System.Windows.Controls.Button btnPlayPause;
        
        internal System.Windows.Controls.MediaElement myAudio;
        
        internal System.Windows.Controls.Border borderTranscriptText;
        
        internal System.Windows.Controls.Button btnTranscriptText;
        
        internal System.Windows.Shapes.Path arrow_transcript;
        
        internal System.Windows.Media.RotateTransform vallarioRot;
        
        internal System.Windows.Shapes.Rectangle text_transcript_space;
        
        internal System.Windows.Controls.TextBlock text_transcript1;
        
        internal System.Windows.Controls.Border borderBtnTranscript;
        
        internal System.Windows.Controls.Button btnTranscript;
        
        internal System.Windows.Controls.ScrollViewer transcript_panel;
        
        internal System.Windows.Controls.TextBlock text_transcript;
        
        internal System.Windows.Controls.Canvas aniCanvas;
        
        internal System.Windows.Shapes.Path spinner;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/CaptionMedia;component/CaptionMedia.xaml", System.UriKind.Relative));
            this.Timer_GameCanvas = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_GameCanvas")));
            this.rotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("rotation")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.expertImage = ((System.Windows.Controls.Image)(this.FindName("expertImage")));
            this.text_title = ((System.Windows.Controls.TextBlock)(this.FindName("text_title")));
            this.text_list = ((System.Windows.Controls.TextBlock)(this.FindName("text_list")));
            this.playButton = ((System.Windows.Controls.Canvas)(this.FindName("playButton")));
            this.playButton_gradientStop1 = ((System.Windows.Media.GradientStop)(this.FindName("playButton_gradientStop1")));
            this.playButton_gradientStop2 = ((System.Windows.Media.GradientStop)(this.FindName("playButton_gradientStop2")));
            this.pauseButton = ((System.Windows.Controls.Canvas)(this.FindName("pauseButton")));
            this.pauseButton_gradientStop1 = ((System.Windows.Media.GradientStop)(this.FindName("pauseButton_gradientStop1")));
            this.pauseButton_gradientStop2 = ((System.Windows.Media.GradientStop)(this.FindName("pauseButton_gradientStop2")));
            this.pauseButton_gradientStop3 = ((System.Windows.Media.GradientStop)(this.FindName("pauseButton_gradientStop3")));
            this.pauseButton_gradientStop4 = ((System.Windows.Media.GradientStop)(this.FindName("pauseButton_gradientStop4")));
            this.borderPlayPause = ((System.Windows.Controls.Border)(this.FindName("borderPlayPause")));
            this.btnPlayPause = ((System.Windows.Controls.Button)(this.FindName("btnPlayPause")));
            this.myAudio = ((System.Windows.Controls.MediaElement)(this.FindName("myAudio")));
            this.borderTranscriptText = ((System.Windows.Controls.Border)(this.FindName("borderTranscriptText")));
            this.btnTranscriptText = ((System.Windows.Controls.Button)(this.FindName("btnTranscriptText")));
            this.arrow_transcript = ((System.Windows.Shapes.Path)(this.FindName("arrow_transcript")));
            this.vallarioRot = ((System.Windows.Media.RotateTransform)(this.FindName("vallarioRot")));
            this.text_transcript_space = ((System.Windows.Shapes.Rectangle)(this.FindName("text_transcript_space")));
            this.text_transcript1 = ((System.Windows.Controls.TextBlock)(this.FindName("text_transcript1")));
            this.borderBtnTranscript = ((System.Windows.Controls.Border)(this.FindName("borderBtnTranscript")));
            this.btnTranscript = ((System.Windows.Controls.Button)(this.FindName("btnTranscript")));
            this.transcript_panel = ((System.Windows.Controls.ScrollViewer)(this.FindName("transcript_panel")));
            this.text_transcript = ((System.Windows.Controls.TextBlock)(this.FindName("text_transcript")));
            this.aniCanvas = ((System.Windows.Controls.Canvas)(this.FindName("aniCanvas")));
            this.spinner = ((System.Windows.Shapes.Path)(this.FindName("spinner")));
        }
    }
}

#pragma warning restore 1591
