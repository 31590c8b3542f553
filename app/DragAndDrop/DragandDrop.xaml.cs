/*
 * Runs a drag-and-drop sorting exercise hosted in a browser page. Script supplies the game XML and
 * string XML through scriptable properties, and UserControl_Loaded parses both and builds the
 * whole board in code, with up to nine draggable items taken from the answers of two or three
 * categories. An item reaches a drop box in one of two ways: a mouse drag, where OnDragStart,
 * OnDrag and OnDragEnd hit-test the release point, or a key press on a focused item, which is
 * animated and then appended in sbMovingRectangle_Completed. Each placement adds the item text to
 * a CandidateAnswerCat list, which OnSubmit compares with the CorrectAnswerCat lists, and OnReset
 * and OnShowAnswer rebuild that state. The parts are linked only by names such as dragger{i}_ctrl
 * and dropbox{i}_text, which are built here and found again with FindName, and several fields are
 * reused as scratch references by many handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Path = System.Windows.Shapes.Path;
using System.Xml;
using System.Windows.Browser;
using System.Xml.Linq;
using System.Windows.Resources;
using System.Windows.Markup;
using System.IO;
using ParseAndFormat;
using System.Text;



namespace DragAndDrop
{
    [ScriptableType]
    public partial class DragandDrop : UserControl
    {
        /// <summary>
        /// Holds whatever script assigns through CoursePath; the getter returns it unchanged.
        /// </summary>
        String coursePath = String.Empty;
        /// <summary>
        /// Name of the control that received the last mouse press. OnDragEnd acts only when the
        /// release happens on that same control.
        /// </summary>
        String currentDragger = String.Empty;
        /// <summary>
        /// Scratch string shared by many methods: loaded string values, a dragger's single-digit
        /// index, or a dragger's text. Each user overwrites it and often nulls it afterwards, so it
        /// carries no value from one handler to the next.
        /// </summary>
        String text = String.Empty;
        /// <summary>
        /// Status messages filled by LoadGlobalStringValues. OnSubmit writes correct or incorrect
        /// into textStatus, and OnShowAnswer writes correctdisp.
        /// </summary>
        String correct = String.Empty;
        String incorrect = String.Empty;
        String correctdisp = String.Empty;
        /// <summary>
        /// Labels for the reset, submit and show-answer buttons. SetToolTip copies them into both
        /// the button content and the tooltips.
        /// </summary>
        String txtReset = String.Empty;
        String txtSubmit = String.Empty;
        String txtShowAnswer = String.Empty;
        /// <summary>
        /// Shared scratch reference to a dragger ContentControl. Handlers reassign it before use
        /// and many clear it at the end, so it never reliably points at a particular item between
        /// events.
        /// </summary>
        ContentControl dragContentControl = new ContentControl();
        TextBlock tblkDragger = new TextBlock();
        /// <summary>
        /// Name of the dragger{i}_canvas whose ContentControl currently has focus. The mouse enter
        /// and leave handlers skip that canvas so the hover styling does not overwrite the focus
        /// styling.
        /// </summary>
        String focussedDraggerNameCanvas = String.Empty;
        /// <summary>
        /// Length of the keyboard placement animation. OnKeyDown applies it to both
        /// DoubleAnimations and to the storyboard itself.
        /// </summary>
        Duration durationMovement = new Duration(TimeSpan.FromSeconds(0.7));
        /// <summary>
        /// Readers created by the GameXML and GstringsXML setters and consumed once by
        /// XDocument.Load in UserControl_Loaded.
        /// </summary>
        XmlReader gameDocumentReader = null;
        XmlReader gstringsDocReader = null;
        /// <summary>
        /// Brush shared by OnMouseLeaveDragger and OnLostFocus. Both add gradient stops to this
        /// same instance and assign it to the canvasBg rectangle.
        /// </summary>
        LinearGradientBrush linearBrush = new LinearGradientBrush();
        Button button = new Button();
        Canvas dragCanvas = new Canvas();
        Rectangle dragRectangle = new Rectangle();
        string dragStr = string.Empty;
        string dropStr = string.Empty;

        /// <summary>
        /// Heading texts in the order CountDroppers reads them. Index i is the title shown above
        /// dropBox{i}.
        /// </summary>
        List<String> DropperTitle = new List<String>();
        /// <summary>
        /// Items the player sorts. GetCorrectAnswers fills it from the correct-answer lists,
        /// ShuffleDraggers reorders it, and index i in the list matches the controls named
        /// dragger{i}_*.
        /// </summary>
        List<String> Draggers = new List<String>();
        /// <summary>
        /// Expected members of each drop box, filled by position from the game XML in
        /// GetCorrectAnswers.
        /// </summary>
        List<String> CorrectAnswerCat1 = new List<String>();
        List<String> CorrectAnswerCat2 = new List<String>();
        List<String> CorrectAnswerCat3 = new List<String>();

        /// <summary>
        /// Texts the player has placed into drop boxes 0, 1 and 2, in placement order. They are
        /// compared with the CorrectAnswerCat lists by exact string equality.
        /// </summary>
        List<String> CandidateAnswerCat1 = new List<String>();
        List<String> CandidateAnswerCat2 = new List<String>();
        List<String> CandidateAnswerCat3 = new List<String>();
        /// <summary>
        /// Summary heading text, formatted into tblkOverView when the strings are loaded.
        /// </summary>
        String overViewLbl = String.Empty;

        String buttonClicked = String.Empty;
        String draggerName = String.Empty;
        /// <summary>
        /// Inner XML of the first non-empty question element. When it is non-empty, the buttons and
        /// draggers stay disabled until StartButton_Click.
        /// </summary>
        String overlayText = String.Empty;
        String startBtnString = String.Empty;

        XDocument gameDocument;
        XDocument gstringsDoc;
        ParseAndFormatClass formatClass = new ParseAndFormatClass();

        /// <summary>
        /// Storyboard for the current keyboard placement. OnKeyDown checks its state so that a
        /// second key press during an active animation is ignored.
        /// </summary>
        Storyboard sbMovingRectangle;
        /// <summary>
        /// Canvas.Left and Canvas.Top of the dragged control, captured as boxed values at
        /// mouse-down. OnDrag and OnDragEnd write them back to return the item to its slot.
        /// </summary>
        Object origX;
        Object origY;
        /// <summary>
        /// Canvas position of the control at mouse-up, read in OnDragEnd and used to compute the
        /// hit-test point.
        /// </summary>
        Object dragV;
        Object dragH;
        double dragVpos;
        double dragHpos;
        /// <summary>
        /// Per-category results of OnSubmit. They keep their values between submissions until
        /// OnReset sets all three to false.
        /// </summary>
        bool answerCorrect1 = false;
        bool answerCorrect2 = false;
        bool answerCorrect3 = false;
        /// <summary>
        /// Set by sbMovingRectangle_Completed when every dragger control is collapsed. OnDragEnd
        /// declares a local variable of the same name, which hides this field there.
        /// </summary>
        bool allPlaced = false;
        /// <summary>
        /// True when the game XML has a third non-empty heading. It decides whether the third drop
        /// box, the third category and keys 3 and numpad 3 are in play.
        /// </summary>
        bool isThirdDropper = false;
        /// <summary>
        /// Set by OnDragStart and cleared by OnDragEnd. OnDrag moves a control only while it is
        /// true.
        /// </summary>
        bool isMouseCaptured;
        /// <summary>
        /// Index after the dragger just placed by keyboard, used to move focus forward.
        /// </summary>
        int nextDragger;
        /// <summary>
        /// PlatformKeyCode of the key that started the current keyboard move.
        /// sbMovingRectangle_Completed reads it to pick the target drop box.
        /// </summary>
        int keyPressed;
        /// <summary>
        /// Single-digit index of the dragger being animated, kept so the Completed handler knows
        /// which item moved.
        /// </summary>
        String movingDragger = String.Empty;
        /// <summary>
        /// Character limit for dragger and correct-answer texts. Longer strings are cut to their
        /// first 60 characters.
        /// </summary>
        int MaxCharLength = 60;
        /// <summary>
        /// Mouse position relative to the root at the last drag step. OnDrag moves the control by
        /// the difference from this point.
        /// </summary>
        double mouseVerticalPosition;
        double mouseHorizontalPosition;

        /// <summary>
        /// Registers this instance with the hosting page and asks the page to start its loading
        /// script. The board itself is built later, in UserControl_Loaded.
        /// </summary>
        public DragandDrop()
        {
            InitializeComponent();
            // Registration must come before the Eval call, so that by the time the page function
            // loadSilverlight runs, page script can already reach this object as
            // SLScriptableObject.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            HtmlPage.Window.Eval("loadSilverlight();");
        }

        /// <summary>
        /// Script-facing path value, stored in coursePath with no processing.
        /// </summary>
        [ScriptableMember]
        public string CoursePath
        {
            get
            {
                return coursePath;
            }
            set
            {

                coursePath = value;
            }
        }

        /// <summary>
        /// Write-only, script-facing entry point for the game XML. Only a reader is created here;
        /// the XML is parsed in UserControl_Loaded, so script has to set this before the control's
        /// Loaded event.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                // Encoding.Unicode turns the string into UTF-16 bytes without a byte-order mark,
                // and XmlReader.Create then reads from the in-memory stream over those bytes.
                Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream ms = new MemoryStream(bytes);
                gameDocumentReader = XmlReader.Create(ms);
            }

        }
        /// <summary>
        /// Write-only, script-facing entry point for the localized strings XML. It follows the same
        /// pattern as GameXML and has the same ordering requirement.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                Byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream ms = new MemoryStream(bytes);
                gstringsDocReader = XmlReader.Create(ms);
            }
        }

        /// <summary>
        /// Builds the game once the control loads. Many of the steps depend on fields set by
        /// earlier ones, so their order matters. Any step that throws stops the board from being
        /// built.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

            // Gives Timer_GameCanvas a 250 ms duration. Timer_GameCanvas_Completed stops the
            // rotation storyboard started below and shows gameCanvas.
            Timer_GameCanvas.Duration = new TimeSpan(0, 0, 0, 0, 250);
            Timer_GameCanvas.Begin();
            rotation.Begin();
            // Both readers must already have been set by script. If one is still null here,
            // XDocument.Load throws.
            gameDocument = XDocument.Load(gameDocumentReader);
            gstringsDoc = XDocument.Load(gstringsDocReader);            

            // Strings must come first: LoadGameCanvas formats dragStr and dropStr, and SetToolTip
            // uses the button labels.
            LoadGlobalStringValues(gstringsDoc);
            LoadGameCanvas();
            // CountDroppers sets isThirdDropper. GetCorrectAnswers needs that flag to decide
            // whether the third category joins Draggers, and LoadDroppers needs it to build the
            // third box.
            CountDroppers();
            GetCorrectAnswers();
            LoadDroppers();
            // The shuffle must happen after Draggers is filled and before any dragger{i} control
            // is created, so that the slot order is random but fixed for the rest of the game.
            ShuffleDraggers();
            LoadRectangles();
            // These steps run in layering order: slot outlines, arrow placeholders, then the
            // dragger controls. LoadDraggersText finds the text blocks that LoadDraggersRect
            // named.
            LoadDraggerPlaceHolders();
            LoadDraggersRect();
            SetToolTip();
            LoadDraggersText();
            // The shadow has to exist before GetInstructionsText, because when there is no
            // question text it calls StartButton_Click, which looks up gameShadow by name.
            LoadGameShadow();
            GetInstructionsText();

            // When there are instructions to show, the buttons stay disabled until the start
            // button is pressed.
            if (!string.IsNullOrEmpty(overlayText))
            {
                btnReset.IsEnabled = false;
                btnSubmit.IsEnabled = false;
                btnShowAnswer.IsEnabled = false;

            }


        }


        /// <summary>
        /// Copies the loaded labels onto the three buttons found by name and onto their tooltips.
        /// </summary>
        private void SetToolTip()
        {
            Button button = (Button)FindName("btnReset");
            button.Content = txtReset;
            button = (Button)FindName("btnShowAnswer");
            button.Content = txtShowAnswer;
            button = (Button)FindName("btnSubmit");
            button.Content = txtSubmit;
            button = null;
            ttReset.Content = txtReset;
            ttShowAnswer.Content = txtShowAnswer;
            ttSubmit.Content = txtSubmit;

        }
        /// <summary>
        /// Adds a 640×380 semi-transparent rectangle named gameShadow over the board at ZIndex 3.
        /// It stays until StartButton_Click collapses it.
        /// </summary>
        private void LoadGameShadow()
        {
            SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 77, 77, 77));
            Rectangle gameShadow = new Rectangle();
            gameShadow.Width = 640.0;
            gameShadow.Height = 380.0;
            gameShadow.RadiusX = 0.0;
            gameShadow.RadiusY = 0.0;
            gameShadow.Name = ("gameShadow");
            gameShadow.Opacity = 0.4;
            gameShadow.SetValue(Canvas.ZIndexProperty, 3);
            gameShadow.SetValue(Canvas.LeftProperty, 0.0);
            gameShadow.SetValue(Canvas.TopProperty, 0.0);
            gameShadow.StrokeThickness = 1.0;
            gameShadow.Fill = scb;
            gameCanvas.Children.Add(gameShadow);
            gameShadow = null;
            scb = null;
        }

        /// <summary>
        /// Draws the fixed layout of the board into gameCanvas: panel backgrounds, the two header
        /// tabs with their labels, the outer border, the divider, the status bar and the textStatus
        /// block. It runs before any dropper or dragger is added, so those appear above it in child
        /// order.
        /// </summary>
        private void LoadGameCanvas()
        {


            SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            String data = "M1.2480777,7.0308788 C1.1940711,3.8614263 3.1541357,1.5704299 6.8825752,1.5704299 11.421519,1.5704299 257.16708,1.5700277 257.16708,1.5700277 L257.16726,372.5111 C257.16726,372.5111 9.0606202,372.50569 6.4416721,372.5112 4.6101916,372.51505 1.2527013,371.3272 1.2216552,367.10626 1.1739878,360.62554 1.2480777,7.0308788 1.2480777,7.0308788 z";
            String xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            // The Path is created by parsing a small XAML fragment so that the Data attribute can
            // be given as a path markup string. The presentation namespace must be on the element
            // for XamlReader.Load to accept it.
            Path leftBoxBg = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data + '"' + " />");
            leftBoxBg.Name = ("leftbox_bg");
            leftBoxBg.Width = 256.943;
            leftBoxBg.Height = 371.914;
            leftBoxBg.Opacity = 1.0;
            leftBoxBg.Stretch = Stretch.Fill;
            leftBoxBg.SetValue(Canvas.LeftProperty, 1.055);
            leftBoxBg.SetValue(Canvas.TopProperty, 1.072);
            leftBoxBg.Fill = scb;
            gameCanvas.Children.Add(leftBoxBg);
            leftBoxBg = null;
            data = null;
            scb = null;

            SolidColorBrush scb2 = new SolidColorBrush(Color.FromArgb(255, 90, 151, 202));
            String data2 = "M1.7497471,16.02419 C1.7497471,16.02419 76.076747,15.994289 77.20085,16.024068 80.065559,16.099957 82.575372,14.108468 82.650344,11.091727 82.727514,7.9865177 82.650343,1.7632458 82.650343,1.7632458 82.650343,1.7632458 1.7708183,1.7066888 1.7708183,1.7066888 1.7708183,1.7066888 1.7497471,16.02419 1.7497471,16.02419 z";
            Path droperHeader = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data2 + '"' + " />");
            droperHeader.Name = ("drop_header");
            droperHeader.Width = 81.932;
            droperHeader.Height = 16.088;
            droperHeader.Fill = scb2;
            droperHeader.Stretch = Stretch.Fill;
            droperHeader.SetValue(Canvas.LeftProperty, 258.005);
            droperHeader.SetValue(Canvas.TopProperty, 1.0);
            gameCanvas.Children.Add(droperHeader);
            droperHeader = null;
            data2 = null;

            String data3 = "M1.7497471,16.02419 C1.7497471,16.02419 76.076747,15.994289 77.20085,16.024068 80.065559,16.099957 82.575372,14.108468 82.650344,11.091727 82.727514,7.9865177 82.650343,1.7632458 82.650343,1.7632458 82.650343,1.7632458 10.205498,1.6961251 7.6754625,1.67666 2.1625129,1.6342457 1.7708183,5.3378619 1.7708183,6.7439542 1.7708183,8.1500465 1.7497471,16.02419 1.7497471,16.02419 z";
            Path headerBox = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data3 + '"' + " />");
            headerBox.Name = ("drag_header");
            headerBox.Opacity = 1.0;
            headerBox.Width = 81.932;
            headerBox.Height = 15.340;
            headerBox.Fill = scb2;
            headerBox.Stretch = Stretch.Fill;
            headerBox.SetValue(Canvas.LeftProperty, 1.253);
            headerBox.SetValue(Canvas.TopProperty, 1.187);
            gameCanvas.Children.Add(headerBox);
            headerBox = null;
            data3 = null;
            scb2 = null;

            SolidColorBrush scb1 = new SolidColorBrush(Color.FromArgb(255, 74, 101, 159));
            Rectangle border = new Rectangle();
            border.Name = ("outerborder");
            border.Width = 615.0;
            border.Height = 372.0;
            border.RadiusX = 5.0;
            border.RadiusY = 5.0;
            border.SetValue(Canvas.LeftProperty, 1.0);
            border.SetValue(Canvas.TopProperty, 1.0);
            border.Opacity = 1.0;
            border.Stroke = scb1;
            gameCanvas.Children.Add(border);
            border = null;


            String data4 = "M258,2 L258,372.13511";
            Path liner = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data4 + '"' + " />");
            liner.Width = 1.0;
            liner.Height = 373.0;
            liner.Name = ("devider_line");
            liner.Fill = new SolidColorBrush(Colors.White);
            liner.Stretch = Stretch.Fill;
            liner.Stroke = scb1;
            liner.SetValue(Canvas.LeftProperty, 258.0);
            liner.SetValue(Canvas.TopProperty, 1.0);
            gameCanvas.Children.Add(liner);

            // Label over the drag column. Its content comes from dragStr, which is passed through
            // ParseAndFormatTextBlock rather than assigned to Text.
            TextBlock textblockDrag = new TextBlock();
            textblockDrag.Width = 83.0;
            textblockDrag.Height = 14.0;
            textblockDrag.SetValue(Canvas.LeftProperty, 1.253);
            textblockDrag.SetValue(Canvas.TopProperty, 2.0);
            textblockDrag.Foreground = new SolidColorBrush(Colors.White);
            textblockDrag.TextWrapping = TextWrapping.Wrap;

            formatClass.ParseAndFormatTextBlock(dragStr, textblockDrag);

            textblockDrag.Name = ("dragAndDrop_drag");
            textblockDrag.FontFamily = new FontFamily("Arial");
            textblockDrag.FontSize = 11;
            textblockDrag.FontWeight = FontWeights.Bold;
            textblockDrag.TextAlignment = TextAlignment.Left;
            gameCanvas.Children.Add(textblockDrag);
            textblockDrag = null;

            // Label over the drop column, formatted from dropStr in the same way.
            TextBlock textblockDrop = new TextBlock();
            textblockDrop.Width = 83.0;
            textblockDrop.Height = 14.0;
            textblockDrop.SetValue(Canvas.LeftProperty, 258.005);
            textblockDrop.SetValue(Canvas.TopProperty, 2.0);
            textblockDrop.Foreground = new SolidColorBrush(Colors.White);
            textblockDrop.TextWrapping = TextWrapping.Wrap;


            formatClass.ParseAndFormatTextBlock(dropStr, textblockDrop);

            textblockDrop.Name = ("dragAndDrop_drop");
            textblockDrop.FontFamily = new FontFamily("Arial");
            textblockDrop.FontSize = 11;
            textblockDrop.FontWeight = FontWeights.Bold;
            textblockDrop.TextAlignment = TextAlignment.Left;
            gameCanvas.Children.Add(textblockDrop);
            textblockDrop = null;

            // Coloured band across the right column behind textStatus, which sits at top 327.
            Rectangle rec = new Rectangle();
            SolidColorBrush blue = new SolidColorBrush(Color.FromArgb(255, 90, 151, 202));
            rec.Width = 356.833;
            rec.Height = 26.549;

            rec.SetValue(Canvas.LeftProperty, 258.574);
            rec.SetValue(Canvas.TopProperty, 321.116);
            rec.RadiusX = 0.0; rec.RadiusY = 0.0;

            rec.Fill = blue;
            rec.Opacity = 0.75;
            gameCanvas.Children.Add(rec);
            rec = null;
            blue = null;

            SolidColorBrush aliceBlue = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));

            String data5 = "M257.54495,372.44206 L257.57844,349.49447 615.55563,349.58146 C615.55563,349.58146 615.6437,363.15781 615.6437,366.03432 615.6437,368.91082 615.19567,372.50541 611.24065,372.50541 607.28563,372.50541 257.54495,372.44206 257.54495,372.44206 z";
            Path footer = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data5 + '"' + " />");
            footer.Width = 358.0;
            footer.Height = 24.006;
            footer.Fill = aliceBlue;
            footer.Stretch = Stretch.Fill;
            footer.Stroke = scb1;
            footer.SetValue(Canvas.LeftProperty, 258.0);
            footer.SetValue(Canvas.TopProperty, 348.998);
            gameCanvas.Children.Add(footer);
            footer = null;
            scb1 = null;

            // Status line named textStatus. OnSubmit, OnReset and OnShowAnswer find it by this
            // name to show or clear the result.
            TextBlock textBlockOut = new TextBlock();
            textBlockOut.Width = 320.0;
            textBlockOut.Height = 20.0;
            textBlockOut.SetValue(Canvas.LeftProperty, 280.0);
            textBlockOut.SetValue(Canvas.TopProperty, 327.0);
            textBlockOut.TextWrapping = TextWrapping.Wrap;
            textBlockOut.Name = ("textStatus");
            textBlockOut.FontFamily = new FontFamily("Arial");
            textBlockOut.FontSize = 13;
            textBlockOut.FontWeight = FontWeights.Bold;
            textBlockOut.Foreground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            textBlockOut.FontStretch = FontStretches.Expanded;
            textBlockOut.Text = "";
            gameCanvas.Children.Add(textBlockOut);
            textBlockOut = null;

        }

        /// <summary>
        /// Builds the drop boxes: boxes 0 and 1 always, and box 2 only when isThirdDropper is set.
        /// Each box is a Canvas named dropBox{i}, which OnDragEnd hit-tests, plus a separate
        /// TextBlock named dropbox{i}_text, which collects the texts of placed items.
        /// </summary>
        private void LoadDroppers()
        {
            // Box tops start at 30 and move down 101 for each box, giving 30, 131 and 232. The
            // text blocks and arrows follow the same step from 35 and 24.
            double dropertop = 30.0;
            double textTop = 35.0;
            double arrowTop = 24.0;

            for (int i = 0; i < 3; i++)
            {
                // Always true inside this loop for i of 0 and 1. The body is the full build of one
                // box.
                if (i >= 0 && i < 2)
                {
                    Canvas dropBox = new Canvas();
                    dropBox.Width = 278.0;
                    dropBox.Name = ("dropBox" + i);
                    dropBox.Height = 84.889;
                    dropBox.SetValue(Canvas.LeftProperty, 278.0);
                    dropBox.SetValue(Canvas.TopProperty, dropertop);

                    TextBlock topText = new TextBlock();
                    topText.Width = 300;
                    topText.Height = 12.0;
                    topText.TextWrapping = TextWrapping.Wrap;
                    topText.IsHitTestVisible = true;

                    topText.SetValue(Canvas.LeftProperty, 30.0);
                    topText.SetValue(Canvas.TopProperty, -12.0);
                    topText.Name = ("textDrop" + i);
                    topText.Text = "undefined";
                    topText.FontFamily = new FontFamily("Verdana");
                    topText.FontSize = 11;
                    // DropperTitle must hold at least two entries, or the index throws. An empty
                    // title leaves the placeholder text in place, and titles are cut to 51
                    // characters, so a 60-character title loses its last 9.
                    if (DropperTitle[i] != "")
                    {
                        if (DropperTitle[i].Length > 51)
                        {
                            DropperTitle[i] = DropperTitle[i].Remove(51,DropperTitle[i].Length-51);
                        }
                    topText.Text = DropperTitle[i];
                    }
                    // The title is placed at Top -12, above the box canvas's own origin.
                    dropBox.Children.Add(topText);
                    Rectangle leftBorder = new Rectangle();
                    leftBorder.Width = 318.876;
                    leftBorder.Height = 83.0;
                    leftBorder.RadiusX = 4.908;
                    leftBorder.RadiusY = 4.908;
                    SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));
                    SolidColorBrush scb1 = new SolidColorBrush(Color.FromArgb(255, 74, 101, 159));
                    leftBorder.Opacity = 1.0;
                    leftBorder.SetValue(Canvas.TopProperty, 2.074);
                    leftBorder.Fill = scb;
                    leftBorder.Stroke = scb1;
                    dropBox.Children.Add(leftBorder);

                    // Decorative gradient pieces at the top-left of the box. They carry no names
                    // and no handlers.
                    Rectangle leftBlur = new Rectangle();
                    leftBlur.Width = 11.008;
                    leftBlur.Height = 23.372;
                    leftBlur.RadiusX = 0.0;
                    leftBlur.RadiusY = 0.0;
                    leftBlur.SetValue(Canvas.LeftProperty, 11.971);
                    leftBlur.SetValue(Canvas.TopProperty, .319);

                    LinearGradientBrush lgb = new LinearGradientBrush();
                    lgb.StartPoint = new Point(0.505, 0.735);
                    lgb.EndPoint = new Point(0.495, 0.265);
                    GradientStop gs = new GradientStop();
                    GradientStop gs1 = new GradientStop();
                    gs.Color = Color.FromArgb(255, 255, 255, 255);
                    gs1.Color = Color.FromArgb(255, 240, 248, 255);
                    gs.Offset = 1.0;
                    gs1.Offset = .005;

                    lgb.GradientStops.Add(gs);
                    lgb.GradientStops.Add(gs1);
                    leftBlur.Fill = lgb;

                    dropBox.Children.Add(leftBlur);

                    Rectangle blur1 = new Rectangle();
                    blur1.Width = 1.0;
                    blur1.Height = 16.597;
                    blur1.RadiusX = 0.0;
                    blur1.RadiusY = 0.0;
                    blur1.SetValue(Canvas.LeftProperty, 22.976);
                    blur1.SetValue(Canvas.TopProperty, 2.207);

                    LinearGradientBrush lgb1 = new LinearGradientBrush();
                    lgb1.StartPoint = new Point(.366, .279);
                    lgb1.EndPoint = new Point(.471, .783);
                    GradientStop gs2 = new GradientStop();
                    GradientStop gs3 = new GradientStop();
                    gs2.Color = Color.FromArgb(255, 74, 101, 159);
                    gs3.Color = Color.FromArgb(255, 255, 255, 255);
                    gs2.Offset = 0.0;
                    gs3.Offset = 1.0;
                    lgb1.GradientStops.Add(gs2);
                    lgb1.GradientStops.Add(gs3);
                    blur1.Fill = lgb1;
                    dropBox.Children.Add(blur1);

                    Rectangle blur2 = new Rectangle();
                    blur2.Width = 1.0;
                    blur2.Height = 16.597;
                    blur2.RadiusX = 0.0;
                    blur2.RadiusY = 0.0;
                    blur2.SetValue(Canvas.LeftProperty, 10.949);
                    blur2.SetValue(Canvas.TopProperty, 2.207);

                    LinearGradientBrush lgb2 = new LinearGradientBrush();
                    lgb2.StartPoint = new Point(0, .5);
                    lgb2.EndPoint = new Point(.5, 1.0);
                    GradientStop gs4 = new GradientStop();
                    GradientStop gs5 = new GradientStop();
                    gs4.Color = Color.FromArgb(255, 74, 101, 159);
                    gs5.Color = Color.FromArgb(255, 255, 255, 255);
                    gs4.Offset = 0.0;
                    gs5.Offset = 1.0;
                    lgb2.GradientStops.Add(gs4);
                    lgb2.GradientStops.Add(gs5);
                    blur2.Fill = lgb2;
                    dropBox.Children.Add(blur2);

                    // The box canvas is added before its text block, so it is not a parent of the
                    // text; OnDragEnd and OnSubmit work only with the separate dropbox{i}_text.
                    gameCanvas.Children.Add(dropBox);

                    // Receives each placed item's text followed by a newline. ZIndex 1 keeps it
                    // above the box background.
                    TextBlock dropBoxText = new TextBlock();
                    dropBoxText.Name = ("dropbox" + i + "_text");
                    dropBoxText.Width = 290.0;
                    dropBoxText.Height = 56.0;
                    dropBoxText.FontFamily = new FontFamily("Verdana");
                    dropBoxText.FontSize = 11;
                    dropBoxText.SetValue(Canvas.LeftProperty, 307.0);
                    dropBoxText.SetValue(Canvas.TopProperty, textTop);
                    dropBoxText.Text = "";

                    dropBoxText.TextWrapping = TextWrapping.Wrap;
                    dropBoxText.SetValue(Canvas.ZIndexProperty, 1);
                    gameCanvas.Children.Add(dropBoxText);

                    // Three small squares of decreasing opacity beside the box, drawn at left 292.
                    Canvas leftArrow = new Canvas();
                    leftArrow.Width = 7.0;
                    leftArrow.Height = 23.669;
                    leftArrow.SetValue(Canvas.LeftProperty, 292.0);
                    leftArrow.SetValue(Canvas.TopProperty, arrowTop);

                    Rectangle tri1 = new Rectangle();
                    tri1.Opacity = .6;
                    tri1.Width = 7.0; tri1.Height = 7.0;
                    SolidColorBrush scb4a659f = new SolidColorBrush(Color.FromArgb(0xff, 0x4a, 0x65, 0x9f));
                    tri1.Fill = scb4a659f;
                    tri1.RadiusX = 0.0;
                    tri1.RadiusY = 0.0;

                    tri1.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri1.SetValue(Canvas.TopProperty, 20.0);
                    leftArrow.Children.Add(tri1);

                    Rectangle tri2 = new Rectangle();
                    tri2.Opacity = .3;
                    tri2.Width = 7.0; tri2.Height = 7.0;
                    tri2.Fill = scb4a659f;
                    tri2.RadiusX = 0.0;
                    tri2.RadiusY = 0.0;
                    tri2.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri2.SetValue(Canvas.TopProperty, 11.0);
                    leftArrow.Children.Add(tri2);

                    Rectangle tri3 = new Rectangle();
                    tri3.Opacity = .15;
                    tri3.Width = 7.0; tri3.Height = 7.0;
                    tri3.Fill = scb4a659f;
                    tri3.RadiusX = 0.0;
                    tri3.RadiusY = 0.0;

                    tri3.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri3.SetValue(Canvas.TopProperty, 2.0);
                    tri3.SetValue(Canvas.LeftProperty, 0.0);
                    tri3.UseLayoutRounding = false;
                    leftArrow.Children.Add(tri3);

                    gameCanvas.Children.Add(leftArrow);
                    // Advances the tops so that the next box sits 101 below this one.
                    dropertop += 101.0;
                    textTop += 101.0;
                    arrowTop += 101.0;
                }
                // The third box repeats the build above with i = 2. It is reached only when
                // CountDroppers found a non-empty third heading, and it starts at top 232.
                if (i == 2 && isThirdDropper)
                {
                     Canvas dropBox = new Canvas();
                    dropBox.Width = 278.0;
                    dropBox.Name = ("dropBox" + i);
                    dropBox.Height = 84.889;
                    dropBox.SetValue(Canvas.LeftProperty, 278.0);
                    dropBox.SetValue(Canvas.TopProperty, dropertop);

                    TextBlock topText = new TextBlock();
                    topText.Width = 300;
                    topText.Height = 12.0;
                    topText.TextWrapping = TextWrapping.Wrap;
                    topText.IsHitTestVisible = true;

                    topText.SetValue(Canvas.LeftProperty, 30.0);
                    topText.SetValue(Canvas.TopProperty, -12.0);
                    topText.Name = ("textDrop" + i);
                    topText.Text = "undefined";
                    topText.FontFamily = new FontFamily("Verdana");
                    topText.FontSize = 11;

                    // Same title rule as for the first two boxes. DropperTitle[2] exists here
                    // because CountDroppers sets isThirdDropper only after seeing more than two
                    // headings.
                    if (DropperTitle[i] != "")
                    {
                        if (DropperTitle[i].Length > 51)
                        {
                            DropperTitle[i] = DropperTitle[i].Remove(51, DropperTitle[i].Length - 51);
                        }
                    topText.Text = DropperTitle[i];
                    }

                    dropBox.Children.Add(topText);
                    Rectangle leftBorder = new Rectangle();
                    leftBorder.Width = 318.876;
                    leftBorder.Height = 83.0;
                    leftBorder.RadiusX = 4.908;
                    leftBorder.RadiusY = 4.908;
                    SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));
                    SolidColorBrush scb1 = new SolidColorBrush(Color.FromArgb(255, 74, 101, 159));
                    leftBorder.Opacity = 1.0;
                    leftBorder.SetValue(Canvas.TopProperty, 2.074);
                    leftBorder.Fill = scb;
                    leftBorder.Stroke = scb1;
                    dropBox.Children.Add(leftBorder);

                    Rectangle leftBlur = new Rectangle();
                    leftBlur.Width = 11.008;
                    leftBlur.Height = 23.372;
                    leftBlur.RadiusX = 0.0;
                    leftBlur.RadiusY = 0.0;
                    leftBlur.SetValue(Canvas.LeftProperty, 11.971);
                    leftBlur.SetValue(Canvas.TopProperty, 0.319);

                    LinearGradientBrush lgb = new LinearGradientBrush();
                    lgb.StartPoint = new Point(0.505, 0.735);
                    lgb.EndPoint = new Point(0.495, 0.265);
                    GradientStop gs = new GradientStop();
                    GradientStop gs1 = new GradientStop();
                    gs.Color = Color.FromArgb(255, 255, 255, 255);
                    gs1.Color = Color.FromArgb(255, 240, 248, 255);
                    gs.Offset = 1.0;
                    gs1.Offset = 0.005;

                    lgb.GradientStops.Add(gs);
                    lgb.GradientStops.Add(gs1);
                    leftBlur.Fill = lgb;

                    dropBox.Children.Add(leftBlur);

                    Rectangle blur1 = new Rectangle();
                    blur1.Width = 1.0;
                    blur1.Height = 16.597;
                    blur1.RadiusX = 0.0;
                    blur1.RadiusY = 0.0;
                    blur1.SetValue(Canvas.LeftProperty, 22.976);
                    blur1.SetValue(Canvas.TopProperty, 2.207);

                    LinearGradientBrush lgb1 = new LinearGradientBrush();
                    lgb1.StartPoint = new Point(.366, .279);
                    lgb1.EndPoint = new Point(.471, .783);
                    GradientStop gs2 = new GradientStop();
                    GradientStop gs3 = new GradientStop();
                    gs2.Color = Color.FromArgb(255, 74, 101, 159);
                    gs3.Color = Color.FromArgb(255, 255, 255, 255);
                    gs2.Offset = 0.0;
                    gs3.Offset = 1.0;
                    lgb1.GradientStops.Add(gs2);
                    lgb1.GradientStops.Add(gs3);
                    blur1.Fill = lgb1;
                    dropBox.Children.Add(blur1);

                    Rectangle blur2 = new Rectangle();
                    blur2.Width = 1.0;
                    blur2.Height = 16.597;
                    blur2.RadiusX = 0.0;
                    blur2.RadiusY = 0.0;
                    blur2.SetValue(Canvas.LeftProperty, 10.949);
                    blur2.SetValue(Canvas.TopProperty, 2.207);

                    LinearGradientBrush lgb2 = new LinearGradientBrush();
                    lgb2.StartPoint = new Point(0, .5);
                    lgb2.EndPoint = new Point(.5, 1.0);
                    GradientStop gs4 = new GradientStop();
                    GradientStop gs5 = new GradientStop();
                    gs4.Color = Color.FromArgb(255, 74, 101, 159);
                    gs5.Color = Color.FromArgb(255, 255, 255, 255);
                    gs4.Offset = 0.0;
                    gs5.Offset = 1.0;
                    lgb2.GradientStops.Add(gs4);
                    lgb2.GradientStops.Add(gs5);
                    blur2.Fill = lgb2;
                    dropBox.Children.Add(blur2);

                    gameCanvas.Children.Add(dropBox);

                    TextBlock dropBoxText = new TextBlock();
                    dropBoxText.Name = ("dropbox" + i + "_text");
                    dropBoxText.Width = 290.0;
                    dropBoxText.Height = 56.0;
                    dropBoxText.FontFamily = new FontFamily("Verdana");
                    dropBoxText.FontSize = 11;
                    dropBoxText.SetValue(Canvas.LeftProperty, 307.0);
                    dropBoxText.SetValue(Canvas.TopProperty, textTop);
                    dropBoxText.Text = "";

                    dropBoxText.TextWrapping = TextWrapping.Wrap;
                    dropBoxText.SetValue(Canvas.ZIndexProperty, 1);
                    gameCanvas.Children.Add(dropBoxText);

                    Canvas leftArrow = new Canvas();
                    leftArrow.Width = 7.0;
                    leftArrow.Height = 23.669;
                    leftArrow.SetValue(Canvas.LeftProperty, 292.0);
                    leftArrow.SetValue(Canvas.TopProperty, arrowTop);

                    Rectangle tri1 = new Rectangle();
                    tri1.Opacity = .6;
                    tri1.Width = 7.0; tri1.Height = 7.0;
                    SolidColorBrush scb4a659f = new SolidColorBrush(Color.FromArgb(0xff, 0x4a, 0x65, 0x9f));
                    tri1.Fill = scb4a659f;
                    tri1.RadiusX = 0.0;
                    tri1.RadiusY = 0.0;

                    tri1.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri1.SetValue(Canvas.TopProperty, 20.0);
                    leftArrow.Children.Add(tri1);

                    Rectangle tri2 = new Rectangle();
                    tri2.Opacity = .3;
                    tri2.Width = 7.0; tri2.Height = 7.0;
                    tri2.Fill = scb4a659f;
                    tri2.RadiusX = 0.0;
                    tri2.RadiusY = 0.0;
                    tri2.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri2.SetValue(Canvas.TopProperty, 11.0);
                    leftArrow.Children.Add(tri2);

                    Rectangle tri3 = new Rectangle();
                    tri3.Opacity = .15;
                    tri3.Width = 7.0; tri3.Height = 7.0;
                    tri3.Fill = scb4a659f;
                    tri3.RadiusX = 0.0;
                    tri3.RadiusY = 0.0;
                    tri3.RenderTransformOrigin = new System.Windows.Point(.5, .5);
                    tri3.SetValue(Canvas.TopProperty, 2.0);
                    tri3.SetValue(Canvas.LeftProperty, 0.0);
                    tri3.UseLayoutRounding = false;
                    leftArrow.Children.Add(tri3);
                    gameCanvas.Children.Add(leftArrow);

                    dropertop += 101.0;
                    textTop += 101.0;
                    arrowTop += 101.0;

                }
            }
        }

        /// <summary>
        /// Draws a faded arrow marker to the right of each dragger slot. The markers are separate
        /// from the dragger controls, so they stay on the board after an item is moved away.
        /// </summary>
        private void LoadDraggerPlaceHolders()
        {
            SolidColorBrush scb4a659f = new SolidColorBrush(Color.FromArgb(0xff, 0x4a, 0x65, 0x9f));

            // The first marker sits at 42.782 and each later one 39 lower, which matches the
            // 39-unit spacing of the dragger slots.
            double placeHolderTop = 42.782;

            String data = "M233.82378,50.095202 L233.81988,42.929968 239.34798,46.638283 z";
            String xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

            // Limited to nine items, the same limit used wherever a dragger index is written as a
            // single character.
            for (int i = 0; i < 9 && i < Draggers.Count(); i++)
            {
                Canvas extraRight = new Canvas();
                extraRight.Name = ("draggerBg_" + i);
                extraRight.Width = 30.958;
                extraRight.Height = 7.058;
                extraRight.Opacity = .5;
                extraRight.SetValue(Canvas.LeftProperty, 208.414);
                extraRight.SetValue(Canvas.TopProperty, placeHolderTop);

                Rectangle rect1 = new Rectangle();
                rect1.Opacity = .6;
                rect1.Width = 7.0; rect1.Height = 7.0;
                 rect1.RadiusY = 0.0;
                rect1.RadiusX = 0.0;
                rect1.SetValue(Canvas.LeftProperty, 16.669);
                rect1.SetValue(Canvas.TopProperty, 0.058);
                rect1.Fill = scb4a659f;

                Rectangle rect2 = new Rectangle();
                rect2.Opacity = .3;
                rect2.Width = 7.0; rect2.Height = 7.0;
                 rect2.RadiusY = 0.0;
                rect2.RadiusX = 0.0;
                rect2.SetValue(Canvas.LeftProperty, 8.353);
                rect2.SetValue(Canvas.TopProperty, 0.058);
                rect2.Fill = scb4a659f;

                Rectangle rect3 = new Rectangle();
                rect3.Opacity = .15;
                rect3.Width = 7.0; rect3.Height = 7.0;
                 rect3.RadiusY = 0.0;
                rect3.RadiusX = 0.0;
                rect3.SetValue(Canvas.TopProperty, 0.058);
                rect3.Fill = scb4a659f;

                // The triangle geometry is parsed from XAML for the same reason as the Paths in
                // LoadGameCanvas.
                Path draggerTriangle = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data + '"' + " />");
                draggerTriangle.Width = 5.929;
                draggerTriangle.Height = 7.0;
                draggerTriangle.Stretch = Stretch.Fill;
                draggerTriangle.Fill = scb4a659f;
                draggerTriangle.SetValue(Canvas.LeftProperty, 25.029);

                extraRight.Children.Add(rect1);
                extraRight.Children.Add(rect2);
                extraRight.Children.Add(rect3);
                extraRight.Children.Add(draggerTriangle);
                gameCanvas.Children.Add(extraRight);

                extraRight = null;
                rect1 = null;
                rect2 = null;
                rect3 = null;
                draggerTriangle = null;

                placeHolderTop += 39.0;
            }

            scb4a659f = null;
            data = null;
            xaml = null;
        }

        /// <summary>
        /// Draws the empty slot outline for each item, named dragbox_{i}, at left 14 and top 23 +
        /// 39·i, so the third slot is at 101. The outlines remain visible when an item leaves its
        /// slot.
        /// </summary>
        private void LoadRectangles()
        {
            SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));
            SolidColorBrush scb01329b = new SolidColorBrush();
            scb01329b.Color = Color.FromArgb(255, 1, 50, 155);
            double draggerTop = 23;
            Object lastTop = null;

            for (int i = 0; i < 9 && i < Draggers.Count(); i++)
            {
                // lastTop boxes the current top so SetValue receives a double for
                // Canvas.TopProperty.
                lastTop = draggerTop;
                Rectangle rect = new Rectangle();
                rect.Opacity = .5;
                rect.Name = ("dragbox_" + i);
                rect.StrokeThickness = 1.0;
                rect.Width = 233.0; rect.Height = 30.0;

                rect.Fill = scb;
                rect.Stroke = scb01329b;
                rect.RadiusX = 4.56; rect.RadiusY = 4.56;
                rect.SetValue(Canvas.LeftProperty, 14.0);
                rect.SetValue(Canvas.TopProperty, lastTop);

                draggerTop += 39.0;
                gameCanvas.Children.Add(rect);
                rect = null;

            }
            if (lastTop != null) lastTop = null;
            if (draggerTop != 0) draggerTop = 0;
            scb = null;
            scb01329b = null;
        }

        /// <summary>
        /// Builds the interactive item for each dragger. Each is a ContentControl named
        /// dragger{i}_ctrl, at the same top as its slot, which carries the keyboard, focus and
        /// mouse-drag handlers. Its content is a Canvas named dragger{i}_canvas, which carries the
        /// hover handlers and holds the visible rectangle, a highlight rectangle, the text and an
        /// arrow.
        /// </summary>
        private void LoadDraggersRect()
        {
            double draggerTop = 23;
            // This gradient brush is created once and shared as the Fill of every dragger
            // rectangle built below.
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.StartPoint = new Point(0.5, 0);
            lgb.EndPoint = new Point(.5, 1);
            GradientStop gs = new GradientStop();
            GradientStop gs1 = new GradientStop();

            gs.Color = Color.FromArgb(255, 252, 255, 255);
            gs1.Color = Color.FromArgb(255, 212, 229, 245);

            gs.Offset = .25; gs1.Offset = 1;
            lgb.GradientStops.Add(gs);
            lgb.GradientStops.Add(gs1);

            SolidColorBrush scb = new SolidColorBrush(Color.FromArgb(255, 240, 248, 255));
            SolidColorBrush scb01329b = new SolidColorBrush();
            scb01329b.Color = Color.FromArgb(255, 1, 50, 155);
            SolidColorBrush scb4a659f = new SolidColorBrush(Color.FromArgb(255, 74, 101, 159));
            SolidColorBrush scb769ae9 = new SolidColorBrush(Color.FromArgb(255, 118, 154, 233));

            String data = "M233.82378,50.095202 L233.81988,42.929968 239.34798,46.638283 z";
            String xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

            // Indices 0–8. Handlers recover i from a control name with Substring(7, 1), which
            // reads the one character after the seven letters of dragger.
            for (int i = 0; i < 9 && i < Draggers.Count(); i++)
            {
                Canvas dragger = new Canvas();
                // The hover handlers are attached to the inner canvas, not to the ContentControl.
                // Both handlers check for a Canvas sender.
                dragger.MouseLeave += new MouseEventHandler(OnMouseLeaveDragger);
                dragger.MouseEnter += new MouseEventHandler(OnMouseEnter);
                dragger.Name = ("dragger" + i + "_canvas");
                dragger.Width = 234.0;
                dragger.Height = 30.555;
                dragger.SetValue(Canvas.LeftProperty, 14.0);
                dragger.SetValue(Canvas.TopProperty, draggerTop);

                Canvas extraRight = new Canvas();
                // dragarrow_{i} is dimmed by OnDragStart and restored by OnDragEnd and OnReset.
                extraRight.Name = ("dragarrow_" + i);
                extraRight.Width = 30.958;
                extraRight.Height = 7.058;
                extraRight.SetValue(Canvas.LeftProperty, 194.76);
                extraRight.SetValue(Canvas.TopProperty, 19.873);

                Rectangle rect1 = new Rectangle();
                rect1.Opacity = .6;
                rect1.Width = 7.0; rect1.Height = 7.0;
                 rect1.RadiusX = 0.0;
                 rect1.RadiusY = 0.0;
                rect1.SetValue(Canvas.LeftProperty, 16.669);
                rect1.SetValue(Canvas.TopProperty, 0.058);
                rect1.Fill = scb4a659f;

                Rectangle rect2 = new Rectangle();
                rect2.Opacity = .3;
                rect2.Width = 7.0; rect2.Height = 7.0;
                 rect2.RadiusX = 0.0;
                 rect2.RadiusY = 0.0;
                rect2.SetValue(Canvas.LeftProperty, 8.353);
                rect2.SetValue(Canvas.TopProperty, 0.058);
                rect2.Fill = scb4a659f;

                Rectangle rect3 = new Rectangle();
                rect3.Opacity = .15;
                rect3.Width = 7.0; rect3.Height = 7.0;
                 rect3.RadiusX = 0.0;
                 rect3.RadiusY = 0.0;
                rect3.SetValue(Canvas.TopProperty, 0.058);
                rect3.Fill = scb4a659f;

                Path triangle = (Path)XamlReader.Load("<Path xmlns=" + '"' + xaml + '"' + " Data=" + '"' + data + '"' + " />");
                triangle.Width = 5.929;
                triangle.Height = 7.0;
                triangle.Fill = scb4a659f;
                triangle.SetValue(Canvas.LeftProperty, 25.029);
                triangle.Stretch = Stretch.Fill;

                extraRight.Children.Add(rect1);
                extraRight.Children.Add(rect2);
                extraRight.Children.Add(rect3);
                extraRight.Children.Add(triangle);

                //draggers
                Rectangle draggersRect = new Rectangle();
                // dragbox_{i}_Copy1 is the visible face of the item. OnDragStart halves its
                // opacity, and a failed drop or OnReset sets it back to 1.
                draggersRect.Opacity = 1.0;
                draggersRect.Name = ("dragbox_" + i + "_Copy1");
                // This Rectangle also gets the focus handlers. Because OnFocus checks for a
                // ContentControl sender, it applies no styling when the sender is the rectangle.
                draggersRect.GotFocus += new RoutedEventHandler(OnFocus);
                draggersRect.LostFocus += new RoutedEventHandler(OnLostFocus);
                draggersRect.Width = 233.0; draggersRect.Height = 30.0;

                draggersRect.Fill = lgb;
                draggersRect.Stroke = scb01329b;
                draggersRect.StrokeThickness = 1.0;
                draggersRect.RadiusX = 4.56; draggersRect.RadiusY = 4.56;
                dragger.Children.Add(draggersRect);

                // Highlight layer named dragger{i}_canvasBg. Hover and focus raise its opacity and
                // give it a gradient, and leaving puts it back to 0.00001.
                Rectangle draggersCanvasBg = new Rectangle();
                draggersCanvasBg.Name = ("dragger" + i + "_canvasBg");
                draggersCanvasBg.Width = 234.0; draggersCanvasBg.Height = 30.0;
                draggersCanvasBg.Opacity = .00001;
                draggersCanvasBg.RadiusX = 2.5; draggersCanvasBg.RadiusY = 2.5;
                draggersCanvasBg.Stroke = scb769ae9;
                dragger.Children.Add(draggersCanvasBg);

                // Text block named dragger{i}_text, which LoadDraggersText fills. Its Text, not
                // the Draggers entry, is what gets recorded when the item is placed.
                TextBlock dragText = new TextBlock();
                dragText.Name = ("dragger" + i + "_text");
                dragText.Width = 185.0; dragText.Height = 29.0;
                dragText.FontFamily = new FontFamily("Verdana");
                dragText.FontSize = 11;
                dragText.Text = "";
                dragText.TextWrapping = TextWrapping.Wrap;
                dragText.SetValue(Canvas.LeftProperty, 12.0);
                dragText.SetValue(Canvas.TopProperty, 1.0);

                dragger.Children.Add(dragText);
                dragger.Children.Add(extraRight);

                // The ContentControl is the focusable, draggable element. OnDragStart, OnDrag and
                // OnDragEnd all expect it as the sender.
                ContentControl dragButton = new ContentControl();
                dragButton.LostFocus += new RoutedEventHandler(OnLostFocus);
                dragButton.KeyDown += new KeyEventHandler(OnKeyDown);
                dragButton.GotFocus += new RoutedEventHandler(OnFocus);
                dragButton.MouseLeftButtonDown += new MouseButtonEventHandler(OnDragStart);
                dragButton.MouseLeftButtonUp += new MouseButtonEventHandler(OnDragEnd);
                dragButton.MouseMove += new MouseEventHandler(OnDrag);
                dragButton.Name = ("dragger" + i + "_ctrl");
                dragButton.Width = 234.0;
                dragButton.Height = 30.555;
                // Tab order follows slot order, starting at 1.
                dragButton.TabIndex = i + 1;
                dragButton.SetValue(Canvas.LeftProperty, 14.0);
                // Given the same left and top as the slot. OnReset puts it back at left 14 and top
                // 23 + 39·i.
                dragButton.SetValue(Canvas.TopProperty, draggerTop);
                dragButton.Content = dragger;
                gameCanvas.Children.Add(dragButton);

                draggerTop += 39.0;

                dragger = null;
                extraRight = null;
                dragButton = null;
                dragText = null;
                draggersCanvasBg = null;
                draggersRect = null;
                rect3 = null;
                triangle = null;
                rect2 = null;
                rect1 = null;
            }

            scb = null;
            scb01329b = null;
            scb769ae9 = null;
            scb4a659f = null;
            data = null;
            xaml = null;

            draggerTop = 0;
        }

        /// <summary>
        /// Reads every descendant element of each localizedStrings element and copies the
        /// recognised name attributes into fields or controls. Each element must have a name
        /// attribute, or Attribute returns null and reading .Value throws. When a name appears more
        /// than once, the last one wins.
        /// </summary>
        private void LoadGlobalStringValues(XDocument xDoc)
        {
            // Descendants() returns elements at any depth below localizedStrings, so nested
            // elements are checked as well.
            IEnumerable<XElement> gamestrings = xDoc.Descendants("localizedStrings").Descendants().Select(x => x);

            foreach (XElement xe in gamestrings)
            {

                // Each value first goes through ReplaceWithTags, so entity-escaped markup reaches
                // the formatting class as real angle brackets.
                if (xe.Attribute("name").Value == "dragAndDrop_showAnswer")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    txtShowAnswer = text;
                }
                if (xe.Attribute("name").Value == "dragAndDrop_drag")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    dragStr = text;
                }
                if (xe.Attribute("name").Value == "dragAndDrop_drop")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    dropStr = text;
                }
                if (xe.Attribute("name").Value == "dragAndDrop_reset")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    txtReset = text;
                }
                if (xe.Attribute("name").Value == "dragAndDrop_submit")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    txtSubmit = text;
                }

                if (xe.Attribute("name").Value == "dragAndDrop_incorrectMessage")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    incorrect = text;
                }

                if (xe.Attribute("name").Value == "dragAndDrop_correctMessage")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    correct = text;
                }
                if (xe.Attribute("name").Value == "dragAndDrop_correctDisplayed")
                {
                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    correctdisp = text;
                }

                // The start button label goes straight to ParseAndFormatButtonContent without the
                // entity replacement that the other values get.
                if (xe.Attribute("name").Value == "activity_summaryButton")
                {
                    formatClass.ParseAndFormatButtonContent(xe.Value, StartButton);
                }
                // The heading is stored and also formatted into tblkOverView right away.
                if (xe.Attribute("name").Value == "activity_summaryHeading")
                {

                    text = xe.Value;
                    text = ReplaceWithTags(text);
                    overViewLbl = text;
                    formatClass.ParseAndFormatTextBlock(overViewLbl, tblkOverView);
                }
            }
        }

        /// <summary>
        /// Fills each dragger{i}_text from Draggers[i]. Texts longer than MaxCharLength are cut,
        /// and the cut text is written back into Draggers. A text with two or more newlines
        /// displays only its second line. OnReset calls this again to restore the labels.
        /// </summary>
        private void LoadDraggersText()
        {
            int spanCount = 0;
            int startIndex = 0;

            for (int i = 0; i < 9 && i < Draggers.Count(); i++)
            {
                if (Draggers[i] != null)
                {
                    // Depends on LoadDraggersRect having already created and named the text
                    // blocks.
                    tblkDragger = (TextBlock)FindName("dragger" + i + "_text");

                    // For example, a 75-character entry becomes its first 60 characters, both on
                    // screen and in Draggers[i].
                    if (Draggers[i].Length > MaxCharLength)
                    {
                        Draggers[i] = Draggers[i].Remove(MaxCharLength, Draggers[i].Length - MaxCharLength);

                    }

                    // Counts the newlines; startIndex moves one past each match so the search
                    // continues.
                    while ((startIndex = Draggers[i].IndexOf('\n', startIndex)) != -1)
                    {
                        spanCount++;
                        startIndex++;
                    }

                    // For example, "\n  Red\n" has two newlines and splits into "", "  Red", "";
                    // element 1 with leading spaces trimmed shows as Red. "Red\napple" has one
                    // newline and is shown whole.
                    if (spanCount > 1)
                    {
                        string[] arrStr = Draggers[i].Split('\n');
                        tblkDragger.Text = arrStr[1];
                        tblkDragger.Text = tblkDragger.Text.TrimStart(' ');
                        arrStr = null;
                    }
                    else
                    {
                        tblkDragger.Text = Draggers[i];
                    }

                    // Resets the counters so the count for the next dragger starts from zero.
                    startIndex = 0; spanCount = 0;

                }

            }
        }

        /// <summary>
        /// Reads the drop box titles from heading elements in the game XML and sets isThirdDropper
        /// when there is a non-empty third heading.
        /// </summary>
        private void CountDroppers()
        {
            int i = 2;

            // Takes the values of heading elements found under any descendant of a list element,
            // in enumeration order.
            IEnumerable<String> dropper = gameDocument.Descendants("list")
                                          .Descendants().Descendants("heading").Select(x => x.Value);

            foreach (string str in dropper)
            {
                DropperTitle.Add(str);
            }

            // Count() runs the query again and gives the same number that was just added to
            // DropperTitle. With three or more headings, index 2 is the third one.
            if (dropper.Count() > 2)
            {
                if (DropperTitle[i] != "")
                {
                    isThirdDropper = true;
                }
            }

            i = 0;
        }

        /// <summary>
        /// Turns the four escaped entities back into their characters. &amp;amp; is handled last,
        /// so "&amp;amp;lt;" becomes "&amp;lt;" rather than "&lt;".
        /// </summary>
        private String ReplaceWithTags(String textOutput)
        {
            textOutput = textOutput.Replace("&gt;", ">");
            textOutput = textOutput.Replace("&lt;", "<");
            textOutput = textOutput.Replace("&quot;", "\"");
            textOutput = textOutput.Replace("&amp;", "&");

            return textOutput;
        }

        /// <summary>
        /// Looks for instruction text in the first question element. If there is some, it is
        /// rendered into stpContainer and the start screen stays up. If the first question is
        /// empty, StartButton_Click runs at once, so the game starts with no overlay.
        /// </summary>
        private void GetInstructionsText()
        {

            // A second reader is built over the serialised document so that ReadInnerXml can
            // return the question's markup, not just its text value.
            StringReader TxtReader = new StringReader(gameDocument.ToString());
            XmlReader instructionsReader = XmlReader.Create(TxtReader);

            // First() needs at least one question element and throws if there is none.
            if (!string.IsNullOrEmpty(gameDocument.Descendants("question").First().Value))
            {

                while (instructionsReader.Read())
                {
                    if (instructionsReader.NodeType == XmlNodeType.Element)
                    {
                        if (instructionsReader.Name == "question")
                        {
                            // Only a question with non-empty inner XML is used, and the method
                            // returns right after rendering it. overlayText then stays non-empty,
                            // which keeps the controls disabled.
                            overlayText = instructionsReader.ReadInnerXml();
                            if (!string.IsNullOrEmpty(overlayText))
                            {
                                formatClass.ParseAndFormatOverlayText(overlayText, stpContainer);
                                return;
                            }
                        }
                    }
                }
            }
            else
            {
                // Called directly with placeholder arguments, since StartButton_Click does not
                // read either of them.
                StartButton_Click(new object(), new RoutedEventArgs());
            }

            return;
        }

        /// <summary>
        /// Collects the correct answers for each category from the game XML, by position, and
        /// builds Draggers from them. Any exception is shown in a message box, and the lists stay
        /// as far as they were filled.
        /// </summary>
        private void GetCorrectAnswers()
        {
            int startIndex = 0;
            int spanCount = 0;

            // Takes the values of elements reached by three nested Descendants steps below each
            // list element. Only an element's position in this sequence decides its category.
            IEnumerable<String> correctAnswers = 
                                gameDocument.Descendants("list").Descendants().Descendants().Descendants().Select(x => x.Value);
            String splitString=String.Empty;
            string[] arrStr = null;
            try
            {
                int indexNum=0;

                foreach (String correctAnswer in correctAnswers)
                {
                    // Positions 0–4 go to category 1, 5–9 to category 2 and 10–14 to category 3;
                    // later positions are ignored. An empty value adds nothing but still uses up
                    // its position.
                    if (indexNum <= 4 && correctAnswer != "")
                    {
                                    // Long value: the first 60 characters are kept unless the
                                    // newline count chooses the multi-line form below.
                                    if(correctAnswer.Length>MaxCharLength)
                                    {
                                        splitString=correctAnswer.Remove(MaxCharLength,correctAnswer.Length-MaxCharLength);

                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++; startIndex++;
                                        }

                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                            splitString = arrStr[1] + "\n" + arrStr[2];
                                            splitString = splitString.TrimStart(' ');
                                            // For example, "\n  Red\n  apple\n" gives "  Red\n
                                            // apple" and then "Red\n  apple" after TrimStart;
                                            // there is no twelve-space run to remove.
                                            splitString=splitString.Replace("            ","");
                                            if (splitString.Length > MaxCharLength) splitString = splitString.Remove(MaxCharLength, splitString.Length - MaxCharLength);
                                            CorrectAnswerCat1.Add(splitString);
                                            splitString=null;
                                        arrStr = null;
                                        }
                                        else
                                        {
                                            CorrectAnswerCat1.Add(splitString);splitString=null;
                                        }
                                        startIndex=0;spanCount=0;
                                    }
                                    else
                                    {
                                        // Short value: it is kept whole unless it has more than
                                        // two newlines. In that case it gets the same two-line
                                        // form, without another cut, since it is already within
                                        // the limit.
                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++;startIndex++;
                                        }
                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                            splitString = (arrStr[1]+"\n"+arrStr[2]);
                                            splitString = splitString.TrimStart(' ');
                                            splitString=splitString.Replace("            ","");
                                             CorrectAnswerCat1.Add(splitString);
                                             splitString=null;
                                       arrStr = null;
                                        }
                                        else
                                        {
                                            CorrectAnswerCat1.Add(correctAnswer);
                                        }
                                    }
                                    // Resets the newline counters for the next value.
                                    startIndex = 0; spanCount = 0;
                    }

                    // Category 2 applies the same length and newline rules to positions 5 through
                    // 9.
                    if (indexNum > 4 && indexNum <= 9 && correctAnswer != "")
                    {
                                    if (correctAnswer.Length > MaxCharLength)
                                    {
                                        splitString = correctAnswer.Remove(MaxCharLength, correctAnswer.Length - MaxCharLength);

                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++;
                                            startIndex++;
                                        }
                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                            splitString = (arrStr[1]+"\n"+arrStr[2]);
                                            splitString = splitString.TrimStart(' ');
                                            splitString=splitString.Replace("            ","");
                                            if (splitString.Length > MaxCharLength) splitString = splitString.Remove(MaxCharLength, splitString.Length - MaxCharLength);
                                             CorrectAnswerCat2.Add(splitString);
                                             splitString=null;
                                       arrStr = null;
                                        }
                                        else
                                        {
                                             CorrectAnswerCat2.Add(splitString);
                                             splitString=null;
                                        }
                                    }
                                    else
                                    {
                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++;startIndex++;
                                        }
                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                            splitString = (arrStr[1]+"\n"+arrStr[2]);
                                            splitString = splitString.TrimStart(' ');
                                            splitString=splitString.Replace("            ","");
                                             CorrectAnswerCat2.Add(splitString);
                                             splitString=null;
                                       arrStr = null;
                                        }
                                        else
                                        {
                                             CorrectAnswerCat2.Add(correctAnswer);
                                        }
                                    }
                                    startIndex = 0; spanCount = 0;
                    }

                    // Category 3 applies the same rules to positions 10 through 14. They become
                    // items only when isThirdDropper is set.
                    if (indexNum > 9 && indexNum <= 14 && correctAnswer != "")
                    {
                                    if (correctAnswer.Length > MaxCharLength)
                                    {
                                        splitString = correctAnswer.Remove(MaxCharLength, correctAnswer.Length - MaxCharLength);

                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++;
                                            startIndex++;
                                        }
                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                             splitString = (arrStr[1]+"\n"+arrStr[2]);
                                            splitString = splitString.TrimStart(' ');
                                            splitString=splitString.Replace("            ","");
                                            if (splitString.Length > MaxCharLength) splitString = splitString.Remove(MaxCharLength, splitString.Length - MaxCharLength);
                                             CorrectAnswerCat3.Add(splitString);
                                             splitString=null;
                                       arrStr = null;
                                        }
                                        else
                                        {
                                             CorrectAnswerCat3.Add(splitString);
                                             splitString=null;
                                        }
                                    }
                                    else
                                    {
                                        while ((startIndex = correctAnswer.IndexOf('\n', startIndex)) != -1)
                                        {
                                            spanCount++;startIndex++;
                                        }
                                        if (spanCount > 2)
                                        {
                                            arrStr = correctAnswer.Split('\n');
                                            splitString = (arrStr[1]+"\n"+arrStr[2]);
                                            splitString = splitString.TrimStart(' ');
                                            splitString=splitString.Replace("            ","");
                                             CorrectAnswerCat3.Add(splitString);
                                             splitString=null;
                                       arrStr = null;
                                        }
                                        else
                                        {
                                             CorrectAnswerCat3.Add(correctAnswer);
                                        }
                                    }
                                    startIndex = 0; spanCount = 0;
                    }


                    indexNum++;
                }

                indexNum = 0;
                // Draggers is rebuilt as the concatenation of the categories in order. Every item
                // therefore comes from exactly one correct list, which OnShowAnswer relies on to
                // put it back.
                if (isThirdDropper)
                {
                    Draggers = CorrectAnswerCat1.Concat(CorrectAnswerCat2).Concat(CorrectAnswerCat3).ToList();
                }
                if (!isThirdDropper)
                {
                    Draggers = CorrectAnswerCat1.Concat(CorrectAnswerCat2).ToList();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
            }
            finally
            {
                correctAnswers = null;
            }
        }

        /// <summary>
        /// Enables the three buttons and the dragger controls, then collapses StartScreen,
        /// aniCanvas and the gameShadow rectangle so the board can be used.
        /// </summary>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            button = (Button)FindName("btnSubmit");
            button.IsEnabled = true;
            button = (Button)FindName("btnReset");
            button.IsEnabled = true;
            button = (Button)FindName("btnShowAnswer");
            button.IsEnabled = true;
            // Re-enables only the controls that exist, which is at most nine.
            for (int i = 0; i < 9 && i < Draggers.Count(); i++)
            {
                dragContentControl = (ContentControl)FindName("dragger" + i + "_ctrl");
                dragContentControl.IsEnabled = true;
            }
            dragCanvas = (Canvas)FindName("StartScreen");
            dragCanvas.Visibility = Visibility.Collapsed;
            dragCanvas = (Canvas)FindName("aniCanvas");
            dragCanvas.Visibility = Visibility.Collapsed;

            dragRectangle = (Rectangle)FindName("gameShadow");
            dragRectangle.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Runs when the 250 ms Timer_GameCanvas delay ends. It stops the rotation storyboard,
        /// hides aniCanvas, shows the board, and gives focus to the start button.
        /// </summary>
        private void Timer_GameCanvas_Completed(object sender, EventArgs e)
        {
            rotation.Stop();
            aniCanvas.Visibility = Visibility.Collapsed;
            gameCanvas.Visibility = Visibility.Visible;

            // This runs after UserControl_Loaded, so overlayText is already known. With
            // instructions present, the controls that StartButton_Click enables are disabled here.
            if (overlayText != String.Empty)
            {
                button = (Button)FindName("btnSubmit");
                button.IsEnabled = false;
                button = (Button)FindName("btnReset");
                button.IsEnabled = false;
                button = (Button)FindName("btnShowAnswer");
                button.IsEnabled = false;

                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    dragContentControl = (ContentControl)FindName("dragger" + i + "_ctrl");
                    dragContentControl.IsEnabled = false;
                }
            }

            // The start button gets focus so a keyboard user can begin at once.
            button = (Button)FindName("StartButton");
            button.Focus();
            button = null;
            dragContentControl = null;

        }

        private void testKeys(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Shuffles Draggers in place with a Fisher–Yates pass. For three items, j = 2 swaps the
        /// last item with one picked from 0–2, then j = 1 swaps with one picked from 0–1.
        /// </summary>
        private void ShuffleDraggers()
        {
            // zufällige Generator
            Random rand = new Random();

            int index = 0;
            string temp = null;

            //Elemente werden zufällig positioniert
            for (int j = Draggers.Count() - 1; j > 0; j--)
            {
                // Next(j + 1) returns a value from 0 to j inclusive, so an item can stay where it
                // is.
                index = rand.Next(j + 1);
                temp = Draggers[j];
                Draggers[j] = Draggers[index];
                Draggers[index] = temp;
            }

        }

        /// <summary>
        /// Begins a mouse drag of a dragger ContentControl. It records the control and its starting
        /// position, dims the item, raises it above the other items and captures the mouse so
        /// OnDrag and OnDragEnd keep getting events.
        /// </summary>
        private void OnDragStart(object sender, MouseButtonEventArgs e)
        {
            currentDragger = ((ContentControl)sender).Name;
            dragContentControl = sender as ContentControl;

            // Seven characters skip the word dragger, so dragger3_ctrl gives "3".
            String draggerName = dragContentControl.Name.Substring(7, 1);
            // GetPosition(null) is relative to the root, and OnDrag measures each move from this
            // point.
            mouseVerticalPosition = e.GetPosition(null).Y;
            mouseHorizontalPosition = e.GetPosition(null).X;
            // Stored as boxed objects so they can be passed straight back to SetValue when the
            // item returns to its slot.
            origX = dragContentControl.GetValue(Canvas.LeftProperty);
            origY = dragContentControl.GetValue(Canvas.TopProperty);
            isMouseCaptured = true;
            // ZIndex 100 draws the dragged item above the other draggers, which use 1–9.
            Canvas.SetZIndex(dragContentControl, 100);
            Canvas dragarrow = (Canvas)FindName("dragarrow_" + draggerName);
            dragarrow.Opacity = .5;
            Rectangle dragRect = (Rectangle)FindName("dragbox_" + draggerName + "_Copy1");
            dragRect.Opacity = .5;
            Rectangle canvasBg = (Rectangle)FindName("dragger" + draggerName + "_canvasBg");
            canvasBg.Opacity = .15;
            dragContentControl.CaptureMouse();
            if (draggerName != String.Empty)
            {
                draggerName = String.Empty;
            }
            dragarrow = null;
            canvasBg = null;
        }

        /// <summary>
        /// Moves the captured control by the mouse change since the previous event, but only while
        /// the control is inside the board.
        /// </summary>
        private void OnDrag(object sender, MouseEventArgs e)
        {
            dragContentControl = sender as ContentControl;
            if (isMouseCaptured)
            {

                // The test uses the control's position before this move. With width 234 and height
                // 30.555, left must stay between 1 and 382 and top between 1 and about 342.4. One
                // move can carry it past an edge, and the next MouseMove then snaps it back.
                if ((Convert.ToDouble(dragContentControl.GetValue(Canvas.LeftProperty)) > 1) &&
                    ((Convert.ToDouble(dragContentControl.GetValue(Canvas.LeftProperty)) + dragContentControl.Width) < 616) &&
                    (Convert.ToDouble(dragContentControl.GetValue(Canvas.TopProperty)) > 1) &&
                    ((Convert.ToDouble(dragContentControl.GetValue(Canvas.TopProperty)) + dragContentControl.Height) < 373))
                {
                    Canvas.SetZIndex(dragContentControl, 100);
                    double newY, newX, desiredV, desiredH;

                    // Change in mouse position, added to the current Canvas coordinates. The
                    // stored mouse point is then updated so the next move is measured from here.
                    newY = (e.GetPosition(null).Y) - (mouseVerticalPosition);
                    newX = (e.GetPosition(null).X) - (mouseHorizontalPosition);
                    desiredV = newY + ((Double)dragContentControl.GetValue(Canvas.TopProperty));
                    desiredH = newX + ((Double)dragContentControl.GetValue(Canvas.LeftProperty));
                    dragContentControl.SetValue(Canvas.TopProperty, desiredV);
                    dragContentControl.SetValue(Canvas.LeftProperty, desiredH);

                    mouseVerticalPosition = e.GetPosition(null).Y;
                    mouseHorizontalPosition = e.GetPosition(null).X;
                }
                else
                {
                    // Outside the bounds, the control goes back to where it was when the drag
                    // started.
                    dragContentControl.SetValue(Canvas.TopProperty, origY);
                    dragContentControl.SetValue(Canvas.LeftProperty, origX);
                }
                dragContentControl = null;
            }

        }
        /// <summary>
        /// Ends a mouse drag. The point tested is the control's right edge, at one third of its
        /// height. The first drop box whose vertical range contains that point, with the edge far
        /// enough into the drop column, gets the item's text. Otherwise the item returns to its
        /// slot. Focus then moves to the first unplaced item, or to Submit when none are left.
        /// </summary>
        private void OnDragEnd(object sender, MouseButtonEventArgs e)
        {
            // Ignores a release on a control other than the one pressed in OnDragStart.
            if (currentDragger == ((ContentControl)sender).Name)
            {
                TextBlock textBlock = new TextBlock();
                dragContentControl = sender as ContentControl;
                Canvas firstCanvasBox = new Canvas();
                Canvas secondCanvasBox = new Canvas();
                Canvas thirdCanvasBox = new Canvas();
                firstCanvasBox = (Canvas)FindName("dropBox0");

                secondCanvasBox = (Canvas)FindName("dropBox1");
                // dropBox2 exists only with the third dropper. Without it, thirdCanvasBox stays a
                // new empty Canvas and is never tested.
                if (isThirdDropper)
                {
                    thirdCanvasBox = (Canvas)FindName("dropBox2");
                }
                Canvas.SetZIndex(dragContentControl, 100);
                isMouseCaptured = false;
                draggerName = dragContentControl.Name.Substring(7, 1);
                dragContentControl = sender as ContentControl;
                dragH = dragContentControl.GetValue(Canvas.LeftProperty);
                dragV = dragContentControl.GetValue(Canvas.TopProperty);
                // For example, a control released at left 120 and top 140 has right edge 354 and
                // test height 140 + 10.185 = 150.185.
                dragHpos = Convert.ToDouble(dragH) + dragContentControl.Width;
                dragVpos = Convert.ToDouble(dragV) + dragContentControl.Height / 3;

                bool firstDragResult = false;
                bool secondDragResult = false;
                bool thirdDragResult = false;
                // This local hides the field of the same name, so the allPlaced result here
                // affects only this method.
                bool allPlaced = false;


                // All boxes share left 278, so box 0's left is used for all of them. The right
                // edge must pass 278 by more than a quarter of the width (58.5), that is, beyond
                // 336.5. The example's 354 − 278 = 76 passes.
                if ((dragHpos - (Convert.ToDouble(firstCanvasBox.GetValue(Canvas.LeftProperty)))) > dragContentControl.Width / 4)
                {
                    // Box 0 covers 30 to 114.889 vertically, box 1 covers 131 to 215.889 and box 2
                    // covers 232 to 316.889. The example's 150.185 falls in box 1.
                    if ((dragVpos > (Convert.ToDouble(firstCanvasBox.GetValue(Canvas.TopProperty)))) &&
                        dragVpos < (Convert.ToDouble(firstCanvasBox.GetValue(Canvas.TopProperty)) + firstCanvasBox.Height))
                    {
                        firstDragResult = true;
                    }
                    if ((dragVpos > (Convert.ToDouble(secondCanvasBox.GetValue(Canvas.TopProperty)))) &&
                            (dragVpos < (Convert.ToDouble(secondCanvasBox.GetValue(Canvas.TopProperty)) + secondCanvasBox.Height)))
                    {
                        secondDragResult = true;
                    }
                    if (isThirdDropper)
                    {
                        if ((dragVpos > (Convert.ToDouble(thirdCanvasBox.GetValue(Canvas.TopProperty)))) &&
                        (dragVpos < (Convert.ToDouble(thirdCanvasBox.GetValue(Canvas.TopProperty)) + thirdCanvasBox.Height)))
                        {
                            thirdDragResult = true;
                        }
                    }
                }

                // The text recorded is the dragger's displayed text, which can differ from its
                // Draggers entry when LoadDraggersText showed only one line.
                tblkDragger = ((TextBlock)FindName("dragger" + draggerName + "_text"));
                text = tblkDragger.Text;

                // The checks run in order, so when more than one box matches, the lower-numbered
                // box wins. A placed item is collapsed and stays hidden until OnReset.
                if (firstDragResult == true)
                {

                    textBlock = (TextBlock)FindName("dropbox0_text");

                    CandidateAnswerCat1.Add(text);
                    textBlock.Text = (textBlock.Text + tblkDragger.Text) + "\n";
                    dragContentControl.Visibility = Visibility.Collapsed;

                }
                else if (secondDragResult == true)
                {
                    textBlock = (TextBlock)FindName("dropbox1_text");
                    CandidateAnswerCat2.Add(text);
                    textBlock.Text = (textBlock.Text + tblkDragger.Text) + "\n";
                    dragContentControl.Visibility = Visibility.Collapsed;
                }
                else if (thirdDragResult == true)
                {
                    textBlock = (TextBlock)FindName("dropbox2_text");
                    CandidateAnswerCat3.Add(text);
                    textBlock.Text = (textBlock.Text + tblkDragger.Text) + "\n";
                    dragContentControl.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // Missed drop: the saved position is restored, the dimmed face and arrow get
                    // full opacity again, and mouse capture is released.
                    if (origX != null && origY != null)
                    {
                        dragContentControl.SetValue(Canvas.TopProperty, origY);
                        dragContentControl.SetValue(Canvas.LeftProperty, origX);
                    }
                    dragRectangle = ((Rectangle)FindName("dragbox_" + draggerName + "_Copy1"));
                    dragRectangle.Opacity = 1.0;
                    dragCanvas = ((Canvas)FindName("dragarrow_" + draggerName));
                    dragCanvas.Opacity = 1.0;
                    dragContentControl.ReleaseMouseCapture();
                }



                // Looks for the first item that is still visible and gives it focus. allPlaced
                // stays true only if every item up to nine is collapsed.
                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    dragContentControl = (ContentControl)FindName("dragger" + i + "_ctrl");
                    if (dragContentControl.Visibility == Visibility.Collapsed)
                    {
                        allPlaced = true;
                    }
                    else
                    {
                        allPlaced = false;
                        dragContentControl.Focus();
                        break;
                    }
                }
                // When everything is placed, focus moves to Submit.
                if (allPlaced)
                {
                    button = (Button)FindName("btnSubmit");
                    button.Focus();
                }
                // Sets the item's ZIndex back to its index number, which takes it off the drag
                // layer of 100.
                Canvas.SetZIndex(((ContentControl)FindName("dragger" + draggerName + "_ctrl")), (Int16.Parse(draggerName)));
                textBlock = null;
                dragH = null;
                secondCanvasBox = null;
                thirdCanvasBox = null;
                dragContentControl = null;
                dragV = null;
                dragRectangle = null;
                dragHpos = 0;
                dragCanvas = null;
                dragVpos = 0;
                text = null;
                tblkDragger = null;
                draggerName = null;
                firstCanvasBox = null;
            }

        }

        /// <summary>
        /// Scores the placed items against the correct lists and writes correct or incorrect into
        /// textStatus. Categories are checked in order, and a failure in one category stops the
        /// checks for the later ones. Categories with no correct answers count as passed.
        /// </summary>
        private void OnSubmit(Object sender, EventArgs e)
        {
            if (Draggers.Count > 0)
            {
                // Expected total of placements: the number of items, capped at nine like the built
                // controls.
                Int16 draggerCount = (Int16)Draggers.Count;
                if (draggerCount > 9)
                {
                    draggerCount = 9;
                }

                // Category 1 passes while every item in box 0 is in CorrectAnswerCat1. If box 0 is
                // empty, the loop leaves the flag at its current value.
                for (int i = 0; i < CandidateAnswerCat1.Count(); i++)
                {
                    if (CorrectAnswerCat1.Contains(CandidateAnswerCat1[i]))
                    {
                        answerCorrect1 = true;
                    }
                    else
                    {
                        answerCorrect1 = false; break;
                    }
                }

                // A category 1 answer found in box 1 or box 2 fails category 1.
                for (int i = 0; i < CandidateAnswerCat2.Count(); i++)
                {
                    if (CorrectAnswerCat1.Contains(CandidateAnswerCat2[i]))
                    {
                        answerCorrect1 = false;
                        break;
                    }
                }

                for (int i = 0; i < CandidateAnswerCat3.Count(); i++)
                {
                    if (CorrectAnswerCat1.Contains(CandidateAnswerCat3[i]))
                    {
                        answerCorrect1 = false;
                        break;
                    }
                }
                // Every item must be placed. For example, with 6 items and only 5 placed, category
                // 1 fails.
                if (CandidateAnswerCat1.Count + CandidateAnswerCat2.Count + CandidateAnswerCat3.Count != draggerCount)
                {
                    answerCorrect1 = false;
                }

                // Category 2 is checked only after category 1 passes, with the same rules: all of
                // box 1 in CorrectAnswerCat2, and none of its answers in the other boxes.
                if (answerCorrect1)
                {
                    for (int i = 0; i < CandidateAnswerCat2.Count(); i++)
                    {
                        if (CorrectAnswerCat2.Contains(CandidateAnswerCat2[i]))
                        {
                            answerCorrect2 = true;
                        }
                        else
                        {
                            answerCorrect2 = false; break;
                        }
                    }

                    for (int i = 0; i < CandidateAnswerCat1.Count(); i++)
                    {
                        if (CorrectAnswerCat2.Contains(CandidateAnswerCat1[i]))
                        {
                            answerCorrect2 = false;
                            break;
                        }
                    }
                    for (int i = 0; i < CandidateAnswerCat3.Count(); i++)
                    {
                        if (CorrectAnswerCat2.Contains(CandidateAnswerCat3[i]))
                        {
                            answerCorrect2 = false;
                            break;
                        }
                    }
                }

                // Category 3 is checked only when category 2 passes and the third dropper exists.
                if (answerCorrect2 && isThirdDropper)
                {

                    for (int i = 0; i < CandidateAnswerCat3.Count(); i++)
                    {
                        if (CorrectAnswerCat3.Contains(CandidateAnswerCat3[i]))
                        {
                            answerCorrect3 = true;
                        }
                        else
                        {
                            answerCorrect3 = false; break;
                        }
                    }

                    for (int i = 0; i < CandidateAnswerCat1.Count(); i++)
                    {
                        if (CorrectAnswerCat3.Contains(CandidateAnswerCat1[i]))
                        {
                            answerCorrect3 = false;
                            break;
                        }
                    }
                    for (int i = 0; i < CandidateAnswerCat2.Count(); i++)
                    {
                        if (CorrectAnswerCat3.Contains(CandidateAnswerCat2[i]))
                        {
                            answerCorrect3 = false;
                            break;
                        }
                    }
                }

                tblkDragger = ((TextBlock)FindName("textStatus"));
                if ((CandidateAnswerCat1.Count == 0) && (CandidateAnswerCat2.Count()) == 0 && (CandidateAnswerCat3.Count() == 0))
                {
                    tblkDragger.Text = correct;
                }
                // An empty correct list makes its category pass, whatever the loops above decided.
                if (CorrectAnswerCat1.Count() == 0)
                {
                    answerCorrect1 = true;
                }
                if (CorrectAnswerCat2.Count() == 0)
                {
                    answerCorrect2 = true;
                }
                if (CorrectAnswerCat3.Count() == 0)
                {
                    answerCorrect3 = true;
                }

                // With three droppers the method returns here, after choosing the message.
                if (isThirdDropper)
                {
                    // Example of the two-dropper path below, which has the same shape: Correct1 =
                    // {A, B}, Correct2 = {C}, with A and B in box 0 and C in box 1. Category 1
                    // passes, the total is 3 of 3, category 2 passes, and the second test shows
                    // correct.
                    if ((answerCorrect1 == true) && (CandidateAnswerCat2.Count() == 0) && (CandidateAnswerCat3.Count() == 0))
                    {
                        tblkDragger.Text = correct;
                    }
                    else
                        if ((answerCorrect1) && (answerCorrect2) && (answerCorrect3 == true))
                        {
                            tblkDragger.Text = correct;
                        }
                        else
                        {
                            tblkDragger.Text = incorrect;
                            btnReset.Focus();
                        }
                    return;
                }
                // On failure, the incorrect message is shown and focus moves to the reset button.
                if ((answerCorrect1) && (CandidateAnswerCat2.Count() == 0))
                {
                    tblkDragger.Text = correct;
                }
                else
                    if ((answerCorrect1) && (answerCorrect2 == true))
                    {
                        tblkDragger.Text = correct;
                    }
                    else
                    {
                        tblkDragger.Text = incorrect;
                        btnReset.Focus();
                    }
            }
        }

        /// <summary>
        /// Returns every item to its starting slot and look, restores the labels, and clears the
        /// drop box texts, the status line, the candidate lists and the result flags. A game
        /// started earlier continues from scratch.
        /// </summary>
        private void OnReset(Object sender, EventArgs e)
        {
            if (Draggers.Count > 0)
            {
                Object dragH = null;
                // Slot positions are rebuilt from left 14 and top 23, stepping 39, the same layout
                // LoadDraggersRect used.
                double dragV = 23.0;
                dragH = 14.0;

                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {

                    dragContentControl = (ContentControl)FindName("dragger" + i + "_ctrl");
                    dragContentControl.Visibility = Visibility.Visible;
                    // ZIndex i + 1 puts the items back in their resting stacking order below the
                    // drag layer.
                    Canvas.SetZIndex(dragContentControl, (i + 1));

                    dragCanvas = (Canvas)FindName("dragger" + i + "_canvas");
                    dragCanvas.Opacity = 1.0;
                    dragCanvas.Visibility = Visibility.Visible;
                    // The inner canvas also gets the slot coordinates set as Canvas attached
                    // properties, along with the ContentControl that contains it.
                    dragCanvas.SetValue(Canvas.LeftProperty, dragH);
                    dragCanvas.SetValue(Canvas.TopProperty, dragV);

                    dragContentControl.SetValue(Canvas.LeftProperty, dragH);
                    dragContentControl.SetValue(Canvas.TopProperty, dragV);
                    dragV += 39.0;

                    tblkDragger = (TextBlock)FindName("dragger" + i + "_text");
                    tblkDragger.Foreground = new SolidColorBrush(Colors.Black);

                    dragRectangle = (Rectangle)FindName("dragger" + i + "_canvasBg");
                    dragRectangle.Opacity = .00001;
                    dragCanvas = (Canvas)FindName("dragarrow_" + i);
                    dragCanvas.Opacity = 1.0;
                    dragRectangle = (Rectangle)FindName("dragbox_" + i + "_Copy1");
                    dragRectangle.Opacity = 1.0;

                }
                dragContentControl = (ContentControl)FindName("dragger0_ctrl");
                dragContentControl.Focus();
                // The texts are reloaded after every item is visible again. With the texts already
                // cut, the reload gives the same labels.
                LoadDraggersText();
                tblkDragger = (TextBlock)FindName("dropbox0_text");
                tblkDragger.Text = string.Empty;

                tblkDragger = (TextBlock)FindName("dropbox1_text");
                tblkDragger.Text = string.Empty;
                if (isThirdDropper)
                {
                    tblkDragger = (TextBlock)FindName("dropbox2_text");
                    tblkDragger.Text = string.Empty;
                }
                tblkDragger = (TextBlock)FindName("textStatus");
                tblkDragger.Text = string.Empty;

                // RemoveRange from 0 over Count empties each list.
                CandidateAnswerCat1.RemoveRange(0, CandidateAnswerCat1.Count());
                CandidateAnswerCat2.RemoveRange(0, CandidateAnswerCat2.Count());
                CandidateAnswerCat3.RemoveRange(0, CandidateAnswerCat3.Count());

                // Clearing the flags here is what makes the next OnSubmit start from false.
                answerCorrect1 = answerCorrect2 = answerCorrect3 = false;

            }
        }

        /// <summary>
        /// Hides every item's inner canvas and fills each drop box with the Draggers entries that
        /// belong to that box's correct list. The candidate lists are rebuilt to match, so a Submit
        /// afterwards scores the shown solution.
        /// </summary>
        private void OnShowAnswer(Object sender, EventArgs e)
        {
            if (Draggers.Count > 0)
            {
                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    // Only the inner canvas is collapsed. The ContentControl itself keeps its
                    // visibility.
                    dragCanvas = (Canvas)FindName("dragger" + i + "_canvas");
                    dragCanvas.Visibility = Visibility.Collapsed;
                }

                tblkDragger = (TextBlock)FindName("textStatus");
                tblkDragger.Text = correctdisp;
                tblkDragger = (TextBlock)FindName("dropbox0_text");
                tblkDragger.Text = string.Empty;
                CandidateAnswerCat1.RemoveRange(0, CandidateAnswerCat1.Count());

                // An item goes to box 0 when its Draggers entry is in CorrectAnswerCat1. Because
                // Draggers came from these lists, each item matches the list it came from.
                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    if (CorrectAnswerCat1.Contains(Draggers[i]))
                    {
                        tblkDragger.Text = (tblkDragger.Text + Draggers[i] + '\n');
                        CandidateAnswerCat1.Add(Draggers[i]);
                    }
                }

                tblkDragger = (TextBlock)FindName("dropbox1_text");
                tblkDragger.Text = string.Empty;
                CandidateAnswerCat2.RemoveRange(0, CandidateAnswerCat2.Count());

                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    if (CorrectAnswerCat2.Contains(Draggers[i]))
                    {
                        tblkDragger.Text = (tblkDragger.Text + Draggers[i] + '\n');
                        CandidateAnswerCat2.Add(Draggers[i]);
                    }
                }
                // The third box is filled only when it exists.
                if (isThirdDropper)
                {
                    tblkDragger = (TextBlock)FindName("dropbox2_text");
                    tblkDragger.Text = string.Empty;
                    CandidateAnswerCat3.RemoveRange(0, CandidateAnswerCat3.Count());

                    for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                    {
                        if (CorrectAnswerCat3.Contains(Draggers[i]))
                        {
                            tblkDragger.Text = (tblkDragger.Text + Draggers[i] + '\n');
                            CandidateAnswerCat3.Add(Draggers[i]);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Hover styling for a dragger's inner canvas. It shows a hand cursor and lays a visible
        /// gradient over the canvasBg rectangle, unless this canvas is the focused one.
        /// </summary>
        private void OnMouseEnter(object sender, EventArgs e)
        {
            LinearGradientBrush lgb = new LinearGradientBrush();
            GradientStop gs = new GradientStop();
            GradientStop gs1 = new GradientStop();
            lgb.StartPoint = new Point(0.5, 0);
            lgb.EndPoint = new Point(.5, 1);
            gs.Color = Color.FromArgb(255, 127, 182, 228);
            gs.Offset = 0.0;
            gs1.Color = Color.FromArgb(255, 255, 255, 255);
            gs1.Offset = 1.0;
            lgb.GradientStops.Add(gs);
            lgb.GradientStops.Add(gs1);

            // The sender has to be a Canvas, and it must not be the canvas whose control has
            // focus. OnFocus has already styled that one.
            if (sender.GetType().Name == "Canvas" && ((Canvas)sender).Name != focussedDraggerNameCanvas)
            {
                dragCanvas = sender as Canvas;
                // dragger5_canvas gives "5", which is used to find dragger5_canvasBg.
                text = dragCanvas.Name.Substring(7, 1);
                dragCanvas.Cursor = Cursors.Hand;
                dragRectangle = ((Rectangle)FindName("dragger" + text + "_canvasBg"));
                dragRectangle.Opacity = .75;
                dragRectangle.Fill = lgb;
            }
            gs = null;
            gs1 = null;
            tblkDragger = null;
            dragRectangle = null;
            text = null;
            dragContentControl = null;
            lgb = null;
        }

        /// <summary>
        /// Undoes the hover styling when the pointer leaves a dragger canvas: arrow cursor, black
        /// text, and canvasBg back to near-zero opacity.
        /// </summary>
        private void OnMouseLeaveDragger(object sender, EventArgs e)
        {

            GradientStop gs = new GradientStop();
            GradientStop gs1 = new GradientStop();
            linearBrush.StartPoint = new Point(0.5, 0);
            linearBrush.EndPoint = new Point(.5, 1);
            gs.Color = Color.FromArgb(255, 255, 255, 255);
            gs1.Color = Color.FromArgb(255, 240, 217, 195);

            gs.Offset = 0.0;
            gs1.Offset = 1.0;
            linearBrush.GradientStops.Add(gs);
            linearBrush.GradientStops.Add(gs1);

            // The focused item's canvas is skipped here too, so leaving it with the mouse keeps
            // its focus highlight.
            if (sender.GetType().Name == "Canvas" && ((Canvas)sender).Name != focussedDraggerNameCanvas)
            {
                dragCanvas = sender as Canvas;
                text = dragCanvas.Name.Substring(7, 1);
                dragCanvas.Cursor = Cursors.Arrow;
                tblkDragger = ((TextBlock)FindName("dragger" + text + "_text"));
                tblkDragger.Foreground = new SolidColorBrush(Colors.Black);
                dragRectangle = ((Rectangle)FindName("dragger" + text + "_canvasBg"));
                dragRectangle.Opacity = .00001;
                dragRectangle.Fill = linearBrush;
            }
            dragContentControl = null;
            text = null;
            tblkDragger = null;
            dragRectangle = null;

        }

        /// <summary>
        /// Focus styling for a dragger control: a hand cursor, a visible gradient and a dark stroke
        /// on its canvasBg. The matching canvas name is recorded so the hover handlers leave it
        /// alone.
        /// </summary>
        private void OnFocus(object sender, EventArgs e)
        {
            LinearGradientBrush lgb = new LinearGradientBrush();
            GradientStop gs = new GradientStop();
            GradientStop gs1 = new GradientStop();
            lgb.StartPoint = new Point(0.5, 0);
            lgb.EndPoint = new Point(.5, 1);
            gs.Color = Color.FromArgb(255, 127, 182, 228);
            gs.Offset = 0.0;
            gs1.Color = Color.FromArgb(255, 255, 255, 255);
            gs1.Offset = 1.0;
            lgb.GradientStops.Add(gs);
            lgb.GradientStops.Add(gs1);

            SolidColorBrush scb = new SolidColorBrush();
            scb.Color = Color.FromArgb(255, 1, 50, 155);

            // Only ContentControl senders are styled. The rectangle that also raises focus events
            // passes through unchanged.
            if (sender.GetType().Name == "ContentControl")
            {
                dragContentControl = sender as ContentControl;
                text = dragContentControl.Name.Substring(7, 1);
                dragContentControl.Cursor = Cursors.Hand;
                dragRectangle = ((Rectangle)FindName("dragger" + text + "_canvasBg"));
                dragRectangle.Opacity = .75;
                dragRectangle.Fill = lgb;
                // This name is compared with sender names in OnMouseEnter and OnMouseLeaveDragger.
                focussedDraggerNameCanvas = ("dragger" + text + "_canvas");
                dragRectangle.Stroke = scb;
            }

            gs = null;
            gs1 = null;
            tblkDragger = null;
            dragRectangle = null;
            text = null;
            dragContentControl = null;
            lgb = null;
        }

        /// <summary>
        /// Removes the focus styling from a dragger control and clears the focused-canvas name, so
        /// hover styling applies to it again.
        /// </summary>
        private void OnLostFocus(object sender, EventArgs e)
        {
            GradientStop gs = new GradientStop();
            GradientStop gs1 = new GradientStop();
            linearBrush.StartPoint = new Point(0.5, 0);
            linearBrush.EndPoint = new Point(.5, 1);
            gs.Color = Color.FromArgb(255, 255, 255, 255);
            gs1.Color = Color.FromArgb(255, 188, 215, 237);

            gs.Offset = 0.0;
            gs1.Offset = 1.0;
            linearBrush.GradientStops.Add(gs);
            linearBrush.GradientStops.Add(gs1);

            // Only ContentControl senders are restyled, as in OnFocus.
            if (sender.GetType().Name == "ContentControl")
            {
                dragContentControl = sender as ContentControl;
                text = dragContentControl.Name.Substring(7, 1);
                dragContentControl.Cursor = Cursors.Arrow;
                tblkDragger = ((TextBlock)FindName("dragger" + text + "_text"));
                tblkDragger.Foreground = new SolidColorBrush(Colors.Black);
                dragRectangle = ((Rectangle)FindName("dragger" + text + "_canvasBg"));
                dragRectangle.Opacity = .00001;
                dragRectangle.Fill = linearBrush;
                focussedDraggerNameCanvas = String.Empty;
            }
            dragContentControl = null;
            text = null;
            tblkDragger = null;
            dragRectangle = null;

            dragContentControl = sender as ContentControl;
            dragRectangle = ((Rectangle)FindName("dragbox_" + dragContentControl.Name.Substring(7, 1) + "_Copy1"));

        }

        /// <summary>
        /// Keyboard placement. On a focused item, the keys listed in the trailing comment start a
        /// 0.7 s animation of its Canvas.Left and Canvas.Top to a point inside the matching drop
        /// box. The text is recorded when the animation completes.
        /// </summary>
        private void OnKeyDown(Object sender, KeyEventArgs e)
        {

            // PlatformKeyCode holds the host platform's key code, not a Key value. The keys for
            // box 3 are accepted only when that box exists.
            if (e.PlatformKeyCode == 49 || e.PlatformKeyCode == 50 || e.PlatformKeyCode == 97 || e.PlatformKeyCode == 98
                || (isThirdDropper && e.PlatformKeyCode == 51) || (isThirdDropper && e.PlatformKeyCode == 99))//  1/2/3/num 1/num 2/num 3
            {
                // While the previous move is still running, new key presses are ignored, so the
                // two Completed runs cannot overlap.
                if (sbMovingRectangle != null && sbMovingRectangle.GetCurrentState() == ClockState.Active) return;
                sbMovingRectangle = new Storyboard();
                text = ((ContentControl)sender).Name.Substring(7, 1);
                movingDragger = text;
                // The control is found again by its name, which gives the same element as the
                // sender.
                dragContentControl = (ContentControl)FindName(((ContentControl)sender).Name);
                Canvas.SetZIndex(dragContentControl, 100);

                DoubleAnimation doubleAniMovingLeft = new DoubleAnimation();
                DoubleAnimation doubleAniMovingTop = new DoubleAnimation();
                doubleAniMovingLeft.Duration = durationMovement;
                doubleAniMovingTop.Duration = durationMovement;

                sbMovingRectangle.Stop();

                sbMovingRectangle.Duration = durationMovement;
                sbMovingRectangle.Children.Add(doubleAniMovingLeft);
                sbMovingRectangle.Children.Add(doubleAniMovingTop);

                // A new Storyboard is created for each move, so this handler is attached only to
                // this move's storyboard.
                sbMovingRectangle.Completed += new EventHandler(sbMovingRectangle_Completed);

                Storyboard.SetTarget(doubleAniMovingLeft, dragContentControl);
                Storyboard.SetTarget(doubleAniMovingTop, dragContentControl);
                Storyboard.SetTargetProperty(doubleAniMovingLeft, new PropertyPath("(Canvas.Left)"));
                Storyboard.SetTargetProperty(doubleAniMovingTop, new PropertyPath("(Canvas.Top)"));
                // keyPressed and movingDragger keep the key and the item for
                // sbMovingRectangle_Completed, which runs after this method has returned.
                keyPressed = e.PlatformKeyCode;
                // Targets are left 300 with tops 60, 160 and 260. Each lies inside the vertical
                // range of box 0, 1 or 2.
                if (keyPressed == 49 || keyPressed == 97)
                {
                    doubleAniMovingLeft.To = 300;
                    doubleAniMovingTop.To = 60;
                }
                else if (keyPressed == 50 || keyPressed == 98)
                {
                    doubleAniMovingLeft.To = 300;
                    doubleAniMovingTop.To = 160;
                }
                else if ((keyPressed == 51 || keyPressed == 99) && isThirdDropper)
                {
                    doubleAniMovingTop.To = 260;
                    doubleAniMovingLeft.To = 300;
                }

                sbMovingRectangle.Begin();
                doubleAniMovingLeft = null; doubleAniMovingTop = null;

            }
        }

        /// <summary>
        /// Finishes a keyboard move. It appends the item's text to the chosen drop box and
        /// candidate list, hides the item, and moves focus forward, first to the next index, then
        /// to the first item still visible, or to Submit once all are placed.
        /// </summary>
        void sbMovingRectangle_Completed(object sender, EventArgs e)
        {
            ((Storyboard)sender).Stop();
            TextBlock dropBoxText = new TextBlock();
            text = movingDragger;
            // For item 2, nextDragger becomes 3, which is used to focus dragger3_ctrl if that
            // control exists.
            nextDragger = Convert.ToInt16(text);
            nextDragger++;
            dragContentControl = (ContentControl)FindName("dragger" + text + "_ctrl");
            tblkDragger = ((TextBlock)FindName("dragger" + text + "_text"));

            // The target box is chosen from keyPressed, the same way OnKeyDown chose the animation
            // target.
            if (tblkDragger != null)
            {
                if (keyPressed == 49 || keyPressed == 97)
                {
                    dropBoxText = (TextBlock)FindName("dropbox0_text");
                    dropBoxText.Text = (dropBoxText.Text +tblkDragger.Text) + "\n";
                    CandidateAnswerCat1.Add(tblkDragger.Text);
                }
                else if (keyPressed == 50 || keyPressed == 98)
                {
                    dropBoxText = (TextBlock)FindName("dropbox1_text");
                    dropBoxText.Text = (dropBoxText.Text +tblkDragger.Text) + "\n";
                    CandidateAnswerCat2.Add(tblkDragger.Text);
                }
                else if ((keyPressed == 51 || keyPressed == 99)&&isThirdDropper)
                {
                    dropBoxText = (TextBlock)FindName("dropbox2_text");
                    dropBoxText.Text = (dropBoxText.Text +tblkDragger.Text) + "\n";
                    CandidateAnswerCat3.Add(tblkDragger.Text);
                }
            }

            if (dragContentControl != null)
            {
                dragContentControl.Visibility = Visibility.Collapsed;
                // Focus moves to the next index only while it is below both nine and the item
                // count.
                if ((nextDragger < 9 && nextDragger < Draggers.Count()))
                {
                    dragContentControl = (ContentControl)FindName("dragger" + nextDragger + "_ctrl");
                    dragContentControl.Focus();
                }
            }
            dropBoxText = null;
            // The scan below can move focus back to an earlier item that is still visible,
            // overriding the forward step above. It also sets the allPlaced field.
            if (dragContentControl != null)
            {
                for (int i = 0; i < 9 && i < Draggers.Count(); i++)
                {
                    dragContentControl = (ContentControl)FindName("dragger" + i + "_ctrl");
                    if (dragContentControl.Visibility == Visibility.Collapsed)
                    {
                        allPlaced = true;
                    }
                    else
                    {
                        allPlaced = false;
                        dragContentControl.Focus();
                        break;
                    }
                }
            }
            // The field is true only when the scan found every item collapsed. In that case focus
            // goes to Submit.
            if (allPlaced)
            {
                button = (Button)FindName("btnSubmit");
                if (button != null)
                {
                    button.Focus();
                }
            }
        }
    }
}
