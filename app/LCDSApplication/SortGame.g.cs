#pragma warning disable 1591

namespace LCDSApplication {
    public partial class NewSortGame : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard rotation;
        
        internal System.Windows.Media.Animation.Storyboard Timer_GameCanvas;
        
        internal System.Windows.Media.Animation.Storyboard Timer;
        
        internal System.Windows.Media.Animation.Storyboard Timer_GameOver;
        
        internal System.Windows.Media.Animation.Storyboard Timer_StartTimer;
        
        internal System.Windows.Media.Animation.Storyboard Timer_UpdateMilliSeconds;
        
        internal System.Windows.Media.Animation.Storyboard startup_Animation;
        
        internal System.Windows.Media.Animation.Storyboard correctBusketSelection;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames currentDropper_Animation1;
        
        internal System.Windows.Media.Animation.SplineDoubleKeyFrame destination_Busket_XValue;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames currentDropper_Animation2;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames currentDropper_Animation3;
        
        internal System.Windows.Media.Animation.Storyboard wrongBusketSelection;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames currentDropper_wrongBusketSelection;
        
        internal System.Windows.Media.Animation.SplineDoubleKeyFrame dropper_Destination_YValue;
        
        internal System.Windows.Media.Animation.Storyboard remainingDropper_Animation;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames remainingDropper1;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames remainingDropper2;
        
        internal System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames remainingDropper3;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Controls.TextBlock timer_Header_Text;
        
        internal System.Windows.Controls.TextBlock minute_Timer;
        
        internal System.Windows.Controls.TextBlock millisecond_Timer;
        
        internal System.Windows.Controls.TextBlock progressBar_Title;
        
        internal System.Windows.Shapes.Rectangle progressBar;
        
        internal System.Windows.Controls.Canvas dropper_Container;
        
        internal System.Windows.Controls.Canvas dropper4;
        
        internal System.Windows.Controls.TextBlock dropper4_Text;
        
        internal System.Windows.Controls.TextBlock dropper4_Text1;
        
        internal System.Windows.Controls.Canvas dropper3;
        
        internal System.Windows.Controls.TextBlock dropper3_Text;
        
        internal System.Windows.Controls.TextBlock dropper3_Text1;
        
        internal System.Windows.Controls.Canvas dropper2;
        
        internal System.Windows.Controls.TextBlock dropper2_Text;
        
        internal System.Windows.Controls.TextBlock dropper2_Text1;
        
        internal System.Windows.Controls.Canvas dropper1;
        
        internal System.Windows.Controls.TextBlock dropper1_Text;
        
        internal System.Windows.Controls.TextBlock dropper1_Text1;
        
        internal System.Windows.Controls.Button busket1;
        
        internal System.Windows.Media.GradientStop busket1_Text_Background_StartColor;
        
        internal System.Windows.Media.GradientStop busket1_Text_Background_EndColor;
        
        internal System.Windows.Controls.TextBlock busket1_Text;
        
        internal System.Windows.Controls.Canvas busket2_Container;
        
        internal System.Windows.Controls.Button busket2;
        
        internal System.Windows.Media.GradientStop busket2_Text_Background_StartColor;
        
        internal System.Windows.Media.GradientStop busket2_Text_Background_EndColor;
        
        internal System.Windows.Controls.TextBlock busket2_Text;
        
        internal System.Windows.Controls.Button busket3;
        
        internal System.Windows.Media.GradientStop busket3_Text_Background_StartColor;
        
        internal System.Windows.Media.GradientStop busket3_Text_Background_EndColor;
        
        internal System.Windows.Controls.TextBlock busket3_Text;
        
        internal System.Windows.Controls.Canvas answer_Reset_Panel_Container;
        
        internal System.Windows.Controls.Border brdReset;
        
        internal System.Windows.Controls.Button reset;
        
        internal System.Windows.Controls.Border brdAnswer;
        
        internal System.Windows.Controls.Button answer;
        
        internal System.Windows.Shapes.Rectangle gameOver_Shadow;
        
        internal System.Windows.Controls.Canvas resetScreen;
        
        internal System.Windows.Controls.TextBlock reset_Sreeen_Text;
        
        internal System.Windows.Controls.Button start;
        
        internal System.Windows.Controls.Canvas congratulation;
        
        internal System.Windows.Shapes.Rectangle header_Back;
        
        internal System.Windows.Controls.TextBlock congratulation_Text;
        
        internal System.Windows.Controls.TextBlock answer_Header;
        
        internal System.Windows.Controls.TextBlock game_Completed_Time_Text;
        
        internal System.Windows.Controls.Canvas category1_Answer;
        
        internal System.Windows.Controls.TextBlock category1_Answer_Header_Text;
        
        internal System.Windows.Controls.ScrollViewer scrSampleAnswer1;
        
        internal System.Windows.Controls.ItemsControl LstsampleAnswers1;
        
        internal System.Windows.Controls.Canvas category2_Answer;
        
        internal System.Windows.Controls.TextBlock category2_Answer_Header_Text;
        
        internal System.Windows.Controls.ScrollViewer scrSampleAnswer2;
        
        internal System.Windows.Controls.ItemsControl LstsampleAnswers2;
        
        internal System.Windows.Controls.Canvas category3_Answer;
        
        internal System.Windows.Controls.TextBlock category3_Answer_Header_Text;
        
        internal System.Windows.Controls.ScrollViewer scrSampleAnswer3;
        
        internal System.Windows.Controls.ItemsControl LstsampleAnswers3;
        
        internal System.Windows.Controls.Button close;
        
        internal System.Windows.Controls.Canvas cross_Button;
        
        internal System.Windows.Shapes.Rectangle gameShadow;
        
        internal System.Windows.Controls.Canvas StartScreen;
        
        internal System.Windows.Controls.TextBlock tblkOverView;
        
        internal System.Windows.Controls.StackPanel stpContainer;
        
        internal System.Windows.Controls.Button StartButton;
        
        internal System.Windows.Controls.MediaElement correctBusketSelectionSound;
        
        internal System.Windows.Controls.MediaElement wrongBusketSelectionSound;
        
        internal System.Windows.Controls.MediaElement gameOverSound;
        
        internal System.Windows.Controls.Canvas aniCanvas;
        
        internal System.Windows.Shapes.Path path;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/ClassificationGame;component/SortGame.xaml", System.UriKind.Relative));
            this.rotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("rotation")));
            this.Timer_GameCanvas = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_GameCanvas")));
            this.Timer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer")));
            this.Timer_GameOver = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_GameOver")));
            this.Timer_StartTimer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_StartTimer")));
            this.Timer_UpdateMilliSeconds = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer_UpdateMilliSeconds")));
            this.startup_Animation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("startup_Animation")));
            this.correctBusketSelection = ((System.Windows.Media.Animation.Storyboard)(this.FindName("correctBusketSelection")));
            this.currentDropper_Animation1 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("currentDropper_Animation1")));
            this.destination_Busket_XValue = ((System.Windows.Media.Animation.SplineDoubleKeyFrame)(this.FindName("destination_Busket_XValue")));
            this.currentDropper_Animation2 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("currentDropper_Animation2")));
            this.currentDropper_Animation3 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("currentDropper_Animation3")));
            this.wrongBusketSelection = ((System.Windows.Media.Animation.Storyboard)(this.FindName("wrongBusketSelection")));
            this.currentDropper_wrongBusketSelection = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("currentDropper_wrongBusketSelection")));
            this.dropper_Destination_YValue = ((System.Windows.Media.Animation.SplineDoubleKeyFrame)(this.FindName("dropper_Destination_YValue")));
            this.remainingDropper_Animation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("remainingDropper_Animation")));
            this.remainingDropper1 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("remainingDropper1")));
            this.remainingDropper2 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("remainingDropper2")));
            this.remainingDropper3 = ((System.Windows.Media.Animation.DoubleAnimationUsingKeyFrames)(this.FindName("remainingDropper3")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.timer_Header_Text = ((System.Windows.Controls.TextBlock)(this.FindName("timer_Header_Text")));
            this.minute_Timer = ((System.Windows.Controls.TextBlock)(this.FindName("minute_Timer")));
            this.millisecond_Timer = ((System.Windows.Controls.TextBlock)(this.FindName("millisecond_Timer")));
            this.progressBar_Title = ((System.Windows.Controls.TextBlock)(this.FindName("progressBar_Title")));
            this.progressBar = ((System.Windows.Shapes.Rectangle)(this.FindName("progressBar")));
            this.dropper_Container = ((System.Windows.Controls.Canvas)(this.FindName("dropper_Container")));
            this.dropper4 = ((System.Windows.Controls.Canvas)(this.FindName("dropper4")));
            this.dropper4_Text = ((System.Windows.Controls.TextBlock)(this.FindName("dropper4_Text")));
            this.dropper4_Text1 = ((System.Windows.Controls.TextBlock)(this.FindName("dropper4_Text1")));
            this.dropper3 = ((System.Windows.Controls.Canvas)(this.FindName("dropper3")));
            this.dropper3_Text = ((System.Windows.Controls.TextBlock)(this.FindName("dropper3_Text")));
            this.dropper3_Text1 = ((System.Windows.Controls.TextBlock)(this.FindName("dropper3_Text1")));
            this.dropper2 = ((System.Windows.Controls.Canvas)(this.FindName("dropper2")));
            this.dropper2_Text = ((System.Windows.Controls.TextBlock)(this.FindName("dropper2_Text")));
            this.dropper2_Text1 = ((System.Windows.Controls.TextBlock)(this.FindName("dropper2_Text1")));
            this.dropper1 = ((System.Windows.Controls.Canvas)(this.FindName("dropper1")));
            this.dropper1_Text = ((System.Windows.Controls.TextBlock)(this.FindName("dropper1_Text")));
            this.dropper1_Text1 = ((System.Windows.Controls.TextBlock)(this.FindName("dropper1_Text1")));
            this.busket1 = ((System.Windows.Controls.Button)(this.FindName("busket1")));
            this.busket1_Text_Background_StartColor = ((System.Windows.Media.GradientStop)(this.FindName("busket1_Text_Background_StartColor")));
            this.busket1_Text_Background_EndColor = ((System.Windows.Media.GradientStop)(this.FindName("busket1_Text_Background_EndColor")));
            this.busket1_Text = ((System.Windows.Controls.TextBlock)(this.FindName("busket1_Text")));
            this.busket2_Container = ((System.Windows.Controls.Canvas)(this.FindName("busket2_Container")));
            this.busket2 = ((System.Windows.Controls.Button)(this.FindName("busket2")));
            this.busket2_Text_Background_StartColor = ((System.Windows.Media.GradientStop)(this.FindName("busket2_Text_Background_StartColor")));
            this.busket2_Text_Background_EndColor = ((System.Windows.Media.GradientStop)(this.FindName("busket2_Text_Background_EndColor")));
            this.busket2_Text = ((System.Windows.Controls.TextBlock)(this.FindName("busket2_Text")));
            this.busket3 = ((System.Windows.Controls.Button)(this.FindName("busket3")));
            this.busket3_Text_Background_StartColor = ((System.Windows.Media.GradientStop)(this.FindName("busket3_Text_Background_StartColor")));
            this.busket3_Text_Background_EndColor = ((System.Windows.Media.GradientStop)(this.FindName("busket3_Text_Background_EndColor")));
            this.busket3_Text = ((System.Windows.Controls.TextBlock)(this.FindName("busket3_Text")));
            this.answer_Reset_Panel_Container = ((System.Windows.Controls.Canvas)(this.FindName("answer_Reset_Panel_Container")));
            this.brdReset = ((System.Windows.Controls.Border)(this.FindName("brdReset")));
            this.reset = ((System.Windows.Controls.Button)(this.FindName("reset")));
            this.brdAnswer = ((System.Windows.Controls.Border)(this.FindName("brdAnswer")));
            this.answer = ((System.Windows.Controls.Button)(this.FindName("answer")));
            this.gameOver_Shadow = ((System.Windows.Shapes.Rectangle)(this.FindName("gameOver_Shadow")));
            this.resetScreen = ((System.Windows.Controls.Canvas)(this.FindName("resetScreen")));
            this.reset_Sreeen_Text = ((System.Windows.Controls.TextBlock)(this.FindName("reset_Sreeen_Text")));
            this.start = ((System.Windows.Controls.Button)(this.FindName("start")));
            this.congratulation = ((System.Windows.Controls.Canvas)(this.FindName("congratulation")));
            this.header_Back = ((System.Windows.Shapes.Rectangle)(this.FindName("header_Back")));
            this.congratulation_Text = ((System.Windows.Controls.TextBlock)(this.FindName("congratulation_Text")));
            this.answer_Header = ((System.Windows.Controls.TextBlock)(this.FindName("answer_Header")));
            this.game_Completed_Time_Text = ((System.Windows.Controls.TextBlock)(this.FindName("game_Completed_Time_Text")));
            this.category1_Answer = ((System.Windows.Controls.Canvas)(this.FindName("category1_Answer")));
            this.category1_Answer_Header_Text = ((System.Windows.Controls.TextBlock)(this.FindName("category1_Answer_Header_Text")));
            this.scrSampleAnswer1 = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrSampleAnswer1")));
            this.LstsampleAnswers1 = ((System.Windows.Controls.ItemsControl)(this.FindName("LstsampleAnswers1")));
            this.category2_Answer = ((System.Windows.Controls.Canvas)(this.FindName("category2_Answer")));
            this.category2_Answer_Header_Text = ((System.Windows.Controls.TextBlock)(this.FindName("category2_Answer_Header_Text")));
            this.scrSampleAnswer2 = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrSampleAnswer2")));
            this.LstsampleAnswers2 = ((System.Windows.Controls.ItemsControl)(this.FindName("LstsampleAnswers2")));
            this.category3_Answer = ((System.Windows.Controls.Canvas)(this.FindName("category3_Answer")));
            this.category3_Answer_Header_Text = ((System.Windows.Controls.TextBlock)(this.FindName("category3_Answer_Header_Text")));
            this.scrSampleAnswer3 = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrSampleAnswer3")));
            this.LstsampleAnswers3 = ((System.Windows.Controls.ItemsControl)(this.FindName("LstsampleAnswers3")));
            this.close = ((System.Windows.Controls.Button)(this.FindName("close")));
            this.cross_Button = ((System.Windows.Controls.Canvas)(this.FindName("cross_Button")));
            this.gameShadow = ((System.Windows.Shapes.Rectangle)(this.FindName("gameShadow")));
            this.StartScreen = ((System.Windows.Controls.Canvas)(this.FindName("StartScreen")));
            this.tblkOverView = ((System.Windows.Controls.TextBlock)(this.FindName("tblkOverView")));
            this.stpContainer = ((System.Windows.Controls.StackPanel)(this.FindName("stpContainer")));
            this.StartButton = ((System.Windows.Controls.Button)(this.FindName("StartButton")));
            this.correctBusketSelectionSound = ((System.Windows.Controls.MediaElement)(this.FindName("correctBusketSelectionSound")));
            this.wrongBusketSelectionSound = ((System.Windows.Controls.MediaElement)(this.FindName("wrongBusketSelectionSound")));
            this.gameOverSound = ((System.Windows.Controls.MediaElement)(this.FindName("gameOverSound")));
            this.aniCanvas = ((System.Windows.Controls.Canvas)(this.FindName("aniCanvas")));
            this.path = ((System.Windows.Shapes.Path)(this.FindName("path")));
        }
    }
}

#pragma warning restore 1591
