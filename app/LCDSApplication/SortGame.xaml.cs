/*
 * Runs a timed sorting game in a Silverlight user control. The host page supplies a game XML and a
 * localized strings XML through scriptable properties. Headings become up to three category
 * buttons, and each answer becomes a card that the player must send to its heading's button.
 * Loaded parses both documents and fills the buttons, answer lists and first cards, and chained
 * storyboards drive the clock. Cards sit in a rotating queue of four canvases; each pick locks
 * input until an animation Completed handler reopens it, a correct pick refills the answered
 * canvas after 500 ms, and a game-over check follows at 600 ms. When all four canvases are
 * collapsed the end screen shows the time and the answers, and Start clears every list and reloads
 * the same document for another round.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using System.Text;
using System.Windows.Browser;
using System.Xml.Linq;
using System.IO;
using ParseAndFormat;
using System.Threading;
using System;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

namespace LCDSApplication
{
    [ScriptableType]
    public partial class NewSortGame : UserControl
    {
        /// <summary>
        /// Scratch holder for the last localized string after entity decoding.
        /// LoadGlobalStringValues and GameOver overwrite it on every match, so nothing relies on
        /// its value between calls.
        /// </summary>
        string text;
        /// <summary>
        /// Heading texts in document order, one entry per attributed heading element, empty ones
        /// included. An empty entry marks a hidden category, but its position still decides which
        /// answer group and which button the nested lists map to.
        /// </summary>
        List<string> busketArray = new List<string>();
        protected const string elementA = "A";
        protected const string elementB = "B";
        protected const string elementBR = "BR";
        protected const string elementEM = "EM";
        protected const string elementI = "I";
        protected const string elementP = "P";
        protected const string elementSTRONG = "STRONG";
        protected const string elementU = "U";
        /// <summary>
        /// Formatter for localized strings and question markup. It is created in
        /// LoadGlobalStringValues and again in UserControl_Loaded before GetInstructionsText uses
        /// it.
        /// </summary>
        ParseAndFormatClass formatClass;
        /// <summary>
        /// Parsed game and localized strings documents. Both stay alive after Loaded because
        /// start_Click passes gameDocument to LoadData again and GameOver reads gstringsDoc again.
        /// </summary>
        XDocument gameDocument, gstringsDoc;
        /// <summary>
        /// Readers built by the GameXML and GstringsXML setters. XDocument.Load in
        /// UserControl_Loaded consumes each one once, so both setters must run before the control
        /// loads.
        /// </summary>
        XmlReader gameDocumentReader, gstringsDocReader;
        /// <summary>
        /// Keys of cards not yet shown. LoadDropper removes a random entry each time it fills a
        /// canvas, and it hides the canvas once this list is empty.
        /// </summary>
        List<string> dropperArray = new List<string>();
        /// <summary>
        /// Maps each card key to the name of the button that accepts it (busket1, busket2 or
        /// busket3). BusketSelected compares this value with the name of the chosen button.
        /// </summary>
        Dictionary<string, string> categoryCollection = new Dictionary<string, string>();
        /// <summary>
        /// One slot per nested list element. A slot holds that list's answers joined by the
        /// separator, or an empty string when its heading is empty; the answer list boxes split the
        /// slots back apart.
        /// </summary>
        List<string> answerArray = new List<string>();
        /// <summary>
        /// Names of canvases hidden because no cards remained. Each name removed from
        /// dropperPosition is added here, so the two lists together hold four names, and
        /// BusketSelected uses this list to pad the remaining-card animation targets.
        /// </summary>
        List<string> deletedDropperPosition = new List<string>();
        /// <summary>
        /// Gate for card input. onLoad and makeDroppersReady set it; every handled pick clears it,
        /// and so do the end, reset and answer screens.
        /// </summary>
        bool isDropperReady;
        /// <summary>
        /// Queue of visible card canvases. Index 0 is the front card being sorted; after each pick
        /// the front name rotates to the end, where Timer_Completed refills that canvas.
        /// </summary>
        List<string> dropperPosition = new List<string> { "dropper1", "dropper2", "dropper3", "dropper4" };
        /// <summary>
        /// Keeps the one-second and ten-millisecond storyboard chains rescheduling themselves.
        /// Clearing it stops both chains after their current tick.
        /// </summary>
        bool runTimer;
        /// <summary>
        /// Elapsed-time counters. second and minute advance once per StartTimer tick. millisecond
        /// counts 0 to 99, one step per updateMillisecondTimer tick, and wraps without carrying
        /// into second.
        /// </summary>
        int minute, second, millisecond;
        List<string> Busket1 = new List<string>();
        string coursePath = string.Empty;
        /// <summary>
        /// Suffix appended to each answer so that its card key is unique. It starts at 10 so it
        /// stays two digits for the strip in LoadDropper, and start_Click resets it to 10.
        /// </summary>
        int runningNumber = 10;
        /// <summary>
        /// Delimiter used to join answers in answerArray and to split them for the answer list
        /// boxes. An answer that contains it would show as two list rows.
        /// </summary>
        string[] answerSeparator = { "#~&" };
        /// <summary>
        /// Width added to progressBar for each correct card: 95 divided by the card count, so the
        /// bar reaches 95 when every card is sorted. For example, 10 cards give a step of 9.5.
        /// </summary>
        double progressBar_Increment_Value;
        protected const string elementLI = "LI";
        protected const string elementUL = "UL";
        protected const string elementOL = "OL";
        protected const string elementH = "HEADING";
        /// <summary>
        /// Registers this instance for page script under SLScriptableObject before calling
        /// loadSilverlight in the page. The script can then reach CoursePath, GameXML and
        /// GstringsXML on this control.
        /// </summary>
        public NewSortGame()
        {
            InitializeComponent();
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            HtmlPage.Window.Eval("loadSilverlight();");
        }
        /// <summary>
        /// path of activities
        /// </summary>
        [ScriptableMember]
        public string CoursePath
        {
            get { return coursePath; }
            set { coursePath = value; }
        }
        /// <summary>
        /// sets game.XML content to SilverLight
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                // Encodes the XML as UTF-16 bytes and wraps them in a stream for XmlReader. The
                // reader is only created here and is parsed later in UserControl_Loaded; setting
                // the property again replaces a reader that has not been read yet.
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                MemoryStream memoryStream = new MemoryStream(bytes);
                gameDocumentReader = XmlReader.Create(memoryStream);

            }
        }
        /// <summary>
        /// sets global gstrings.XML content to SilverLight
        /// </summary>
        [System.Windows.Browser.ScriptableMember]
        public string GstringsXML
        {
            set
            {
                // Works like GameXML. The localized strings are encoded as UTF-16 and held as an
                // unread reader until UserControl_Loaded parses them.
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                MemoryStream memoryStream = new MemoryStream(bytes);
                gstringsDocReader = XmlReader.Create(memoryStream);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Splash timing: the 250 ms Timer_GameCanvas storyboard ends in GameVisible, which
            // stops rotation and swaps aniCanvas for gameCanvas.
            Timer_GameCanvas.Duration = new TimeSpan(0, 0, 0, 0, 250);
            Timer_GameCanvas.Begin();
            rotation.Begin();
             // The order of these steps matters. LoadData fills the busketN_Text labels that
             // LoadGlobalStringValues then copies into the buttons. LoadGlobalStringValues fills
             // reset_Sreeen_Text, which GetInstructionsText uses as fallback instructions.
             gameDocument = XDocument.Load(gameDocumentReader);
            LoadData(gameDocument);
            gstringsDoc = XDocument.Load(gstringsDocReader);
            LoadGlobalStringValues(gstringsDoc);
            formatClass = new ParseAndFormatClass();
            GetInstructionsText();
            // Category buttons stay out of the tab order until StartButton_Click or start_Click
            // turns them on.
            busket1.IsTabStop = false; busket2.IsTabStop = false; busket3.IsTabStop = false;
            StartButton.Focus();


        }

        //gstring
        /// <summary>
        /// Loading Global string values to respective controls
        /// </summary>
        /// <param name="xDoc"> gstring file content</param>
        private void LoadGlobalStringValues(XDocument xDoc)
        {
            // Walks every element under each localizedStrings element and matches its name
            // attribute against fixed keys. An element without a name attribute makes Attribute
            // return null and throws. The tests are independent ifs, so unknown names are ignored
            // and a repeated name formats its control again.
            formatClass = new ParseAndFormatClass();
            var localizedStringElement = from x in xDoc.Descendants("localizedStrings").Descendants()
                                         select x;

            foreach (XElement item in localizedStringElement)
            {
                if (item.Attribute("name").Value == "activity_summaryHeading")
                {
                    // Entities are decoded before formatting so that markup in the string reaches
                    // the formatter as tags.
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, tblkOverView);
                }
                if (item.Attribute("name").Value == "sortGame_yourTime")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, game_Completed_Time_Text);
                }
                if (item.Attribute("name").Value == "sortGame_timeElapsed")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, timer_Header_Text);
                }
                if (item.Attribute("name").Value == "sortGame_reset")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatButtonContent(text, reset);
                    // The tooltip gets item.Value as it is, not the decoded text.
                    ToolTipService.SetToolTip(reset, item.Value);
                }
                if (item.Attribute("name").Value == "sortGame_answer")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatButtonContent(text, answer);
                    ToolTipService.SetToolTip(answer, item.Value);
                }
                if (item.Attribute("name").Value == "sortGame_start")
                {
                    text = ReplaceWithTags(item.Value);
                    // The start label goes to both start buttons: start on the reset screen and
                    // StartButton on the opening screen.
                    formatClass.ParseAndFormatButtonContent(text, start);
                    ToolTipService.SetToolTip(start, item.Value);
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatButtonContent(text, StartButton);
                    ToolTipService.SetToolTip(StartButton, item.Value);
                }
                if (item.Attribute("name").Value == "sortGame_congratulations")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, congratulation_Text);
                }
                if (item.Attribute("name").Value == "sortGame_progress")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, progressBar_Title);
                }
                if (item.Attribute("name").Value == "sortGame_close")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatButtonContent(text, close);
                    ToolTipService.SetToolTip(close, item.Value);
                }
                if (item.Attribute("name").Value == "sortGame_answers")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, answer_Header);
                }
                if (item.Attribute("name").Value == "sortGame_instructions")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, reset_Sreeen_Text);
                }
            }
            // Copies each non-empty category label set by LoadData into its button's content and
            // tooltip. An empty label leaves that button's XAML content unchanged.
            if (!string.IsNullOrEmpty(busket1_Text.Text))
            {
                ToolTipService.SetToolTip(busket1, busket1_Text.Text);
                busket1.Content = busket1_Text.Text;
            }
            if (!string.IsNullOrEmpty(busket2_Text.Text))
            {
                ToolTipService.SetToolTip(busket2, busket2_Text.Text);
                busket2.Content = busket2_Text.Text;
            }
            if (!string.IsNullOrEmpty(busket3_Text.Text))
            {
                ToolTipService.SetToolTip(busket3, busket3_Text.Text);
                busket3.Content = busket3_Text.Text;
            }
        }

        /// <summary>
        /// Builds one round from the game document. Headings are read first because
        /// LoadDropperDataCollection indexes busketArray. It then binds the answer lists, sets the
        /// progress step, labels the buttons and fills the card canvases. The load methods only
        /// append, so start_Click clears the lists before calling this again.
        /// </summary>
        private void LoadData(XDocument xDoc)
        {
            // Stops the card storyboards so that no selection animation from the previous round
            // keeps running while the canvases are refilled.
            correctBusketSelection.Stop();
            remainingDropper_Animation.Stop();
            wrongBusketSelection.Stop();
            LoadBusketArray(xDoc);
            LoadDropperDataCollection(xDoc);           
            // Binds answer groups to the list boxes in visible order, skipping groups whose
            // heading is empty. Example: with headings Fruit, empty, Veg, the first three tests
            // fail and the [0] and [2] test succeeds. Group 0 then goes to LstsampleAnswers1 and
            // group 2 to LstsampleAnswers2.
            switch (busketArray.Count)
            {
                case 3:
                    if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers3.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(busketArray[0]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(busketArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                // With two headings the tests read answerArray instead of busketArray, and the
                // first and last branches both bind groups 0 and 1 to the first two lists.
                case 2:
                    if (!string.IsNullOrWhiteSpace(answerArray[0]) || !string.IsNullOrWhiteSpace(answerArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(answerArray[1]) && !string.IsNullOrWhiteSpace(answerArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                case 1:
                    // With one heading, only the first non-blank answer group goes to
                    // LstsampleAnswers1.
                    if (!string.IsNullOrWhiteSpace(answerArray[0]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(answerArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                case 0:
                    break;
            }
            // Skipped when there are no cards, since dividing by zero would give an infinite step.
            // The previous step value is then kept.
            if (dropperArray.Count > 0)
            {
                progressBar_Increment_Value = 95.00 / dropperArray.Count;
            }
            // Labels the buttons to match categoryCollection. With three headings, each fills its
            // own button and answer header. With two usable headings, the first goes to busket1
            // and category1 and the second to busket3 and category2. busket2 is then collapsed and
            // disabled, and the keyboard handlers check IsEnabled to skip it.
            switch (busketArray.Count)
            {
                case 3:
                    if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        for (int count = 1; count < 4; count++)
                        {
                            TextBlock busket_Text = (TextBlock)this.FindName("busket" + count + "_Text");
                            busket_Text.Text = busketArray[count - 1];
                            TextBlock category_Answer_Header_Text = (TextBlock)this.FindName("category" + count + "_Answer_Header_Text");
                            category_Answer_Header_Text.Text = busketArray[count - 1] + ":";
                        }
                    }
                    else if (string.IsNullOrEmpty(busketArray[0]))
                    {
                        // Example: headings empty, B, C give busket1 the label B and busket3 the
                        // label C, with headers B: and C:.
                        if (!string.IsNullOrEmpty(busketArray[2]))
                        {
                            busket3_Text.Text = busketArray[2];
                        }
                        category2_Answer_Header_Text.Text = busketArray[2] + ":";
                        busket1_Text.Text = busketArray[1];
                        category1_Answer_Header_Text.Text = busketArray[1] + ":";
                        busket2_Container.Visibility = Visibility.Collapsed;
                        busket2.Visibility = Visibility.Collapsed;
                        busket2.IsEnabled = false;
                    }
                    else if (string.IsNullOrEmpty(busketArray[1]))
                    {
                        if (!string.IsNullOrEmpty(busketArray[2]))
                        {
                            busket3_Text.Text = busketArray[2];
                        }
                        category2_Answer_Header_Text.Text = busketArray[2] + ":";
                        busket1_Text.Text = busketArray[0];
                        category1_Answer_Header_Text.Text = busketArray[0] + ":";
                        busket2_Container.Visibility = Visibility.Collapsed;
                        busket2.Visibility = Visibility.Collapsed;
                        busket2.IsEnabled = false;
                    }
                    else
                    {
                        // Reached only when the third heading is empty: busket1 shows heading 0
                        // and busket3 shows heading 1.
                        if (!string.IsNullOrEmpty(busketArray[1]))
                        {
                            busket3_Text.Text = busketArray[1];
                        }
                        category2_Answer_Header_Text.Text = busketArray[1] + ":";
                        busket1_Text.Text = busketArray[0];
                        category1_Answer_Header_Text.Text = busketArray[0] + ":";
                        busket2_Container.Visibility = Visibility.Collapsed;
                        busket2.Visibility = Visibility.Collapsed;
                        busket2.IsEnabled = false;
                    }
                    break;
                case 2:
                    busket3_Text.Text = busketArray[1];
                    category2_Answer_Header_Text.Text = busketArray[1] + ":";
                    busket1_Text.Text = busketArray[0];
                    category1_Answer_Header_Text.Text = busketArray[0] + ":";
                    busket2_Container.Visibility = Visibility.Collapsed;
                    busket2.Visibility = Visibility.Collapsed;
                    busket2.IsEnabled = false;
                    break;
                case 1:
                    busket1_Text.Text = busketArray[0];
                    category1_Answer_Header_Text.Text = busketArray[0] + ":";
                    break;
                case 0:
                    // With no headings, the middle button is hidden and no labels are set.
                    busket2_Container.Visibility = Visibility.Collapsed;
                    busket2.Visibility = Visibility.Collapsed;
                    busket2.Visibility = Visibility.Collapsed;
                    busket2.IsEnabled = false;
                    break;
            }
            // Fills up to four canvases, highest number first, each with a random card. The second
            // loop calls LoadDropper on the unused canvases from dropper4 downwards; dropperArray
            // is empty by then, so each one is hidden and the last name of dropperPosition is
            // removed. Going downwards keeps that removed name equal to the hidden canvas.
            // Example: with two cards, dropper2 and dropper1 get cards and dropper4 and dropper3
            // are hidden, leaving dropperPosition as dropper1, dropper2.
            int index = 4;
            if (dropperArray.Count >= 4)
            {
                index = 4;
             
            }
            else
            {
                index = dropperArray.Count;
            }
            int loadedDroppers = index;
            for (; index > 0; index--)
            {
                LoadDropper((Canvas)this.FindName("dropper" + index));
            }
            for (index = 4; index > loadedDroppers; index--)
            {
                LoadDropper((Canvas)this.FindName("dropper" + index));
            }           
        }

        /// <summary>
        /// Reads each list nested in a list as the answers of the heading at the same position.
        /// busketIndex counts lists from 1, so there must be no more nested lists than headings, or
        /// the busketArray index throws. A list under an empty heading only gets an empty answer
        /// slot, which keeps answerArray aligned with busketArray.
        /// </summary>
        private void LoadDropperDataCollection(XDocument xDoc)
        {
            var listelements = from x in xDoc.Descendants("list").Descendants("list")
                               select x;
            int busketIndex = 1;
            foreach (var item in listelements)
            {
                if (!string.IsNullOrEmpty(busketArray[busketIndex - 1]))
                {
                    answerArray.Add(string.Empty);
                    foreach (var child in item.Elements())
                    {
                        if (child.Name == "answer")
                        {
                            string droppertext = child.Value;
                            if (!string.IsNullOrEmpty(droppertext))
                            {
                                // The key is the answer plus the running number: Apple with
                                // runningNumber 12 gives Apple12. This keeps repeated answer texts
                                // apart as dictionary keys, since Dictionary.Add throws on a
                                // duplicate key.
                                dropperArray.Add(droppertext + runningNumber.ToString());
                                // Picks the accepting button the same way LoadData lays out the
                                // labels. With all three headings, list N maps to buttonN. With
                                // two of three used, the earlier maps to busket1 and the later to
                                // busket3, leaving busket2 unused.
                                if (busketArray.Count == 3)
                                {
                                    if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                                    {
                                        categoryCollection.Add(droppertext + runningNumber.ToString(), "busket" + busketIndex);
                                    }
                                    else if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]) || !string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]) || !string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[2]))
                                    {
                                        if (string.IsNullOrEmpty(busketArray[0]))
                                        {
                                            if (busketIndex == 2)
                                            {
                                                categoryCollection.Add(droppertext + runningNumber.ToString(), "busket1");
                                            }
                                            else
                                            {
                                                categoryCollection.Add(droppertext + runningNumber.ToString(), "busket3");
                                            }
                                        }
                                        else if (string.IsNullOrEmpty(busketArray[1]))
                                        {
                                            if (busketIndex == 1)
                                            {
                                                categoryCollection.Add(droppertext + runningNumber.ToString(), "busket1");
                                            }
                                            else
                                            {
                                                categoryCollection.Add(droppertext + runningNumber.ToString(), "busket3");
                                            }
                                        }
                                        else if (busketIndex == 1)
                                        {
                                            categoryCollection.Add(droppertext + runningNumber.ToString(), "busket1");
                                        }
                                        else
                                        {
                                            categoryCollection.Add(droppertext + runningNumber.ToString(), "busket3");
                                        }                                        
                                    }
                                    else
                                    {
                                        // Only one usable heading out of three, so its cards go to
                                        // busket1.
                                        categoryCollection.Add(droppertext + runningNumber.ToString(), "busket1");
                                    }
                                }
                                else if (busketArray.Count == 2)
                                {
                                    // Two headings: the first list maps to busket1 and the second
                                    // to busket3, matching the collapsed middle button.
                                    if (busketIndex == 1)
                                    {
                                        categoryCollection.Add(droppertext + runningNumber.ToString(), "busket" + busketIndex);
                                    }
                                    else
                                    {
                                        categoryCollection.Add(droppertext + runningNumber.ToString(), "busket3");
                                    }
                                }
                                else
                                {
                                    // One heading, or any count above three, maps every card to
                                    // busket1.
                                    categoryCollection.Add(droppertext + runningNumber.ToString(), "busket1");
                                }
                                // The slot for this list was added at the top of the loop body, so
                                // busketIndex - 1 points at it. Answers are joined with the
                                // separator: Apple then Pear gives Apple#~&Pear.
                                if (answerArray.Count > 0)
                                {
                                    if (answerArray[busketIndex - 1] != string.Empty)
                                    {
                                        answerArray[busketIndex - 1] = answerArray[busketIndex - 1] + "#~&" + droppertext;
                                    }
                                    else
                                    {
                                        answerArray[busketIndex - 1] = droppertext;
                                    }
                                }
                            }
                        }
                        // Advances for every child element, answer or not. Suffixes stay unique
                        // but may skip numbers, and they remain two digits only while the count
                        // stays within 10 to 99.
                        runningNumber++;
                    }
                }
                else
                {
                    answerArray.Add(string.Empty);
                }
                busketIndex++;
            }
        }

        /// <summary>
        /// Collects the text of every heading element in the document that carries at least one
        /// attribute. Heading elements without attributes are skipped, and the order found is the
        /// order in which categories are numbered.
        /// </summary>
        private void LoadBusketArray(XDocument xDoc)
        {
            var busketElements = from x in xDoc.Descendants("heading")
                                 select x;
            foreach (var element in busketElements)
            {
                if (element.HasAttributes)
                {
                    busketArray.Add(element.Value);
                }
            }
        }

        /// <summary>
        /// One tick of the clock; Timer_StartTimer reruns it every 1000 ms while runTimer is set.
        /// Seconds carry into minutes at 60, and at 60 minutes the round stops and ShowAnswer runs.
        /// The display is zero-padded, so minute 3 and second 7 show 03:07. The first tick comes
        /// straight from onLoad, so the clock reads 00:01 as play starts.
        /// </summary>
        private void StartTimer()
        {
            try
            {
                if (runTimer == true)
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
                        ShowAnswer();
                    }
                    string timeTaken = "";
                    if (Convert.ToString(minute).Length == 1)
                    { timeTaken = "0" + minute; }
                    else
                    {
                        timeTaken = timeTaken + minute;
                    }
                    if (Convert.ToString(second).Length == 1)
                    { timeTaken = timeTaken + ":" + "0" + second; }
                    else
                    {
                        timeTaken = timeTaken + ":" + second;
                    }
                    minute_Timer.Text = timeTaken;
                }
            }
            catch (Exception) { runTimer = false; }
            // Any exception in the tick clears runTimer without rethrowing. The reschedule below
            // is outside the try, so the chain ends whenever runTimer is false, including after
            // the 60 minute limit.
            if (runTimer == true)
            {
                Timer_StartTimer.Duration = new TimeSpan(0, 0, 0, 0, 1000);
                Timer_StartTimer.Begin();
            }
        }

        /// <summary>
        /// Advances the hundredths counter every 10 ms through Timer_UpdateMilliSeconds and shows
        /// it as two digits, so 5 shows 05. It wraps from 99 to 00 without touching second, which
        /// has its own one-second chain.
        /// </summary>
        private void updateMillisecondTimer()
        {
            try
            {
                if (runTimer == true)
                {
                    millisecond++;
                    if (millisecond == 100)
                    {
                        millisecond = 0;
                    }
                    if (Convert.ToString(millisecond).Length == 1)
                    {
                        if (runTimer == true)
                        {
                            millisecond_Timer.Text = "0" + millisecond;
                        }
                    }
                    else
                    {
                        millisecond_Timer.Text = millisecond + "";
                    }
                    // The next tick is scheduled only inside the runTimer check, so clearing
                    // runTimer ends this chain.
                    Timer_UpdateMilliSeconds.Duration = new TimeSpan(0, 0, 0, 0, 10);
                    Timer_UpdateMilliSeconds.Begin();
                }
            }
            catch (Exception) { runTimer = false; }
        }

        /// <summary>
        /// Ends the round early and shows the answer lists in the congratulation panel. The clock
        /// and card input stop, the playfield is hidden, and the answer heading replaces the
        /// congratulation text and time. StartTimer also calls this at the 60 minute limit.
        /// </summary>
        private void ShowAnswer()
        {
            try
            {
                
                    close.Focus();
              busket1.IsTabStop = false; busket2.IsTabStop = false; busket3.IsTabStop = false;
                startup_Animation.Stop();
                runTimer = false;
                isDropperReady = false;
                dropper_Container.Visibility = Visibility.Collapsed;
                answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
                answer.Visibility = Visibility.Collapsed;
                reset.Visibility = Visibility.Collapsed;
                // The shadow is made visible at 0.001 opacity here, while GameOver, close and
                // reset use 0.6.
                gameOver_Shadow.Opacity = 0.001;
                gameOver_Shadow.Visibility = Visibility.Visible;
                header_Back.Height = 30;
                congratulation_Text.Visibility = Visibility.Collapsed;
                game_Completed_Time_Text.Visibility = Visibility.Collapsed;
                answer_Header.Visibility = Visibility.Visible;
                // All three answer columns move to the same top offset that GameOver uses.
                category1_Answer.SetValue(Canvas.TopProperty, 55.000);
                category2_Answer.SetValue(Canvas.TopProperty, 55.000);
                category3_Answer.SetValue(Canvas.TopProperty, 55.000);
                congratulation.Visibility = Visibility.Visible;
                cross_Button.Visibility = Visibility.Visible;
                close.Visibility = Visibility.Visible;
                answer.Cursor = Cursors.Arrow;
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Handles one pick of button BusketName for the front card, only while isDropperReady is
        /// set. The front canvas's _Text1 block holds the card key, which is looked up in
        /// categoryCollection. A match plays the correct-pick animation, grows the progress bar and
        /// starts the refill and game-over timers. A miss sends the card back into the queue.
        /// Either way the other cards shift forward and the front name rotates to the end of
        /// dropperPosition.
        /// </summary>
        private void BusketSelected(string BusketName)
        {
            try
            {
                if (isDropperReady == true)
                {
                    #region compare_dropper_and_busket

                    correctBusketSelection.Stop();
                    remainingDropper_Animation.Stop();
                    wrongBusketSelection.Stop();
                    // A key missing from categoryCollection throws KeyNotFoundException, and the
                    // catch below handles it as a wrong pick.
                    TextBlock dropperKey_Text = (TextBlock)this.FindName(dropperPosition[0] + "_Text1");
                    if (categoryCollection[dropperKey_Text.Text] == BusketName)
                    {
                        correctBusketSelectionSound.Stop();
                        correctBusketSelectionSound.Play();
                        // The three correct-pick animations are retargeted to whichever canvas is
                        // in front, because the front canvas changes as the queue rotates.
                        currentDropper_Animation1.SetValue(Storyboard.TargetNameProperty, dropperPosition[0]);
                        currentDropper_Animation2.SetValue(Storyboard.TargetNameProperty, dropperPosition[0]);
                        currentDropper_Animation3.SetValue(Storyboard.TargetNameProperty, dropperPosition[0]);
                        // Horizontal destination of the card for each button: -120 for busket1, 0
                        // for busket2 and 120 for busket3.
                        switch (BusketName)
                        {
                            case "busket1":
                                destination_Busket_XValue.Value = -120;
                                break;
                            case "busket2":
                                destination_Busket_XValue.Value = 0;
                                break;
                            case "busket3":
                                destination_Busket_XValue.Value = 120;
                                break;
                        }
                        correctBusketSelection.Begin();
                        // After 500 ms, Timer_Completed refills the canvas that was in front. By
                        // then it is the last entry of dropperPosition because of the rotation at
                        // the end of this method.
                        Timer.Duration = new TimeSpan(0, 0, 0, 0, 500);
                        Timer.Begin();
                        // The bar stops growing once it reaches 95. With 3 cards the step is about
                        // 31.67, so the width runs roughly 31.67, 63.33 and 95.
                        if (progressBar.Width < 95.0)
                        {
                            progressBar.Width = progressBar.Width + progressBar_Increment_Value;
                        }
                        // The game-over check runs at 600 ms, after the 500 ms refill has had the
                        // chance to hide the canvas when no cards remain.
                        Timer_GameOver.Duration = new TimeSpan(0, 0, 0, 0, 600);
                        Timer_GameOver.Begin();
                           
                       
                     
                    }
                    else
                    {
                        wrongBusketSelectionSound.Stop();
                        wrongBusketSelectionSound.Play();
                        currentDropper_wrongBusketSelection.SetValue(Storyboard.TargetNameProperty, dropperPosition[0]);
                        // The drop distance for a wrong pick grows as fewer canvases are in play:
                        // 70 with four, 115 with three, 160 with two and 205 with one. The longer
                        // drops get longer key times.
                        switch (dropperPosition.Count)
                        {
                            case 4:
                                dropper_Destination_YValue.Value = 70;
                                break;
                            case 3:
                                dropper_Destination_YValue.Value = 115;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 1)));
                                break;
                            case 2:
                                dropper_Destination_YValue.Value = 160;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 1, 200)));
                                break;
                            case 1:
                                dropper_Destination_YValue.Value = 205;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 1, 400)));
                                break;
                        }
                        wrongBusketSelection.Begin();
                    }
                    // Retargets the three remaining-card animations to the cards behind the front
                    // one, padding with hidden canvas names when fewer than four are active. With
                    // two active, the targets are dropperPosition[1], deletedDropperPosition[0]
                    // and deletedDropperPosition[1]. This depends on every hidden canvas being
                    // recorded in deletedDropperPosition.
                    switch (dropperPosition.Count)
                    {
                        case 4:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, dropperPosition[2]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, dropperPosition[3]);
                            break;
                        case 3:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, dropperPosition[2]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            break;
                        case 2:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[1]);
                            break;
                        case 1:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[1]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[2]);
                            break;
                    }
                    remainingDropper_Animation.Begin();
                    // Rotates the queue by one: dropper1, dropper2, dropper3 becomes dropper2,
                    // dropper3, dropper1. The next card is now in front and the answered canvas is
                    // last.
                    if (!string.IsNullOrEmpty(dropperPosition[0]))
                    {
                        string temp = dropperPosition[0];
                        for (int index = 0; index < dropperPosition.Count - 1; index++)
                        {
                            dropperPosition[index] = dropperPosition[index + 1];

                        }
                        dropperPosition[dropperPosition.Count - 1] = temp;
                    }

                    #endregion
                }
                // Input stays locked until an animation Completed handler calls makeDroppersReady.
                isDropperReady = false;
            }
            catch (Exception) { 
                // When the normal path throws, this repeats the wrong-pick animation, the
                // remaining-card retargeting and the queue rotation, so the front card still moves
                // to the back.
                wrongBusketSelectionSound.Stop();
                wrongBusketSelectionSound.Play();
                currentDropper_wrongBusketSelection.SetValue(Storyboard.TargetNameProperty, dropperPosition[0]);                
                        switch (dropperPosition.Count)
                        {
                            case 4:
                                dropper_Destination_YValue.Value = 70;
                                break;
                            case 3:
                                dropper_Destination_YValue.Value = 115;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 1)));
                                break;
                            case 2:
                                dropper_Destination_YValue.Value = 160;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 1, 200)));
                                break;
                            case 1:
                                dropper_Destination_YValue.Value = 205;
                                dropper_Destination_YValue.SetValue(SplineDoubleKeyFrame.KeyTimeProperty, KeyTime.FromTimeSpan(new TimeSpan(0, 0, 0, 1, 400)));
                                break;
                        }
                        wrongBusketSelection.Begin();
                switch (dropperPosition.Count)
                    {
                        case 4:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, dropperPosition[2]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, dropperPosition[3]);
                            break;
                        case 3:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, dropperPosition[2]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            break;
                        case 2:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, dropperPosition[1]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[1]);
                            break;
                        case 1:
                            remainingDropper1.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[0]);
                            remainingDropper2.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[1]);
                            remainingDropper3.SetValue(Storyboard.TargetNameProperty, deletedDropperPosition[2]);
                            break;
                    }
                remainingDropper_Animation.Begin();
                if (!string.IsNullOrEmpty(dropperPosition[0]))
                {
                    string temp = dropperPosition[0];
                    for (int index = 0; index < dropperPosition.Count - 1; index++)
                    {
                        dropperPosition[index] = dropperPosition[index + 1];

                    }
                    dropperPosition[dropperPosition.Count - 1] = temp;
                }
            }
        }

        /// <summary>
        /// Puts a random remaining card on the given canvas, or hides the canvas when none remain.
        /// The visible _Text block gets the key minus its last two characters, and _Text1 keeps the
        /// full key for BusketSelected. When hiding, the canvas is recorded as deleted and the last
        /// name of dropperPosition is removed, so callers pass the canvas that is last in the
        /// queue.
        /// </summary>
        private void LoadDropper(Canvas Dropper)
        {
            try
            {

                int droppercount = dropperArray.Count;
                if (droppercount > 0)
                {
                    // A new Random is created on each call, and it picks an index from 0 to
                    // droppercount - 1.
                    int randomIndex = new Random().Next(droppercount);
                    if (dropperArray[randomIndex] != "")
                    {
                        TextBlock dropperText = (TextBlock)this.FindName(Dropper.Name + "_Text");
                        TextBlock dropperText1 = (TextBlock)this.FindName(Dropper.Name + "_Text1");
                        string dropperKey = dropperArray[randomIndex];
                        // Key Apple12 shows as Apple; this depends on the two-digit suffix.
                        dropperText.Text = dropperKey.Substring(0, dropperKey.Length - 2);
                        dropperText1.Text = dropperKey;
                    }
                    // The entry is removed even when it is an empty string, so no card is picked
                    // twice.
                    dropperArray.RemoveAt(randomIndex);
                }
                else
                {
                    Dropper.Visibility = Visibility.Collapsed;
                    deletedDropperPosition.Add(Dropper.Name);
                    dropperPosition.RemoveAt(dropperPosition.Count - 1);
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs when startup_Animation completes. It opens card input and starts both clock chains,
        /// each of which reschedules itself while runTimer is set.
        /// </summary>
        private void onLoad()
        {
            try
            {

                isDropperReady = true;
                runTimer = true;
                StartTimer();
                updateMillisecondTimer();
            }
            catch (Exception) { }
        }
        /// <summary>
        /// Reopens card input. The Completed handlers of the selection and remaining-card
        /// animations call it.
        /// </summary>
        private void makeDroppersReady()
        {
            try
            {
                isDropperReady = true;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Ends the splash: stops the rotation storyboard started in UserControl_Loaded and shows
        /// the game canvas.
        /// </summary>
        private void GameVisible()
        {
            rotation.Stop();
            aniCanvas.Visibility = System.Windows.Visibility.Collapsed;
            gameCanvas.Visibility = System.Windows.Visibility.Visible;
            StartButton.Focus();
        }
        /// <summary>
        /// The game is over only when all four canvases are collapsed; the scan stops at the first
        /// visible one.
        /// </summary>
        private void check_For_GameOver()
        {
            bool allCollapsed = true;
            for (int index = 1; index < 5; index++)
            {
                Canvas dropper = (Canvas)this.FindName("dropper" + index);
                if (!dropper.Visibility.Equals(System.Windows.Visibility.Collapsed))
                {
                    allCollapsed = false;
                    break;
                }
            }
            if (allCollapsed)
            {
                GameOver();
            }
        }
        /// <summary>
        /// Shows the end screen. It rebinds the answer lists with the same branch logic as
        /// LoadData, stops the clock and input, and builds the completion time from minutes,
        /// seconds and hundredths.
        /// </summary>
        private void GameOver()
        {            
            isDropperReady = false;
            gameOverSound.Stop();
            gameOverSound.Play();
            switch (busketArray.Count)
            {
                case 3:
                    if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers3.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[1]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrEmpty(busketArray[0]) && !string.IsNullOrEmpty(busketArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(busketArray[0]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(busketArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                case 2:
                    if (!string.IsNullOrWhiteSpace(answerArray[0]) || !string.IsNullOrWhiteSpace(answerArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(answerArray[1]) && !string.IsNullOrWhiteSpace(answerArray[2]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                        LstsampleAnswers2.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                case 1:
                    if (!string.IsNullOrWhiteSpace(answerArray[0]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[0].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else if (!string.IsNullOrWhiteSpace(answerArray[1]))
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[1].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    else
                    {
                        LstsampleAnswers1.ItemsSource = answerArray[2].Split(answerSeparator, StringSplitOptions.None).ToList<string>();
                    }
                    break;
                case 0:
                    break;
            }

            runTimer = false;
            dropper_Container.Visibility = Visibility.Collapsed;
            answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
            answer.Visibility = Visibility.Collapsed;
            reset.Visibility = Visibility.Collapsed;
            gameOver_Shadow.Opacity = 0.6;
            gameOver_Shadow.Visibility = Visibility.Visible;
            // Each part is zero-padded and the string starts with a space, so 1 minute, 5 seconds
            // and 42 hundredths give 01:05:42 after a leading space.
            string timeCompleted = " ";
            if (Convert.ToString(minute).Length == 1)
            {
                timeCompleted = timeCompleted + "0" + minute + ":";
            }
            else
            {
                timeCompleted = timeCompleted + minute + ":";
            }
            if (Convert.ToString(second).Length == 1)
            {
                timeCompleted = timeCompleted + "0" + second + ":";
            }
            else
            {
                timeCompleted = timeCompleted + second + ":";
            }
            if (Convert.ToString(millisecond).Length == 1)
            {
                timeCompleted = timeCompleted + "0" + millisecond;
            }
            else
            {
                timeCompleted = timeCompleted + millisecond;
            }
            // The text is cleared, the localized sortGame_yourTime label is formatted into it
            // again, and then the time is appended.
            game_Completed_Time_Text.Text = "";
            var localizedStringElement = from x in gstringsDoc.Descendants("localizedStrings").Descendants()
                                         select x;

            foreach (XElement item in localizedStringElement)
            {               
                if (item.Attribute("name").Value == "sortGame_yourTime")
                {
                    text = ReplaceWithTags(item.Value);
                    formatClass.ParseAndFormatTextBlock(text, game_Completed_Time_Text);
                }
            }
            game_Completed_Time_Text.Text = game_Completed_Time_Text.Text + " " + timeCompleted;
            header_Back.Height = 30;
            // Unlike ShowAnswer, this shows the congratulation text and time and hides the answer
            // heading.
            congratulation_Text.Visibility = Visibility.Visible;
            game_Completed_Time_Text.Visibility = Visibility.Visible;
            answer_Header.Visibility = Visibility.Collapsed;
            category1_Answer.SetValue(Canvas.TopProperty, 55.000);
            category2_Answer.SetValue(Canvas.TopProperty, 55.000);
            category3_Answer.SetValue(Canvas.TopProperty, 55.000);
            congratulation.Visibility = Visibility.Visible;
            cross_Button.Visibility = Visibility.Visible;
            close.Visibility = Visibility.Visible;
            busket1.IsTabStop = false; busket2.IsTabStop = false; busket3.IsTabStop = false;
            close.Focus();
        }              

        /// <summary>
        /// Fills stpContainer with the question markup, or with the localized instructions when the
        /// first question element has no text. First throws if the document has no question
        /// element.
        /// </summary>
        private void GetInstructionsText()
        {
            // The document is read again with an XmlReader because ReadInnerXml returns each
            // question's inner markup with its tags, which the formatter needs. Every question
            // element with inner content is added.
            StringReader sr = new StringReader(gameDocument.ToString());
            XmlReader gameReader = XmlReader.Create(sr);
            if (!string.IsNullOrEmpty(gameDocument.Descendants("question").First().Value))
            {
                while (gameReader.Read())
                {
                    if (gameReader.NodeType == XmlNodeType.Element)
                    {
                        if (gameReader.Name == "question")
                        {
                            string questionText = gameReader.ReadInnerXml();
                            if (!string.IsNullOrEmpty(questionText))
                            {
                                formatClass.ParseAndFormatOverlayText(questionText, stpContainer);
                            }
                        }
                    }
                }
            }
            else
            {
                // The fallback is a plain wrapped TextBlock holding the instructions text that
                // LoadGlobalStringValues put into reset_Sreeen_Text.
                TextBlock instruction = new TextBlock();
                instruction.Text = reset_Sreeen_Text.Text;
                instruction.Width = 505;
                instruction.TextWrapping = TextWrapping.Wrap;
                instruction.FontFamily = new FontFamily("Verdana");
                instruction.FontSize = 11;
                stpContainer.Children.Add(instruction);
            }
        }
        /// <summary>
        /// Decodes four XML entities. &amp;amp; is replaced last so that an escaped entity is
        /// decoded only once: &amp;amp;lt; becomes &amp;lt; rather than &lt;.
        /// </summary>
        private string ReplaceWithTags(string textOutput)
        {          
                textOutput = textOutput.Replace("&gt;", ">");
                textOutput = textOutput.Replace("&lt;", "<");
                textOutput = textOutput.Replace("&quot;", "\"");
                textOutput = textOutput.Replace("&amp;", "&");
            return textOutput;
        }

        /// <summary>
        /// Shared by buttons: a hand cursor on hover and an arrow on leave.
        /// </summary>
        private void Button_MouseEnter(object sender, MouseEventArgs e)
        {
            Button but = (Button)sender;
            but.Cursor = Cursors.Hand;
        }

        private void Button_MouseLeave(object sender, MouseEventArgs e)
        {
            Button but = (Button)sender;
            but.Cursor = Cursors.Arrow;
        }

        private void cross_Button_MouseEnter(object sender, MouseEventArgs e)
        {
            cross_Button.Cursor = Cursors.Hand;
        }

        private void cross_Button_MouseLeave(object sender, MouseEventArgs e)
        {
            cross_Button.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Closes the end panel and shows the reset screen with the start button. The state changes
        /// match close_Click, except that focus is not moved to start.
        /// </summary>
        private void cross_Button_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            congratulation.Visibility = Visibility.Collapsed;
            cross_Button.Visibility = Visibility.Collapsed;
            startup_Animation.Stop();
            runTimer = false;
            dropper_Container.Visibility = Visibility.Collapsed;
            answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
            answer.Visibility = Visibility.Collapsed;
            reset.Visibility = Visibility.Collapsed;
            gameOver_Shadow.Visibility = Visibility.Visible;
            gameOver_Shadow.Opacity = 0.6;
            resetScreen.Visibility = Visibility.Visible;
            start.Visibility = Visibility.Visible;
            isDropperReady = false;
            close.Cursor = Cursors.Arrow;
        }

        private void startup_Animation_Completed(object sender, EventArgs e)
        {
            // Play begins only when the startup animation finishes, through onLoad.
            onLoad();
        }

        private void correctBusketSelection_Completed(object sender, EventArgs e)
        {
            // Every selection animation's Completed handler reopens input, so input returns when
            // the first running animation ends.
            makeDroppersReady();
        }

        private void wrongBusketSelection_Completed(object sender, EventArgs e)
        {
            makeDroppersReady();
        }

        private void remainingDropper_Animation_Completed(object sender, EventArgs e)
        {
            makeDroppersReady();
        }

        /// <summary>
        /// Starts a new round from the reset screen. Every list is cleared and dropperPosition
        /// rebuilt before LoadData, because the load methods only append. runningNumber goes back
        /// to 10 so card keys keep two-digit suffixes.
        /// </summary>
        private void start_Click(object sender, RoutedEventArgs e)
        {
            busket1.IsTabStop = true; busket2.IsTabStop = true; busket3.IsTabStop = true;
                    startup_Animation.Stop();
            isDropperReady = false;
            resetScreen.Visibility = Visibility.Collapsed;
            start.Visibility = Visibility.Collapsed;
            gameOver_Shadow.Visibility = Visibility.Collapsed;
            start.Cursor = Cursors.Arrow;
            dropperArray.Clear();
            categoryCollection.Clear();
            dropperPosition.Clear();
            deletedDropperPosition.Clear();
            busketArray.Clear();
            answerArray.Clear();
            dropperPosition = new List<string> { "dropper1", "dropper2", "dropper3", "dropper4" };
            // The answer lists scroll back to the top for the new round.
            scrSampleAnswer1.ScrollToVerticalOffset(0);
            scrSampleAnswer2.ScrollToVerticalOffset(0);
            scrSampleAnswer3.ScrollToVerticalOffset(0);
            runningNumber = 10;
            LoadData(gameDocument);            
            minute = 0; second = 0; millisecond = 0;
            millisecond_Timer.Text = "00";
            minute_Timer.Text = "00:00";
            progressBar.Width = 0;
            // Canvases collapsed in the previous round are shown again, unless LoadData just hid
            // them for lack of cards.
            for (int index = 1; index < 5; index++)
            {
                Canvas dropper = (Canvas)this.FindName("dropper" + index);
                dropper.Visibility = deletedDropperPosition.Contains(dropper.Name) ? Visibility.Collapsed : Visibility.Visible;
            }
            dropper_Container.Visibility = Visibility.Visible;
            answer_Reset_Panel_Container.Visibility = Visibility.Visible;
            answer.Visibility = Visibility.Visible;
            reset.Visibility = Visibility.Visible;
            // The clock and input start from onLoad when this animation completes.
            startup_Animation.Begin();
        }

        private void Timer_Completed(object sender, EventArgs e)
        {
            // Refills the canvas that was just answered, which is now last in the queue; with no
            // cards left, the canvas is hidden instead.
            LoadDropper((Canvas)this.FindName(dropperPosition[dropperPosition.Count - 1]));
        }

        private void Timer_GameOver_Completed(object sender, EventArgs e)
        {
            check_For_GameOver();
        }

        private void Timer_StartTimer_Completed(object sender, EventArgs e)
        {
            StartTimer();
        }

        private void Timer_UpdateMilliSeconds_Completed(object sender, EventArgs e)
        {
            updateMillisecondTimer();
        }
        private void Timer_GameCanvas_Completed(object sender, EventArgs e)
        {
            GameVisible();
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            // Number keys pick a category. Key 2 goes to busket3 when busket2 is disabled, since
            // busket3 is the second visible button in the two-category layout. Key 3 works only
            // when three headings were read.
            if (e.Key.Equals(Key.NumPad1) || e.Key.Equals(Key.D1))
            {
               
                busket1.Focus();
                BusketSelected("busket1");
            }
            if (e.Key.Equals(Key.NumPad2) || e.Key.Equals(Key.D2))
            {
                if (busket2.IsEnabled)
                {
                    busket2.Focus();
                    BusketSelected("busket2");
                }
                else
                {
                    busket3.Focus();
                    BusketSelected("busket3");
                }
            }
            if (e.Key.Equals(Key.NumPad3) || e.Key.Equals(Key.D3))
            {
                if (busketArray.Count == 3)
                {
                    busket3.Focus();
                    BusketSelected("busket3");
                }
            }
        }

        private void busket_Click(object sender, RoutedEventArgs e)
        {
            // The button name is used as the category value, so the buttons must be named busket1,
            // busket2 and busket3 to match categoryCollection.
            Button btn = (Button)sender;                    
            btn.Focus();
            BusketSelected(btn.Name);
        }
      
        private void reset_Click(object sender, RoutedEventArgs e)
        {
            
                    // Abandons the round and shows the reset screen without clearing game data;
                    // start_Click reloads everything when the player starts again.
                    startup_Animation.Stop();
            runTimer = false;
            dropper_Container.Visibility = Visibility.Collapsed;
            answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
            answer.Visibility = Visibility.Collapsed;
            reset.Visibility = Visibility.Collapsed;
            gameOver_Shadow.Visibility = Visibility.Visible;
            gameOver_Shadow.Opacity = 0.6;
            resetScreen.Visibility = Visibility.Visible;
            isDropperReady = false;
            reset.Cursor = Cursors.Arrow;
            busket1.IsTabStop = false; busket2.IsTabStop = false; busket3.IsTabStop = false;
            start.Visibility = Visibility.Visible;
            start.Focus();
        }

        private void answer_Click(object sender, RoutedEventArgs e)
        {
            // Shows the answers early, the same screen the answer button's Enter key opens.
            close.Focus();
                    busket1.IsTabStop = false; busket2.IsTabStop = false; busket3.IsTabStop = false;
                           ShowAnswer();
        }

        private void close_Click(object sender, RoutedEventArgs e)
        {
            // Closes the end or answer panel and returns to the reset screen, moving focus to
            // start so the keyboard can begin another round.
            congratulation.Visibility = Visibility.Collapsed;
            cross_Button.Visibility = Visibility.Collapsed;
            startup_Animation.Stop();
            runTimer = false;
            dropper_Container.Visibility = Visibility.Collapsed;
            answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
            answer.Visibility = Visibility.Collapsed;
            reset.Visibility = Visibility.Collapsed;
            gameOver_Shadow.Visibility = Visibility.Visible;
            gameOver_Shadow.Opacity = 0.6;
            resetScreen.Visibility = Visibility.Visible;
            start.Visibility = Visibility.Visible;
            start.Focus();
            isDropperReady = false;
            close.Cursor = Cursors.Arrow;
        
        }

        private void busket_MouseEnter(object sender, MouseEventArgs e)
        {
            // Highlights a button by recoloring two gradient stops found by name: the button name
            // plus _Text_Background_StartColor and _Text_Background_EndColor. MouseLeave sets both
            // back to opaque white.
            Button btn = (Button)sender;
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName(btn.Name + "_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName(btn.Name + "_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 254, 234, 192));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 250, 240));
        }

        private void busket_MouseLeave(object sender, MouseEventArgs e)
        {
            Button btn = (Button)sender;
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName(btn.Name + "_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName(btn.Name + "_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
        }

        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the opening screen. Data was already loaded in UserControl_Loaded, so this
            // only reveals the playfield and the canvases that hold cards, then starts
            // startup_Animation, whose completion starts play.
            busket1.IsTabStop = true; busket2.IsTabStop = true; busket3.IsTabStop = true;
            StartScreen.Visibility = Visibility.Collapsed;
            gameShadow.Visibility = Visibility.Collapsed;
            startup_Animation.Begin();
            dropper_Container.Visibility = Visibility.Visible;
            answer_Reset_Panel_Container.Visibility = Visibility.Visible;
            answer.Visibility = Visibility.Visible;
            reset.Visibility = Visibility.Visible;
            for (int index = 1; index <= 4; index++)
            {
                Canvas dropper = (Canvas)this.FindName("dropper" + index);
                dropper.Visibility = deletedDropperPosition.Contains(dropper.Name) ? Visibility.Collapsed : Visibility.Visible;
            }
            start.Cursor = Cursors.Arrow;
            startup_Animation.Begin();
        }




        #region keyboard_interaction like enter acts as left click
        private void cntBusket1_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter picks busket1. Right moves to busket2, or straight to busket3 when busket2 is
            // disabled in the two-category layout.
            if (e.Key.Equals(Key.Enter))
            {
                BusketSelected("busket1");
            }
            if (e.Key.Equals(Key.Right))
            {
                if (busket2.IsEnabled)
                {
                    busket2.Focus();
                }
                else
                {
                    busket3.Focus();
                }

            }
        }


        private void cntBusket2_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter picks busket2; Left and Right move to its neighbours.
            if (e.Key.Equals(Key.Enter))
            {
                BusketSelected("busket2");
            }
            if (e.Key.Equals(Key.Left))
            {
                busket1.Focus();
            }
            if (e.Key.Equals(Key.Right))
            {
                busket3.Focus();
            }
        }

        private void cntBusket3_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter picks busket3. Left skips the disabled busket2 in the two-category layout, and
            // Right leaves the row for the reset button.
            if (e.Key.Equals(Key.Enter))
            {
                BusketSelected("busket3");
            }
            if (e.Key.Equals(Key.Left))
            {
                if (busket2.IsEnabled)
                {
                    busket2.Focus();

                }
                else
                {
                    busket1.Focus();
                }
            }
            if (e.Key.Equals(Key.Right))
            {
                reset.Focus();
            }

        }

        private void cntReset_GotFocus(object sender, RoutedEventArgs e)
        {
            // brdReset is shown while reset has focus and collapsed when it loses focus.
            brdReset.Visibility = Visibility.Visible;
        }


        private void cntReset_LostFocus(object sender, RoutedEventArgs e)
        {
            brdReset.Visibility = Visibility.Collapsed;
        }

        private void cntReset_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter repeats reset_Click's screen changes, without its tab-stop and focus changes.
            // Left returns to busket3 and Down moves to answer.
            if (e.Key.Equals(Key.Enter))
            {
                startup_Animation.Stop();
                runTimer = false;
                dropper_Container.Visibility = Visibility.Collapsed;
                answer_Reset_Panel_Container.Visibility = Visibility.Collapsed;
                answer.Visibility = Visibility.Collapsed;
                reset.Visibility = Visibility.Collapsed;
                gameOver_Shadow.Visibility = Visibility.Visible;
                gameOver_Shadow.Opacity = 0.6;
                resetScreen.Visibility = Visibility.Visible;
                start.Visibility = Visibility.Visible;
                isDropperReady = false;
                reset.Cursor = Cursors.Arrow;
            }
            if (e.Key.Equals(Key.Left))
            {
                busket3.Focus();
            }

            if (e.Key.Equals(Key.Down))
            {

                answer.Focus();
            }
        }


        private void cntAnswer_GotFocus(object sender, RoutedEventArgs e)
        {
            brdAnswer.Visibility = Visibility.Visible;
        }

        private void cntAnswer_LostFocus(object sender, RoutedEventArgs e)
        {
            brdAnswer.Visibility = Visibility.Collapsed;
        }

        private void cntAnswer_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter shows the answers and moves focus to close; Up returns to reset.
            if (e.Key.Equals(Key.Enter))
            {
                ShowAnswer();
                close.Focus();
            }

            if (e.Key.Equals(Key.Up))
            {
                reset.Focus();
            }
        }
        #endregion
        #region onFocus 
        private void cntBusket1_GotFocus(object sender, RoutedEventArgs e)
        {
            // Keyboard focus gets the same highlight as mouse hover.
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket1_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket1_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 254, 234, 192));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 250, 240));
        }

        private void cntBusket1_LostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus clears the highlight and copies the label text back into the button
            // content.
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket1_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket1_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
            busket1.Content = busket1_Text.Text;
        }

        private void cntBusket2_GotFocus(object sender, RoutedEventArgs e)
        {
            // Besides the highlight, this copies the label text back into the button content.
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket2_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket2_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 254, 234, 192));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 250, 240));
            busket2.Content = busket2_Text.Text;
        }

        private void cntBusket2_LostFocus(object sender, RoutedEventArgs e)
        {
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket2_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket2_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
        }

        private void cntBusket3_GotFocus(object sender, RoutedEventArgs e)
        {

            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket3_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket3_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 254, 234, 192));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 250, 240));
            busket3.Content = busket3_Text.Text;

        }

        private void cntBusket3_LostFocus(object sender, RoutedEventArgs e)
        {
            GradientStop Text_Back_Color_Start = (GradientStop)this.FindName("busket3_Text_Background_StartColor");
            GradientStop Text_Back_Color_End = (GradientStop)this.FindName("busket3_Text_Background_EndColor");
            Text_Back_Color_Start.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
            Text_Back_Color_End.SetValue(GradientStop.ColorProperty, Color.FromArgb(255, 255, 255, 255));
        }
        #endregion



    }
}
