/*
 * Runs a 3x3 tile-flipping puzzle hosted in a browser page: script supplies a course path, game
 * XML and localized-string XML through scriptable properties, and UserControl_Loaded parses them,
 * binds the named XAML parts into index arrays and deals each tile its true or false text at
 * random. After a short delay Timer_Completed either shows the question overlay or starts play,
 * and StartGame runs a timer that sweeps a highlight across the six row and column submit buttons
 * before enabling input. Clicking a tile flips its text between its two values; submitting a row
 * or column spends a turn and clears the line only when all three tiles show their true value.
 * checkForGameOver ends the round in success when every tile is cleared, or in failure when the
 * turn count reaches zero, and the reset button redeals. Arrow-key handlers move focus around the
 * grid and the submit buttons, skipping tiles of cleared lines.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Browser;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Windows.Threading;
using ParseAndFormat;
using Path = System.Windows.Shapes.Path;

namespace TileFlip
{
    [System.Windows.Browser.ScriptableType]
    public partial class MainPage : UserControl
    {
        //Attributes:
        private DispatcherTimer animationTimer = new DispatcherTimer();

        /// <summary>
        /// Counts ticks of the startup sweep; its parity decides whether each_Tick lights or clears
        /// the current mask. StartGame does not reset it, but each mask takes exactly two ticks, so
        /// a finished sweep leaves it even again.
        /// </summary>
        private int animationCount;
        /// <summary>
        /// True while the startup sweep runs; main_MouseMove checks it so that mouse movement does
        /// not clear the masks the sweep is lighting.
        /// </summary>
        private bool flag_Startup_Animation;
        /// <summary>
        /// Index into maskCollection of the submit mask the sweep is on; when it reaches 6 the
        /// sweep ends.
        /// </summary>
        private int maskCount;

        /// <summary>
        /// Parsed game content, read for its media, number, list and question elements.
        /// </summary>
        private XDocument gameDocument;
        private XDocument gstringsDoc;
        /// <summary>
        /// Built by the GameXML and GstringsXML setters and consumed once by XDocument.Load in
        /// UserControl_Loaded, so both setters must run before the control loads.
        /// </summary>
        private XmlReader gameDocumentReader;
        private XmlReader gstringsDocReader;

        /// <summary>
        /// Raw turn-count text from the game XML, kept so resetButton_Click can restore the
        /// starting count; when it is empty the game falls back to one turn.
        /// </summary>
        private string gstring_turns_left = string.Empty;
        private string gstring_media_path = string.Empty;

        /// <summary>
        /// Localized texts filled in by UpdateGlobalStrings, each matched by the name attribute of
        /// an element in the strings XML.
        /// </summary>
        private string gstring_tileGame_turnsLeft = string.Empty;
        private string gstring_tileGame_gameTitle = string.Empty;

        private string gstring_simulation_ok = string.Empty;
        private string gstring_tileGame_congratulations = string.Empty;
        private string gstring_tileGame_completedMessage = string.Empty;

        private string gstring_tileGame_gameOver = string.Empty;
        private string gstring_tileGame_resetInstruction = string.Empty;
        private string gstring_tileGame_reset = string.Empty;

        private string gstring_summaryHeading = string.Empty;
        private string gstring_summaryButton = string.Empty;

        /// <summary>
        /// Pieces used to build button captions: gstring_tile + tile number + gstring_hyphen + tile
        /// text for tile buttons, and gstring_submitRow or gstring_submitColumn + line number for
        /// submit buttons.
        /// </summary>
        private string gstring_tile = string.Empty;
        private string gstring_submitColumn = string.Empty;
        private string gstring_submitRow = string.Empty;
        private string gstring_hyphen = string.Empty;

        /// <summary>
        /// Turns remaining; starts at 1 unless the game XML gives a number. Every accepted
        /// submission spends one, and flap_Clicked spends one only when the tile's mask opacity is
        /// above 0.3. checkForGameOver ends the round in failure when it equals zero.
        /// </summary>
        private int num_TurnsLeft = 1;

        /// <summary>
        /// One generator shared by the first deal and every redeal.
        /// </summary>
        private Random randomNumber = new Random();
        /// <summary>
        /// Per-tile texts in document order: entry i is the true or false text for tile i, counted
        /// row by row from the top-left. Both lists need at least nine entries, or indexing during
        /// a deal throws.
        /// </summary>
        private List<string> tileTrueValueCollection = new List<string>();
        private List<string> tileFalseValueCollection = new List<string>();
        /// <summary>
        /// Per tile, true when the tile may swap its text on the next click. flap_Clicked clears it
        /// and the matching flapN_TextAnimation_Completed handler sets it again, so repeated clicks
        /// during one animation swap the text only once.
        /// </summary>
        private bool[] flag_Tile_Animation = new bool[9];
        /// <summary>
        /// Per tile, true while it shows its true text; button_Clicked reads it to judge a row or
        /// column.
        /// </summary>
        private bool[] tileStatusCollection = new bool[9];

        /// <summary>
        /// Prefix joined to the media uri to form the background image address.
        /// </summary>
        private string coursePath = string.Empty;
        /// <summary>
        /// Shared helper that receives every localized string and the question text, together with
        /// the control that should show it.
        /// </summary>
        private ParseAndFormatClass parseAndFormat = new ParseAndFormatClass();

        /// <summary>
        /// Submit arrays of size six share one index: 0-2 are rows 1-3 and 3-5 are columns 1-3.
        /// This matches the name-to-index arithmetic in button_MouseOver, button_Released,
        /// button_Clicked and the focus handlers.
        /// </summary>
        private Path [] maskCollection = new Path[6];
        /// <summary>
        /// Tile arrays of size nine are row-major: indexes 0-2 are the top row, 3-5 the middle row
        /// and 6-8 the bottom row.
        /// </summary>
        private Storyboard [] flapAnimation = new Storyboard[9];
        private Storyboard [] flapTextAnimation = new Storyboard[9];
        private Rectangle [] submitButtonRect = new Rectangle[6];
        private Rectangle[] flapMask = new Rectangle[9];
        private TextBlock[] flapText = new TextBlock[9];
        private Canvas [] flap = new Canvas[9];
        private Canvas [] submitButton = new Canvas[6];
        private Path[] submitPath = new Path[6];
        private ImageBrush[] flapImage = new ImageBrush[9];
        private Ellipse [] submitButtonBack = new Ellipse[6];
        private Border [] flapBorder = new Border[9];
        private Border [] submitBorder = new Border[6];
        private Button [] flapButton = new Button[9];
        private Button [] submitTextButton = new Button[6];

        //Constructors:
        public MainPage()
        {
            InitializeComponent();
            // Exposes this control to page script under the name SLScriptableObject; the
            // ScriptableType and ScriptableMember attributes decide which members script can
            // reach.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            // Calls the host page's loadSilverlight function only after registration, so that any
            // script it runs can already find SLScriptableObject.
            HtmlPage.Window.Eval("loadSilverlight();");
        }

        //Properties:
        [ScriptableMemberAttribute()]
        public string CoursePath
        {
            // Read and written by page script. UserControl_Loaded puts it in front of the media
            // uri, so it has to be set before the control loads.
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
        /// Write-only from script. The value is not parsed here; the reader waits until
        /// UserControl_Loaded, and setting the property again replaces the reader that will be
        /// read.
        /// </summary>
        [ScriptableMemberAttribute()]
        public string GameXML
        {
            set
            {
                // Encoding.Unicode gives UTF-16 little-endian bytes, which the stream hands to the
                // XmlReader unchanged.
                byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(bytes);
                gameDocumentReader = XmlReader.Create(stream);
            }
        }

        [ScriptableMemberAttribute()]
        public string GstringsXML
        {
            set
            {
                // Same handling as GameXML, for the localized-strings document that
                // UpdateGlobalStrings reads.
                byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream stream = new MemoryStream(bytes);
                gstringsDocReader = XmlReader.Create(stream);
            }
        }

        //Methods:
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Timer is a storyboard used as a 250 ms delay; Timer_Completed then swaps the loading
            // canvas for the game canvas. rotation is started alongside it, and it is stopped both
            // at the end of this method and in Timer_Completed.
            Timer.Duration = new TimeSpan(0, 0, 0, 0, 250);
            Timer.Begin();
            rotation.Begin();
            
            // Both readers must already have been set by script; each is consumed by its Load
            // here.
            gameDocument = XDocument.Load(this.gameDocumentReader);
            gstringsDoc = XDocument.Load(this.gstringsDocReader);

            //Bind elements to Arrays:
            //Flap Array:
            flap[0] = flap1.flap;
            flap[1] = flap2.flap;
            flap[2] = flap3.flap;
            flap[3] = flap4.flap;
            flap[4] = flap5.flap;
            flap[5] = flap6.flap;
            flap[6] = flap7.flap;
            flap[7] = flap8.flap;
            flap[8] = flap9.flap;

            //Flap Mask Array:
            flapMask[0] = flap1_Mask;
            flapMask[1] = flap2_Mask;
            flapMask[2] = flap3_Mask;
            flapMask[3] = flap4_Mask;
            flapMask[4] = flap5_Mask;
            flapMask[5] = flap6_Mask;
            flapMask[6] = flap7_Mask;
            flapMask[7] = flap8_Mask;
            flapMask[8] = flap9_Mask;

            //Flap Text Array:
            flapText[0] = flap1_Text;
            flapText[1] = flap2_Text;
            flapText[2] = flap3_Text;
            flapText[3] = flap4_Text;
            flapText[4] = flap5_Text;
            flapText[5] = flap6_Text;
            flapText[6] = flap7_Text;
            flapText[7] = flap8_Text;
            flapText[8] = flap9_Text;

            //Flap Border Array:
            flapBorder[0] = flap1_Border;
            flapBorder[1] = flap2_Border;
            flapBorder[2] = flap3_Border;
            flapBorder[3] = flap4_Border;
            flapBorder[4] = flap5_Border;
            flapBorder[5] = flap6_Border;
            flapBorder[6] = flap7_Border;
            flapBorder[7] = flap8_Border;
            flapBorder[8] = flap9_Border;

            //Submit Mask Array:
            maskCollection[0] = rowButton1_Mask;
            maskCollection[1] = rowButton2_Mask;
            maskCollection[2] = rowButton3_Mask;
            maskCollection[3] = colButton1_Mask;
            maskCollection[4] = colButton2_Mask;
            maskCollection[5] = colButton3_Mask;

            //Check and Cross Button Array
            submitButton[0] = rowButton1.rowButton;
            submitButton[1] = rowButton2.rowButton;
            submitButton[2] = rowButton3.rowButton;
            submitButton[3] = colButton1.colButton;
            submitButton[4] = colButton2.colButton;
            submitButton[5] = colButton3.colButton;

            //Check and Cross Path Array
            submitPath[0] = rowButton1.rowButton_Path;
            submitPath[1] = rowButton2.rowButton_Path;
            submitPath[2] = rowButton3.rowButton_Path;
            submitPath[3] = colButton1.colButton_Path;
            submitPath[4] = colButton2.colButton_Path;
            submitPath[5] = colButton3.colButton_Path;

            //Submit Border Array
            submitBorder[0] = rowbutton1_Border;
            submitBorder[1] = rowbutton2_Border;
            submitBorder[2] = rowbutton3_Border;
            submitBorder[3] = colButton1_Border;
            submitBorder[4] = colButton2_Border;
            submitBorder[5] = colButton3_Border;

            //Submit Rect Array:
            submitButtonRect[0] = rowButton1_Rect;
            submitButtonRect[1] = rowButton2_Rect;
            submitButtonRect[2] = rowButton3_Rect;
            submitButtonRect[3] = colButton1_Rect;
            submitButtonRect[4] = colButton2_Rect;
            submitButtonRect[5] = colButton3_Rect;

            //Submit Back Ellipse Array
            submitButtonBack[0] = rowButton1_Back;
            submitButtonBack[1] = rowButton2_Back;
            submitButtonBack[2] = rowButton3_Back;
            submitButtonBack[3] = colButton1_Back;
            submitButtonBack[4] = colButton2_Back;
            submitButtonBack[5] = colButton3_Back;
                       
            //Submit Button Array:
            submitTextButton[0] = rowButton1_TextButton;
            submitTextButton[1] = rowButton2_TextButton;
            submitTextButton[2] = rowButton3_TextButton;
            submitTextButton[3] = colButton1_TextButton;
            submitTextButton[4] = colButton2_TextButton;
            submitTextButton[5] = colButton3_TextButton;

            //Flap Animation Array
            flapAnimation[0] = flap1.flap_Animation;
            flapAnimation[1] = flap2.flap_Animation;
            flapAnimation[2] = flap3.flap_Animation;
            flapAnimation[3] = flap4.flap_Animation;
            flapAnimation[4] = flap5.flap_Animation;
            flapAnimation[5] = flap6.flap_Animation;
            flapAnimation[6] = flap7.flap_Animation;
            flapAnimation[7] = flap8.flap_Animation;
            flapAnimation[8] = flap9.flap_Animation;

            //Flap Background Images Array
            flap1.flap_Background_Image.AlignmentX = AlignmentX.Left;
            flap1.flap_Background_Image.AlignmentY = AlignmentY.Top;
            flap2.flap_Background_Image.AlignmentX = AlignmentX.Center;
            flap2.flap_Background_Image.AlignmentY = AlignmentY.Top;
            flap3.flap_Background_Image.AlignmentX = AlignmentX.Right;
            flap3.flap_Background_Image.AlignmentY = AlignmentY.Top;
            flap4.flap_Background_Image.AlignmentX = AlignmentX.Left;
            flap4.flap_Background_Image.AlignmentY = AlignmentY.Center;
            flap5.flap_Background_Image.AlignmentX = AlignmentX.Center;
            flap5.flap_Background_Image.AlignmentY = AlignmentY.Center;
            flap6.flap_Background_Image.AlignmentX = AlignmentX.Right;
            flap6.flap_Background_Image.AlignmentY = AlignmentY.Center;
            flap7.flap_Background_Image.AlignmentX = AlignmentX.Left;
            flap7.flap_Background_Image.AlignmentY = AlignmentY.Bottom;
            flap8.flap_Background_Image.AlignmentX = AlignmentX.Center;
            flap8.flap_Background_Image.AlignmentY = AlignmentY.Bottom;
            flap9.flap_Background_Image.AlignmentX = AlignmentX.Right;
            flap9.flap_Background_Image.AlignmentY = AlignmentY.Bottom;

            flapImage[0] = flap1.flap_Background_Image;
            flapImage[1] = flap2.flap_Background_Image;
            flapImage[2] = flap3.flap_Background_Image;
            flapImage[3] = flap4.flap_Background_Image;
            flapImage[4] = flap5.flap_Background_Image;
            flapImage[5] = flap6.flap_Background_Image;
            flapImage[6] = flap7.flap_Background_Image;
            flapImage[7] = flap8.flap_Background_Image;
            flapImage[8] = flap9.flap_Background_Image;    

            //Flap Buttons Array
            flapButton[0] = flap1_Button;
            flapButton[1] = flap2_Button;
            flapButton[2] = flap3_Button;
            flapButton[3] = flap4_Button;
            flapButton[4] = flap5_Button;
            flapButton[5] = flap6_Button;
            flapButton[6] = flap7_Button;
            flapButton[7] = flap8_Button;
            flapButton[8] = flap9_Button;

            //Flap Text Animation:
            flapTextAnimation[0] = flap1_TextAnimation;
            flapTextAnimation[1] = flap2_TextAnimation;
            flapTextAnimation[2] = flap3_TextAnimation;
            flapTextAnimation[3] = flap4_TextAnimation;
            flapTextAnimation[4] = flap5_TextAnimation;
            flapTextAnimation[5] = flap6_TextAnimation;
            flapTextAnimation[6] = flap7_TextAnimation;
            flapTextAnimation[7] = flap8_TextAnimation;
            flapTextAnimation[8] = flap9_TextAnimation;

            //Set course background:
            var mediaQuery = from x in gameDocument.Descendants("media")
                          select x;
            if (mediaQuery != null)
            {
                // First throws InvalidOperationException when the game XML has no media element;
                // only the first element's uri attribute is used.
                gstring_media_path = mediaQuery.First().Attribute("uri").Value;                
                // new Uri(string) needs an absolute address, so coursePath followed by the media
                // uri must form one, or the constructor throws.
                string imageUri = coursePath + "" + gstring_media_path;
                BitmapImage courseBackgroundBitmap = new BitmapImage(new Uri(imageUri));
                if (courseBackgroundBitmap != null)
                {
                    // One bitmap feeds all nine tile brushes and the background image behind them.
                    for (int i = 0; i < 9; i++)
                    {
                        flapImage[i].ImageSource = courseBackgroundBitmap;
                    }
                    background.Source = courseBackgroundBitmap;
                 }
            }

            var numberQuery = from x in gameDocument.Descendants("number")
                          select x.Value;
            // Only the first number element counts, and First throws when there is none. When its
            // text is empty, the default of one turn stays and gstring_turns_left stays empty.
            // Non-numeric text makes Convert.ToInt32 throw FormatException.
            if (!string.IsNullOrEmpty(numberQuery.First()))
            {
                gstring_turns_left = numberQuery.First();
                num_TurnsLeft = Convert.ToInt32(gstring_turns_left);
            }

            // Strings must load before the captions below are built, because those captions
            // concatenate gstring_tile, gstring_hyphen and the submit prefixes.
            UpdateGlobalStrings();
            LoadTileDataCollection();

            // Numbers each line from 1. Row indexes 0-2 give i+1, that is 1-3. Column indexes 3-5
            // give i-2, also 1-3, so index 4 reads as column 2.
            for (int i = 0; i < 6; i++)
            {
                if (submitTextButton[i].Name.StartsWith("row"))
                {
                    submitTextButton[i].Content = gstring_submitRow + (i+1).ToString();
                }
                else if (submitTextButton[i].Name.StartsWith("col"))
                {
                    submitTextButton[i].Content = gstring_submitColumn + (i-2).ToString();
                }
            }            

            for (int i = 0; i < 9; i++)
            {
                // Next(2) returns 0 or 1, so each tile independently starts on its true or false
                // text with even odds.
                int x = randomNumber.Next(2);
                if (x == 0)
                {
                    flapText[i].Text = tileTrueValueCollection[i];
                    // The button caption mirrors the tile text; for example, tile 3 showing its
                    // true value reads gstring_tile + "3" + gstring_hyphen + that text.
                    flapButton[i].Content = gstring_tile + (i + 1).ToString() + gstring_hyphen + tileTrueValueCollection[i];
                    tileStatusCollection[i] = true;
                }
                else if (x == 1)
                {
                    flapText[i].Text = tileFalseValueCollection[i];
                    flapButton[i].Content = gstring_tile + (i + 1).ToString() + gstring_hyphen + tileFalseValueCollection[i];
                    tileStatusCollection[i] = false;
                }

                // Every tile starts armed, so its first click swaps the text.
                flag_Tile_Animation[i] = true;
            }

            // The buttons stay disabled until each_Tick finishes the startup sweep.
            disableTabbing();
            rotation.Stop();
        }

        /// <summary>
        /// The button on the question overlay; StartGame also hides that overlay.
        /// </summary>
        private void btn_startGame_Click(object sender, RoutedEventArgs e)
        {
            StartGame();
        }

        //Animation Timer Tick Methods
        public void each_Tick(object sender, EventArgs e)
        {
            // Worked through: tick 0 lights mask 0, tick 1 clears it and moves on to mask 1, and
            // so on until tick 11 clears mask 5 and sets maskCount to 6. Tick 12 then stops the
            // timer. At the 100 ms interval, each submit button stays lit for one tick, rows first
            // and then columns.
            if (maskCount < 6)
            {
                if (animationCount % 2 != 0)
                {
                    disableMask(maskCount);
                    maskCount++;
                }
                else if (animationCount % 2 == 0)
                {
                    // Even ticks light the current mask without advancing, so the next odd tick
                    // clears that same mask.
                    enableMask(maskCount);
                }
                animationCount++;
            }
            else
            {
                // Ending the sweep clears the startup flag, so mouse movement resets highlights
                // again, and it enables the tile and submit buttons.
                animationTimer.Stop();
                flag_Startup_Animation = false;
                enableTabbing();
            }
        }
       
        //Flap animations completed methods
        private void flap1_TextAnimation_Completed(object sender, EventArgs e)
        {
            // Each of these nine handlers re-arms one tile for a text swap once its text animation
            // ends; the array index is the tile number minus one.
            flag_Tile_Animation[0] = true;
        }

        private void flap2_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[1] = true;
        }

        private void flap3_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[2] = true;
        }

        private void flap4_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[3] = true;
        }

        private void flap5_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[4] = true;
        }

        private void flap6_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[5] = true;
        }

        private void flap7_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[6] = true;
        }

        private void flap8_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[7] = true;
        }

        private void flap9_TextAnimation_Completed(object sender, EventArgs e)
        {
            flag_Tile_Animation[8] = true;
        }

        //Tile Flap Clicked Methods

        private void flap_Mask_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Mouse clicks on a tile's mask and clicks on the tile's button both go through
            // flap_Clicked with the element's name; the digit after "flap" selects the tile.
            Rectangle r = (Rectangle)sender;
            flap_Clicked(r.Name);
        }

        //Submit Button click related methods
        private void button_Rect_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering over a submit rectangle lights the button the same way keyboard focus does.
            Rectangle r = (Rectangle)sender;
            button_MouseOver(r.Name);
        }

        /// <summary>
        /// Leaving the rectangle restores the unlit look.
        /// </summary>
        private void button_Rect_MouseLeave(object sender, MouseEventArgs e)
        {
            Rectangle r = (Rectangle)sender;
            button_Released(r.Name);
        }

        /// <summary>
        /// A mouse click on the rectangle submits the line, as clicking its text button does.
        /// </summary>
        private void button_Rect_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            Rectangle r = (Rectangle)sender;
            button_Clicked(r.Name);
        }

        //Controls click related methods
        private void resetButton_Click(object sender, RoutedEventArgs e)
        {
            // Reachable after gameOverUnsuccessfully shows the reset panel. It hides that panel,
            // collapses the shadow and sets the shadow's opacity back to 0.4 after the failure set
            // it to 0.001. It then re-enables every button at once, without replaying the startup
            // sweep.
            reset.Visibility = Visibility.Collapsed;
            gameShadow.Visibility = Visibility.Collapsed;
            gameShadow.Opacity = 0.4;
            enableTabbing();

            // Restores all six submit buttons, including lines cleared before the failure. Masks
            // go transparent and behind the buttons, paths take the normal fill, and back ellipses
            // are hidden again.
            for (int i = 0; i < 6; i++)
            {
                submitTextButton[i].Visibility = Visibility.Visible;
                submitButtonRect[i].Visibility = Visibility.Visible;
                maskCollection[i].Visibility = Visibility.Visible;
                maskCollection[i].Opacity = 0;
                Canvas.SetZIndex(maskCollection[i], 0);
                submitPath[i].Fill = new SolidColorBrush(Color.FromArgb(255, 25, 74, 132));
                submitButton[i].Visibility = Visibility.Visible;
                Canvas.SetZIndex(submitButtonBack[i], 0);
                submitButtonBack[i].Opacity = 0;
            }

            // Reloads the starting count from the saved XML text, falling back to one turn as on
            // first load.
            if (!string.IsNullOrEmpty(gstring_turns_left))
            {
                num_TurnsLeft = Convert.ToInt32(gstring_turns_left);
            }
            else
            {
                num_TurnsLeft = 1;
            }

            turns_Left.Text = num_TurnsLeft.ToString();           

            // Shows every tile again with its mask at 0.001, which is below the 0.3 threshold
            // flap_Clicked tests. It then redeals true or false text at random, exactly as
            // UserControl_Loaded does.
            for (int i = 0; i < 9; i++){
                flap[i].Visibility = Visibility.Visible;
                flapMask[i].Visibility = Visibility.Visible;
                flapMask[i].Opacity = 0.001;
                flapButton[i].Visibility = Visibility.Visible;
                flapText[i].Visibility = Visibility.Visible;
                
                int x = randomNumber.Next(2);
                if (x == 0)
                {
                    flapText[i].Text = tileTrueValueCollection[i];
                    flapButton[i].Content = gstring_tile + (i + 1).ToString() + gstring_hyphen + tileTrueValueCollection[i];
                    tileStatusCollection[i] = true;
                }
                else if (x == 1)
                {
                    flapText[i].Text = tileFalseValueCollection[i];
                    flapButton[i].Content = gstring_tile + (i + 1).ToString() + gstring_hyphen + tileFalseValueCollection[i];
                    tileStatusCollection[i] = false;
                }

                flag_Tile_Animation[i] = true;
            }            
        }

        /// <summary>
        /// Only hides the success panel; input stays disabled, because gameOverSuccessfully already
        /// disabled it.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            congrats.Visibility = Visibility.Collapsed;
        }

        //Tabbing related methods
        private void flap_Button_GotFocus(object sender, RoutedEventArgs e)
        {
            // Tile buttons are named like flap5_Button, so Substring(4, 1) is "5" and the border
            // index is 4. This border marks keyboard focus, and the KeyDown handlers act only
            // while it is visible.
            Button b = (Button)sender;
            flapBorder[Convert.ToInt32(b.Name.Substring(4, 1))-1].Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Hides the same border, found the same way.
        /// </summary>
        private void flap_Button_LostFocus(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            flapBorder[Convert.ToInt32(b.Name.Substring(4, 1))-1].Visibility = Visibility.Collapsed;
        }


        /// <summary>
        /// Keyboard focus on a submit button lights it as a hover would. For rowButton2_TextButton
        /// the character at index 9 is "2", which gives border 1. For colButton2_TextButton it
        /// gives 2 + 2 = 4, matching the rows-then-columns order.
        /// </summary>
        private void submit_TextButton_GotFocus(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            button_MouseOver(b.Name);
            if (b.Name.StartsWith("row"))
            {
                submitBorder[Convert.ToInt32(b.Name.Substring(9, 1))-1].Visibility = Visibility.Visible;
            }
            else if (b.Name.StartsWith("col"))
            {
                submitBorder[Convert.ToInt32(b.Name.Substring(9, 1))+2].Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Losing focus unlights the button and hides the border found by the same arithmetic.
        /// </summary>
        private void submit_TextButton_LostFocus(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            button_Released(b.Name);
            if (b.Name.StartsWith("row"))
            {
                submitBorder[Convert.ToInt32(b.Name.Substring(9, 1))-1].Visibility = Visibility.Collapsed;
            }
            else if (b.Name.StartsWith("col"))
            {
                submitBorder[Convert.ToInt32(b.Name.Substring(9, 1))+2].Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A Click on a tile button, from keyboard as well as mouse, is handled exactly like a
        /// click on the tile's mask.
        /// </summary>
        private void flap_Button_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            flap_Clicked(b.Name);
        }

        /// <summary>
        /// A Click on a submit text button goes the same way as a click on its rectangle.
        /// </summary>
        private void submit_TextButton_Click(object sender, RoutedEventArgs e)
        {
            Button b = (Button)sender;
            button_Clicked(b.Name);
        }

        //Other methods:
        private void main_MouseMove(object sender, MouseEventArgs e)
        {
            // After the sweep, any mouse movement hides the focus borders and unlights the submit
            // buttons, so keyboard cues disappear once the mouse is used. During the sweep this
            // step is skipped, because collapseTabBorders would zero the opacity of the mask the
            // sweep has just lit.
            if (!flag_Startup_Animation)
            {
                collapseTabBorders();
            }
        }

        /// <summary>
        /// Runs when the 250 ms delay storyboard ends: stops the spinner, shows the game, then
        /// either shows the question or starts play directly.
        /// </summary>
        private void Timer_Completed(object sender, EventArgs e)
        {
            rotation.Stop();
            aniCanvas.Visibility = Visibility.Collapsed;
            gameCanvas.Visibility = Visibility.Visible;

            GetInstructionText();
        }

        //Flap Button Navigation KeyDown Event Method
        private void flap1_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow keys act only while this tile's focus border is visible, that is, after focus
            // arrived through GotFocus and no mouse movement has hidden it since. Up and Left
            // leave the grid for the column 1 and row 1 buttons. Down and Right move to the
            // nearest enabled tile.
            if (flap1_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            colButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            // Tiles of a cleared row or column are disabled, so the search skips
                            // over them; if tiles 4 and 7 are both disabled, Down does nothing.
                            if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (flap7_Button.IsEnabled)
                            {
                                flap7_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            rowButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (flap3_Button.IsEnabled)
                            {
                                flap3_Button.Focus();
                                break;
                            }
                            break;
                        }
                }
            }
        }

        private void flap2_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Top middle tile. Up goes to the column 2 button and Right goes to tile 3. Left tries
            // tile 1 and falls back to the row 1 button when that tile is disabled.
            if (flap2_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            colButton2_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap8_Button.IsEnabled)
                            {
                                flap8_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (rowButton1_TextButton.IsEnabled)
                            {
                                rowButton1_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            flap3_Button.Focus();
                            break;
                        }
                }
            }
        }

        private void flap3_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Top right tile. Right does nothing. Left searches tiles 2 and then 1 before falling
            // back to the row 1 button. Down searches tiles 6 and then 9.
            if (flap3_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            colButton3_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            if (flap6_Button.IsEnabled)
                            {
                                flap6_Button.Focus();
                                break;
                            }
                            else if (flap9_Button.IsEnabled)
                            {
                                flap9_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (rowButton1_TextButton.IsEnabled)
                            {
                                rowButton1_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            break;
                        }
                }
            }
        }

        private void flap4_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Middle left tile. Up searches tile 1 and then the column 1 button, Down goes to tile
            // 7, and Left goes to the row 2 button.
            if (flap4_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (colButton1_TextButton.IsEnabled)
                            {
                                colButton1_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            flap7_Button.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            rowButton2_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap6_Button.IsEnabled)
                            {
                                flap6_Button.Focus();
                                break;
                            }
                            break;
                        }
                }
            }
        }

        private void flap5_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Centre tile. Up searches tile 2 and then the column 2 button, and Left searches tile
            // 4 and then the row 2 button. Down goes to tile 8 and Right to tile 6.
            if (flap5_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (colButton2_TextButton.IsEnabled)
                            {
                                colButton2_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            flap8_Button.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (rowButton2_TextButton.IsEnabled)
                            {
                                rowButton2_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            flap6_Button.Focus();
                            break;
                        }
                }
            }
        }

        private void flap6_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Middle right tile. Right does nothing. Left searches tiles 5 and 4 before the row 2
            // button, and Up searches tile 3 before the column 3 button.
            if (flap6_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap3_Button.IsEnabled)
                            {
                                flap3_Button.Focus();
                                break;
                            }
                            else if (colButton3_TextButton.IsEnabled)
                            {
                                colButton3_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            flap9_Button.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (rowButton2_TextButton.IsEnabled)
                            {
                                rowButton2_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            break;
                        }
                }
            }
        }

        private void flap7_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Bottom left tile. Down does nothing. Up searches tiles 4 and 1 before the column 1
            // button, Left goes to the row 3 button, and Right searches tiles 8 and then 9.
            if (flap7_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (colButton1_TextButton.IsEnabled)
                            {
                                colButton1_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            break;
                        }
                    case Key.Left:
                        {
                            rowButton3_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap8_Button.IsEnabled)
                            {
                                flap8_Button.Focus();
                                break;
                            }
                            else if (flap9_Button.IsEnabled)
                            {
                                flap9_Button.Focus();
                                break;
                            }
                            break;
                        }
                }
            }
        }

        private void flap8_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Bottom middle tile. Down does nothing. Up searches tiles 5 and 2 before the column 2
            // button, Left searches tile 7 before the row 3 button, and Right goes to tile 9.
            if (flap8_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (colButton2_TextButton.IsEnabled)
                            {
                                colButton2_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap7_Button.IsEnabled)
                            {
                                flap7_Button.Focus();
                                break;
                            }
                            else if (rowButton3_TextButton.IsEnabled)
                            {
                                rowButton3_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            flap9_Button.Focus();
                            break;
                        }
                }
            }
        }

        private void flap9_Button_KeyDown(object sender, KeyEventArgs e)
        {
            // Bottom right tile. Down and Right do nothing. Up searches tiles 6 and 3 before the
            // column 3 button, and Left searches tiles 8 and 7 before the row 3 button.
            if (flap9_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            if (flap6_Button.IsEnabled)
                            {
                                flap6_Button.Focus();
                                break;
                            }
                            else if (flap3_Button.IsEnabled)
                            {
                                flap3_Button.Focus();
                                break;
                            }
                            else if (colButton3_TextButton.IsEnabled)
                            {
                                colButton3_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Down:
                        {
                            break;
                        }
                    case Key.Left:
                        {
                            if (flap8_Button.IsEnabled)
                            {
                                flap8_Button.Focus();
                                break;
                            }
                            else if (flap7_Button.IsEnabled)
                            {
                                flap7_Button.Focus();
                                break;
                            }
                            else if (rowButton3_TextButton.IsEnabled)
                            {
                                rowButton3_TextButton.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Right:
                        {
                            break;
                        }
                }
            }

        }

        //Submit Button Navigation KeyDown Event Method
        private void rowButton1_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Row buttons sit on the left edge, so Left does nothing. Up and Down step between row
            // buttons, and Up from row 1 reaches the column 1 button. Right enters the row at its
            // first enabled tile, and does nothing when the whole row is disabled.
            if (rowbutton1_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            colButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            rowButton2_TextButton.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (flap3_Button.IsEnabled)
                            {
                                flap3_Button.Focus();
                                break;
                            }

                            break;
                        }
                }
            }
        }

        private void rowButton2_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Row 2: Up and Down reach the neighbouring row buttons, and Right searches tiles 4, 5
            // and 6 in turn.
            if (rowbutton2_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            rowButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            rowButton3_TextButton.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap6_Button.IsEnabled)
                            {
                                flap6_Button.Focus();
                                break;
                            }
                            break;
                        }
                }
            }
        }

        private void rowButton3_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Row 3: Up goes to row 2, and Down goes to tile 7, the grid's bottom left. Right
            // searches tiles 7, 8 and 9 in turn.
            if (rowbutton3_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            rowButton2_TextButton.Focus();
                            break;
                        }
                    case Key.Down:
                        {
                            flap7_Button.Focus();
                            break;
                        }
                    case Key.Left:
                        {
                            break;
                        }
                    case Key.Right:
                        {
                            if (flap7_Button.IsEnabled)
                            {
                                flap7_Button.Focus();
                                break;
                            }
                            else if (flap8_Button.IsEnabled)
                            {
                                flap8_Button.Focus();
                                break;
                            }
                            else if (flap9_Button.IsEnabled)
                            {
                                flap9_Button.Focus();
                                break;
                            }
                            break;
                        }
                }
            }
        }

        private void colButton1_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Column buttons sit along the top, so Up does nothing. Left from column 1 reaches the
            // row 1 button and Right steps to column 2. Down enters the column at its first
            // enabled tile, searching tiles 1, 4 and 7.
            if (colButton1_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            break;
                        }
                    case Key.Down:
                        {
                            if (flap1_Button.IsEnabled)
                            {
                                flap1_Button.Focus();
                                break;
                            }
                            else if (flap4_Button.IsEnabled)
                            {
                                flap4_Button.Focus();
                                break;
                            }
                            else if (flap7_Button.IsEnabled)
                            {
                                flap7_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            rowButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            colButton2_TextButton.Focus();
                            break;
                        }
                }
            }
        }

        private void colButton2_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Column 2: Left and Right reach the neighbouring column buttons, and Down searches
            // tiles 2, 5 and 8 in turn.
            if (colButton2_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            break;
                        }
                    case Key.Down:
                        {
                            if (flap2_Button.IsEnabled)
                            {
                                flap2_Button.Focus();
                                break;
                            }
                            else if (flap5_Button.IsEnabled)
                            {
                                flap5_Button.Focus();
                                break;
                            }
                            else if (flap8_Button.IsEnabled)
                            {
                                flap8_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            colButton1_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            colButton3_TextButton.Focus();
                            break;
                        }
                }
            }
        }

        private void colButton3_TextButton_KeyDown(object sender, KeyEventArgs e)
        {
            // Column 3: Left goes to column 2 and Right drops to tile 3. Down searches tiles 3, 6
            // and 9 in turn.
            if (colButton3_Border.Visibility == Visibility.Visible)
            {
                switch (e.Key)
                {
                    case Key.Up:
                        {
                            break;
                        }
                    case Key.Down:
                        {
                            if (flap3_Button.IsEnabled)
                            {
                                flap3_Button.Focus();
                                break;
                            }
                            else if (flap6_Button.IsEnabled)
                            {
                                flap6_Button.Focus();
                                break;
                            }
                            else if (flap9_Button.IsEnabled)
                            {
                                flap9_Button.Focus();
                                break;
                            }
                            break;
                        }
                    case Key.Left:
                        {
                            colButton2_TextButton.Focus();
                            break;
                        }
                    case Key.Right:
                        {
                            flap3_Button.Focus();
                            break;
                        }
                }
            }
        }        

        //List of related methods here:
        private void enableTabbing()
        {
            // Enables all nine tile buttons and all six submit buttons, so they take keyboard
            // focus and clicks again. It does not look at which lines were cleared.
            for (int i = 0; i < 9; i++)
            {
                flapButton[i].IsEnabled = true;
            }

            for (int i = 0; i < 6; i++)
            {
                submitTextButton[i].IsEnabled = true;
            }
        }

        /// <summary>
        /// Disables all fifteen buttons. Used before the startup sweep and after either ending of a
        /// round.
        /// </summary>
        private void disableTabbing()
        {
            for (int i = 0; i < 9; i++)
            {
                flapButton[i].IsEnabled = false;
            }

            for (int i = 0; i < 6; i++)
            {
                submitTextButton[i].IsEnabled = false;
            }
        }

        /// <summary>
        /// Hides every focus border and returns all six submit buttons to their unlit look: z-index
        /// 0, a transparent mask and the normal path fill. It does this whatever state hover or
        /// focus left them in.
        /// </summary>
        private void collapseTabBorders()
        {
            for (int i = 0; i < 9; i++)
            {
                if (flapBorder[i].Visibility == Visibility.Visible)
                {
                    flapBorder[i].Visibility = Visibility.Collapsed;
                }
            }

            for (int i=0;i<6;i++)
            {
                if (submitBorder[i].Visibility == Visibility.Visible)
                {
                    submitBorder[i].Visibility = Visibility.Collapsed;
                }
                Canvas.SetZIndex(submitButton[i], 0);
                Canvas.SetZIndex(maskCollection[i], 0);
                maskCollection[i].Opacity = 0;
                submitPath[i].Fill = new SolidColorBrush(Color.FromArgb(255, 25, 74, 132));
            }
        }

        /// <summary>
        /// Decodes four entity references. &amp;amp; goes last, so a doubly encoded text such as
        /// "&amp;amp;lt;" becomes the literal "&amp;lt;" rather than "&lt;".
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
        /// Gathers tile texts from every list element nested inside another list. Each child's
        /// first attribute must read "true" or "false"; other values are skipped, and a child with
        /// no attributes throws. Empty text is stored as "undefined", so a blank entry still holds
        /// its tile's position. Entries are appended, so the i-th true child and the i-th false
        /// child in document order both belong to tile i.
        /// </summary>
        private void LoadTileDataCollection()
        {
            var querry = from x in gameDocument.Descendants("list").Descendants("list")
                         select x;

            foreach (XElement x in querry)
            {
                foreach (XElement e in x.Elements())
                {
                    if (e.FirstAttribute.Value == "true")
                    {
                        if (!string.IsNullOrEmpty(e.Value))
                        {
                            tileTrueValueCollection.Add(e.Value);
                        }
                        else
                        {
                            tileTrueValueCollection.Add("undefined");
                        }
                    }
                    else if (e.FirstAttribute.Value == "false")
                    {
                        if (!string.IsNullOrEmpty(e.Value))
                        {
                            tileFalseValueCollection.Add(e.Value);
                        }
                        else
                        {
                            tileFalseValueCollection.Add("undefined");
                        }
                    }
                }
            }            
        }

        /// <summary>
        /// Lights a submit mask for the sweep: raised to z-index 1 at opacity 0.4.
        /// </summary>
        private void enableMask(int maskIndex)
        {
            Canvas.SetZIndex(maskCollection[maskIndex], 1);
            maskCollection[maskIndex].Opacity = 0.4;
        }

        /// <summary>
        /// Returns the mask to z-index 0 and full transparency.
        /// </summary>
        private void disableMask(int maskIndex)
        {
            Canvas.SetZIndex(maskCollection[maskIndex], 0);
            maskCollection[maskIndex].Opacity = 0;
        }

        /// <summary>
        /// Stop before Play restarts the hover sound from its beginning. The name maps to the
        /// submit index as rowButtonN to N-1 and colButtonN to N+2, then the button and mask are
        /// raised, the mask shows at 0.35 and the path takes the highlight fill. A name with
        /// neither prefix falls back to index 0.
        /// </summary>
        private void button_MouseOver(string buttonName)
        {
            int buttonIndex = 0;
            mouseOverSound.Stop();
            mouseOverSound.Play();
            if (buttonName.StartsWith("row"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) - 1;
            }
            else if (buttonName.StartsWith("col"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) + 2;
            }

            Canvas.SetZIndex(submitButton[buttonIndex], 1);
            Canvas.SetZIndex(maskCollection[buttonIndex], 1);
            maskCollection[buttonIndex].Opacity = 0.35;
            submitPath[buttonIndex].Fill = new SolidColorBrush(Color.FromArgb(255, 255, 157, 9));
        }

        /// <summary>
        /// Reverses button_MouseOver, using the same index mapping and no sound.
        /// </summary>
        private void button_Released(string buttonName)
        {
            int buttonIndex = 0;
            if (buttonName.StartsWith("row"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) - 1;
            }
            else if (buttonName.StartsWith("col"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) + 2;
            }

            Canvas.SetZIndex(submitButton[buttonIndex], 0);
            Canvas.SetZIndex(maskCollection[buttonIndex], 0);
            maskCollection[buttonIndex].Opacity = 0;
            submitPath[buttonIndex].Fill = new SolidColorBrush(Color.FromArgb(255, 25, 74, 132));
        }

        /// <summary>
        /// For flap7_Mask or flap7_Button, the digit at index 4 gives tile index 6.
        /// </summary>
        private void flap_Clicked(string flapName)
        {
            int tileIndex = Convert.ToInt32(flapName.Substring(4, 1)) - 1;
            // Stopping first makes the click sound restart even if an earlier click is still
            // playing.
            tileClickSound.Stop();
            tileClickSound.Play();
            collapseTabBorders();
            // Both flip animations restart on every click, even while the text swap is locked.
            flapAnimation[tileIndex].Begin();
            flapTextAnimation[tileIndex].Begin();
            // A turn is spent only when the mask's opacity is above 0.3. The mask is then set to 0
            // whichever way this test went.
            if (flapMask[tileIndex].Opacity > 0.3)
            {
                num_TurnsLeft--;
                turns_Left.Text = num_TurnsLeft.ToString();
                checkForGameOver();
            }
            flapMask[tileIndex].Opacity = 0;

            // Swaps the text at most once per animation; the tile's TextAnimation_Completed
            // handler re-arms it. The status and the button caption follow the shown text, so a
            // tile showing its true text switches to its false text with status false.
            if (flag_Tile_Animation[tileIndex])
            {
                flag_Tile_Animation[tileIndex] = false;

                if (tileStatusCollection[tileIndex])
                {
                    flapText[tileIndex].Text = tileFalseValueCollection[tileIndex];
                    flapButton[tileIndex].Content = gstring_tile + (tileIndex + 1).ToString() + gstring_hyphen + tileFalseValueCollection[tileIndex];
                    tileStatusCollection[tileIndex] = false;
                }
                else if (!tileStatusCollection[tileIndex])
                {
                    flapText[tileIndex].Text = tileTrueValueCollection[tileIndex];
                    flapButton[tileIndex].Content = gstring_tile + (tileIndex + 1).ToString() + gstring_hyphen + tileTrueValueCollection[tileIndex];
                    tileStatusCollection[tileIndex] = true;
                }
            }
            
        }

        /// <summary>
        /// Submits a row or column. A submit button that is already collapsed, because its line was
        /// cleared or the round was won, is ignored and costs no turn.
        /// </summary>
        private void button_Clicked(string buttonName)
        {
            collapseTabBorders();

            bool flag_AllTrue = true;
            int lineNumber = 0;
            int buttonIndex = 0;

            if (buttonName.StartsWith("row"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) - 1;
            }
            else if (buttonName.StartsWith("col"))
            {
                buttonIndex = Convert.ToInt32(buttonName.Substring(9, 1)) + 2;
            }

            if (submitButton[buttonIndex].Visibility == Visibility.Visible)
            {
                // The turn is spent before the line is judged, so a correct submission costs one
                // too.
                num_TurnsLeft--;
                turns_Left.Text = num_TurnsLeft.ToString();
                // The first nine characters of the mask's name, rowButton or colButton, choose the
                // check.
                switch (maskCollection[buttonIndex].Name.Substring(0, 9))
                {
                    case "rowButton":
                        {
                            flag_AllTrue = true;
                            // lineNumber + (lineNumber - 1) * 2 + i - 1 equals 3 * (lineNumber -
                            // 1) + i. For example, row 2 (buttonIndex 1) covers tiles 3, 4 and 5.
                            // Every tile still false gets its mask opacity set to 0.3 and fails
                            // the row.
                            lineNumber = buttonIndex + 1;
                            for (int i = 0; i < 3; i++)
                            {
                                if (!tileStatusCollection[(lineNumber + (lineNumber - 1) * 2 + i - 1)])
                                {
                                    flapMask[(lineNumber + (lineNumber - 1) * 2 + i - 1)].Opacity = 0.3;
                                    flag_AllTrue = false;
                                }
                            }

                            // A correct row takes the button and its three tiles out of play and
                            // shows the button's back ellipse. The disabled tile buttons are then
                            // skipped by arrow navigation.
                            if (flag_AllTrue)
                            {
                                submitTextButton[buttonIndex].IsEnabled = false;
                                submitTextButton[buttonIndex].Visibility = Visibility.Collapsed;
                                submitButtonRect[buttonIndex].Visibility = Visibility.Collapsed;
                                correctSelectionSound.Stop();
                                correctSelectionSound.Play();

                                for (int i = 0; i < 3; i++)
                                {
                                    flapButton[(lineNumber + (lineNumber - 1) * 2 + i - 1)].IsEnabled = false;

                                    flap[(lineNumber + (lineNumber - 1) * 2 + i - 1)].Visibility = Visibility.Collapsed;
                                    flapMask[(lineNumber + (lineNumber - 1) * 2 + i - 1)].Visibility = Visibility.Collapsed;
                                    flapButton[(lineNumber + (lineNumber - 1) * 2 + i - 1)].Visibility = Visibility.Collapsed;
                                    flapText[(lineNumber + (lineNumber - 1) * 2 + i - 1)].Visibility = Visibility.Collapsed;
                                    submitButton[buttonIndex].Visibility = Visibility.Collapsed;
                                    maskCollection[buttonIndex].Visibility = Visibility.Collapsed;
                                    Canvas.SetZIndex(submitButtonBack[buttonIndex], 1);
                                    submitButtonBack[buttonIndex].Opacity = 1;
                                }
                            }
                            else if (!flag_AllTrue)
                            {
                                wrongSelectionSound.Stop();
                                wrongSelectionSound.Play();
                            }
                            // Checked after either outcome: a failed guess can use up the last
                            // turn, and a correct one can clear the board.
                            checkForGameOver();
                            break;
                        }
                    case "colButton":
                        {
                            flag_AllTrue = true;
                            // buttonIndex 3-5 gives lineNumber 1-3, and lineNumber + i * 3 - 1
                            // walks down the column. For example, column 2 (buttonIndex 4) covers
                            // tiles 1, 4 and 7.
                            lineNumber = buttonIndex - 2;
                            for (int i = 0; i < 3; i++)
                            {
                                if (!tileStatusCollection[(lineNumber + i * 3 - 1)])
                                {
                                    flapMask[(lineNumber + i * 3 - 1)].Opacity = 0.3;
                                    flag_AllTrue = false;
                                }
                            }
                            // A correct column is removed from play in the same way a correct row
                            // is.
                            if (flag_AllTrue)
                            {
                                submitTextButton[buttonIndex].IsEnabled = false;
                                submitTextButton[buttonIndex].Visibility = Visibility.Collapsed;
                                submitButtonRect[buttonIndex].Visibility = Visibility.Collapsed;
                                correctSelectionSound.Stop();
                                correctSelectionSound.Play();

                                for (int i = 0; i < 3; i++)
                                {
                                    flapButton[(lineNumber + i * 3 - 1)].IsEnabled = false;

                                    flap[(lineNumber + i * 3 - 1)].Visibility = Visibility.Collapsed;
                                    flapMask[(lineNumber + i * 3 - 1)].Visibility = Visibility.Collapsed;
                                    flapButton[(lineNumber + i * 3 - 1)].Visibility = Visibility.Collapsed;
                                    flapText[(lineNumber + i * 3 - 1)].Visibility = Visibility.Collapsed;
                                    submitButton[buttonIndex].Visibility = Visibility.Collapsed;
                                    maskCollection[buttonIndex].Visibility = Visibility.Collapsed;
                                    Canvas.SetZIndex(submitButtonBack[buttonIndex], 1);
                                    submitButtonBack[buttonIndex].Opacity = 1;
                                }
                            }
                            else if (!flag_AllTrue)
                            {
                                wrongSelectionSound.Stop();
                                wrongSelectionSound.Play();
                            }
                            checkForGameOver();
                            break;
                        }
                }

            }
        }

        /// <summary>
        /// Success is tested first, so clearing the last line with the final turn still wins. With
        /// one turn left, a correct last submission drops the count to 0, but every tile is already
        /// collapsed. Failure needs the count to equal exactly zero.
        /// </summary>
        private void checkForGameOver()
        {
            bool flag_GameOver = true;

            for (int i = 0; i < 9; i++)
            {
                if (flap[i].Visibility != Visibility.Collapsed)
                {
                    flag_GameOver = false;
                }
            }

            if (flag_GameOver)
            {
                gameOverSuccessfully();
            }
            else if (num_TurnsLeft == 0)
            {
                gameOverUnsuccessfully();
            }
        }

        /// <summary>
        /// Disables input, plays the end sound and hides flapConatiner and all six submit controls.
        /// It shows each button's back ellipse, the congratulation texts and the OK button.
        /// </summary>
        private void gameOverSuccessfully()
        {
            disableTabbing();
            gameOverSound.Stop();
            gameOverSound.Play();
            okButton.Visibility = Visibility.Visible;
            flapConatiner.Visibility = Visibility.Collapsed;
            congrats.Visibility = Visibility.Visible;
            for (int i = 0; i < 6; i++)
            {
                submitButton[i].Visibility = Visibility.Collapsed;
                submitTextButton[i].Visibility = Visibility.Collapsed;
                submitButtonRect[i].Visibility = Visibility.Collapsed;
                maskCollection[i].Visibility = Visibility.Collapsed;
                Canvas.SetZIndex(submitButtonBack[i], 1);
                submitButtonBack[i].Opacity = 1;
            }
            background.Visibility = Visibility.Visible;
            congratulation_Text.Visibility = Visibility.Visible;
            congratulation_Text_Shadow.Visibility = Visibility.Visible;
            gameCompleted_Text.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Disables input and shows the reset panel. Submit texts and masks are hidden and paths
        /// unlit, while the tiles stay visible. The shadow is shown at 0.001 opacity, and
        /// resetButton_Click collapses it again.
        /// </summary>
        private void gameOverUnsuccessfully()
        {
            disableTabbing();

            reset.Visibility = Visibility.Visible;
            for (int i = 0; i < 6; i++)
            {
                submitTextButton[i].Visibility = Visibility.Collapsed;
                submitButtonRect[i].Visibility = Visibility.Collapsed;
                maskCollection[i].Visibility = Visibility.Collapsed;
                submitPath[i].Fill = new SolidColorBrush(Color.FromArgb(255, 25, 74, 132));
            }
            gameShadow.Opacity = 0.001;
            gameShadow.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Every descendant of localizedStrings is compared with each known key by its name
        /// attribute, and an element without that attribute throws. Unknown names are ignored and a
        /// repeated name overwrites the earlier value. Only the two button texts, the summary
        /// heading and the OK text pass through ReplaceWithTags before formatting.
        /// </summary>
        private void UpdateGlobalStrings()
        {
            var querry = from x in gstringsDoc.Descendants("localizedStrings").Descendants()
                         select x;

            foreach (XElement x in querry)
            {
                if (x.Attribute("name").Value == "tileGame_turnsLeft")
                {                    
                    // Places the turn counter right after the title text. Its left edge moves
                    // right by the title's ActualWidth after formatting, so a counter at 100
                    // beside a 60-wide title moves to 160.
                    turns_Title.TextAlignment = TextAlignment.Left;
                    gstring_tileGame_turnsLeft = x.Value;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_turnsLeft, turns_Title);
                    double left = Canvas.GetLeft(turns_Left);
                    double width = turns_Title.ActualWidth;
                    double newPosition = left + width;
                    turns_Left.TextAlignment = TextAlignment.Left;
                    Canvas.SetLeft(turns_Left, newPosition);
                    // The count has already been read from the game XML, because this method runs
                    // after that step in UserControl_Loaded.
                    turns_Left.Text = num_TurnsLeft.ToString();
                }

                if (x.Attribute("name").Value == "tileGame_tileGame")
                {
                    gstring_tileGame_gameTitle = x.Value;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_gameTitle, game_Title);
                }

                if (x.Attribute("name").Value == "simulation_ok")
                {
                    gstring_simulation_ok = x.Value;
                    gstring_simulation_ok = ReplaceWithTags(gstring_simulation_ok);
                    parseAndFormat.ParseAndFormatButtonContent(gstring_simulation_ok, okButton);
                }

                if (x.Attribute("name").Value == "tileGame_congratulations")
                {
                    gstring_tileGame_congratulations = x.Value;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_congratulations, congratulation_Text);
                }

                if (x.Attribute("name").Value == "tileGame_completedMessage")
                {
                    gstring_tileGame_completedMessage = x.Value;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_completedMessage, gameCompleted_Text);
                }

                if (x.Attribute("name").Value == "tileGame_gameOver")
                {
                    gstring_tileGame_gameOver = x.Value;
                    gameOver_Text.TextAlignment = TextAlignment.Left;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_gameOver, gameOver_Text);
                }

                if (x.Attribute("name").Value == "tileGame_resetInstruction")
                {
                    gstring_tileGame_resetInstruction = x.Value;
                    resetInstruction_Text.TextAlignment = TextAlignment.Left;
                    parseAndFormat.ParseAndFormatTextBlock(gstring_tileGame_resetInstruction, resetInstruction_Text);
                }

                if (x.Attribute("name").Value == "tileGame_reset")
                {
                    gstring_tileGame_reset = x.Value;
                    gstring_tileGame_reset = ReplaceWithTags(gstring_tileGame_reset);
                    parseAndFormat.ParseAndFormatButtonContent(gstring_tileGame_reset, resetButton); 
                }

                if (x.Attribute("name").Value == "activity_summaryHeading")
                {
                    gstring_summaryHeading = x.Value;
                    gstring_summaryHeading = ReplaceWithTags(gstring_summaryHeading);
                    parseAndFormat.ParseAndFormatTextBlock(gstring_summaryHeading, summaryHeadingTxt);
                }

                if (x.Attribute("name").Value == "activity_summaryButton")
                {
                    gstring_summaryButton = x.Value;
                    gstring_summaryButton = ReplaceWithTags(gstring_summaryButton);
                    parseAndFormat.ParseAndFormatButtonContent(gstring_summaryButton, btn_startGame);
                }

                // These four pieces are stored as they are and used later to build the tile and
                // submit captions.
                if(x.Attribute("name").Value == "tile")
                {
                    gstring_tile = x.Value;
                }

                if (x.Attribute("name").Value == "submit_Column")
                {
                    gstring_submitColumn = x.Value;
                }

                if(x.Attribute("name").Value == "submit_Row" )
                {
                    gstring_submitRow = x.Value;
                }

                if( x.Attribute("name").Value == "hyphen" )
                {
                    gstring_hyphen = x.Value;
                }
            }
        }

        private void GetInstructionText()
        {
            // If the first question element has text, the round waits behind the overlay; if it is
            // empty, play starts at once.
            if (!string.IsNullOrEmpty(gameDocument.Descendants("question").First().Value))
            {
                // Re-reads the serialized document with XmlReader because ReadInnerXml keeps any
                // markup inside question, which XElement.Value would strip. The helper then
                // receives that markup intact.
                StringReader stReader = new StringReader(gameDocument.ToString());
                XmlReader xmlReader = XmlReader.Create(stReader);
                while (xmlReader.Read())
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (xmlReader.Name == "question")
                        {
                            string value = xmlReader.ReadInnerXml();
                            if (!string.IsNullOrEmpty(value))
                            {
                                // Fills the overlay panel; play then begins only when
                                // btn_startGame is clicked. An empty question found later in the
                                // scan starts the game instead.
                                parseAndFormat.ParseAndFormatOverlayText(value, stpContainer);
                            }
                            else
                            {
                                StartGame();
                            }
                        }
                    }
                }
            }
            else
            {
                StartGame();
            }
        }

        /// <summary>
        /// Hides the overlay and shadow and starts the startup sweep. maskCount returns to 0, and a
        /// 100 ms timer drives each_Tick, which enables input once all six masks have been lit and
        /// cleared.
        /// </summary>
        private void StartGame()
        {
            gameShadow.Visibility = Visibility.Collapsed;
            overlayScreen.Visibility = Visibility.Collapsed;
            flag_Startup_Animation = true;
            maskCount = 0;
            animationTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            animationTimer.Tick += new EventHandler(each_Tick);
            animationTimer.Start();
        }

        

    }
}
