/*
 * Runs a branching story in a Silverlight control: each item of the game XML has a question text,
 * an optional image and up to four answer links, and each answer's ref attribute names the item to
 * show next. Page script sets CoursePath, GameXML and GstringsXML through the scriptable members.
 * Both XML strings must be set before Loaded, which parses them, fills the localized instructions
 * and tooltips, and draws item "1" while the intro canvas and its rotation storyboard stay up
 * until the 250 ms Timer storyboard completes. item_name is a history stack of visited item names,
 * with item_index pointing at the current one: refreshChoice pushes, btnPrevious_Click pops and
 * ResetButtonValues returns it to just "1". refreshData redraws the screen for one entry of that
 * stack, and alignAnswerChoices closes gaps left by empty answers using Top positions captured
 * once by getCanvasTop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using System.Linq;
using System.Xml;
using ParseAndFormat;

namespace AdventureActivity
{

    public partial class AdventureActivity : UserControl
    {

        /// <summary>
        /// Tracks the last entry of item_name, because every push, pop and reset below changes both
        /// together; 0 means the start item "1" is shown.
        /// </summary>
        int item_index; //Index - points to particular item from available items in Adventure
        /// <summary>
        /// 1-based position of the clicked answer among the current item's answer elements;
        /// choiceButton_Click parses it from the button name and refreshChoice matches it.
        /// </summary>
        int choice_index; //Index - points to particular item choice 
        /// <summary>
        /// Set by the media branch of refreshData to 335 (image shown) or 668 (no image). The
        /// question branch reads it, so an item without a media element keeps the width left by an
        /// earlier item.
        /// </summary>
        double textareaWidth; //Used for setting the width of text area
        bool isResetButtonEnabled; //true if Reset Button is Enabled, false otherwise
        bool isPreviousButtonEnabled; //true if Previous Button is Enabled, false otherwise
        ParseAndFormatClass formatClass; //object of ParseAndFormat(), used for text formatting
        /// <summary>
        /// History stack of visited item names. Entry 0 is the start item "1", and the last entry
        /// is the item on screen.
        /// </summary>
        List<string> item_name = new List<string>(); //list of available options in Adventure
        /// <summary>
        /// Filled for each item by refreshData and emptied by alignAnswerChoices; position i
        /// belongs to choiceButton(i+1).
        /// </summary>
        List<string> content_answer_choices = new List<string>(); //list of answer choices i.e., available choices to move from one item to another
        /// <summary>
        /// Together with choice_top, holds the four designed Top values captured by getCanvasTop,
        /// indexed by display slot 0 to 3.
        /// </summary>
        List<Double> bullet_top = new List<Double>(); //list of Canvas Top property values for bullet paths
        List<Double> choice_top = new List<Double>(); //list of Canvas Top property values for choices
        string gstringPrevious; //holds the value of Previous Button
        string gstringReset; //holds the value of Reset Button       
        string text;
        string coursePath = string.Empty; //holds the path of course folder which is used for retrieving media path
        string gstring_media_path = string.Empty; //holds the path of media
                
        /// <summary>
        /// Parsed in UserControl_Loaded from the reader that GameXML created; every item lookup
        /// searches its list/item elements by the name attribute.
        /// </summary>
        XDocument gameDocument;
        XDocument gstringsDoc;
        /// <summary>
        /// Both readers wait here after the setters run, until UserControl_Loaded parses them, so
        /// both must be set before Loaded.
        /// </summary>
        XmlReader gameDocumentReader;
        XmlReader gstringsDocReader;
               
        public AdventureActivity()
        {
            InitializeComponent();
            // Registration comes before the Eval so that the scriptable members are already
            // reachable as SLScriptableObject when the page's loadSilverlight runs.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);            
            HtmlPage.Window.Eval("loadSilverlight();");
        }

        /// <summary>
        /// Joined to each media uri in refreshData by plain concatenation. The result goes to new
        /// Uri(string), so together they must form an absolute URI.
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
        /// Write-only setter. The string is encoded as UTF-16 bytes and wrapped in an XmlReader,
        /// but parsing waits for UserControl_Loaded. Each set replaces the reader, so only a value
        /// set before Loaded is ever parsed.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                byte[] buffer = Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(buffer);
                gameDocumentReader = XmlReader.Create(stream);
            }
        }

        /// <summary>
        /// Works like GameXML, but for the localized strings document that LoadGlobalStringValues
        /// reads.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                byte[] buffer = Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(buffer);
                gstringsDocReader = XmlReader.Create(stream);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Order matters: both documents are parsed before LoadGlobalStringValues and LoadData
            // read them. The Timer storyboard and the rotation animation run in the meantime, and
            // Timer_Completed later swaps in the game canvas.
            Timer.Duration = new TimeSpan(0, 0, 0, 0, 250);
            Timer.Begin();
            rotation.Begin();           
            gameDocument = XDocument.Load(gameDocumentReader);
            gstringsDoc = XDocument.Load(gstringsDocReader);
            LoadGlobalStringValues(gstringsDoc);
            LoadData();                     
        }

        //Used for setting visibility of aniCanvas and gameCanvas 
        private void gameVisible()
        {
            // Called from Timer_Completed. It stops the intro rotation before hiding the canvas
            // that holds it.
            rotation.Stop();
            aniCanvas.Visibility = Visibility.Collapsed;            
            gameCanvas.Visibility = Visibility.Visible;

        }
        
        private void LoadData()
        {   
            // Seeds the history with the start item "1" and captures the designed Top positions
            // before the first refreshData. alignAnswerChoices indexes bullet_top and choice_top
            // and needs unshifted values there.
            item_name.Add("1");
            getCanvasTop();
            refreshData(item_index, gameDocument);
        }

        
        //Getting Global Strings for Instructions, Reset Button and Previous Button
        private void LoadGlobalStringValues(XDocument xDoc)
        {
            formatClass = new ParseAndFormatClass();

            // Every descendant of localizedStrings is checked, and each must carry a name
            // attribute because .Value is read on it directly. Other names are ignored, and for a
            // duplicated name the later element wins.
            IEnumerable<XElement> strings = from el in xDoc.Descendants("localizedStrings").Descendants()
                                            select el;
            foreach(XElement local in strings)
            {
                //Instructions:

                if (local.Attribute("name").Value == "adventure_instructions")
                {
                    // Entities are decoded into real markup so that ParseAndFormatTextBlock can
                    // format it into text_instructions.
                    text = ReplaceWithTags(local.Value);                    
                    formatClass.ParseAndFormatTextBlock(text, text_instructions);                    
                }

                //Content for Previous Button
                if (local.Attribute("name").Value == "adventure_previous")
                {
                    text = ReplaceWithTags(local.Value);
                    ToolTipService.SetToolTip(btnPrevious, local.Value);
                    // Kept so that enablePreviousButton can restore this tooltip after
                    // disablePreviousButton clears it.
                    gstringPrevious = local.Value;
                }

                //Content for Reset Button
                if (local.Attribute("name").Value == "adventure_reset")
                {
                    text = ReplaceWithTags(local.Value);
                    ToolTipService.SetToolTip(btnReset, local.Value);
                    // Kept so that enableResetButton can restore this tooltip after
                    // disableResetButton clears it.
                    gstringReset = local.Value;
                }
               
            }
        }

        //On next click - Reset Bullet Paths and Hyperlink buttons
        private void resetVisibilityForChoices()
        {
            
            // All four slots are made visible before each redraw, so refreshData starts from a
            // known state and hides only the slots whose answer is empty.
            for (int i = 0; i < 4; i++)
            {
                Canvas canvas = (Canvas)this.FindName("bullet_choiceButton" + (i + 1));
                canvas.Visibility = Visibility.Visible;
                HyperlinkButton hbtn = (HyperlinkButton)this.FindName("choiceButton" + (i + 1));
                hbtn.Visibility = Visibility.Visible;
            }
                       
        }

        //Reading answer_choices and getting ne Item if item present else End is returned        
        private void refreshChoice(XDocument xDoc)
        {                      
            // Stays empty if the current item has no answer at position choice_index. If no item
            // carries the pushed name, refreshData then falls into its "undefined" end branch.
            string ref_value = "";
            
            IEnumerable<XElement> content =
                    from el in xDoc.Descendants("list").Descendants("item")
                    select el;
        
            // Answers are counted from 1 across all answer descendants of the item's nested list
            // elements, in document order, to match choice_index. For example, clicking
            // choiceButton3 picks the third answer.
            int choice_start_value = 1;

            foreach (XElement item in content)
            {
                if (item.Attribute("name").Value == item_name[item_index])
                {
                    foreach (XElement varlist in item.Elements())
                    {
                        if (varlist.Name == "list")
                        {
                            foreach (XElement node in varlist.Descendants())
                            {

                                if ((node.NodeType == XmlNodeType.Element) && (node.Name == "answer"))
                                {
                                    if (choice_start_value == choice_index)
                                    {
                                        ref_value = node.Attribute("ref").Value;
                                        // An answer with an empty ref leads back to item "1",
                                        // which the check after the push turns into a full
                                        // restart.
                                        if (ref_value == "")
                                        {
                                            ref_value = "1";
                                        }
                                    }
                                    choice_start_value++;
                                }
                            }
                        }
                    }
                }
            }
            
                        
            // Both buttons are switched on the first time the story moves to a different item; a
            // choice pointing back to the current item leaves them off. The flags stop this from
            // running again on later steps.
            if ((item_name[item_index] != ref_value) && ((!isResetButtonEnabled) && (!isPreviousButtonEnabled)))
            {
                enableResetButton();
                enablePreviousButton();
                isResetButtonEnabled = true;
                isPreviousButtonEnabled = true;
            }
            // Push the chosen item; item_index moves with it so that item_name[item_index] stays
            // the item on screen.
            item_index = item_index + 1;
            item_name.Add(ref_value);

            // Reaching "1" again restarts the story: ResetButtonValues cuts the history back to
            // ["1"] and disables both buttons, so the refreshData call below reads index 0.
            if (item_name[item_name.Count - 1] == "1")
            {
                ResetButtonValues(); //Reset values for Reset and Previous Buttons
                item_index = 0;
            }

            resetVisibilityForChoices();         
            // Count - 1 is the pushed item, or 0 after a restart. For example, choosing an answer
            // with ref 5 from the start gives history ["1","5"] and shows item 5 at index 1.
            refreshData(item_name.Count - 1, gameDocument);
            
        }

        //Used while checking disabling while checking for Reset Button and Previous Button
        private void ResetButtonValues()
        {
            // Restores the start state: history ["1"], index 0, both buttons disabled and without
            // tooltips. The callers redraw with refreshData themselves.
            disableResetButton();
            disablePreviousButton();
            isResetButtonEnabled = false;
            isPreviousButtonEnabled = false;
            item_index = 0;                        
            item_name.Clear();
            item_name.Add("1");
        }       

        //get names for ItemIndex and populate text area, answer choices(hyperlink buttons)        
        private void refreshData(int ItemIndex,XDocument xDoc)
        {
            // Stays empty unless an item named item_name[ItemIndex] exists; the end branch below
            // depends on that.
            string ItemName=string.Empty;
            if (item_index != -1)
            {                
                IEnumerable<XElement> lessonContent =
                from el in xDoc.Descendants("list").Descendants("item")
                select el;                
                foreach (XElement element in lessonContent)
                {
                    //Reading items for item name same as that of item_name at ItemIndex
                    if (element.Attribute("name").Value == item_name[ItemIndex])
                    {                                              
                        // Reads item_index rather than ItemIndex. Every caller passes item_index
                        // or item_name.Count - 1, which are kept equal, and ItemName serves here
                        // only as a found/not-found flag.
                        ItemName = item_name[item_index];                                                
                        // Children are handled in document order, so a media element must come
                        // before the question for its text width to apply to that item's text.
                        foreach (XElement itemNode in element.Elements())
                        {
                            if (itemNode.Name == "media")
                            {
                                // A non-empty uri puts the image and the text side by side
                                // (divider at 365, text 335 wide); an empty uri hides the image
                                // and gives the text the full 668.
                                if (!string.IsNullOrEmpty(itemNode.Attribute("uri").Value))
                                {   imageAdventure.Visibility = Visibility.Visible;
                                    dividerLine.SetValue(Canvas.LeftProperty, 365.0);
                                    textareaWidth = 335;
                                }
                                else
                                {
                                    imageAdventure.Visibility = Visibility.Collapsed;
                                    dividerLine.SetValue(Canvas.LeftProperty, 668.00);
                                    textareaWidth = 668;
                                }
                                gstring_media_path = itemNode.Attribute("uri").Value;
                                // The bitmap source is built from CoursePath plus the uri and the
                                // imageani animation is started; imageAdventure_ImageOpened picks
                                // the stretch mode once the bitmap has loaded.
                                string completePath = CoursePath + gstring_media_path;
                                BitmapImage src = new BitmapImage(new Uri(completePath));
                                    if (src != null)
                                    {
                                        imageAdventure.Source = src;
                                        imageani.Begin();
                                    }
                            }
                            if (itemNode.Name == "question")
                            {
                                // Only a question with child elements is rendered. The reader
                                // starts on the question element itself, so ReadInnerXml returns
                                // its inner markup for ParseAndFormatTextBlock.
                                if (itemNode.HasElements)
                                {
                                    XmlReader r = itemNode.CreateReader();

                                    while (r.Read())
                                    {
                                        if (r.NodeType == XmlNodeType.Element && r.Name == "question")
                                        {
                                            string textOutput = r.ReadInnerXml();
                                            ParseAndFormatClass fClass = new ParseAndFormatClass();
                                            fClass.ParseAndFormatTextBlock(textOutput, tblkTextArea);

                                            // The scroll viewer is 15 narrower than the full-width
                                            // area (653) or 15 wider than the side-by-side area
                                            // (350).
                                            if (textareaWidth == 668)
                                            {
                                                scrTextArea.Width = textareaWidth - 15;
                                            }
                                            else
                                            {
                                                scrTextArea.Width = textareaWidth + 15;
                                            }
                                            
                                        }
                                    }        
                                }    
                            }

                            //Get available choices(answers) for next while refreshing: refreshChoice(gameDocument)                            
                            if (itemNode.Name == "list")
                            {
                                // Maps the n-th answer in document order to slot n+1; the named
                                // slots run from 1 to 4, as in the other loops here.
                                int answer_count = 0;
                                if (itemNode.HasElements)
                                {
                                    foreach (XElement node in itemNode.Descendants())
                                    {
                                        if ((node.NodeType == XmlNodeType.Element) && (node.Name == "answer"))
                                        {
                                            content_answer_choices.Add(node.Value);

                                            Canvas canvas = (Canvas)this.FindName("bullet_choiceButton" + (answer_count + 1));
                                            canvas.Visibility = Visibility.Visible;

                                            HyperlinkButton bt = (HyperlinkButton)this.FindName("choiceButton" + (answer_count + 1));
                                            System.Windows.Shapes.Path p = (System.Windows.Shapes.Path)this.FindName("bullet_path" + (answer_count + 1));
                                            // An empty answer hides its link and bullet path but
                                            // keeps its slot number, and alignAnswerChoices then
                                            // shifts the later answers up.
                                            if (!string.IsNullOrEmpty(content_answer_choices[answer_count]))
                                            {
                                                bt.Visibility = Visibility.Visible;                                                
                                                bt.Content = ReplaceLineBreaks(content_answer_choices[answer_count]);
                                                p.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                
                                                bt.Visibility = Visibility.Collapsed;
                                                p.Visibility = Visibility.Collapsed;
                                            }

                                            answer_count++;
                                        }
                                    }
                                }

                                // Keyboard focus starts on the first link when it shows text.
                                if ((choiceButton1.Visibility == Visibility.Visible) && ((choiceButton1.Content).ToString()!=string.Empty))
                                {
                                    choiceButton1.Focus();
                                }
                            }

                            
                            // Runs after every child of the item. Only the list branch fills
                            // content_answer_choices, and each call clears it, so only the call
                            // right after the list moves anything.
                            alignAnswerChoices(content_answer_choices); //align the available choices according to the Top property
                        }
                    }
                }

                //This portion is for ending the Adventure at end of the list
                if (string.IsNullOrEmpty(ItemName))
                {
                    // No item matched, so the end screen is shown with "undefined" in place of a
                    // question, full width and without an image.
                    dividerLine.SetValue(Canvas.LeftProperty, 668.00);
                    textareaWidth =668;
                        tblkTextArea.Text = "undefined";
                        imageAdventure.Visibility = Visibility.Collapsed;
                        // Drops the unknown name that refreshChoice normally pushed just before
                        // and steps item_index back, so the history again ends at the item the
                        // choice came from.
                        item_name.RemoveAt(item_name.Count - 1);

                        if (item_index > 0)
                        {
                            item_index--;
                        }
                        // All four links and bullets are hidden so no choice can be taken from the
                        // end screen; Previous or Reset lead back.
                        for (int i = 0; i < 4; i++)
                        {
                            HyperlinkButton bt = (HyperlinkButton)this.FindName("choiceButton" + (i + 1));
                            System.Windows.Shapes.Path p = (System.Windows.Shapes.Path)this.FindName("bullet_path" + (i + 1));
                            bt.Visibility = Visibility.Collapsed;
                            p.Visibility = Visibility.Collapsed;
                        }
                }
            }            
        }

        //Modifying "Color" property of group of answer choices once MouseEnter event triggers
        private void choiceButton_MouseEnter(object sender, MouseEventArgs e)
        {
            HyperlinkButton choice = (HyperlinkButton)sender;
            // Sets the color on the existing brush object instead of assigning a new brush, so
            // every element sharing that brush changes too.
            choice.Foreground.SetValue(SolidColorBrush.ColorProperty,Colors.Blue);
        }

        //Modifying "Color" property of group of answer choices once MouseLeave event triggers
        private void choiceButton_MouseLeave(object sender, MouseEventArgs e)
        {
            HyperlinkButton choice = (HyperlinkButton)sender;            
            choice.Foreground.SetValue(SolidColorBrush.ColorProperty, Colors.Black);
        }

        //Used for button enabling for Reset Button and Previous Button
        private void enableResetButton()
        {
            // The brighter gradient and ellipse colors mark the enabled look; disableResetButton
            // applies the darker set.
            resetButton_gradientFillOne.Color = Color.FromArgb(255, 151, 192, 236);
            resetButton_gradientFillTwo.Color = Color.FromArgb(255, 77, 142, 210);
            resetButton_ellipseFill.Fill.SetValue(SolidColorBrush.ColorProperty, Color.FromArgb(255,130,200,224));            
            ToolTipService.SetToolTip(btnReset, gstringReset);
            btnReset.IsEnabled = true;
        }
        
        private void disableResetButton()
        {
            resetButton.Cursor = Cursors.Arrow;
            resetButton_gradientFillOne.Color = Color.FromArgb(255, 116, 159, 206);
            resetButton_gradientFillTwo.Color = Color.FromArgb(255, 46, 105, 167);
            resetButton_ellipseFill.Fill.SetValue(SolidColorBrush.ColorProperty, Color.FromArgb(255,136,156,178));
              
            // Removing the tooltip here is why enableResetButton re-applies gstringReset.
            ToolTipService.SetToolTip(btnReset, null);
            btnReset.IsEnabled = false;
        }

        private void enablePreviousButton()
        {
            previousButton_GradientFill.Color = Color.FromArgb(255, 136, 181, 230);            
            ToolTipService.SetToolTip(btnPrevious, gstringPrevious);
            btnPrevious.IsEnabled = true;
        }

        private void disablePreviousButton()
        {
            previousButton.Cursor = Cursors.Arrow;
            // Gray marks the disabled look; enablePreviousButton restores the blue fill and the
            // tooltip.
            previousButton_GradientFill.Color = Color.FromArgb(255, 122, 122, 122);     
            ToolTipService.SetToolTip(btnPrevious, null);
            btnPrevious.IsEnabled = false;
        }

        //Used for replacing &amp; with & or &gt with > etc., and returns that string
        
        private string ReplaceWithTags(string textOutput)
        {
            // &amp; is replaced last, so a doubly escaped entity is only decoded once: "&amp;lt;"
            // becomes "&lt;", not "<". Other entities are left as they are.
            textOutput = textOutput.Replace("&gt;", ">");
            textOutput = textOutput.Replace("&lt;", "<");
            textOutput = textOutput.Replace("&quot;", @"""");            
            textOutput = textOutput.Replace("&amp;", "&");
            return textOutput;
        }

        //Used for giving delimiter for new line and returns that string

        private string ReplaceLineBreaks(string textOutput)
        {
            string[] array = new string[] { };
            string str = string.Empty;
                        
            // Folds multi-line answer text into one line: each non-empty piece is trimmed and
            // followed by a space, so "Go\n  north" becomes "Go north " with a trailing space.
            // Text without '\n' is returned untouched and untrimmed.
            array = textOutput.Split(new char[] { '\n' });
            if (array.Count() > 1)
            {
                for (int x = 0; x < array.Count(); x++)
                {
                    if (!string.IsNullOrEmpty(array[x]))
                    {
                        str = str + array[x].Trim() + " ";
                    }
                }
                return str;
             }
            return textOutput;            
        }

        //Reposition the Y-Axis of bullet path
        private void alignAnswerChoices(List<String> content_answer_choices)
        {
            // emptycount is 1 plus the number of empty answers seen so far, so slot
            // (i+1)-emptycount is i minus the gaps before it. For example, with ["A","","C","D"],
            // A stays in slot 0, C moves to slot 1, D to slot 2, and slot 3 is left unused.
            int emptycount = 1;
            for (int i = 0; i < content_answer_choices.Count; i++)
            {
                if (string.IsNullOrEmpty(content_answer_choices[i]))
                {
                    emptycount = emptycount + 1;
                }
                else
                {
                    System.Windows.Shapes.Path p = (System.Windows.Shapes.Path)this.FindName("bullet_path" + (i + 1));
                    p.SetValue(Canvas.TopProperty, bullet_top[(i + 1) - emptycount]);

                    HyperlinkButton bt = (HyperlinkButton)this.FindName("choiceButton" + (i + 1));
                    bt.SetValue(Canvas.TopProperty, choice_top[(i + 1) - emptycount]);
                }

            }
            // The parameter is the content_answer_choices field itself, so this clears the field,
            // ready for the next item.
            content_answer_choices.Clear();
        }

        //Used for getting Canvas Top values  for Bullet Paths and Hyperlink Buttons
        private void getCanvasTop()
        {
            // Runs once, from LoadData, before anything is repositioned, so the lists hold the
            // designed Top positions of slots 1 to 4 as targets for alignAnswerChoices.
            for (int i = 0; i < 4; i++)
            {
                System.Windows.Shapes.Path p = (System.Windows.Shapes.Path)this.FindName("bullet_path" + (i + 1));
                bullet_top.Add((double)p.GetValue(Canvas.TopProperty));
                HyperlinkButton bt = (HyperlinkButton)this.FindName("choiceButton" + (i + 1));
                choice_top.Add((double)bt.GetValue(Canvas.TopProperty));
            }
        }

        //Used for Handling Click Event on Answer(or)Choice Buttons
        private void choiceButton_Click(object sender, RoutedEventArgs e)
        {
            HyperlinkButton choice = (HyperlinkButton)sender;
            // "choiceButton" is 12 characters long, so the character at index 12 is the slot
            // digit: "choiceButton3" gives 3. Only single-digit slot names parse this way.
            choice_index = Convert.ToInt16(choice.Name.Substring(12, 1));
            // Scrolls to the top so that the next item's text starts at its beginning.
            scrTextArea.ScrollToVerticalOffset(0);
            refreshChoice(gameDocument);
        }
        
        //Used for Handling GotFocus Event on Previous Button
        private void btnPrevious_GotFocus(object sender, RoutedEventArgs e)
        {
            // The focus border shows only while Previous is enabled, following the flag that
            // refreshChoice sets.
            if (isPreviousButtonEnabled)
            {
                brdPrevious.Visibility = Visibility.Visible;
            }
        }

        //Used for Handling LostFocus Event on Previous Button
        private void btnPrevious_LostFocus(object sender, RoutedEventArgs e)
        {            
            brdPrevious.Visibility = Visibility.Collapsed;
        }

        //Used for Handling GotFocus Event on Reset Button
        private void btnReset_GotFocus(object sender, RoutedEventArgs e)
        {
            if (isResetButtonEnabled)
            {
                brdReset.Visibility = Visibility.Visible;
            }
        }

        //Used for Handling LostFocus Event on Reset Button
        private void btnReset_LostFocus(object sender, RoutedEventArgs e)
        {
            brdReset.Visibility = Visibility.Collapsed;
        }

        //Used for Handling GotFocus Event on Answer Buttons
        private void choiceButton_GotFocus(object sender, RoutedEventArgs e)
        {
            HyperlinkButton choice = (HyperlinkButton)sender;
            choice.Foreground.SetValue(SolidColorBrush.ColorProperty,Colors.Blue);
        }

        //Used for Handling LostFocus Event on Answer Buttons
        private void choiceButton_LostFocus(object sender, RoutedEventArgs e)
        {
            HyperlinkButton choice = (HyperlinkButton)sender;
            choice.Foreground.SetValue(SolidColorBrush.ColorProperty, Colors.Black);
        }


        void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            if (isPreviousButtonEnabled)
            {               
                // "undefined" means the end branch of refreshData has already popped the unknown
                // name, so a second pop would drop a real item; in that case only the current item
                // is redrawn.
                if (tblkTextArea.Text != "undefined")
                {
                    // For example, history ["1","5","7"] at index 2 becomes ["1","5"] at index 1,
                    // and item 5 is shown.
                    item_index = item_index - 1;                    
                    item_name.RemoveAt(item_name.Count - 1);
                }                              
                resetVisibilityForChoices();
                refreshData(item_index, gameDocument);

                // Back at the start item: both buttons are disabled and the history reset to
                // ["1"]; the call above has already drawn item "1".
                if (item_index == 0)
                {
                    ResetButtonValues(); //Reset values for Reset and Previous Buttons
                }
            }

            if ((choiceButton1.Visibility == Visibility.Visible) && !string.IsNullOrEmpty((choiceButton1.Content).ToString()))
            {
                choiceButton1.Focus();
            }

            scrTextArea.ScrollToVerticalOffset(0);
        }

        void btnReset_Click(object sender, RoutedEventArgs e)
        {
            if (isResetButtonEnabled)
            {
                // The history is reset first so that refreshData(item_index) draws item "1" at
                // index 0.
                ResetButtonValues(); //Reset values for Reset and Previous Buttons
                resetVisibilityForChoices();
                refreshData(item_index, gameDocument);
            }

            // As after any redraw, focus goes back to the first link when it shows text.
            if ((choiceButton1.Visibility == Visibility.Visible) && !string.IsNullOrEmpty((choiceButton1.Content).ToString()))
            {
                choiceButton1.Focus();
            }

            scrTextArea.ScrollToVerticalOffset(0);
        }        

        //Handling Down key while HyperlinkButton1 is focused
        void choiceButton1_KeyDown(object sender, KeyEventArgs e)
        {
            // Down and Up move focus along links 1 to 4. Link 4 and Previous connect through Right
            // and Left, and Previous and Reset through Down and Up only while the target button is
            // enabled.
            if (e.Key.Equals(Key.Down))
            {
                choiceButton2.Focus();
            }
        }

        //Handling Up and Down keys while HyperlinkButton2 is focused
        void choiceButton2_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Up))
            {
                choiceButton1.Focus();
            }
            if (e.Key.Equals(Key.Down))
            {
                choiceButton3.Focus();
            }
        }


        //Handling Up and Down keys while HyperlinkButton3 is focused
        void choiceButton3_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Up))
            {
                choiceButton2.Focus();
            }

            if (e.Key.Equals(Key.Down))
            {
                choiceButton4.Focus();
            }
        }

        //Handling Up and Right keys while HyperlinkButton4 is focused
        void choiceButton4_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Right))
            {
                btnPrevious.Focus();
            }
            if (e.Key.Equals(Key.Up))
            {
                choiceButton3.Focus();
            }          
        }

        //Handling Up Key while btnReset is focused
        
        void btnReset_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key.Equals(Key.Up) && btnPrevious.IsEnabled)
            {
                btnPrevious.Focus();
            }
        }

        //Handling Left and Down keys while btnPrevious is focused
        void btnPrevious_KeyDown(object sender, KeyEventArgs e)
        {           
            if (e.Key.Equals(Key.Left))
            {
                choiceButton4.Focus();
            }


            if (e.Key.Equals(Key.Down) && btnReset.IsEnabled)
            {                
                btnReset.Focus();                
            }
        }

        private void Timer_Completed(object sender, EventArgs e)
        {
            // Runs when the Timer storyboard started in UserControl_Loaded ends. LoadData has
            // filled the first item by then, so the first link can take focus.
            gameVisible();

            if ((choiceButton1.Visibility == Visibility.Visible) && !string.IsNullOrEmpty((choiceButton1.Content).ToString()))
            {
                choiceButton1.Focus();
            }
        }

        //Mouse Enter Event for previous button
        private void btnPrevious_MouseEnter(object sender, MouseEventArgs e)
        {            
            // Reads IsEnabled of the whole UserControl, so the hand cursor depends on the control
            // as a whole, not on btnPrevious alone.
            if (this.IsEnabled)
            {
                btnPrevious.Cursor = Cursors.Hand;
            }
        }

        private void btnPrevious_MouseLeave(object sender, MouseEventArgs e)
        {
            
            btnPrevious.Cursor = Cursors.Arrow;
        }

        //Mouse Enter Event for reset button
        private void btnReset_MouseEnter(object sender, MouseEventArgs e)
        {

            // As for Previous, the hand cursor depends on the UserControl's IsEnabled.
            if (this.IsEnabled)
            {
                btnReset.Cursor = Cursors.Hand;
            }
        }

        private void btnReset_MouseLeave(object sender, MouseEventArgs e)
        {
            
            btnReset.Cursor = Cursors.Arrow;
        }

        private void imageAdventure_ImageOpened(object sender, RoutedEventArgs e)
        {
            Image image = (Image)sender;
            BitmapImage source = (BitmapImage)image.Source;
            double width = source.PixelWidth;
            double height = source.PixelHeight;

            // Bitmaps wider than 385 or taller than 216 pixels use Fill, which stretches to the
            // Image element's size without keeping the aspect ratio. For example, 400x200 is
            // filled, while 300x200 shows at its own size with None.
            if (width > 385 || height > 216)    // if Image is larger-> shrink to fit
            {
                imageAdventure.Stretch = System.Windows.Media.Stretch.Fill;
            }
            else        // else display default size
            {
                imageAdventure.Stretch = System.Windows.Media.Stretch.None;
            }
        }       
    }
}
