#pragma warning disable 1591

namespace TileFlip {
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Canvas page;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Shapes.Path page_3DEffect_Path;
        
        internal System.Windows.Shapes.Path game_Layout_Path;
        
        internal System.Windows.Controls.Canvas main;
        
        internal System.Windows.Shapes.Ellipse colButton1_Back;
        
        internal System.Windows.Shapes.Ellipse colButton2_Back;
        
        internal System.Windows.Shapes.Ellipse colButton3_Back;
        
        internal System.Windows.Shapes.Ellipse rowButton1_Back;
        
        internal System.Windows.Shapes.Ellipse rowButton2_Back;
        
        internal System.Windows.Shapes.Ellipse rowButton3_Back;
        
        internal System.Windows.Shapes.Path colButton3_Mask;
        
        internal System.Windows.Shapes.Path colButton1_Mask;
        
        internal System.Windows.Shapes.Path colButton2_Mask;
        
        internal System.Windows.Shapes.Path rowButton3_Mask;
        
        internal System.Windows.Shapes.Path rowButton2_Mask;
        
        internal System.Windows.Shapes.Path rowButton1_Mask;
        
        internal System.Windows.Shapes.Path flapConatiner_BorderPath2;
        
        internal System.Windows.Shapes.Path selectionLine_Path1;
        
        internal System.Windows.Shapes.Path selectionLine_Path2;
        
        internal System.Windows.Shapes.Path flapConatinerPath;
        
        internal System.Windows.Controls.Canvas flapConatiner;
        
        internal System.Windows.Media.Animation.Storyboard flap1_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap2_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap3_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap4_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap5_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap6_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap7_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap8_TextAnimation;
        
        internal System.Windows.Media.Animation.Storyboard flap9_TextAnimation;
        
        internal System.Windows.Controls.Button flap1_Button;
        
        internal TileFlip.Tile flap1;
        
        internal System.Windows.Controls.TextBlock flap1_Text;
        
        internal System.Windows.Controls.Border flap1_Border;
        
        internal System.Windows.Controls.Button flap2_Button;
        
        internal TileFlip.Tile flap2;
        
        internal System.Windows.Controls.TextBlock flap2_Text;
        
        internal System.Windows.Controls.Border flap2_Border;
        
        internal System.Windows.Controls.Button flap3_Button;
        
        internal TileFlip.Tile flap3;
        
        internal System.Windows.Controls.TextBlock flap3_Text;
        
        internal System.Windows.Controls.Border flap3_Border;
        
        internal System.Windows.Controls.Button flap4_Button;
        
        internal TileFlip.Tile flap4;
        
        internal System.Windows.Controls.TextBlock flap4_Text;
        
        internal System.Windows.Controls.Border flap4_Border;
        
        internal System.Windows.Controls.Button flap5_Button;
        
        internal TileFlip.Tile flap5;
        
        internal System.Windows.Controls.TextBlock flap5_Text;
        
        internal System.Windows.Controls.Border flap5_Border;
        
        internal System.Windows.Controls.Button flap6_Button;
        
        internal TileFlip.Tile flap6;
        
        internal System.Windows.Controls.TextBlock flap6_Text;
        
        internal System.Windows.Controls.Border flap6_Border;
        
        internal System.Windows.Controls.Button flap7_Button;
        
        internal TileFlip.Tile flap7;
        
        internal System.Windows.Controls.TextBlock flap7_Text;
        
        internal System.Windows.Controls.Border flap7_Border;
        
        internal System.Windows.Controls.Button flap8_Button;
        
        internal TileFlip.Tile flap8;
        
        internal System.Windows.Controls.TextBlock flap8_Text;
        
        internal System.Windows.Controls.Border flap8_Border;
        
        internal System.Windows.Controls.Button flap9_Button;
        
        internal TileFlip.Tile flap9;
        
        internal System.Windows.Controls.TextBlock flap9_Text;
        
        internal System.Windows.Controls.Border flap9_Border;
        
        internal System.Windows.Controls.Button rowButton1_TextButton;
        
        internal TileFlip.RowButton rowButton1;
        
        internal System.Windows.Controls.Button rowButton2_TextButton;
        
        internal TileFlip.RowButton rowButton2;
        
        internal System.Windows.Controls.Button rowButton3_TextButton;
        
        internal TileFlip.RowButton rowButton3;
        
        internal System.Windows.Controls.Button colButton1_TextButton;
        
        internal TileFlip.ColButton colButton1;
        
        internal System.Windows.Controls.Button colButton2_TextButton;
        
        internal TileFlip.ColButton colButton2;
        
        internal System.Windows.Controls.Button colButton3_TextButton;
        
        internal TileFlip.ColButton colButton3;
        
        internal System.Windows.Controls.Image background;
        
        internal System.Windows.Controls.Canvas congrats;
        
        internal System.Windows.Controls.TextBlock congratulation_Text_Shadow;
        
        internal System.Windows.Controls.TextBlock congratulation_Text;
        
        internal System.Windows.Controls.TextBlock gameCompleted_Text;
        
        internal System.Windows.Controls.Button okButton;
        
        internal System.Windows.Controls.ContentControl invisibleCC;
        
        internal System.Windows.Shapes.Rectangle colButton1_Rect;
        
        internal System.Windows.Controls.Border colButton1_Border;
        
        internal System.Windows.Shapes.Rectangle colButton2_Rect;
        
        internal System.Windows.Controls.Border colButton2_Border;
        
        internal System.Windows.Shapes.Rectangle colButton3_Rect;
        
        internal System.Windows.Controls.Border colButton3_Border;
        
        internal System.Windows.Shapes.Rectangle rowButton1_Rect;
        
        internal System.Windows.Controls.Border rowbutton1_Border;
        
        internal System.Windows.Shapes.Rectangle rowButton2_Rect;
        
        internal System.Windows.Controls.Border rowbutton2_Border;
        
        internal System.Windows.Shapes.Rectangle rowButton3_Rect;
        
        internal System.Windows.Controls.Border rowbutton3_Border;
        
        internal System.Windows.Controls.TextBlock turns_Title;
        
        internal System.Windows.Controls.TextBlock turns_Left;
        
        internal System.Windows.Shapes.Rectangle flap1_Mask;
        
        internal System.Windows.Shapes.Rectangle flap2_Mask;
        
        internal System.Windows.Shapes.Rectangle flap3_Mask;
        
        internal System.Windows.Shapes.Rectangle flap4_Mask;
        
        internal System.Windows.Shapes.Rectangle flap5_Mask;
        
        internal System.Windows.Shapes.Rectangle flap6_Mask;
        
        internal System.Windows.Shapes.Rectangle flap7_Mask;
        
        internal System.Windows.Shapes.Rectangle flap8_Mask;
        
        internal System.Windows.Shapes.Rectangle flap9_Mask;
        
        internal System.Windows.Shapes.Path header_Path3;
        
        internal System.Windows.Shapes.Path header_Path1;
        
        internal System.Windows.Shapes.Path header_Path2;
        
        internal System.Windows.Shapes.Rectangle gameShadow;
        
        internal System.Windows.Controls.Canvas overlayScreen;
        
        internal System.Windows.Controls.StackPanel stpContainer;
        
        internal System.Windows.Controls.TextBlock summaryHeadingTxt;
        
        internal System.Windows.Controls.Button btn_startGame;
        
        internal System.Windows.Controls.Canvas reset;
        
        internal System.Windows.Controls.TextBlock gameOver_Text;
        
        internal System.Windows.Controls.TextBlock resetInstruction_Text;
        
        internal System.Windows.Controls.Button resetButton;
        
        internal System.Windows.Controls.TextBlock game_Title;
        
        internal System.Windows.Controls.Canvas toolTip;
        
        internal System.Windows.Shapes.Rectangle toolTipBackground;
        
        internal System.Windows.Controls.TextBlock toolTipText;
        
        internal System.Windows.Controls.MediaElement mouseOverSound;
        
        internal System.Windows.Controls.MediaElement tileClickSound;
        
        internal System.Windows.Controls.MediaElement gameOverSound;
        
        internal System.Windows.Controls.MediaElement correctSelectionSound;
        
        internal System.Windows.Controls.MediaElement wrongSelectionSound;
        
        internal System.Windows.Controls.Canvas aniCanvas;
        
        internal System.Windows.Media.Animation.Storyboard rotation;
        
        internal System.Windows.Media.Animation.Storyboard Timer;
        
        internal System.Windows.Shapes.Path path;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/tileflip;component/MainPage.xaml", System.UriKind.Relative));
            this.page = ((System.Windows.Controls.Canvas)(this.FindName("page")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.page_3DEffect_Path = ((System.Windows.Shapes.Path)(this.FindName("page_3DEffect_Path")));
            this.game_Layout_Path = ((System.Windows.Shapes.Path)(this.FindName("game_Layout_Path")));
            this.main = ((System.Windows.Controls.Canvas)(this.FindName("main")));
            this.colButton1_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("colButton1_Back")));
            this.colButton2_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("colButton2_Back")));
            this.colButton3_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("colButton3_Back")));
            this.rowButton1_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("rowButton1_Back")));
            this.rowButton2_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("rowButton2_Back")));
            this.rowButton3_Back = ((System.Windows.Shapes.Ellipse)(this.FindName("rowButton3_Back")));
            this.colButton3_Mask = ((System.Windows.Shapes.Path)(this.FindName("colButton3_Mask")));
            this.colButton1_Mask = ((System.Windows.Shapes.Path)(this.FindName("colButton1_Mask")));
            this.colButton2_Mask = ((System.Windows.Shapes.Path)(this.FindName("colButton2_Mask")));
            this.rowButton3_Mask = ((System.Windows.Shapes.Path)(this.FindName("rowButton3_Mask")));
            this.rowButton2_Mask = ((System.Windows.Shapes.Path)(this.FindName("rowButton2_Mask")));
            this.rowButton1_Mask = ((System.Windows.Shapes.Path)(this.FindName("rowButton1_Mask")));
            this.flapConatiner_BorderPath2 = ((System.Windows.Shapes.Path)(this.FindName("flapConatiner_BorderPath2")));
            this.selectionLine_Path1 = ((System.Windows.Shapes.Path)(this.FindName("selectionLine_Path1")));
            this.selectionLine_Path2 = ((System.Windows.Shapes.Path)(this.FindName("selectionLine_Path2")));
            this.flapConatinerPath = ((System.Windows.Shapes.Path)(this.FindName("flapConatinerPath")));
            this.flapConatiner = ((System.Windows.Controls.Canvas)(this.FindName("flapConatiner")));
            this.flap1_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap1_TextAnimation")));
            this.flap2_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap2_TextAnimation")));
            this.flap3_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap3_TextAnimation")));
            this.flap4_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap4_TextAnimation")));
            this.flap5_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap5_TextAnimation")));
            this.flap6_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap6_TextAnimation")));
            this.flap7_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap7_TextAnimation")));
            this.flap8_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap8_TextAnimation")));
            this.flap9_TextAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("flap9_TextAnimation")));
            this.flap1_Button = ((System.Windows.Controls.Button)(this.FindName("flap1_Button")));
            this.flap1 = ((TileFlip.Tile)(this.FindName("flap1")));
            this.flap1_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap1_Text")));
            this.flap1_Border = ((System.Windows.Controls.Border)(this.FindName("flap1_Border")));
            this.flap2_Button = ((System.Windows.Controls.Button)(this.FindName("flap2_Button")));
            this.flap2 = ((TileFlip.Tile)(this.FindName("flap2")));
            this.flap2_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap2_Text")));
            this.flap2_Border = ((System.Windows.Controls.Border)(this.FindName("flap2_Border")));
            this.flap3_Button = ((System.Windows.Controls.Button)(this.FindName("flap3_Button")));
            this.flap3 = ((TileFlip.Tile)(this.FindName("flap3")));
            this.flap3_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap3_Text")));
            this.flap3_Border = ((System.Windows.Controls.Border)(this.FindName("flap3_Border")));
            this.flap4_Button = ((System.Windows.Controls.Button)(this.FindName("flap4_Button")));
            this.flap4 = ((TileFlip.Tile)(this.FindName("flap4")));
            this.flap4_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap4_Text")));
            this.flap4_Border = ((System.Windows.Controls.Border)(this.FindName("flap4_Border")));
            this.flap5_Button = ((System.Windows.Controls.Button)(this.FindName("flap5_Button")));
            this.flap5 = ((TileFlip.Tile)(this.FindName("flap5")));
            this.flap5_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap5_Text")));
            this.flap5_Border = ((System.Windows.Controls.Border)(this.FindName("flap5_Border")));
            this.flap6_Button = ((System.Windows.Controls.Button)(this.FindName("flap6_Button")));
            this.flap6 = ((TileFlip.Tile)(this.FindName("flap6")));
            this.flap6_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap6_Text")));
            this.flap6_Border = ((System.Windows.Controls.Border)(this.FindName("flap6_Border")));
            this.flap7_Button = ((System.Windows.Controls.Button)(this.FindName("flap7_Button")));
            this.flap7 = ((TileFlip.Tile)(this.FindName("flap7")));
            this.flap7_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap7_Text")));
            this.flap7_Border = ((System.Windows.Controls.Border)(this.FindName("flap7_Border")));
            this.flap8_Button = ((System.Windows.Controls.Button)(this.FindName("flap8_Button")));
            this.flap8 = ((TileFlip.Tile)(this.FindName("flap8")));
            this.flap8_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap8_Text")));
            this.flap8_Border = ((System.Windows.Controls.Border)(this.FindName("flap8_Border")));
            this.flap9_Button = ((System.Windows.Controls.Button)(this.FindName("flap9_Button")));
            this.flap9 = ((TileFlip.Tile)(this.FindName("flap9")));
            this.flap9_Text = ((System.Windows.Controls.TextBlock)(this.FindName("flap9_Text")));
            this.flap9_Border = ((System.Windows.Controls.Border)(this.FindName("flap9_Border")));
            this.rowButton1_TextButton = ((System.Windows.Controls.Button)(this.FindName("rowButton1_TextButton")));
            this.rowButton1 = ((TileFlip.RowButton)(this.FindName("rowButton1")));
            this.rowButton2_TextButton = ((System.Windows.Controls.Button)(this.FindName("rowButton2_TextButton")));
            this.rowButton2 = ((TileFlip.RowButton)(this.FindName("rowButton2")));
            this.rowButton3_TextButton = ((System.Windows.Controls.Button)(this.FindName("rowButton3_TextButton")));
            this.rowButton3 = ((TileFlip.RowButton)(this.FindName("rowButton3")));
            this.colButton1_TextButton = ((System.Windows.Controls.Button)(this.FindName("colButton1_TextButton")));
            this.colButton1 = ((TileFlip.ColButton)(this.FindName("colButton1")));
            this.colButton2_TextButton = ((System.Windows.Controls.Button)(this.FindName("colButton2_TextButton")));
            this.colButton2 = ((TileFlip.ColButton)(this.FindName("colButton2")));
            this.colButton3_TextButton = ((System.Windows.Controls.Button)(this.FindName("colButton3_TextButton")));
            this.colButton3 = ((TileFlip.ColButton)(this.FindName("colButton3")));
            this.background = ((System.Windows.Controls.Image)(this.FindName("background")));
            this.congrats = ((System.Windows.Controls.Canvas)(this.FindName("congrats")));
            this.congratulation_Text_Shadow = ((System.Windows.Controls.TextBlock)(this.FindName("congratulation_Text_Shadow")));
            this.congratulation_Text = ((System.Windows.Controls.TextBlock)(this.FindName("congratulation_Text")));
            this.gameCompleted_Text = ((System.Windows.Controls.TextBlock)(this.FindName("gameCompleted_Text")));
            this.okButton = ((System.Windows.Controls.Button)(this.FindName("okButton")));
            this.invisibleCC = ((System.Windows.Controls.ContentControl)(this.FindName("invisibleCC")));
            this.colButton1_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("colButton1_Rect")));
            this.colButton1_Border = ((System.Windows.Controls.Border)(this.FindName("colButton1_Border")));
            this.colButton2_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("colButton2_Rect")));
            this.colButton2_Border = ((System.Windows.Controls.Border)(this.FindName("colButton2_Border")));
            this.colButton3_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("colButton3_Rect")));
            this.colButton3_Border = ((System.Windows.Controls.Border)(this.FindName("colButton3_Border")));
            this.rowButton1_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("rowButton1_Rect")));
            this.rowbutton1_Border = ((System.Windows.Controls.Border)(this.FindName("rowbutton1_Border")));
            this.rowButton2_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("rowButton2_Rect")));
            this.rowbutton2_Border = ((System.Windows.Controls.Border)(this.FindName("rowbutton2_Border")));
            this.rowButton3_Rect = ((System.Windows.Shapes.Rectangle)(this.FindName("rowButton3_Rect")));
            this.rowbutton3_Border = ((System.Windows.Controls.Border)(this.FindName("rowbutton3_Border")));
            this.turns_Title = ((System.Windows.Controls.TextBlock)(this.FindName("turns_Title")));
            this.turns_Left = ((System.Windows.Controls.TextBlock)(this.FindName("turns_Left")));
            this.flap1_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap1_Mask")));
            this.flap2_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap2_Mask")));
            this.flap3_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap3_Mask")));
            this.flap4_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap4_Mask")));
            this.flap5_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap5_Mask")));
            this.flap6_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap6_Mask")));
            this.flap7_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap7_Mask")));
            this.flap8_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap8_Mask")));
            this.flap9_Mask = ((System.Windows.Shapes.Rectangle)(this.FindName("flap9_Mask")));
            this.header_Path3 = ((System.Windows.Shapes.Path)(this.FindName("header_Path3")));
            this.header_Path1 = ((System.Windows.Shapes.Path)(this.FindName("header_Path1")));
            this.header_Path2 = ((System.Windows.Shapes.Path)(this.FindName("header_Path2")));
            this.gameShadow = ((System.Windows.Shapes.Rectangle)(this.FindName("gameShadow")));
            this.overlayScreen = ((System.Windows.Controls.Canvas)(this.FindName("overlayScreen")));
            this.stpContainer = ((System.Windows.Controls.StackPanel)(this.FindName("stpContainer")));
            this.summaryHeadingTxt = ((System.Windows.Controls.TextBlock)(this.FindName("summaryHeadingTxt")));
            this.btn_startGame = ((System.Windows.Controls.Button)(this.FindName("btn_startGame")));
            this.reset = ((System.Windows.Controls.Canvas)(this.FindName("reset")));
            this.gameOver_Text = ((System.Windows.Controls.TextBlock)(this.FindName("gameOver_Text")));
            this.resetInstruction_Text = ((System.Windows.Controls.TextBlock)(this.FindName("resetInstruction_Text")));
            this.resetButton = ((System.Windows.Controls.Button)(this.FindName("resetButton")));
            this.game_Title = ((System.Windows.Controls.TextBlock)(this.FindName("game_Title")));
            this.toolTip = ((System.Windows.Controls.Canvas)(this.FindName("toolTip")));
            this.toolTipBackground = ((System.Windows.Shapes.Rectangle)(this.FindName("toolTipBackground")));
            this.toolTipText = ((System.Windows.Controls.TextBlock)(this.FindName("toolTipText")));
            this.mouseOverSound = ((System.Windows.Controls.MediaElement)(this.FindName("mouseOverSound")));
            this.tileClickSound = ((System.Windows.Controls.MediaElement)(this.FindName("tileClickSound")));
            this.gameOverSound = ((System.Windows.Controls.MediaElement)(this.FindName("gameOverSound")));
            this.correctSelectionSound = ((System.Windows.Controls.MediaElement)(this.FindName("correctSelectionSound")));
            this.wrongSelectionSound = ((System.Windows.Controls.MediaElement)(this.FindName("wrongSelectionSound")));
            this.aniCanvas = ((System.Windows.Controls.Canvas)(this.FindName("aniCanvas")));
            this.rotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("rotation")));
            this.Timer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer")));
            this.path = ((System.Windows.Shapes.Path)(this.FindName("path")));
        }
    }
}

#pragma warning restore 1591
