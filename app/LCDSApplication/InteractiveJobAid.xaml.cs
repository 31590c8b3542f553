/*
 * Builds an interactive yes/no decision tree in a Silverlight user control from two XML strings
 * that the hosting page passes in through scriptable properties. On load the localized labels are
 * read first, then the game XML, and the first question is drawn as a panel with its text, a
 * connector line and Yes/No buttons. Each answer disables that panel's buttons and reads the
 * chosen branch of the current XML item. It then adds the next question panel below, joined by a
 * line between the chosen buttons, or shows a decision box or an "undefined" message. Layout state
 * shared across these steps lives in fields: the newest panel's top, its text height, tab indexes
 * and the answered lists. The reset button is pushed down, and the canvas grown, as content
 * reaches it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Text;
using System.Windows.Browser;
using System.Xml;
using ParseAndFormat;

namespace LCDSApplication
{
    [ScriptableType]
    public partial class MainPage : UserControl
    {
        #region decalration

        /// <summary>
        /// Backing field for the script-set CoursePath property.
        /// </summary>
        private string coursePath = string.Empty;
        /// <summary>
        /// Parsed game XML: each list/item element holds a question and its yes and no branches,
        /// and it is queried again on every answer and on reset.
        /// </summary>
        private XDocument gameDocument;
        private XDocument gstringsDoc;
        /// <summary>
        /// Readers built by the GameXML and GstringsXML setters over the passed text;
        /// XDocument.Load in UserControl_Loaded consumes them once, so both properties must be set
        /// before that handler runs.
        /// </summary>
        private XmlReader gameDocumentReader;
        private XmlReader gstringsDocReader;
        /// <summary>
        /// Number used to name the first question panel when LoadData builds it; set to 1 on load
        /// and reset. GenerateQuesOrDecn numbers later panels through its own parameter of the same
        /// name.
        /// </summary>
        private int questionNumber;
        /// <summary>
        /// Top, inside cnQuestion, of the newest question panel; each new question moves it down by
        /// the previous question's text height minus 20.
        /// </summary>
        private double questionCanvasTop;
        /// <summary>
        /// Height of the text of the most recently built question, read when placing the next
        /// panel, a decision box or an undefined message.
        /// </summary>
        private double QuesTextHeight;
        /// <summary>
        /// Holds "true" while the chosen branch leads to another question and "false" when it leads
        /// to a decision; it is compared as a string, not a bool.
        /// </summary>
        private string isQuestion = string.Empty;
        /// <summary>
        /// Name attribute of the XML item shown in the newest panel; set to 1 on the first answer
        /// and replaced by the chosen branch's ref attribute after each answer that leads to a
        /// question.
        /// </summary>
        private int nextQuestionNumber;
        /// <summary>
        /// First child node of the current XML item in string form, handed to the formatter when a
        /// panel's text is built.
        /// </summary>
        private string questionContent = string.Empty;
        /// <summary>
        /// Localized labels filled by LoadGlobalStringValues from the strings XML; a label stays
        /// empty if its key is absent.
        /// </summary>
        private string global_interactive_undefinedQuestion = string.Empty;
        private string global_interactive_undefined = string.Empty;
        private string global_interactiveJobAid_yes = string.Empty;
        private string global_interactiveJobAid_no = string.Empty;
        private string global_interactiveJobAid_reset = string.Empty;
        private string global_interactiveJobAid_decision = string.Empty;
        private string decisionNode = string.Empty;
        /// <summary>
        /// Widest question text, in pixels, kept on one line; wider text is wrapped and clipped to
        /// this width.
        /// </summary>
        private double maxQuestionWidth = 506;
        /// <summary>
        /// Text of the decision box: the decision label, a colon and a space, followed by the
        /// chosen branch element once a decision is reached.
        /// </summary>
        private string decision = string.Empty;
        /// <summary>
        /// Floor for a question's height when testing whether it reaches the reset button, so a
        /// short question still counts as 18 high.
        /// </summary>
        private double minHeightForQuestionCanvas = 18;
        /// <summary>
        /// Panel numbers already answered. Both answer handlers add the number to both lists, so
        /// after either answer a second click on Yes or No of that panel is ignored.
        /// </summary>
        private List<int> yesClicked = new List<int>();
        private List<int> noClicked = new List<int>();
        /// <summary>
        /// The two most recently clicked answer buttons; CreateDecTree draws its connecting line
        /// from previousSelectedObj to currentSelectedObj.
        /// </summary>
        object currentSelectedObj;
        object previousSelectedObj;
        /// <summary>
        /// Tab indexes given to the next panel's buttons; each answer adds 2 to both, so the pairs
        /// run 9 and 10, then 11 and 12, keeping tab order top to bottom.
        /// </summary>
        private int btnYesTabIndex = 9;
        private int btnNoTabIndex = 10;
        /// <summary>
        /// Base height of cnQuestion; the canvas grows, and the scroll bar shows, only once the
        /// reset button's bottom plus 5 reaches this value.
        /// </summary>
        private int canvasHeight = 650;

        #endregion decalration

        public MainPage()
        {
            InitializeComponent();
            // Gives the plugin keyboard focus in the page so key and tab input reach the control.
            HtmlPage.Plugin.Focus();
            // Registering under SLScriptableObject before the Eval call means script started by
            // loadSilverlight can already reach this object and its scriptable setters.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            HtmlPage.Window.Eval("loadSilverlight();");
        }

        //fetching parameter passed from HTML
        [ScriptableMember]
        public string CoursePath
        {
            set
            {
                // Only stored; page script sets it through the ScriptableMember attribute.
                coursePath = value;
            }
            get
            {
                return coursePath;
            }
        }

        [ScriptableMember]
        public string GameXML
        {
            set
            {
                // Write-only: the XML text is turned into UTF-16 bytes and wrapped in a reader,
                // and parsing waits for the Loaded handler; setting it again before load replaces
                // the reader.
                byte[] encodedString = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(encodedString);
                gameDocumentReader = XmlReader.Create(stream);
            }
        }

        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                // Same as GameXML, for the localized strings document read by
                // LoadGlobalStringValues.
                byte[] encodedString = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(encodedString);
                gstringsDocReader = XmlReader.Create(stream);
            }
        }

        /*load data html content into silverlight*/
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Layout starts with panel 1 whose top is 10 pixels down, on a 650-high canvas with
            // the scroll bar hidden until content needs it.
            questionNumber = 1;
            questionCanvasTop = 10;
            cnQuestion.Height = canvasHeight;
            scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;

            // Strings must load before LoadData: the first panel cuts the yes and no labels with
            // Substring(3, 3) and Substring(3, 2), so those labels need at least 6 and 5
            // characters or the call throws.
            gstringsDoc = XDocument.Load(gstringsDocReader);
            LoadGlobalStringValues(gstringsDoc);
            gameDocument = XDocument.Load(gameDocumentReader);
            LoadData(gameDocument);
            // Reset focus handlers are attached here; answer buttons get theirs when
            // CreateQuestionCanvas builds them.
            resetButton.GotFocus += new RoutedEventHandler(resetButton_GotFocus);
            resetButton.LostFocus += new RoutedEventHandler(resetButton_LostFocus);
        }

        #region Yes Button

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            // Bumped before the next panel is built so its buttons follow this pair in tab order.
            btnYesTabIndex = btnYesTabIndex + 2;
            btnNoTabIndex = btnNoTabIndex + 2;
            bool alreadyAnswered = false;
            // The panel number is the text after the first underscore of the button name, e.g.
            // btnYes_3 gives 3; int.Parse throws if no number is there.
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            int number = int.Parse(numberString);
            // A panel already in yesClicked is ignored, which also covers Yes after No was chosen,
            // since both handlers record the number in both lists.
            for (int i = 0; i < yesClicked.Count; i++)
            {
                if (yesClicked.Count > 0 && yesClicked[i] == number)
                {
                    alreadyAnswered = true;
                }
            }
            if (!alreadyAnswered)
            {
                // Shifts the selection so CreateDecTree can draw from the button chosen on the
                // previous panel to this one.
                if (currentSelectedObj == null)
                {
                    currentSelectedObj = sender;
                }
                else
                {
                    previousSelectedObj = currentSelectedObj;
                    currentSelectedObj = sender;
                }
                bool alreadyListed = false;
                // Later answer: the panel is recorded in both lists, the next step is built, and
                // CreateDecTree then joins the previous answer's button to this one.
                if (yesClicked.Count > 0 || noClicked.Count > 0)
                {
                    for (int i = 0; i < yesClicked.Count; i++)
                    {
                        if (yesClicked[i] == number)
                        {
                            alreadyListed = true;
                            break;
                        }
                    }
                    if (!alreadyListed)
                    {
                        yesClicked.Add(number);
                        noClicked.Add(number);
                        GenerateQuesOrDecn(number, sender);
                        CreateDecTree(sender, number);
                    }
                }
                else
                {
                    // First answer after load or reset: the walk starts at XML item 1, and no line
                    // is drawn because there is no earlier button to join.
                    yesClicked.Add(number);
                    noClicked.Add(number);
                    nextQuestionNumber = 1;
                    GenerateQuesOrDecn(number, sender);
                }
            }
        }

        private void btnYes_GotFocus(object sender, RoutedEventArgs e)
        {
            // The rectangle goes into cnQuestion, not the panel, so it uses cnQuestion
            // coordinates: the button's left works because panels sit at left 0, and the panel's
            // top stands in for the button's top, which is 0 inside its panel.
            Button yesButton = (Button)cnQuestion.FindName(((Button)sender).Name);
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            Canvas questionPanel = (Canvas)cnQuestion.FindName("questionPanel_" + numberString);
            if (yesButton != null)
            {

                /*creating rectangle around button*/
                Rectangle highlightRectangle = new Rectangle();
                // Named per panel so LostFocus can find and remove this exact rectangle.
                highlightRectangle.Name = "rectangleYesHighlight_" + numberString;
                highlightRectangle.SetValue(Canvas.LeftProperty, (Canvas.GetLeft(yesButton) - 5));
                highlightRectangle.SetValue(Canvas.TopProperty, (Canvas.GetTop(questionPanel) - 5));
                // 95 by 30 is the 85 by 20 button plus a 5-pixel margin on each side, matching the
                // -5 offsets above.
                highlightRectangle.Width = 95;
                highlightRectangle.Height = 30;
                highlightRectangle.Stroke = new SolidColorBrush(Colors.Yellow);
                highlightRectangle.StrokeThickness = 2.5;
                cnQuestion.Children.Add(highlightRectangle);
            }
        }

        private void btnYes_LostFocus(object sender, RoutedEventArgs e)
        {
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            /*removing rectangle which is created on focus*/
            Rectangle highlightRectangle = (Rectangle)cnQuestion.FindName("rectangleYesHighlight_"+numberString);
            // Nothing is removed if no rectangle of that name exists, e.g. when GotFocus added
            // none.
            if (highlightRectangle != null)
            {
                cnQuestion.Children.Remove(highlightRectangle);
            }
        }
        #endregion Yes Button

        #region No Button
        private void btnNo_Click(object sender, RoutedEventArgs e)
        {
            // Mirrors btnYes_Click with the lists checked in the other order; the numbering and
            // selection rules are the same.
            btnNoTabIndex = btnNoTabIndex + 2;
            btnYesTabIndex = btnYesTabIndex + 2;
            bool alreadyAnswered = false;
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            int number = int.Parse(numberString);
            // Checking noClicked alone suffices because the Yes handler also adds its number here.
            for (int i = 0; i < noClicked.Count; i++)
            {
                if (noClicked.Count > 0 && noClicked[i] == number)
                {
                    alreadyAnswered = true;
                }
            }
            if (!alreadyAnswered)
            {
                if (currentSelectedObj == null)
                {
                    currentSelectedObj = sender;
                }
                else
                {
                    previousSelectedObj = currentSelectedObj;
                    currentSelectedObj = sender;
                }
                bool alreadyListed = false;
                if (noClicked.Count > 0 || yesClicked.Count > 0)
                {
                    for (int i = 0; i < noClicked.Count; i++)
                    {
                        if (noClicked[i] == number)
                        {
                            alreadyListed = true;
                            break;
                        }
                    }
                    if (!alreadyListed)
                    {
                        noClicked.Add(number);
                        yesClicked.Add(number);
                        GenerateQuesOrDecn(number, sender);
                        CreateDecTree(sender, number);
                    }
                }
                else
                {
                    // First answer: start from XML item 1, with no connecting line.
                    noClicked.Add(number);
                    yesClicked.Add(number);
                    nextQuestionNumber = 1;
                    GenerateQuesOrDecn(number, sender);
                }
            }
        }

        private void btnNo_GotFocus(object sender, RoutedEventArgs e)
        {
            Button noButton = (Button)cnQuestion.FindName(((Button)sender).Name);
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            Canvas questionPanel = (Canvas)cnQuestion.FindName("questionPanel_" + numberString);
            if (noButton != null)
            {
                /*creating rectangle around button*/
                Rectangle highlightRectangle = new Rectangle();
                highlightRectangle.Name = "rectangleNoHighlight_" + numberString;
                // Same framing as the Yes highlight, around the No button at x 685 in its panel.
                highlightRectangle.SetValue(Canvas.LeftProperty, (Canvas.GetLeft(noButton) - 5));
                highlightRectangle.SetValue(Canvas.TopProperty, (Canvas.GetTop(questionPanel) - 5));
                highlightRectangle.Width = 95;
                highlightRectangle.Height = 30;
                highlightRectangle.Stroke = new SolidColorBrush(Colors.Yellow);
                highlightRectangle.StrokeThickness = 2.5;
                cnQuestion.Children.Add(highlightRectangle);
            }
        }

        private void btnNo_LostFocus(object sender, RoutedEventArgs e)
        {
            string numberString = ((Button)sender).Name.Substring(((Button)sender).Name.IndexOf('_') + 1);
            /*removing rectangle which is created on focus*/
            Rectangle highlightRectangle = (Rectangle)cnQuestion.FindName("rectangleNoHighlight_" + numberString);
            // Removes the matching rectangleNoHighlight_ rectangle if present.
            if (highlightRectangle != null)
            {
                cnQuestion.Children.Remove(highlightRectangle);
            }
        }
        #endregion No Button

        #region Reset Button
        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            // Returns the walk to its starting state; tab indexes and the two selected-button
            // fields keep their values.
            questionNumber = 1;
            questionCanvasTop = 10;
            yesClicked.Clear();
            noClicked.Clear();
            // LoadData overwrites this with the label, a colon and a space before any decision is
            // built.
            decision = global_interactiveJobAid_decision + ":";
            /*Removing old html structure and added the reset button*/
            cnQuestion.Children.Clear();
            cnQuestion.Children.Add(cnResetButton);
            // 650, 280 at 100 by 22 is the reset button's starting place; each new block pushes it
            // lower from here.
            Canvas.SetLeft(cnResetButton, 650);
            Canvas.SetTop(cnResetButton, 280);
            cnResetButton.Width = 100;
            cnResetButton.Height = 22;
            cnQuestion.Height = canvasHeight;
            /*Remove existing html structure and generating the new one*/
            LoadData(gameDocument);
            // Focus returns to the plugin, the view scrolls to the top and the scroll bar is
            // hidden, since the canvas is back to 650 high.
            HtmlPage.Plugin.Focus();
            scrollCanvas.ScrollToVerticalOffset(0);
            scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
        }

        private void resetButton_GotFocus(object sender, RoutedEventArgs e)
        {
            Button resetButton = (Button)cnQuestion.FindName(((Button)sender).Name);
            if (resetButton != null)
            {
                /*creating rectangle around button*/
                Rectangle highlightRectangle = new Rectangle();
                highlightRectangle.Name = "rectangleResetHighlight";
                // Positioned from cnResetButton, whose Canvas.Left and Canvas.Top the layout code
                // keeps updated, rather than from the button inside it.
                highlightRectangle.SetValue(Canvas.LeftProperty, (Canvas.GetLeft(cnResetButton) - 5));
                highlightRectangle.SetValue(Canvas.TopProperty, (Canvas.GetTop(cnResetButton) - 5));
                // 110 by 32 is the 100 by 22 reset canvas plus 5 on each side, with slightly
                // rounded corners.
                highlightRectangle.Width = 110;
                highlightRectangle.Height = 32;
                highlightRectangle.Stroke = new SolidColorBrush(Colors.Yellow);
                highlightRectangle.StrokeThickness = 2.5;
                highlightRectangle.RadiusX = 2.5;
                highlightRectangle.RadiusY = 2.5;
                cnQuestion.Children.Add(highlightRectangle);
            }
        }

        private void resetButton_LostFocus(object sender, RoutedEventArgs e)
        {
            // Only the single fixed-name rectangle is removed.
            Button resetButton = (Button)cnQuestion.FindName(((Button)sender).Name);
            if (resetButton != null)
            {
                /*removing rectangle which is created on focus*/
                Rectangle highlightRectangle = (Rectangle)cnQuestion.FindName("rectangleResetHighlight");
                if (highlightRectangle != null)
                {
                    cnQuestion.Children.Remove(highlightRectangle);
                }
            }
        }
        #endregion Reset Button

        #region load global string values from config xml
        /*loading global string values */
        private void LoadGlobalStringValues(XDocument gstringsDoc)
        {
            // One formatter instance serves the reset label below.
            ParseAndFormatClass parseAndFormat = new ParseAndFormatClass();
           
            // Takes every element below localizedStrings at any depth; each must carry a name
            // attribute or Attribute("name").Value throws.
            var localizedStringDoc = from x in gstringsDoc.Descendants("localizedStrings").Descendants()
                           select x;
            foreach (var node in localizedStringDoc)
            {
            // Six keys are matched by name and any other name is ignored; a repeated key keeps its
            // last value, and every value is entity-decoded by ReplaceWithTags first.
            if (node.Attribute("name").Value == "interactive_yes")
                {
                    global_interactiveJobAid_yes = ReplaceWithTags(node.Value); 
                }       
            if (node.Attribute("name").Value == "interactive_no")
                {
                    global_interactiveJobAid_no = ReplaceWithTags(node.Value);
                }
             if (node.Attribute("name").Value == "interactive_reset")
                {
                    global_interactiveJobAid_reset = ReplaceWithTags(node.Value);
                    // The decoded reset label goes with resetButton to ParseAndFormatButtonContent
                    // and also becomes the tooltip; LoadData later sets the button's Content to
                    // the same label.
                    parseAndFormat.ParseAndFormatButtonContent(global_interactiveJobAid_reset, resetButton );
                    ToolTipService.SetToolTip(resetButton, global_interactiveJobAid_reset);
                }
            if (node.Attribute("name").Value == "interactive_decision")
                {
                    global_interactiveJobAid_decision = ReplaceWithTags(node.Value);
                }
            if (node.Attribute("name").Value == "interactive_undefined")
             {
                    global_interactive_undefined = ReplaceWithTags(node.Value);
                }
            if (node.Attribute("name").Value == "interactive_undefinedQuestion")
                {
                    global_interactive_undefinedQuestion = ReplaceWithTags(node.Value);
                }
            }
        }       
        #endregion  load global string values from config xml

        /*loading the interactive job aid data from the xml*/
        private void LoadData(XDocument gameDocument)
        {
            // Restarts the decision text, with a space after the colon.
            decision = global_interactiveJobAid_decision + ": ";
            // Scans every item under list for the one named by questionNumber; if several match
            // the last wins, and if none match questionContent keeps its earlier value.
            var questionElement = from x in gameDocument.Descendants("list").Descendants("item")
                                  select x;
            if (questionElement != null)
            {
                foreach (var node in questionElement)
                {
                    if (node.Attribute("name").Value == questionNumber.ToString())
                    {
                        // FirstNode is the question's content node; its XML string form keeps any
                        // markup for the formatter.
                        questionContent = node.FirstNode.ToString();
                    }
                }
            }
            else
            {
                questionContent = "undefined";
            }
            // The reset button is restyled on every load: Verdana, normal weight, and one opaque
            // brush (ARGB 255, 1, 50, 155) for both background and border.
            FontFamily fontSite = new FontFamily("Verdana");
            resetButton.FontFamily = fontSite;
            resetButton.FontWeight = FontWeights.Normal;
            SolidColorBrush solidColorBrush = new SolidColorBrush();
            solidColorBrush.Color = Color.FromArgb(255, 01, 50, 155);
            resetButton.Background = solidColorBrush;
            resetButton.BorderBrush = solidColorBrush;
            resetButton.BorderThickness = new Thickness(1, 1, 1, 1);
            resetButton.Content = global_interactiveJobAid_reset;
            // The panel is placed at questionCanvasTop, which callers set to 10 first; isQuestion
            // starts as "true", so the first answer is taken as leading to a question unless its
            // branch says otherwise.
            CreateQuestionCanvas(questionNumber, questionCanvasTop);
            isQuestion = "true";
        }

        /// <summary>
        /// Handles one answer. Here questionNumber is the clicked panel's number, and
        /// nextQuestionNumber names the XML item that panel shows. Each item is read by position:
        /// first child the question, second the yes branch, third the no branch. A branch's correct
        /// attribute says whether it leads to another question ("true", via its ref) or to a
        /// decision ("false"); a missing or empty correct marks it invalid.
        /// </summary>
        private void GenerateQuesOrDecn(int questionNumber, object sender)
        {
            string isValidElement = string.Empty;
            string senderNameType = ((Button)sender).Name;
            // Keeps the name up to and including the underscore, so btnYes_4 gives btnYes_, which
            // selects the branch below.
            senderNameType = senderNameType.Substring(0, senderNameType.IndexOf('_') + 1);
            Button yesButton = (Button)cnQuestion.FindName("btnYes_" + questionNumber);
            Button noButton = (Button)cnQuestion.FindName("btnNo_" + questionNumber);
            // Both buttons of the answered panel are disabled and lose the hand cursor, so each
            // panel can be answered once.
            yesButton.Cursor = Cursors.Arrow;
            noButton.Cursor = Cursors.Arrow;
            yesButton.IsEnabled = false;
            noButton.IsEnabled = false;

            // Only items whose name equals nextQuestionNumber are taken; the query is never null,
            // so an unmatched name just yields no items.
            var questionElement = from x in gameDocument.Descendants("list").Descendants("item")
                                  where (string)x.Attribute("name") == nextQuestionNumber.ToString()
                                  select x;
            if (senderNameType == "btnYes_")
            {
                if (questionElement != null)
                {
                    foreach (var node in questionElement)
                    {
                        if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                        {
                            // The cast requires the second child node to be an element; otherwise
                            // it throws.
                            if (((XElement)node.FirstNode.NextNode).Attribute("correct") != null)
                            {
                                if (((XElement)node.FirstNode.NextNode).Attribute("correct").Value != string.Empty)
                                {
                                    isValidElement = ((XElement)node.FirstNode.NextNode).Attribute("correct").Value;
                                }
                                else
                                {
                                    isValidElement = "inValid";
                                }
                            }
                            else
                            {
                                isValidElement = "inValid";
                            }
                        }
                    }
                }
                else
                {
                    isValidElement = "inValid";
                }
            }
            else if (senderNameType == "btnNo_")
            {
                if (questionElement != null)
                {
                    foreach (var node in questionElement)
                    {
                        if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                        {
                            // The no branch is the third child node and must likewise be an
                            // element.
                            if (((XElement)node.FirstNode.NextNode.NextNode).Attribute("correct") != null)
                            {
                                if (((XElement)node.FirstNode.NextNode.NextNode).Attribute("correct").Value != string.Empty)
                                {
                                    isValidElement = ((XElement)node.FirstNode.NextNode.NextNode).Attribute("correct").Value;

                                }
                                else
                                {
                                    isValidElement = "inValid";
                                }
                            }
                            else
                            {
                                isValidElement = "inValid";
                            }
                        }
                    }
                }
                else
                {
                    isValidElement = "inValid";
                }
            }
            // Only "true" and "false" change isQuestion; any other nonempty value, or an empty one
            // when no item matched, leaves the previous answer's setting in place.
            if (isValidElement == "true")
            {
                isQuestion = "true";
            }
            else if (isValidElement == "false")
            {
                isQuestion = "false";
            }
            // Reveals the strip under the chosen button, which CreateQuestionCanvas collapsed, as
            // the visible mark of the answer.
            if (senderNameType == "btnYes_")
            {
                Canvas questionPanel = (Canvas)cnQuestion.FindName("questionPanel_" + questionNumber);
                Rectangle shadowRectangle = (Rectangle)questionPanel.FindName("shadowYes_" + questionNumber);
                shadowRectangle.Visibility = Visibility.Visible;
                shadowRectangle.Cursor = Cursors.Arrow;
            }
            if (senderNameType == "btnNo_")
            {
                Canvas questionPanel = (Canvas)cnQuestion.FindName("questionPanel_" + questionNumber);
                Rectangle shadowRectangle = (Rectangle)questionPanel.FindName("shadowNo_" + questionNumber);
                shadowRectangle.Visibility = Visibility.Visible;
                shadowRectangle.Cursor = Cursors.Arrow;
            }
            // LINQ queries run when enumerated, and this where clause reads the nextQuestionNumber
            // field at that moment, so each loop sees its current value.
            questionElement = from x in gameDocument.Descendants("list").Descendants("item")
                              where (string)x.Attribute("name") == nextQuestionNumber.ToString()
                              select x;
            if (isValidElement != "inValid")
            {
                /*if nextquestion is a question generating question otherwise generating decision*/
                if (isQuestion == "true")
                {
                    if (senderNameType == "btnYes_")
                    {
                        foreach (var node in questionElement)
                        {
                            if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                            {
                                // The yes branch's ref becomes the next item to show; int.Parse
                                // throws if ref is missing or not a number.
                                nextQuestionNumber = int.Parse(((XElement)node.FirstNode.NextNode).Attribute("ref").Value);
                                break;
                            }
                        }
                    }
                    else if (senderNameType == "btnNo_")
                    {
                        foreach (var node in questionElement)
                        {
                            if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                            {
                                nextQuestionNumber = int.Parse(((XElement)node.FirstNode.NextNode.NextNode).Attribute("ref").Value);
                                break;
                            }
                        }
                    }
                    // This assigns the parameter, not the field: the new panel is numbered one
                    // past the clicked panel, e.g. clicking on panel 3 builds panel 4.
                    questionNumber = questionNumber + 1;
                    // Question text sits 20 above its panel's top, so the new top lands at the
                    // bottom of the last text: a top of 10 with text 45 high puts that text from
                    // -10 to 35 and gives a new top of 35.
                    questionCanvasTop = questionCanvasTop + QuesTextHeight-20;
                    questionElement = from x in gameDocument.Descendants("list").Descendants("item")
                                      where (string)x.Attribute("name") == nextQuestionNumber.ToString()
                                      select x;
                    if (questionElement != null)
                    {
                        // Cleared first so a ref naming no item yields empty content and an
                        // undefined-question message.
                        questionContent = string.Empty;
                        foreach (var node in questionElement)
                        {
                            if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                            {
                                questionContent = node.FirstNode.ToString();
                            }
                        }
                        if (questionContent == string.Empty)
                        {
                            GenerateUndefinedQuestionBlock();
                        }
                        else
                        {
                            // The field questionCanvasTop, just advanced, becomes the new panel's
                            // top.
                            CreateQuestionCanvas(questionNumber, questionCanvasTop);
                            Canvas questionCanvasPanel = (Canvas)cnQuestion.FindName("questionPanel_" + questionNumber);
                            // Found through the new panel, but the name refers to the shared reset
                            // canvas; if the question reaches it, it moves 10 below the text and
                            // the panel's height is set to its top plus its height plus 5.
                            Canvas resetButtonCanvas = (Canvas)questionCanvasPanel.FindName("cnResetButton");
                            if ((questionCanvasTop + QuesTextHeight) >= Canvas.GetTop(resetButtonCanvas))
                            {
                                Canvas.SetTop(resetButtonCanvas, (questionCanvasTop + QuesTextHeight) + 10);
                                questionCanvasPanel.Height = Canvas.GetTop(resetButtonCanvas) + resetButtonCanvas.Height + 5;
                            }
                        }
                    }
                    else
                    {
                        GenerateUndefinedQuestionBlock();
                    }
                }
                else
                {
                    // Decision: the chosen branch element's string form is appended after the
                    // decision label, and the box goes below the answered panel's text, since
                    // questionCanvasTop is not advanced on this path.
                    questionElement =from x in gameDocument.Descendants("list").Descendants("item")
                                      where (string)x.Attribute("name") == nextQuestionNumber.ToString()
                                      select x;
                    if (senderNameType == "btnYes_")
                    {
                        foreach (var node in questionElement)
                        {
                            if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                            {
                                decision = decision + node.FirstNode.NextNode;
                            }
                        }
                    }
                    else if (senderNameType == "btnNo_")
                    {
                        foreach (var node in questionElement)
                        {
                            if (node.Attribute("name").Value == nextQuestionNumber.ToString())
                            {
                                decision = decision + node.FirstNode.NextNode.NextNode;
                            }
                        }
                    }
                    GenerateDecisionTextBlock(sender, questionNumber);
                }
            }
            else
            {
                // An invalid branch gets an undefined message below the answered panel instead of
                // a new panel.
                GenerateUndefinedQuestionOrDecision();
            }
        }

        /// <summary>
        /// Draws a 2-pixel black line, in cnQuestion coordinates, from the button chosen on the
        /// earlier panel to the one just chosen. Panels sit at left 0, so a button's Canvas.Left is
        /// also its x, and its top is its panel's top plus its own top of 0.
        /// </summary>
        private void CreateDecTree(object sender, int questionNumber)
        {
            double x1 = 0, y1 = 0, x2 = 0, y2 = 0;
            // No line is drawn until two buttons have been chosen.
            if (currentSelectedObj != null && previousSelectedObj != null)
            {
                string previousNameType = ((Button)previousSelectedObj).Name;
                previousNameType = previousNameType.Substring(0, previousNameType.IndexOf('_') + 1);

                string currentNameType = ((Button)currentSelectedObj).Name;
                currentNameType = currentNameType.Substring(0, currentNameType.IndexOf('_') + 1);

                Button btn1 = (Button)cnQuestion.FindName(((Button)previousSelectedObj).Name);
                Button btn2 = (Button)cnQuestion.FindName(((Button)currentSelectedObj).Name);

                string previousNumber = ((Button)previousSelectedObj).Name.Substring(((Button)previousSelectedObj).Name.IndexOf('_') + 1);
                // Each button's panel is found from the number in its name, to get that panel's
                // top.
                Canvas questionCanvasPanel = (Canvas)cnQuestion.FindName("questionPanel_" + previousNumber);

                string currentNumber = ((Button)currentSelectedObj).Name.Substring(((Button)currentSelectedObj).Name.IndexOf('_') + 1);
                Canvas questionCanvasPanel1 = (Canvas)cnQuestion.FindName("questionPanel_" + currentNumber);


                // Same column: a vertical line from the centre of the earlier button to the top of
                // the new one; Yes buttons at 584 and 85 wide put both ends at x 626.5, No buttons
                // at 727.5. The start is 5 below the button's bottom, within its 6-high strip.
                if ((previousNameType == "btnYes_") && (currentNameType == "btnYes_"))
                {
                    x1 = Canvas.GetLeft(btn1) + btn1.Width / 2;
                    y1 = Canvas.GetTop(questionCanvasPanel) + btn1.Height + 5;
                    x2 = Canvas.GetLeft(btn2) + btn2.Width / 2;
                    y2 = Canvas.GetTop(questionCanvasPanel1) + Canvas.GetTop(btn2);
                }
                else if ((previousNameType == "btnNo_") && (currentNameType == "btnNo_"))
                {
                    x1 = Canvas.GetLeft(btn1) + btn1.Width / 2;
                    y1 = Canvas.GetTop(questionCanvasPanel) + btn1.Height + 5;
                    x2 = Canvas.GetLeft(btn2) + btn2.Width / 2;
                    y2 = Canvas.GetTop(questionCanvasPanel1) + Canvas.GetTop(btn2);
                }
                else if ((previousNameType == "btnYes_") && (currentNameType == "btnNo_"))
                {
                    // Yes then No: from the Yes button's right edge at 669 to the No button's left
                    // edge at 685, running diagonally across the gap.
                    x1 = Canvas.GetLeft(btn1) + btn1.Width;
                    y1 = Canvas.GetTop(questionCanvasPanel) + btn1.Height + 6;
                    x2 = Canvas.GetLeft(btn2);
                    y2 = Canvas.GetTop(questionCanvasPanel1) + Canvas.GetTop(btn2)+1;
                }
                else
                {
                    // The else branch covers No then Yes: from the No button's left edge to the
                    // Yes button's right edge.
                    x1 = Canvas.GetLeft(btn1);
                    y1 = Canvas.GetTop(questionCanvasPanel) + btn1.Height + 6;
                    x2 = Canvas.GetLeft(btn2) + btn2.Width;
                    y2 = Canvas.GetTop(questionCanvasPanel1) + Canvas.GetTop(btn2);
                }
                /*creating line between 2 buttons*/
                Line line = new Line();
                // Named from the parameter, e.g. decTree_3_4 for panel number 4.
                line.Name = "decTree_" + (questionNumber - 1) + "_" + questionNumber;
                SolidColorBrush strokeBrush = new SolidColorBrush();
                strokeBrush.Color = Colors.Black;
                line.Stroke = strokeBrush;
                line.StrokeThickness = 2;
                line.X1 = x1;
                line.Y1 = y1;
                line.X2 = x2;
                line.Y2 = y2;
                line.Visibility = Visibility.Visible;
                cnQuestion.Children.Add(line);
            }
        }

        /*creating question with yes /no button*/
        private void CreateQuestionCanvas(int questionNumber, double questionCanvasTop)
        {
            // Builds one question panel: a 720 by 800 canvas at the given top holding the question
            // text, a connector line, and Yes/No buttons with coloured strips under them. It then
            // moves the reset button below if needed. It reads questionContent, the label fields
            // and the tab index counters, and leaves the text's height in QuesTextHeight.
            ControlTemplate templateCntrl = null;
            Canvas questionPanel = new Canvas();
            questionPanel.Name = "questionPanel_" + questionNumber;
            questionPanel.Width = 720;
            questionPanel.Height = 800;
            Canvas.SetLeft(questionPanel, 0);
            string myTemplateString = string.Empty;
            string btnContent = string.Empty;
            Canvas.SetTop(questionPanel, questionCanvasTop);
            /*yes Button*/
            Button yesButton = new Button();
            // Initial content is three characters of the yes label from index 3, and two of the no
            // label below; the labels are formatted into the buttons again at the end.
            btnContent = global_interactiveJobAid_yes.Substring(3, 3);
            // The template is parsed from XAML text built by GenerateButtonContentTemplate with
            // the border colour, thickness and background passed in.
            myTemplateString = GenerateButtonContentTemplate(questionNumber, "#FF839940", "1.5", "#FFEDF0E5", "YES");
            templateCntrl = XamlReader.Load(myTemplateString) as ControlTemplate;
            yesButton.Template = templateCntrl;
            yesButton.Content = btnContent;
            yesButton.Name = "btnYes_" + questionNumber;
            yesButton.Width = 85;
            yesButton.Height = 20;
            // Yes at x 584 and No at x 685, both at the panel's top and 85 by 20, leaving a
            // 16-pixel gap between them.
            Canvas.SetLeft(yesButton, 584);
            Canvas.SetTop(yesButton, 0);
            yesButton.Cursor = Cursors.Hand;
            FontFamily fontSite = new FontFamily("Verdana");
            yesButton.FontFamily = fontSite;
            yesButton.FontWeight = FontWeights.Bold;
            // These handlers are the only route into the answer flow and the focus highlights.
            yesButton.Click += new RoutedEventHandler(btnYes_Click);
            yesButton.GotFocus += new RoutedEventHandler(btnYes_GotFocus);
            yesButton.LostFocus += new RoutedEventHandler(btnYes_LostFocus);
            /*yesbutton shadow*/
            Rectangle shadowRectangle = new Rectangle();
            shadowRectangle.Name = "shadowYes_" + questionNumber;
            shadowRectangle.Width = 85;
            shadowRectangle.Height = 6;
            SolidColorBrush solidColorBrush = new SolidColorBrush();
            solidColorBrush.Color = Color.FromArgb(255, 192, 203, 159);
            shadowRectangle.Fill = solidColorBrush;
            Canvas.SetLeft(shadowRectangle, 584);
            yesButton.TabIndex = btnYesTabIndex;
            ToolTipService.SetToolTip(yesButton, global_interactiveJobAid_yes);
            Button noButton = new Button();
            btnContent = global_interactiveJobAid_no.Substring(3, 2);
            myTemplateString = GenerateButtonContentTemplate(questionNumber, "#FFC66C14", "1.5", "#FFF6EcE0", "NO");
            templateCntrl = XamlReader.Load(myTemplateString) as ControlTemplate;
            noButton.Template = templateCntrl;
            noButton.Content = btnContent;
            noButton.Name = "btnNo_" + questionNumber;
            noButton.Width = 85;
            noButton.Height = 20;
            Canvas.SetLeft(noButton, 685);
            Canvas.SetTop(noButton, 0);
            noButton.Cursor = Cursors.Hand;
            FontFamily fontSite1 = new FontFamily("Verdana");
            noButton.FontFamily = fontSite1;
            noButton.FontWeight = FontWeights.Bold;
            noButton.Click += new RoutedEventHandler(btnNo_Click);
            noButton.GotFocus += new RoutedEventHandler(btnNo_GotFocus);
            noButton.LostFocus += new RoutedEventHandler(btnNo_LostFocus);
            /*nobutton shadow*/
            Rectangle shadowRectangle1 = new Rectangle();
            shadowRectangle1.Name = "shadowNo_" + questionNumber;
            shadowRectangle1.Width = 85;
            shadowRectangle1.Height = 6;
            SolidColorBrush solidColorBrush1 = new SolidColorBrush();
            solidColorBrush1.Color = Color.FromArgb(255, 226, 182, 137);
            shadowRectangle1.Fill = solidColorBrush1;
            Canvas.SetLeft(shadowRectangle1,685 );
            noButton.TabIndex = btnNoTabIndex;
            ToolTipService.SetToolTip(noButton, global_interactiveJobAid_no);
            TextBlock textBlock = new TextBlock();
            textBlock.Name = "questionText_" + questionNumber;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.FontFamily = fontSite;
            textBlock.FontSize = 11;
            // The text sits 20 above the panel's top; GenerateQuesOrDecn relies on this offset
            // when it places the next panel.
            Canvas.SetTop(textBlock, -20);
            Line line = new Line();
            line.Name = "connector_" + questionNumber;
            SolidColorBrush strokeBrush = new SolidColorBrush();
            strokeBrush.Color = Colors.Black;
            line.Stroke = strokeBrush;
            line.StrokeThickness = 2;
            // The connector is drawn at y 10 within a line placed 3 down, near the buttons'
            // middle.
            Canvas.SetTop(line, 3);
            questionPanel.Children.Add(shadowRectangle);
            questionPanel.Children.Add(yesButton);
            questionPanel.Children.Add(shadowRectangle1);
            questionPanel.Children.Add(noButton);
            questionPanel.Children.Add(textBlock);
            questionPanel.Children.Add(line);
            cnQuestion.Children.Add(questionPanel);
            shadowRectangle.Visibility = Visibility.Visible;
            questionPanel.Visibility = Visibility.Visible;
            cnQuestion.Visibility = Visibility.Visible;
            yesButton.Visibility = Visibility.Visible;
            noButton.Visibility = Visibility.Visible;
            shadowRectangle1.Visibility = Visibility.Visible;
            textBlock.Visibility = Visibility.Visible;
            line.Visibility = Visibility.Visible;
            // Strips go directly under their buttons, at y 20.
            Canvas.SetTop(shadowRectangle, Canvas.GetTop(yesButton) + yesButton.Height);
            Canvas.SetTop(shadowRectangle1, Canvas.GetTop(noButton) + noButton.Height);
            ParseAndFormatClass parseFormat = new ParseAndFormatClass();
            // The question and both labels are formatted only after the elements are in the tree,
            // and the text's measured size is read right after.
            parseFormat.ParseAndFormatTextBlock(questionContent, textBlock);
            parseFormat.ParseAndFormatButtonContent(global_interactiveJobAid_yes, yesButton);
            parseFormat.ParseAndFormatButtonContent(global_interactiveJobAid_no, noButton);
            line.Y1 = line.Y2 = 10;
            line.X2 = Canvas.GetLeft(yesButton) - 14;
            // If formatting leaves the text empty, the literal "undefined" is shown level with the
            // buttons.
            if (textBlock.Text == string.Empty)
            {
                textBlock.Text = "undefined";
                Canvas.SetTop(textBlock, 0);
            }
            // Text wider than 506 is set to that width, formatted again, and clipped to 506 by its
            // rounded height. The connector then starts at 520, 50 short of its end at 570 (584
            // minus 14). If the text is still wider, it goes behind its siblings.
            if (textBlock.ActualWidth > maxQuestionWidth)
            {
                textBlock.Width = maxQuestionWidth;
                textBlock.Text = string.Empty;
                parseFormat.ParseAndFormatTextBlock(questionContent, textBlock);
                line.X1 = line.X2 - 50;
                RectangleGeometry rectGeo = new RectangleGeometry();
                rectGeo.Rect = new Rect(0, 0, maxQuestionWidth, System.Math.Round(textBlock.ActualHeight));
                textBlock.Clip = rectGeo;
                if (textBlock.ActualWidth > textBlock.Width)
                {
                    Canvas.SetZIndex(textBlock, -1);
                }
            }
            else
            {
                // Otherwise the connector runs from 14 past the text's end to 14 before the Yes
                // button, e.g. text 300 wide gives 314 to 570.
                line.X1 = textBlock.ActualWidth + 14;
            }
            // Strips stay hidden until an answer shows one.
            shadowRectangle.Visibility=Visibility.Collapsed;
            shadowRectangle1.Visibility=Visibility.Collapsed;
            // Placement uses the larger of the text height and 18. When the question's bottom
            // reaches the reset button, the button moves 10 below it; if its bottom plus 5 then
            // reaches 650, the canvas grows to fit and the scroll bar shows. E.g. top 640 with
            // height 30 moves it to 680, and 680 + 22 + 5 = 707 makes the canvas 707 high.
            QuesTextHeight = textBlock.ActualHeight;
            if (QuesTextHeight > minHeightForQuestionCanvas)
            {
                if ((questionCanvasTop + QuesTextHeight) >= Canvas.GetTop(cnResetButton))
                {
                    Canvas.SetTop(cnResetButton, (questionCanvasTop + QuesTextHeight) + 10);
                    if ((Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5) >= canvasHeight)
                    {
                        cnQuestion.Height = Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5;
                        scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    }
                    else
                    {
                        scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    }

                }
            }
            else
            {
                if ((questionCanvasTop + minHeightForQuestionCanvas) >= Canvas.GetTop(cnResetButton))
                {
                    Canvas.SetTop(cnResetButton, (questionCanvasTop + minHeightForQuestionCanvas) + 10);
                    if ((Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5) >= canvasHeight)
                    {
                        cnQuestion.Height = Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5;
                        scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    }
                    else
                    {
                        scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    }
                }
            }
            // Focus moves to the new Yes button, which shows its highlight, and the reset button
            // is tabbed to after the No button.
            yesButton.Focus();
            resetButton.TabIndex = btnNoTabIndex + 1;
                       
     }
        /*replacing the html content with tags*/
        private string ReplaceWithTags(string textOutput)
        {
            // Decodes four entities, with &amp; last so text is decoded once: "&amp;lt;b&amp;gt;"
            // becomes "&lt;b&gt;", not "<b>", while "&lt;b&gt;" becomes "<b>".
            textOutput = textOutput.Replace("&gt;", ">");
            textOutput = textOutput.Replace("&lt;", "<");
            textOutput = textOutput.Replace("&quot;", "\"");
            textOutput = textOutput.Replace("&amp;", "&");
            return textOutput;
        }

        #region undefined question and decisions
        /*generating undefined question block if nextquestion has no data*/
        private void GenerateUndefinedQuestionBlock()
        {
            // Shown when the chosen ref names no item or an item with empty content; the message
            // goes 10 below questionCanvasTop, already advanced to the bottom of the last
            // question's text.
            double questionTop = questionCanvasTop + 10;
            questionContent = "undefined";
            TextBlock textBlock = new TextBlock();
            // All undefined messages share the name undefinedText; the fixed height of 41 is what
            // the reset-button check uses.
            textBlock.Name = "undefinedText";
            textBlock.Height = 41;
            textBlock.Text = global_interactive_undefinedQuestion;
            textBlock.TextWrapping = TextWrapping.Wrap;
            FontFamily fontSite = new FontFamily("Verdana");
            textBlock.FontFamily = fontSite;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontSize = 11;
            Canvas.SetLeft(textBlock, 6);
            Canvas.SetTop(textBlock, questionTop);
            cnQuestion.Children.Add(textBlock);
            textBlock.Visibility = Visibility.Visible;
        // Same reset-button rule as for questions: it moves 10 below the message, and the canvas
        // grows and the scroll bar shows when its bottom plus 5 reaches 650. E.g. top 35 puts the
        // message at 45 to 86, and the button moves to 96 only if its top is at or above 86.
        if ((questionTop+textBlock.Height)>=Canvas.GetTop(cnResetButton))
            {
                Canvas.SetTop(cnResetButton, (questionTop+textBlock.Height)+10);
                if ((Canvas.GetTop(cnResetButton)+cnResetButton.Height+5)>=canvasHeight)
                {
                    cnQuestion.Height = Canvas.GetTop(cnResetButton)+ cnResetButton.Height+5;
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                else
                {
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
         }     
        }

        /*generating new decision node*/
        private void GenerateDecisionTextBlock(object sender, int qNo)
        {
            // The box starts at the bottom of the answered panel's text, rounded to a whole pixel.
            double decisionTop = System.Math.Round(questionCanvasTop + QuesTextHeight);
            // decisionPanel has no children; its top and height stand for the box in the
            // reset-button checks below.
            Canvas decisionPanel = new Canvas();
            decisionPanel.Name = "decisionPanel";
            decisionPanel.Width = 760;
            decisionPanel.Height = 41;
            Canvas.SetTop(decisionPanel, decisionTop);            
            // Light-filled rounded rectangle with a 1.2 border in the reset button's colour, at x
            // 6 and 760 wide; the text is 750 wide at x 10.
            Rectangle rectangle = new Rectangle();
            rectangle.Name = "decisionBox";
            rectangle.Width = 760;
            rectangle.Height = 41;
            SolidColorBrush solidColorBrush = new SolidColorBrush();
            solidColorBrush.Color = Color.FromArgb(255, 224, 238, 249);
            rectangle.Fill = solidColorBrush;
            SolidColorBrush solidColorBrush1 = new SolidColorBrush();
            solidColorBrush1.Color = Color.FromArgb(255, 1, 50, 155);
            rectangle.Stroke = solidColorBrush1;
            rectangle.StrokeThickness = 1.2;
            Canvas.SetLeft(rectangle, 6);
            Canvas.SetTop(rectangle, decisionTop);
            rectangle.RadiusX = 3.5;
            rectangle.RadiusY = 3.5;
            TextBlock textBlock = new TextBlock();
            textBlock.Name = "decisionText";
            textBlock.Width = 750;
            textBlock.Height = 41;
            ParseAndFormatClass parseFormat = new ParseAndFormatClass();
            // The accumulated decision string, label plus branch element, is formatted into the
            // text block.
            parseFormat.ParseAndFormatTextBlock(decision, textBlock);
            textBlock.TextWrapping = TextWrapping.Wrap;
            FontFamily fontSite = new FontFamily("Verdana");
            textBlock.FontFamily = fontSite;
            textBlock.FontSize = 11;
            Canvas.SetLeft(textBlock, 10);
            Canvas.SetTop(textBlock, decisionTop);
            cnQuestion.Children.Add(rectangle);
            cnQuestion.Children.Add(decisionPanel);
            cnQuestion.Children.Add(textBlock);
            textBlock.Visibility = Visibility.Visible;
            rectangle.Visibility = Visibility.Visible;
            decisionPanel.Visibility = Visibility.Visible;
            // Once the text is measured, the box and panel take its height plus 12, replacing the
            // initial 41.
            decisionPanel.Height = textBlock.ActualHeight + 12;
            rectangle.Height = textBlock.ActualHeight + 12;
           // If the box reaches the reset button, the button moves 50 below the box; otherwise, if
           // the box passes the canvas's current height, the button moves to the box's bottom. In
           // both cases the canvas grows, and the scroll bar shows, once the button's bottom plus
           // 5 reaches 650.
           if ((Canvas.GetTop(decisionPanel)+decisionPanel.Height)>=Canvas.GetTop(cnResetButton))
            {
                Canvas.SetTop(cnResetButton, Canvas.GetTop(decisionPanel) + decisionPanel.Height + 50);
                if ((Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5) >= canvasHeight)
                {
                    cnQuestion.Height = Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5;
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                else
                {
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
            }
            else if ((Canvas.GetTop(decisionPanel) + decisionPanel.Height) > cnQuestion.Height)
            {
                Canvas.SetTop(cnResetButton, Canvas.GetTop(decisionPanel) + decisionPanel.Height);
                if ((Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5) >= canvasHeight)
                {
                    cnQuestion.Height = Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5;
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                else
                {
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
            }
            // Text wider than 750 is clipped to 750 by its rounded height.
            if (textBlock.ActualWidth > textBlock.Width)
            {
                RectangleGeometry rectGeo = new RectangleGeometry();
                rectGeo.Rect = new Rect(0, 0, textBlock.Width, System.Math.Round(textBlock.ActualHeight));
                textBlock.Clip = rectGeo;
            }
        }

        /*generating undefined decision node*/
        private void GenerateUndefinedQuestionOrDecision()
        {
            // Shown for a branch with a missing or empty correct attribute; the message sits 40
            // below the answered question's text, which questionCanvasTop and QuesTextHeight still
            // describe.
            double textTop = questionCanvasTop + QuesTextHeight + 40;
            TextBlock textBlock = new TextBlock();
            textBlock.Name = "undefinedText";
            textBlock.Height = 41;
            textBlock.Text = global_interactive_undefined;
            textBlock.TextWrapping = TextWrapping.Wrap;
            FontFamily fontSite = new FontFamily("Verdana");
            textBlock.FontFamily = fontSite;
            textBlock.FontWeight = FontWeights.Bold;
            textBlock.FontSize = 11;
            Canvas.SetLeft(textBlock, 6);
            Canvas.SetTop(textBlock, textTop);
            cnQuestion.Children.Add(textBlock);
            textBlock.Visibility = Visibility.Visible;
            // Same reset-button rule: 10 below the 41-high message, with the canvas grown as
            // needed once 650 is reached.
            if ((textTop + textBlock.Height) >= Canvas.GetTop(cnResetButton))
            {
                Canvas.SetTop(cnResetButton, (textTop + textBlock.Height) + 10);
                if ((Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5) >= canvasHeight)
                {
                    cnQuestion.Height = Canvas.GetTop(cnResetButton) + cnResetButton.Height + 5;
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                }
                else
                {
                    scrollCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                }
            }
        }
        #endregion undefined question and decisions


        /// <summary>
        /// Returns XAML text for a Button ControlTemplate: a Border named from the YES/NO tag and
        /// panel number (e.g. borderYES_3) with the given brush, thickness and background, holding
        /// a centred ContentPresenter so the button's Content still shows. Values go verbatim into
        /// single-quoted attributes, so they must not contain a single quote. XamlReader.Load needs
        /// the default namespace declared on the root, which the first Append supplies.
        /// </summary>
        private string GenerateButtonContentTemplate(int qNo, string borderBrush, string borderThickness, string backGroundColor, string yesOrNoContent)
        {
            StringBuilder SB = new StringBuilder("");
            SB.Append("<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml' ");
            SB.Append("xmlns:data='clr-namespace:System.Windows.Controls;assembly=System.Windows.Controls.Data' xmlns:mc='http://schemas.openxmlformats.org/markup-compatibility/2006' ");
            SB.Append("TargetType='Button' >");
            SB.Append("<Border x:Name='border" + yesOrNoContent + "_" + qNo + "' BorderBrush='" + borderBrush + "' BorderThickness='" + borderThickness + "' Background='" + backGroundColor + "'>");
            SB.Append("<ContentPresenter VerticalAlignment='Center' HorizontalAlignment='Center' />");
            SB.Append("</Border>");
            SB.Append("</ControlTemplate>");
            return SB.ToString();
        }
    }
}
