#pragma warning disable 1591

namespace AdventureActivity {
    public partial class AdventureActivity : System.Windows.Controls.UserControl {
        
        internal System.Windows.Media.Animation.Storyboard Timer;
        
        internal System.Windows.Media.Animation.Storyboard imageani;
        
        internal System.Windows.Media.Animation.Storyboard rotation;
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Canvas gameCanvas;
        
        internal System.Windows.Controls.Canvas resetButton;
        
        internal System.Windows.Media.GradientStop resetButton_gradientFillOne;
        
        internal System.Windows.Media.GradientStop resetButton_gradientFillTwo;
        
        internal System.Windows.Shapes.Ellipse resetButton_ellipseFill;
        
        internal System.Windows.Controls.Canvas previousButton;
        
        internal System.Windows.Media.GradientStop previousButton_GradientFill;
        
        internal System.Windows.Shapes.Path dividerLine;
        
        internal System.Windows.Controls.TextBlock text_instructions;
        
        internal System.Windows.Controls.Canvas bullet_choiceButton1;
        
        internal System.Windows.Shapes.Path bullet_path1;
        
        internal System.Windows.Controls.Canvas bullet_choiceButton2;
        
        internal System.Windows.Shapes.Path bullet_path2;
        
        internal System.Windows.Controls.Canvas bullet_choiceButton3;
        
        internal System.Windows.Shapes.Path bullet_path3;
        
        internal System.Windows.Controls.Canvas bullet_choiceButton4;
        
        internal System.Windows.Shapes.Path bullet_path4;
        
        internal System.Windows.Controls.Image imageAdventure;
        
        internal System.Windows.Controls.ScrollViewer scrTextArea;
        
        internal System.Windows.Controls.TextBlock tblkTextArea;
        
        internal System.Windows.Controls.HyperlinkButton choiceButton1;
        
        internal System.Windows.Controls.HyperlinkButton choiceButton2;
        
        internal System.Windows.Controls.HyperlinkButton choiceButton3;
        
        internal System.Windows.Controls.HyperlinkButton choiceButton4;
        
        internal System.Windows.Controls.Border brdPrevious;
        
        internal System.Windows.Controls.Button btnPrevious;
        
        internal System.Windows.Controls.Border brdReset;
        
        internal System.Windows.Controls.Button btnReset;
        
        internal System.Windows.Controls.Canvas aniCanvas;
        
        internal System.Windows.Shapes.Path path;
        
        private bool _contentLoaded;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/AdventureActivity;component/AdventureActivity.xaml", System.UriKind.Relative));
            this.Timer = ((System.Windows.Media.Animation.Storyboard)(this.FindName("Timer")));
            this.imageani = ((System.Windows.Media.Animation.Storyboard)(this.FindName("imageani")));
            this.rotation = ((System.Windows.Media.Animation.Storyboard)(this.FindName("rotation")));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.gameCanvas = ((System.Windows.Controls.Canvas)(this.FindName("gameCanvas")));
            this.resetButton = ((System.Windows.Controls.Canvas)(this.FindName("resetButton")));
            this.resetButton_gradientFillOne = ((System.Windows.Media.GradientStop)(this.FindName("resetButton_gradientFillOne")));
            this.resetButton_gradientFillTwo = ((System.Windows.Media.GradientStop)(this.FindName("resetButton_gradientFillTwo")));
            this.resetButton_ellipseFill = ((System.Windows.Shapes.Ellipse)(this.FindName("resetButton_ellipseFill")));
            this.previousButton = ((System.Windows.Controls.Canvas)(this.FindName("previousButton")));
            this.previousButton_GradientFill = ((System.Windows.Media.GradientStop)(this.FindName("previousButton_GradientFill")));
            this.dividerLine = ((System.Windows.Shapes.Path)(this.FindName("dividerLine")));
            this.text_instructions = ((System.Windows.Controls.TextBlock)(this.FindName("text_instructions")));
            this.bullet_choiceButton1 = ((System.Windows.Controls.Canvas)(this.FindName("bullet_choiceButton1")));
            this.bullet_path1 = ((System.Windows.Shapes.Path)(this.FindName("bullet_path1")));
            this.bullet_choiceButton2 = ((System.Windows.Controls.Canvas)(this.FindName("bullet_choiceButton2")));
            this.bullet_path2 = ((System.Windows.Shapes.Path)(this.FindName("bullet_path2")));
            this.bullet_choiceButton3 = ((System.Windows.Controls.Canvas)(this.FindName("bullet_choiceButton3")));
            this.bullet_path3 = ((System.Windows.Shapes.Path)(this.FindName("bullet_path3")));
            this.bullet_choiceButton4 = ((System.Windows.Controls.Canvas)(this.FindName("bullet_choiceButton4")));
            this.bullet_path4 = ((System.Windows.Shapes.Path)(this.FindName("bullet_path4")));
            this.imageAdventure = ((System.Windows.Controls.Image)(this.FindName("imageAdventure")));
            this.scrTextArea = ((System.Windows.Controls.ScrollViewer)(this.FindName("scrTextArea")));
            this.tblkTextArea = ((System.Windows.Controls.TextBlock)(this.FindName("tblkTextArea")));
            this.choiceButton1 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("choiceButton1")));
            this.choiceButton2 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("choiceButton2")));
            this.choiceButton3 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("choiceButton3")));
            this.choiceButton4 = ((System.Windows.Controls.HyperlinkButton)(this.FindName("choiceButton4")));
            this.brdPrevious = ((System.Windows.Controls.Border)(this.FindName("brdPrevious")));
            this.btnPrevious = ((System.Windows.Controls.Button)(this.FindName("btnPrevious")));
            this.brdReset = ((System.Windows.Controls.Border)(this.FindName("brdReset")));
            this.btnReset = ((System.Windows.Controls.Button)(this.FindName("btnReset")));
            this.aniCanvas = ((System.Windows.Controls.Canvas)(this.FindName("aniCanvas")));
            this.path = ((System.Windows.Shapes.Path)(this.FindName("path")));
        }
    }
}

#pragma warning restore 1591
