/*
 * Runs a timed flashcard game in a Silverlight control that the hosting page drives through
 * script. The page sets GameXML and GstringsXML on the registered scriptable object. On Loaded,
 * the game XML is parsed into two parallel lists of card sides and the strings XML into labels.
 * The cards are then shuffled and drawn as a stack of small named rectangles, and the card at
 * index 0 of both lists is the one on the big card: its rectangle animates up, the user flips it
 * and submits, and the rectangle animates off to a correct or wrong pile while the lists are
 * shortened or rotated. Rectangles are found by the name "smallRect" plus currentCard, so the
 * renaming in ChangeRectName and the counters must stay in step. Two storyboards, used as timers,
 * re-begin themselves from their Completed handlers to run the stopwatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Browser;
using ParseAndFormat;
using System.IO;
using System.Threading;
using System.Text;

namespace FlashCard
{
    [ScriptableType]
    public partial class FlashCard : UserControl
    {
        /// <summary>
        /// Only stored and returned by the CoursePath property.
        /// </summary>
        string coursePath = string.Empty;
        /// <summary>
        /// Parallel to arrCardsFalse: entry i of each list holds the two sides of the same card, so
        /// every shuffle, rotation or removal must touch both lists the same way. Index 0 is the
        /// card currently shown.
        /// </summary>
        List<string> arrCardsTrue = new List<string>();  //arr of correct answers
        List<string> arrCardsFalse = new List<string>();  //arr of wrong answers
        /// <summary>
        /// Gets the stack index of each rectangle as CreateStack adds it, and is emptied by
        /// Reset_Click.
        /// </summary>
        List<int> arrCards = new List<int>();
        /// <summary>
        /// Minutes-and-seconds text built by StartTimer.
        /// </summary>
        string timeToDisplay = string.Empty;
        /// <summary>
        /// Inner XML of the question element. When it is non-empty, an instructions overlay is
        /// shown and play stays disabled until StartButton_Click.
        /// </summary>
        string overlayText= string.Empty;
        /// <summary>
        /// The congratulations string, a space, then the completed message, assembled in
        /// LoadGlobalStringValues and shown when the game ends.
        /// </summary>
        string gameOver = string.Empty;
        /// <summary>
        /// Name of the rectangle when its move to the big card starts. cardBig gets the name when
        /// that move completes, and Submit_Click only acts while the two match.
        /// </summary>
        string cardSmall = string.Empty;
        string cardBig = string.Empty;

        // XML containing the Flashcards
        private XDocument gameDocument;
        private XDocument gstringsDoc;
        private XmlReader gameDocumentReader;
        private XmlReader gstringsDocReader;
        /// <summary>
        /// A new storyboard is created for each move, and the field is cleared again after Begin.
        /// </summary>
        Storyboard movingCardSmalltoBig;
        Storyboard movingCardBigtoSmall;
        /// <summary>
        /// Gates both stopwatch loops; setting it false lets each loop stop at its next tick.
        /// </summary>
        bool runTimer = false;
        /// <summary>
        /// True when the big card shows the arrCardsTrue side. ShuffleSides picks it and RotateFlip
        /// toggles it.
        /// </summary>
        bool sideTrue = false;
        /// <summary>
        /// Makes loadFirstText act only once; Reset_Click doesn't clear it.
        /// </summary>
        bool firstTextLoaded = false;
        /// <summary>
        /// Set by Submit_Click before AnimationMoveBigCardtoSmall reads it to choose the pile.
        /// </summary>
        bool answerCorrect = false;
        /// <summary>
        /// Each wrong answer sends the card back into the deck under one more rectangle name. Play
        /// therefore ends when currentCard reaches totalCards + wrongAnswers, which is when the
        /// correct answers equal totalCards.
        /// </summary>
        int wrongAnswers = 0;
        /// <summary>
        /// Number of ChangeRectName passes so far; it is also the lowest rectangle index that the
        /// next pass renames.
        /// </summary>
        int incrementCount = 0;
        int changeNameRect = 0;
        int minute = 0;
        int second = 0;
        int millisecond = 0;
        /// <summary>
        /// Shifts added to the destination heights in AnimationMoveBigCardtoSmall, so successive
        /// cards land at different heights in their pile.
        /// </summary>
        int offsetRight = 0;
        int offsetWrong = 0;
        /// <summary>
        /// Suffix of the rectangle name for the card on the big card; incremented once per submit.
        /// </summary>
        int currentCard = 0;
        /// <summary>
        /// Running position among the game XML values in GetData. Its parity decides which list a
        /// value goes to, and empty values advance it too.
        /// </summary>
        int count = 0;
        /// <summary>
        /// Number of complete cards, sideCount / 2.
        /// </summary>
        int totalCards = 0;
        int flipCount = 0;
        int correctAnswers = 0;
        /// <summary>
        /// Number of card sides stored by GetData, placeholders included.
        /// </summary>
        int sideCount = 0;
        /// <summary>
        /// Boxed Canvas.Left and Canvas.Top of the current rectangle, cast back to double for the
        /// return move.
        /// </summary>
        object xpos;
        object ypos;
        /// <summary>
        /// Translation that moves the rectangle's top-left corner from its stack spot to the big
        /// card at (250, 100).
        /// </summary>
        double xposBig = 0;
        double yposBig = 0;


        /// <summary>
        /// Exposed to page script; get and set only touch coursePath.
        /// </summary>
        [ScriptableMember]
        public string CoursePath
        {
            get { return coursePath; }
            set { coursePath = value; }
        }

        /// <summary>
        /// Write-only from script: the string is encoded as UTF-16 bytes and wrapped in an
        /// XmlReader that UserControl_Loaded consumes. The page must set it before the control
        /// loads, since the reader is only read there.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                byte[] bytes;
                UnicodeEncoding encoding = new UnicodeEncoding();
                bytes = encoding.GetBytes(value);

                MemoryStream stream = new MemoryStream(bytes);
                gameDocumentReader = XmlReader.Create(stream);
            }
        }

        /// <summary>
        /// Same pattern as GameXML, for the localized strings; also consumed only in
        /// UserControl_Loaded.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                byte[] bytes;

                UnicodeEncoding encoding = new UnicodeEncoding();
                bytes = encoding.GetBytes(value);

                MemoryStream stream = new MemoryStream(bytes);
                gstringsDocReader = XmlReader.Create(stream);
            }
        }

        //constructor
        public FlashCard()
        {
            InitializeComponent();
            // The object is registered before loadSilverlight is evaluated, so page script run
            // from that call can already reach SLScriptableObject and set the XML properties.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            HtmlPage.Window.Eval("loadSilverlight();");
        }

        //loads SL control
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // GetData must run before ShuffleCards and CreateStack, because it fills both lists
            // and sets totalCards.
            gameDocument = XDocument.Load(gameDocumentReader);
            GetData();

            //get the question text from the XML
            gstringsDoc = XDocument.Load(gstringsDocReader);
            LoadGlobalStringValues(gstringsDoc);

            //get overlay text 
            GetInstructionsText();
            
            // With no cards, nothing is shuffled or stacked and the play controls stay hidden or
            // disabled, since StartButton_Click also checks totalCards.
            if (totalCards > 0)
            {
                ShuffleCards();
                CreateStack();
            }
            else
            {
                HighlightRect.Visibility = Visibility.Collapsed;
                BigFlap.Visibility = Visibility.Collapsed;
                Submit.IsEnabled = false;
                Reset.IsEnabled = false;
                txtFlip.Visibility = Visibility.Collapsed;
                imgArrow.Visibility = Visibility.Collapsed;
            }
            
            // An overlay is up, so the controls stay off and the arrow and flip text drop under
            // other elements. StartButton_Click raises them to z-index 2 and 3 when there are
            // cards.
            if (overlayText != string.Empty)
            {
                Submit.IsEnabled = false;
                Reset.IsEnabled = false;
                ccBigFlap.IsEnabled = false;
                HighlightRect.Visibility = Visibility.Collapsed;
                imgArrow.SetValue(Canvas.ZIndexProperty, 0);
                txtFlip.SetValue(Canvas.ZIndexProperty, 1);
            }
        }

        
        //get data from the XML
        void GetData()
        {
            // Takes the text of every element nested at least two levels below a list element, in
            // document order; each value becomes one card side.
            var textNodes = from x in gameDocument.Descendants("activity").Descendants("list").Descendants().Descendants()
                            select x.Value;

            string formattedData = string.Empty;
            bool previousHadText = false;

            foreach (var x in textNodes)
            {
                if (x != "")
                {
                    // Multi-line values lose a fixed run of spaces, which strips indentation
                    // before formatting.
                    if (x.Contains("\n"))
                    {
                        formattedData = x.Replace("              ", "");
                    }
                    else
                        formattedData = x;

                    formattedData = FormatText(formattedData);

                    // Even positions go to arrCardsTrue and odd ones to arrCardsFalse. For the
                    // values "A", "B", "C", "D", true gets A and C, false gets B and D, sideCount
                    // is 4 and totalCards 2.
                    if (count % 2 == 0)
                    {
                        arrCardsTrue.Add(formattedData);
                    }
                    else if (count % 2 != 0)
                    {
                        arrCardsFalse.Add(formattedData);
                    }
                    previousHadText = true;
                    sideCount++;
                    count++;
                }
                else
                {
                    // An empty value right after a non-empty one fills the missing side with an
                    // "Undefined" placeholder. A run of empty values adds only one placeholder,
                    // but count still advances for each value, so the parity keeps pairing.
                    if (previousHadText)
                    {
                        if (count % 2 == 0)
                        {
                            arrCardsTrue.Add("\n\nUndefined");
                        }
                        else if (count % 2 != 0)
                        {
                            arrCardsFalse.Add("\n\nUndefined ");
                        }
                        sideCount++;
                    }
                    count++;
                    previousHadText = false;
                }
            }

            // Integer division, so an odd number of sides leaves the last side out of totalCards.
            totalCards = sideCount / 2;

            // When one list ends up exactly one entry longer, its last entry is dropped so the
            // lists pair up again.
            if (arrCardsFalse.Count == arrCardsTrue.Count + 1)
            {
                arrCardsFalse.RemoveAt(arrCardsFalse.Count - 1);
            }
            else if (arrCardsTrue.Count == arrCardsFalse.Count + 1)
            {
                arrCardsTrue.RemoveAt(arrCardsTrue.Count - 1);
            }
        }

        //formats the text in the card before displaying to the user
        string FormatText(string formattedString)
        {
            // Text without line breaks is padded with leading newlines so short text sits lower on
            // the card: 40 characters get two, 80 get one, and 100 or more get none. Text with its
            // own breaks only loses one leading newline.
            if (!formattedString.Contains("\n"))
            {
                if (formattedString.Length < 68)
                {
                    formattedString = "\n\n" + formattedString;
                }
                else if (formattedString.Length >= 68 && formattedString.Length < 100)
                {
                    formattedString = "\n" + formattedString;
                }
            }
            else if (formattedString.StartsWith("\n"))               
            {
                formattedString = formattedString.Substring(1);
            }
            // The cap counts the added newlines. A 160-character result becomes its first 150
            // characters plus "...", 153 characters in all.
            if (formattedString.Length > 150)
            {
                formattedString = formattedString.Remove(150);
                formattedString += "...";
            }
            return formattedString;
        }

        //shuffle the cards
        void ShuffleCards()
        {
            Random r = new Random();
            int randomIndex = 0;
            string tmp = null;

            // Fisher–Yates over the first totalCards entries: Next(i + 1) gives 0..i, and the same
            // swap in both lists keeps each card's two sides aligned. Both lists need at least
            // totalCards entries.
            for (int i = totalCards - 1; i >= 0; i--)
            {
                /* Random for remaining positions. */
                randomIndex = r.Next(i + 1);

                /* Swap arr[i] with the element at random index */
                tmp = arrCardsFalse[i];
                arrCardsFalse[i] = arrCardsFalse[randomIndex];
                arrCardsFalse[randomIndex] = tmp;

                tmp = arrCardsTrue[i];
                arrCardsTrue[i] = arrCardsTrue[randomIndex];
                arrCardsTrue[randomIndex] = tmp;
            }
            tmp = null;
            r = null;
        }

        //create the stack of small cars
        void CreateStack()
        {
            // One gradient brush is shared by every rectangle in the stack.
            LinearGradientBrush grad = new LinearGradientBrush();
            grad.EndPoint = new Point(41.346, -44.063);
            grad.StartPoint = new Point(171.038, 136.726);
            grad.MappingMode = BrushMappingMode.Absolute;
            grad.SpreadMethod = GradientSpreadMethod.Reflect;

            GradientStop stop1 = new GradientStop();
            GradientStop stop2 = new GradientStop();
            GradientStop stop3 = new GradientStop();

            stop1.Offset = 0.28;
            stop2.Offset = 0.815;
            stop3.Offset = 0.545;

            stop1.Color = Color.FromArgb(255, 212, 229, 247);
            stop2.Color = Color.FromArgb(255, 212, 229, 247);
            stop3.Color = Color.FromArgb(255, 255, 255, 255);

            grad.GradientStops.Add(stop1);
            grad.GradientStops.Add(stop2);
            grad.GradientStops.Add(stop3);
            double offset = 0;

            // Rectangles go in bottom first, each 7 pixels higher, and are named in reverse so the
            // top one is smallRect0. With totalCards 3, smallRect2 sits at top 377, smallRect1 at
            // 370 and smallRect0 at 363, which matches currentCard starting at 0.
            for (int k = 0; k < totalCards; k++)
            {
                Rectangle rect = new Rectangle();
                
                rect.Name = "smallRect" + (totalCards - k -1);
                rect.Height = 6;
                rect.Width = 85;
                rect.RadiusX = 5;
                rect.RadiusY = 5;
                rect.SetValue(Canvas.LeftProperty, (double)115);
                rect.SetValue(Canvas.TopProperty, (double)377 + offset);
                rect.StrokeStartLineCap = PenLineCap.Flat;
                rect.StrokeEndLineCap = PenLineCap.Flat;
                rect.Stroke = new SolidColorBrush(Colors.Black);
                rect.StrokeThickness = 1;
                rect.StrokeMiterLimit = 10;
                rect.StrokeLineJoin = PenLineJoin.Miter;
                rect.Fill = grad;
                offset += -7;
               
                gameCanvas.Children.Add(rect);;
                rect.SetValue(Canvas.ZIndexProperty, 0);
               
                rect = null;
                arrCards.Add(totalCards - 1 - k);
            }

            changeNameRect = totalCards - 1;

            // Starts moving smallRect0 to the big card.
            MoveSmallCardRect();
        }

        //choose a random side of the card
        void ShuffleSides()
        {
            Random randomTrueFalse = new Random();
            int rand = 0;
            // Next(1, 10) returns 1 to 9; four of those nine values are even, so the true side is
            // picked slightly less often than the false side.
            rand = randomTrueFalse.Next(1,10);
            if (rand % 2 == 0)
            {
                sideTrue = true;
            }
            else
                sideTrue = false;
        }

        //load the text when questin is answered or reset is clicked
        void loadFirstText()
        {
            // Snaps the statement text's projection from 180 to 0 degrees with a zero-length
            // animation, once per control lifetime.
            if (firstTextLoaded == false)
            {
                Duration durationImage = new Duration(TimeSpan.FromSeconds(0));
                TextBlock tblk = (TextBlock)this.FindName("textBlockStatement");
                PlaneProjection pp = new PlaneProjection();
                pp.CenterOfRotationX = 1;
                tblk.Projection = pp;
                Storyboard sb = new Storyboard();
                sb.Stop();
                DoubleAnimation da = new DoubleAnimation();
                da.From = 180;
                da.To = 0;
                da.Duration = durationImage;
                Storyboard.SetTargetProperty(da, new PropertyPath("RotationY"));
                Storyboard.SetTarget(da, pp);
                sb.Children.Add(da);
                sb.Begin();
                sb = null;
                tblk = null;
                da = null;
                pp = null;
                firstTextLoaded = true;
            }
        }

        //check whether the answer to the quesion is correct or wrong
        bool IsAnswerCorrect(string str)
        {
            // Searches the whole list, not just index 0, so the shown text counts as correct when
            // it equals any true-side text.
            if (arrCardsTrue.Contains(str))
            {
                return true;
            }
            return false;
        }

        //fill progress bar
        void FillProgressBar()
        {
            // Width grows in equal steps: with a back width of 200 and 4 cards, 3 correct answers
            // give 150. Only reached when totalCards is above zero.
            progressBar_Front.Width = (progressBar_Back.Width / totalCards) * correctAnswers;
            progressBar_Front.Visibility = Visibility.Visible;
        }

        //method is invoked when submit button is clicked
        void Submit_Click(object sender, RoutedEventArgs e)
        {
            // Both names are set to the same rectangle only after its move to the big card has
            // completed, so a submit during that move is ignored.
            if (cardSmall == cardBig)
            {
                txtFlip.Visibility = Visibility.Collapsed;
                imgArrow.Visibility = Visibility.Collapsed;
                
                // Judged on the side now showing, which RotateFlip may have changed.
                answerCorrect = IsAnswerCorrect(textBlockStatement.Text);
                
                AnimationMoveBigCardtoSmall();
                
                // currentCard was just incremented by AnimationMoveBigCardtoSmall. Equality means
                // every card has now been answered correctly, so submitting stops and both timer
                // loops end.
                if (currentCard == totalCards + wrongAnswers)  //currentcard represents the index of the quesiton
                {
                    Submit.IsEnabled = false;
                    txtFlip.Visibility = Visibility.Collapsed;
                    imgArrow.Visibility = Visibility.Collapsed;
                    HighlightRect.Visibility = Visibility.Collapsed;
                    
                    txtCongrats.Text = gameOver;
                    
                    runTimer = false;
                    HighlightRect.Visibility = Visibility.Collapsed;
                }
            }
        }

        //This method reset all values to original values
        void Reset_Click(object sender, EventArgs e)
        {
            //first remove all the rectangle from the cancvas
            Rectangle rect = new Rectangle();
            // Each wrong answer shifts the names up by one, so the live names run from
            // smallRect{wrongAnswers} to smallRect{totalCards + wrongAnswers - 1}. With 3 cards
            // and 1 wrong answer, that is smallRect1 to smallRect3.
            for (int k = wrongAnswers; k < totalCards + wrongAnswers; k++)
            {
                rect = (Rectangle)this.FindName("smallRect" + k);
                gameCanvas.Children.Remove(rect);
            }
            
            //second clear all the cards in the array
            arrCardsFalse.RemoveRange(0, arrCardsFalse.Count);
            arrCardsTrue.RemoveRange(0, arrCardsTrue.Count);

            //third set all the values to original values
            Submit.IsEnabled = true;
            rect = null;
            xpos = null;
            xposBig = 0;
            ypos = null;
            yposBig = 0;
            currentCard = 0;
            txtCongrats.Text = string.Empty;
            txtFlip.Visibility = Visibility.Collapsed;
            imgArrow.Visibility = Visibility.Collapsed;
            wrongAnswers = 0;
            incrementCount = 0;
            changeNameRect = 0;
            sideCount = 0;
            count = 0;
            offsetRight = 0;
            offsetWrong = 0;
            currentCard = 0;
            //finally recreate the cards and the stack as in the beginning
            GetData();
            ShuffleCards();
            CreateStack();
            BigFlap.Visibility = Visibility.Collapsed;
            progressBar_Front.Visibility = Visibility.Collapsed;
            progressBar_Front.Width = 0;
            correctAnswers = 0;
            arrCards.Clear();
            runTimer = false;

            // The stopwatch counters and displays are zeroed before both loops are restarted.
            second = 0;
            minute = 0;
            millisecond = 0;
            minute_Timer.Text = "00:00";
            millisecond_Timer.Text = "00";
            runTimer = true;
            StartTimer();
            updateMillisecondTimer();
            Submit.Focus();
         }

        void StartButton_Click(object sender, RoutedEventArgs e)
        {
            // Play controls come on only when there are cards, but the start screen and shadow are
            // always hidden.
            if (totalCards > 0)
            {
                ccBigFlap.IsEnabled = true;
                HighlightRect.Visibility = Visibility.Visible;
                Submit.IsEnabled = true;
                Reset.IsEnabled = true;
                runTimer = true;
                imgArrow.SetValue(Canvas.ZIndexProperty, 2);
                txtFlip.SetValue(Canvas.ZIndexProperty, 3);
                StartTimer();
                updateMillisecondTimer();
            }

            Canvas startScreen = (Canvas)this.FindName("StartScreen");
            startScreen.Visibility = Visibility.Collapsed;
            Rectangle gameShadow = (Rectangle)this.FindName("gameShadow");
            gameShadow.Visibility = Visibility.Collapsed;
        }

        void LoadGlobalStringValues(XDocument xDoc)
        {
            ParseAndFormat.ParseAndFormatClass parseFormat = new ParseAndFormat.ParseAndFormatClass();
          
            // Each element with a name attribute is matched against known keys; unknown names and
            // elements without the attribute are ignored.
            var stringNodes = from x in xDoc.Descendants("localizedStrings").Descendants()
                                  select x;
            foreach (var node in stringNodes)
            {
                if (node.Attribute("name") != null)
                {
                    if (node.Attribute("name").Value == "activity_summaryHeading")
                    {
                        parseFormat.ParseAndFormatTextBlock(node.Value, tblkOverView);

                    }
                    if (node.Attribute("name").Value == "activity_summaryButton")
                    {
                        parseFormat.ParseAndFormatButtonContent(node.Value, StartButton);
                    }
                    if (node.Attribute("name").Value == "flashCard_progress")
                    {
                        progressBar_Title.Text = node.Value;
                    }
                    if (node.Attribute("name").Value == "flashCard_timeElapsed")
                    {
                        timer_Header_Text.Text = node.Value;
                    }
                    if (node.Attribute("name").Value == "flashCard_reset")
                    {
                        Reset.Content = node.Value;
                        ttReset.Content = node.Value;

                    }
                    if (node.Attribute("name").Value == "flashCard_submit")
                    {
                        Submit.Content = node.Value;
                        ttSubmit.Content = node.Value;

                    }
                    // flashCard_congratulations assigns and flashCard_completedMessage appends, so
                    // the congratulations entry must come first in the document or the message is
                    // overwritten.
                    if (node.Attribute("name").Value == "flashCard_congratulations")
                    {
                        gameOver = node.Value + " ";
                    }
                    if (node.Attribute("name").Value == "flashCard_completedMessage")
                    {
                        gameOver += node.Value;
                    }
                    if (node.Attribute("name").Value == "flashCard_flip")
                    {
                        txtFlip.Text = node.Value;
                    }
                }

            }
        }

        void GetInstructionsText()
        {
            ParseAndFormat.ParseAndFormatClass parseFormat = new ParseAndFormat.ParseAndFormatClass();
            
            // The document is re-read as XML text so that ReadInnerXml keeps any markup inside
            // question; a later question element would replace overlayText again.
            StringReader theReader = new StringReader(gameDocument.ToString());
            XmlReader xReader = XmlReader.Create(theReader);

            // First throws when the game XML has no question element. An empty first question
            // skips the overlay and starts play at once.
            if (!string.IsNullOrEmpty(gameDocument.Descendants("question").First().Value))
            {
                while (xReader.Read())
                {
                    if (xReader.NodeType == XmlNodeType.Element && xReader.Name == "question")
                    {
                        overlayText = xReader.ReadInnerXml();
                        if (!string.IsNullOrEmpty(overlayText))
                        {
                            parseFormat.ParseAndFormatOverlayText(overlayText, stpContainer);
                        }
                    }
                }
            }
            else
            {
                StartButton_Click(this, new RoutedEventArgs());
            }
        }

        //this method invokes when the user pressed enter or space on small card, this will flip the card
        void ContentControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Compares raw platform key codes rather than Key values.
            if (e.PlatformKeyCode == 13 || e.PlatformKeyCode == 32)
            {
                RotateFlip();
            }
        }

        //shows highlightrect when the card gets the focus
        void ContentControl_GotFocus(object sender, RoutedEventArgs e)
        {
            HighlightRect.Visibility = Visibility.Visible;
        }

        //hides highlightrect when the card goes in the background
        void ContentControl_LostFocus(object sender, RoutedEventArgs e)
        {
            
            HighlightRect.Visibility = Visibility.Collapsed;
        }

        //this method moves the smallest card from the stack to the big card on top
        void AnimationMoveCardfromSmalltoBig()
        {
            HighlightRect.Visibility = Visibility.Collapsed;
            Duration durationImage = new Duration(TimeSpan.FromSeconds(.2));
            movingCardSmalltoBig = new Storyboard();
            movingCardSmalltoBig.Stop();
            DoubleAnimation yTranslate = new DoubleAnimation();
            DoubleAnimation xTranslate = new DoubleAnimation();
            DoubleAnimation yScale = new DoubleAnimation();
            DoubleAnimation xScale = new DoubleAnimation();
            CompositeTransform ctPostoCenter = new CompositeTransform();
            Rectangle rect = (Rectangle)this.FindName("smallRect" + currentCard);
            // If no rectangle has the current name, nothing moves and cardSmall keeps its old
            // value.
            if (rect != null)
            {
                cardSmall = rect.Name;
                xpos = rect.GetValue(Canvas.LeftProperty);
                ypos = rect.GetValue(Canvas.TopProperty);
                rect.StrokeThickness = 0;
                rect.RenderTransform = ctPostoCenter;
                Storyboard.SetTargetProperty(yScale, new PropertyPath("ScaleY"));
                Storyboard.SetTargetProperty(xScale, new PropertyPath("ScaleX"));
                Storyboard.SetTargetProperty(xTranslate, new PropertyPath("TranslateX"));
                Storyboard.SetTargetProperty(yTranslate, new PropertyPath("TranslateY"));
                // CompositeTransform scales about its default origin, so translating by 250 minus
                // left lands the top-left corner at (250, 100), and scaling by 4 and 20 turns the
                // 85 by 6 rectangle into 340 by 120. For smallRect0 of a 3-card stack at (115,
                // 363), that is a move of 135 and -263.
                xposBig = 250 - (double)xpos;
                yposBig = 100 - (double)ypos;
                yScale.To = 20;
                xScale.To = 4;
                xTranslate.To = xposBig;
                yTranslate.To = yposBig;
                xTranslate.Duration = durationImage;
                yTranslate.Duration = durationImage;
                yScale.Duration = durationImage;
                xScale.Duration = durationImage;
                Storyboard.SetTarget(yScale, ctPostoCenter);
                Storyboard.SetTarget(xScale, ctPostoCenter);
                Storyboard.SetTarget(xTranslate, ctPostoCenter);
                Storyboard.SetTarget(yTranslate, ctPostoCenter);
                movingCardSmalltoBig.Children.Add(xTranslate);
                movingCardSmalltoBig.Children.Add(yTranslate);
                movingCardSmalltoBig.Children.Add(yScale);
                movingCardSmalltoBig.Children.Add(xScale);
                // The handler is attached to a fresh storyboard for each move, so it runs once per
                // move.
                movingCardSmalltoBig.Completed += new EventHandler(movingCardSmalltoBig_Completed);
                movingCardSmalltoBig.Duration = durationImage;
                movingCardSmalltoBig.Begin();
                xTranslate = null;
                yTranslate = null;
                ctPostoCenter = null;
                yScale = null;
                xScale = null;
                rect = null;
                movingCardSmalltoBig = null;
            }
        }

        //method is called to move the next smallest card from the stack to the big card
        void MoveSmallCardRect()
        {
            // The text is set right away from index 0, while the big card is only shown when the
            // move completes.
            ShuffleSides();
            AnimationMoveCardfromSmalltoBig();
            if (sideTrue)
            {
                textBlockStatement.Text = arrCardsTrue[0];
            }
            else
            {
                textBlockStatement.Text = arrCardsFalse[0];
            }
        }

        //method when the big card is clicked, it will invoke the rotatflip method
        void BigFlapRotate(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            RotateFlip();
        }

        //method that flips the big card
        void RotateFlip()
            {
            Canvas bigflap = (Canvas)this.FindName("BigFlap");
            if (bigflap != null)    
            {
                HighlightRect.Visibility = Visibility.Collapsed;
                txtFlip.Visibility = Visibility.Collapsed;
                imgArrow.Visibility = Visibility.Collapsed;
                flipCount++;
                if (sideTrue)
                {
                    sideTrue = false;
                }
                else
                {
                    sideTrue = true;
                }
                // 2.5 seconds at SpeedRatio 2 plays in about 1.25 seconds, spinning back from 180
                // degrees with one elastic bounce.
                Duration durationImage = new Duration(TimeSpan.FromSeconds(2.5));
                PlaneProjection pp = new PlaneProjection();
                pp.CenterOfRotationX = 1;
                bigflap.Projection = pp;
                Storyboard sb = new Storyboard();
                sb.Stop();
                sb.SpeedRatio = 2;
                DoubleAnimation da = new DoubleAnimation();
                ElasticEase ee = new ElasticEase();
                ee.Oscillations = 1;
                ee.Springiness = 5;
                ee.EasingMode = EasingMode.EaseOut;
                da.EasingFunction = ee;
                da.From = 180;
                da.To = 0;
                da.Duration = durationImage;
                Storyboard.SetTargetProperty(da, new PropertyPath("RotationY"));
                Storyboard.SetTarget(da, pp);
                sb.Children.Add(da);
                sb.Begin();
                sb.Completed += new EventHandler(turningCard_Completed);
                // The text switches at once to index 0 of the other list while the card spins.
                if (sideTrue)
                {
                    textBlockStatement.Text = arrCardsTrue[0];
                }
                else
                {
                    textBlockStatement.Text = arrCardsFalse[0];
                }

                // flipCount is at least 1 after the increment above, so this runs on every flip,
                // but loadFirstText acts only the first time.
                if (flipCount >= 1)
                {
                    loadFirstText();
                }
                da = null;
                bigflap = null;
                sb = null;
                ee = null;
            }
        }

        //this method is called when the flap of card is completely turned
        void turningCard_Completed(object sender, EventArgs e)
            {
            txtFlip.Visibility = Visibility.Visible;
            imgArrow.Visibility = Visibility.Visible;
            HighlightRect.Visibility = Visibility.Visible;
           }

        //this method is executed when the smallest card is moved to the big card
        void movingCardSmalltoBig_Completed(object sender, EventArgs e)
               {
            Rectangle rect = (Rectangle)this.FindName("smallRect" + currentCard);
            if (rect != null)
            {
                // Matching cardSmall here is what lets Submit_Click act.
                cardBig = rect.Name;
                if (rect != null)
                {
                    rect.Visibility = Visibility.Collapsed;
                }                
                BigFlap.Visibility = Visibility.Visible; 
                rect = null;
            }
            txtFlip.Visibility = Visibility.Visible;
            imgArrow.Visibility = Visibility.Visible;            
        }

        //method moves the big answered card away
        void AnimationMoveBigCardtoSmall()
        {
            // 9 minus totalCards enters both pile heights below; it goes negative above nine
            // cards.
            int missingCards = 9 - totalCards;
            // BigFlap is hidden and the rectangle shown again, so the rectangle itself plays the
            // return move.
            BigFlap.Visibility = Visibility.Collapsed;
            Rectangle rect = (Rectangle)this.FindName("smallRect" + currentCard);
            if (rect != null)  //check if rect cannot be found the answeredRect and  AnimationMoveBigCardtoSmall  is not invoked
            {
                rect.Visibility = Visibility.Visible;
                Duration durationImage = new Duration(TimeSpan.FromSeconds(.2));
                movingCardBigtoSmall = new Storyboard();
                movingCardBigtoSmall.Stop();
                DoubleAnimation xTranslateFromCentertoStackLeft = new DoubleAnimation();
                DoubleAnimation xTranslateFromCentertoStackRight = new DoubleAnimation();
                DoubleAnimation yTranslateFromCentertoStackDown = new DoubleAnimation();
                DoubleAnimation yTranslateFromCentertoStackUp = new DoubleAnimation();
                DoubleAnimation yScaleFromCentertoStack1 = new DoubleAnimation();
                DoubleAnimation xScaleFromCentertoStack1 = new DoubleAnimation();
                CompositeTransform ctCentertoPos = new CompositeTransform();
                // A fresh transform starts from identity, and each From puts the rectangle back at
                // its big-card scale and offset before it animates to scale 1 and its pile
                // position.
                rect.RenderTransform = ctCentertoPos;

                Storyboard.SetTargetProperty(yScaleFromCentertoStack1, new PropertyPath("ScaleY"));
                Storyboard.SetTargetProperty(xScaleFromCentertoStack1, new PropertyPath("ScaleX"));
                Storyboard.SetTargetProperty(xTranslateFromCentertoStackLeft, new PropertyPath("TranslateX"));
                Storyboard.SetTargetProperty(xTranslateFromCentertoStackRight, new PropertyPath("TranslateX"));
                Storyboard.SetTargetProperty(yTranslateFromCentertoStackDown, new PropertyPath("TranslateY"));
                Storyboard.SetTargetProperty(yTranslateFromCentertoStackUp, new PropertyPath("TranslateY"));

                xTranslateFromCentertoStackRight.Duration = durationImage;
                yTranslateFromCentertoStackDown.Duration = durationImage;
                yScaleFromCentertoStack1.Duration = durationImage;
                xScaleFromCentertoStack1.Duration = durationImage;

                yScaleFromCentertoStack1.To = 1;
                xScaleFromCentertoStack1.To = 1;
                yScaleFromCentertoStack1.From = 20;
                xScaleFromCentertoStack1.From = 4;
                xTranslateFromCentertoStackLeft.From = xposBig;
                xTranslateFromCentertoStackRight.From = xposBig;
                yTranslateFromCentertoStackUp.From = yposBig;
                yTranslateFromCentertoStackDown.From = yposBig;
                Storyboard.SetTarget(yScaleFromCentertoStack1, ctCentertoPos);
                Storyboard.SetTarget(xScaleFromCentertoStack1, ctCentertoPos);

                if (answerCorrect)
                {
                    correctAnswers++;
                    FillProgressBar();
                    // correctAnswers was already incremented. With 9 cards the first correct card
                    // ends at TranslateY 56 and the second at 42, since offsetRight has grown by
                    // 7; each correct card lands 14 higher.
                    xTranslateFromCentertoStackRight.To = 413;
                    yTranslateFromCentertoStackDown.To = 63 - (correctAnswers * 7) - offsetRight - 7 * missingCards;
                    Storyboard.SetTarget(xTranslateFromCentertoStackRight, ctCentertoPos);
                    Storyboard.SetTarget(yTranslateFromCentertoStackDown, ctCentertoPos);
                    movingCardBigtoSmall.Children.Add(xTranslateFromCentertoStackRight);
                    movingCardBigtoSmall.Children.Add(yTranslateFromCentertoStackDown);
                    // Correct answers raise offsetWrong by 14 and wrong ones lower it by 21, which
                    // shifts where the next wrong card lands.
                    offsetWrong = offsetWrong + 14;
                    // The list update runs before currentCard++, so index 0 already holds the next
                    // card when movingCardBigtoSmall_Completed loads it.
                    AnswerIsCorrect();
                    offsetRight = offsetRight + 7;
                }
                else
                {
                    // Wrong cards go 655 pixels left of the stack position, with TranslateY of
                    // ypos + 600 - offsetWrong + 14 * missingCards; with 9 cards, offsetWrong 0
                    // and top 363, that is 963.
                    xTranslateFromCentertoStackLeft.To = (double)xpos - 655;
                    yTranslateFromCentertoStackUp.To = (double)ypos + ( 600 - offsetWrong + 14 * missingCards);
                    Storyboard.SetTarget(xTranslateFromCentertoStackLeft, ctCentertoPos);
                    Storyboard.SetTarget(yTranslateFromCentertoStackUp, ctCentertoPos);
                    movingCardBigtoSmall.Children.Add(xTranslateFromCentertoStackLeft);
                    movingCardBigtoSmall.Children.Add(yTranslateFromCentertoStackUp);
                    offsetWrong = offsetWrong - 21;
                    AnswerIsWrong();
                }
                currentCard++;
                movingCardBigtoSmall.Children.Add(yScaleFromCentertoStack1);
                movingCardBigtoSmall.Children.Add(xScaleFromCentertoStack1);
                movingCardBigtoSmall.Duration = durationImage;
                movingCardBigtoSmall.Begin();
                movingCardBigtoSmall.Completed += new EventHandler(movingCardBigtoSmall_Completed);
                xTranslateFromCentertoStackRight = null;
                yTranslateFromCentertoStackDown = null;
                ctCentertoPos = null;
                yScaleFromCentertoStack1 = null;
                xScaleFromCentertoStack1 = null;
                rect = null;
                movingCardBigtoSmall = null;
            }
           }

        //if an quesiton was answered wrong, call this method to pop the the wrong card to the bottom of the stack
        void AnswerIsWrong()
        {
            wrongAnswers++;
            string tempF = arrCardsFalse[0];
            string tempT = arrCardsTrue[0];
            // Rotates both lists left by one so the missed card goes to the end: [A, B, C] shifts
            // to [B, C, C], loses one C, then gets A back as [B, C, A]. After the shift the last
            // two entries are equal, so removing at Count - 1 of the already shortened true list
            // still leaves the right contents in the false list.
            for(int i=0; i<arrCardsTrue.Count()-1; i++)
            {
               arrCardsFalse[i]=arrCardsFalse[i+1];
               arrCardsTrue[i]=arrCardsTrue[i+1];
            }
            if (arrCardsTrue.Count() > 1)
            {
                arrCardsTrue.RemoveAt(arrCardsTrue.Count() - 1);
                arrCardsFalse.RemoveAt(arrCardsTrue.Count() - 1);
            }
            arrCardsTrue.Add(tempT);
            arrCardsFalse.Add(tempF);
            // Each wrong answer also shifts the rectangle names, so the next card is fetched under
            // a higher index.
            ChangeRectName();
            tempF = null;
            tempT = null;

        }

        //if an quesiton was answered correctly, call this method to remove that card from the arrays
        void AnswerIsCorrect()
        {
            // Drops index 0 from both lists the same way: [A, B, C] shifts to [B, C, C], and
            // removing one C leaves [B, C]. With one entry left nothing is removed; that is the
            // last correct answer, and the game-over check stops play.
            for (int i = 0; i < arrCardsTrue.Count() - 1; i++)
            {
                arrCardsFalse[i] = arrCardsFalse[i + 1];
                arrCardsTrue[i] = arrCardsTrue[i + 1];
            }
            if (arrCardsTrue.Count() > 0 && arrCardsFalse.Count > 1)
            {
                arrCardsTrue.RemoveAt(arrCardsTrue.Count() - 1);
                arrCardsFalse.RemoveAt(arrCardsTrue.Count() - 1);
            }
        }

        //changes the names of the rectangle in the stack
        void ChangeRectName()
        {
            // Renames from the highest live index down to incrementCount, each to one higher;
            // going downward frees each name before the one below takes it. With 3 cards, the
            // first pass renames smallRect2 to 3, 1 to 2 and 0 to 1, so after currentCard++ the
            // name smallRect1 points at the rectangle just answered, and it is moved up again for
            // the next card.
            changeNameRect = totalCards - 1 + incrementCount;
            while (changeNameRect >= incrementCount)
            {
                Rectangle rect = (Rectangle)this.FindName("smallRect" + changeNameRect);
                rect.Name = "smallRect" + (changeNameRect + 1);
                rect = null;
                changeNameRect--;
            }
            incrementCount++;
        }

        //method when the large answered card  move back to its position
        void movingCardBigtoSmall_Completed(object sender, EventArgs e)
        {
            // currentCard has already been incremented, so this looks up the name the answered
            // card was fetched by and restores the stroke removed when it moved up.
            Rectangle rect = (Rectangle)this.FindName("smallRect" + (currentCard - 1));
            if (rect != null)
            {
                rect.StrokeThickness = 1;
            }
            rect = null;
            // Loads the next card only while the lists are non-empty and the end count isn't
            // reached; ShuffleSides runs again inside MoveSmallCardRect.
            if(arrCardsTrue.Count>0 && currentCard<totalCards + wrongAnswers)
                {
                    ShuffleSides();
                    MoveSmallCardRect();
                }
            // Submit is re-enabled only while play continues, but it gets the focus either way.
            if (currentCard < totalCards + wrongAnswers)
            Submit.IsEnabled = true;
            Submit.Focus();
        }

        //this method start the stopwatch
        void StartTimer()
        {
            try
            {
                // Called once a second through the 1000 ms storyboard below and its Completed
                // handler, so each call adds one second. At 60 minutes the stopwatch wraps to zero
                // and stops.
                if (runTimer)
                {
                    second++;

                    if (second == 60)
                    {
                        second = 0;
                        minute++;
                    }
                    if (minute == 60)
                    {
                        minute = 0;
                        second = 0;
                        millisecond = 0;
                        runTimer = false;
                    }
                    // Pads each part to two digits: minute 3 and second 7 give "03:07".
                    if (Convert.ToString(minute).Length == 1)
                    {
                        timeToDisplay = "0" + minute;
                    }
                    else
                        timeToDisplay = minute.ToString();
                    if (Convert.ToString(second).Length == 1)
                    {
                        timeToDisplay = timeToDisplay + ":0" + second;
                    }
                    else
                        timeToDisplay = timeToDisplay + ":" + second;
                    minute_Timer.Text = timeToDisplay;
                }
            }
            catch (Exception)
            {
                // Any exception stops both loops, since both check runTimer.
                runTimer = false;
            }
            // Re-begins the storyboard only while running; its Completed handler calls back into
            // StartTimer.
            if (runTimer)
            {
                Timer_StartTimer.Duration = new TimeSpan(0, 0, 0, 0, 1000);  // call begin again after a 1 time period lapse
                Timer_StartTimer.Begin();          // this starts the timer value of duration
            }
        }

        //this method makes the miliseconds of the stopwatch tick
        void updateMillisecondTimer()
        {
            try
            {
                // Runs every 10 ms through Timer_UpdateMilliSeconds. millisecond counts hundredths
                // from 0 to 99 and wraps without touching second, which has its own loop.
                if (runTimer)
                {
                    millisecond++;
                    if (millisecond == 100) { millisecond = 0; }
                    // Shown as two digits, so 5 becomes "05".
                    if (("" + millisecond).Length == 1)
                    {
                        if (runTimer)
                        {
                            millisecond_Timer.Text = "0" + millisecond;
                        }

                    }
                    else
                    {
                        millisecond_Timer.Text = "" + millisecond;
                    }
                    Timer_UpdateMilliSeconds.Duration = new TimeSpan(0, 0, 0, 0, 10);  // call begin again after a 1 time period lapse
                    Timer_UpdateMilliSeconds.Begin();          // this starts the timer value of duration
                }
            }
            catch (Exception)
            {
                runTimer = false;
            }
        }

        # region Timer events
        /// <summary>
        /// Each Completed handler calls the method that re-begins its own storyboard, which forms
        /// the two stopwatch loops.
        /// </summary>
        void Timer_StartTimer_Completed(object sender, EventArgs e)
        {
            StartTimer();
        }

        void Timer_UpdateMilliSeconds_Completed(object sender, EventArgs e)
        {
            updateMillisecondTimer();
        }
        #endregion
    }
}
