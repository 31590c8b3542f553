/*
 * Drives a browser-hosted media page that shows a list of timed key points. Page script hands in
 * three XML strings and a media path through scriptable members. The Loaded handler parses them
 * into localized UI strings, a media source and parallel lists of key-point times and texts, then
 * builds one named canvas per key point by advancing a shared running top position. While media
 * plays, a one-second timer chain refreshes the slider and clock. Marker events, slider drags,
 * arrow keys and key-point clicks each map a time onto the list to highlight the matching entry
 * and scroll to it, while play, pause, stop and mute share one set of methods that keep button
 * visibility, status text and the running flag in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml.Linq;
using System.Xml;
using System.ComponentModel;
using System.Windows.Browser;
using ParseAndFormat;
using System.IO;
using System.Text;
using System.Resources;


namespace MediaWithKeyPoints
{
    public partial class MainPage : UserControl
    {
        /// <summary>
        /// Set from page script; becomes the media element's source when the game definition names
        /// a file ending in wmv.
        /// </summary>
        private string mediaPath = string.Empty;
        private string templateType = string.Empty;
        /// <summary>
        /// Text drawn in the bullet canvas beside each key point, used only when the key points
        /// come from a marker XML file.
        /// </summary>
        private string bulletCharacter = "•";

        //Media Player
        private string media_TotalTime = string.Empty;
        /// <summary>
        /// These strings are filled by LoadGlobalStringValues from the localized strings document,
        /// each from the element whose name attribute equals the field name; a name that is absent
        /// leaves its field empty.
        /// </summary>
        private string media_playingText = string.Empty;
        private string media_stoppedText = string.Empty;
        private string media_pausedText = string.Empty; 
        private string media_playTip = string.Empty;
        private string media_pauseTip = string.Empty;
        private string media_stopTip = string.Empty;
        private string media_muteTip = string.Empty;
        private string media_soundTip = string.Empty;
        private string media_seekTip = string.Empty;
        private string media_KeyPointsHeader = string.Empty; 
        private string media_KeyPointsText = string.Empty;
        //End

        List<string> timeArray = new List<string>();
        /// <summary>
        /// timeArray and valueArray are parallel: entry i holds the time and text of key point i+1,
        /// which is also the number in the KeyCanvas, markerName and btnKeyPoints_ names. After
        /// LoadMarkerData every time is an hh:mm:ss string; in the plain-text case only valueArray
        /// is filled and timeArray stays empty.
        /// </summary>
        List<string> valueArray = new List<string>();

        private XDocument gameDocument;
        private XDocument ccDocument;
        private XDocument gstringsDoc;
        /// <summary>
        /// The readers are created by the scriptable setters and consumed once by XDocument.Load in
        /// UserControl_Loaded.
        /// </summary>
        private XmlReader ccXMLReader;
        private XmlReader gameDocumentReader;
        private XmlReader gstringsDocReader;

        /// <summary>
        /// True from play or media opening until pause, stop or media end; the progress timer chain
        /// continues only while it is true, and leaving the slider thumb resumes or pauses
        /// according to it.
        /// </summary>
        bool movieRunning = false;
        /// <summary>
        /// Set by LoadMediaURL from the last file element. Non-empty selects the marker-file layout
        /// (bullets, description bar, focusable buttons, marker events); empty selects the plain
        /// text list.
        /// </summary>
        string xmlFileUri = string.Empty;
        double sliderMaximumValue;
        /// <summary>
        /// Running y coordinate for the next key point. It starts at 80 or 30 so that subtracting
        /// the same amount in GenerateKeyPointsCanvas puts the first entry at top 0, grows by each
        /// entry's height plus spacing, and its final value sizes the outer canvas.
        /// </summary>
        double topPosition;
        /// <summary>
        /// Background that a key-point canvas had when the mouse entered it, or the highlight saved
        /// by a click; MouseLeave uses it to choose between the highlight color and white.
        /// </summary>
        Brush canvasBrush;
        /// <summary>
        /// Reset when the page loads and incremented once per progress tick while playing.
        /// </summary>
        int progressCheckCount;

        /// <summary>
        /// Placeholders until the seeker rectangles in the markup load and replace them; visibility
        /// changes made before then reach only these unattached rectangles.
        /// </summary>
        Rectangle recSeekerLostFocus = new Rectangle();
        Rectangle recSeekerGotFocus = new Rectangle();


        /// <summary>
        /// Registers this page with the browser under the name SLScriptableObject, so script can
        /// reach the members marked ScriptableMember, then calls the page function
        /// loadSilverlightMediaPlayer with the plugin id.
        /// </summary>
        public MainPage()
        {
            InitializeComponent();

            //To set the focus on the plugin , before performing any script KeyDown events.
            HtmlPage.Plugin.Focus();

            // Registration comes before the script call, so any script that reacts to the call can
            // already reach this object and set MediaPath and the XML strings.
            HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
            HtmlPage.Window.Invoke("loadSilverlightMediaPlayer", HtmlPage.Plugin.Id);
        }

        #region Public Methods
        //The path passed in here should be relative path to this xap file,
        //or a complete URI.
        [ScriptableMember]
        public string MediaPath
        {
            get { return mediaPath; }
            set { mediaPath = value; }
        }

        /// <summary>
        /// Write-only for script. The XML text is encoded as UTF-16 bytes, placed in a memory
        /// stream and wrapped in an XmlReader that UserControl_Loaded parses later. Setting it
        /// again replaces the reader, and the one present when Loaded runs is the one read.
        /// </summary>
        [ScriptableMember]
        public string CCXml
        {
            set
            {
                Byte[] bytes;
                bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream byteStream = new MemoryStream(bytes);

                ccXMLReader = XmlReader.Create(byteStream);
            }
        }

        /// <summary>
        /// Same conversion as CCXml; this reader holds the game definition read by LoadMediaURL and
        /// has to be set before Loaded runs.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                Byte[] bytes;
                bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream byteStream = new MemoryStream(bytes);

                gameDocumentReader = XmlReader.Create(byteStream);
            }
        }

        /// <summary>
        /// Same conversion; this reader holds the localized strings, which are parsed first in
        /// Loaded.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                Byte[] bytes;
                bytes = System.Text.Encoding.Unicode.GetBytes(value);
                MemoryStream byteStream = new MemoryStream(bytes);

                gstringsDocReader = XmlReader.Create(byteStream);
            }
        }

        [ScriptableMember]
        public string TemplateType
        {
            get { return templateType; }
            set { templateType = value; }
        }

        #endregion

        /// <summary>
        /// Runs setup in a fixed order. Strings come first so later steps can use them. The game
        /// definition then gives the media URL and either sets xmlFileUri or fills valueArray.
        /// After that come the heading, the marker file if any, the key-point canvases, the scroll
        /// settings and the player event wiring. Any exception stops the remaining steps and is
        /// shown in a message box.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reset here because CheckProgress only ever adds to it.
                progressCheckCount = 0;
                //parse the StringValues file
                gstringsDoc = XDocument.Load(gstringsDocReader);

                //parse the GStrings file to display all the global strings
                LoadGlobalStringValues(gstringsDoc);

                //parse the game defination file
                gameDocument = XDocument.Load(gameDocumentReader);

                //load media URL
                string mediaUrlPath = LoadMediaURL(gameDocument);

                // LoadMediaURL returns an empty string when it finds no media element or fails
                // while reading, and that empty value hides the player buttons below.
                if (mediaUrlPath != string.Empty)
                {
                    // Only a URL ending in wmv, in any letter case, is played. The media source
                    // itself comes from MediaPath; mediaUrlPath only chooses this branch.
                    if(mediaUrlPath.ToLower().EndsWith("wmv"))
                    {
                        //set media player source path
                        Uri mediaUri = new Uri(MediaPath, UriKind.RelativeOrAbsolute);
                        media.Source = mediaUri;

                        //check if media is in paly mode, if media in play mode then pause the movie. It happens, when browser is refresed, then player remains in play mode.
                        if (media.CurrentState == MediaElementState.Playing)
                        {
                            media.Pause();
                        }
                        else
                        {
                            // Minimum is fixed at 0 here; Maximum is set later in
                            // media_MediaOpened from the natural duration, in seconds.
                            sliderMediaPlayer.Minimum = 0;
                            media.Play();
                        }
                    }
                    else//for other than wmv formate(zip, folder) and documents(ppt, pdf, word),including audio file
                    {
                        MediaPlayer.Visibility = Visibility.Collapsed;
                    }
                    //Update total Time
                    totalTimeText.Text = media_TotalTime;
                    // Right edge of the total-time label. If it passes the player width, the label
                    // moves left so it ends 5 px inside: left 700 and width 80 end at 780, so in a
                    // 750-wide player it moves left by 35 and ends at 745.
                    double totalTimeEnds = Canvas.GetLeft(totalTimeText) + totalTimeText.ActualWidth;
                    //To adjust Text Value inside Canvas
                    if (totalTimeEnds > MediaPlayer.Width)
                    {
                        Canvas.SetLeft(totalTimeText, Canvas.GetLeft(totalTimeText) - (totalTimeEnds - (MediaPlayer.Width - 5)));
                    }

                    // Set media status
                    media_Status.Text = media_playingText;

                    // Button canvas and black background are set for any non-empty media URL, wmv
                    // or not.
                    cnMediaButtonCanvas.Visibility = Visibility.Visible;
                    MediaPlayer.Background = new SolidColorBrush(Colors.Black);

                }
                else if (mediaUrlPath == string.Empty)
                {
                    // Without a media URL the buttons are hidden and the background is white; the
                    // player and button handlers below are not attached in this case.
                    cnMediaButtonCanvas.Visibility = Visibility.Collapsed;
                    MediaPlayer.Background = new SolidColorBrush(Colors.White);
                }

                //To generate Heading.
                GenerateKeyPointHeading();

                //if xml file is available
                if (xmlFileUri != string.Empty)
                {
                    //starting top position.
                    topPosition = 80;

                    //read metadata information
                    ccDocument = XDocument.Load(ccXMLReader);

                    // Fills timeArray and valueArray and writes the header labels; the description
                    // bar below is built only in this marker-file branch.
                    LoadMarkerData(ccDocument);
                    GenerateKeyPointsText();

                    if (mediaUrlPath != string.Empty)
                    {
                        // Marker events are handled only when there is both media and a marker
                        // file, because the handler looks up a KeyCanvas for each entry in
                        // timeArray.
                        media.MarkerReached += media_MarkerReached;
                    }

                    // In this layout the scroll panel starts below both the heading and
                    // description bars; in the other it starts below the heading only.
                    Canvas.SetTop(scrollKeyPointCanvas, topPosition);
                    scrollKeyPointCanvas.Height = 240;
                }
                else
                {
                    // Plain-text layout: the start value 30 pairs with the 30 subtracted in
                    // GenerateKeyPointsCanvas, so the first text sits at top 0.
                    topPosition = 30;
                    Canvas.SetTop(scrollKeyPointCanvas, 28);
                    scrollKeyPointCanvas.Height = 300;
                }

                // Default outer height; it changes only when the stacked entries reach past it.
                cnOuterKeyPoints.Height = 290;

                // valueArray sets the count in both layouts, so plain-text entries are built even
                // though timeArray is empty.
                for (int i = 0; i < valueArray.Count; i++)
                {
                    GenerateKeyPointsCanvas(i, valueArray[i]);
                }

                // topPosition now holds its start value plus every entry's height and spacing.
                // Once that reaches 290, the outer canvas takes its height from it minus 60 or 15
                // and the scrollbar shows; a marker layout ending at 500 gives a height of 440.
                if (topPosition >= cnOuterKeyPoints.Height)
                {
                    if (xmlFileUri != string.Empty)
                    {
                        cnOuterKeyPoints.Height = topPosition - 60;
                    }
                    else
                    {
                        cnOuterKeyPoints.Height = topPosition - 15;
                    }
                    scrollKeyPointCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    //To remove border from ScrollViewer.
                    scrollKeyPointCanvas.BorderThickness = new Thickness(0, 0, 0, 0);
                }
                else
                {
                    scrollKeyPointCanvas.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    scrollKeyPointCanvas.BorderThickness = new Thickness(0, 0, 0, 0);
                }

                // These player and button handlers are attached only when a media URL exists.
                if (mediaUrlPath != string.Empty)
                {
                    //Attach movie events
                    media.MediaEnded += new RoutedEventHandler(media_MediaEnded);
                    media.MediaOpened += new RoutedEventHandler(media_MediaOpened);

                    btnPlayCanvas.Click += new RoutedEventHandler(btnPlayCanvas_Click);
                    btnStopCanvas.Click += new RoutedEventHandler(btnStopCanvas_Click);
                    btnMute_Canvas.Click += new RoutedEventHandler(btnMute_Canvas_Click);

                    playButton.MouseLeftButtonUp += new MouseButtonEventHandler(playButton_MouseLeftButtonUp);
                    playButton.MouseEnter += new MouseEventHandler(playButton_MouseEnter);
                    playButton.MouseLeave += new MouseEventHandler(playButton_MouseLeave);

                    pauseButton.MouseLeftButtonUp += new MouseButtonEventHandler(pauseButton_MouseLeftButtonUp);
                    pauseButton.MouseEnter += new MouseEventHandler(pauseButton_MouseEnter);
                    pauseButton.MouseLeave += new MouseEventHandler(pauseButton_MouseLeave);

                    stopButton.MouseLeftButtonUp += new MouseButtonEventHandler(stopButton_MouseLeftButtonUp);
                    stopButton.MouseEnter += new MouseEventHandler(stopButton_MouseEnter);
                    stopButton.MouseLeave += new MouseEventHandler(stopButton_MouseLeave);

                    muteButton.MouseLeftButtonUp += new MouseButtonEventHandler(muteButton_MouseLeftButtonUp);
                    muteButton.MouseEnter += new MouseEventHandler(muteButton_MouseEnter);
                    muteButton.MouseLeave += new MouseEventHandler(muteButton_MouseLeave);

                    // The focusable buttons mirror the mouse images: focus shows the matching
                    // highlight and sets the button content to the tooltip text.
                    btnPlayCanvas.GotFocus += new RoutedEventHandler(btnPlayCanvas_GotFocus);
                    btnPlayCanvas.LostFocus += new RoutedEventHandler(btnPlayCanvas_LostFocus);

                    btnStopCanvas.GotFocus += new RoutedEventHandler(btnStopCanvas_GotFocus);
                    btnStopCanvas.LostFocus += new RoutedEventHandler(btnStopCanvas_LostFocus);

                    btnMute_Canvas.GotFocus += new RoutedEventHandler(btnMute_Canvas_GotFocus);
                    btnMute_Canvas.LostFocus += new RoutedEventHandler(btnMute_Canvas_LostFocus);

                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnMute_Canvas_LostFocus(object sender, RoutedEventArgs e)
        {
            mute_Highlight.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The content is set to the mute tip text in both mute states.
        /// </summary>
        private void btnMute_Canvas_GotFocus(object sender, RoutedEventArgs e)
        {
            mute_Highlight.Visibility = Visibility.Visible;
            btnMute_Canvas.Content = media_muteTip;
        }

        private void btnStopCanvas_LostFocus(object sender, RoutedEventArgs e)
        {
            stop_Highlight.Visibility = Visibility.Collapsed;
        }

        private void btnStopCanvas_GotFocus(object sender, RoutedEventArgs e)
        {
            stop_Highlight.Visibility = Visibility.Visible;
            btnStopCanvas.Content = media_stopTip;
        }

        /// <summary>
        /// btnPlayCanvas acts as play or pause depending on which image canvas is visible, so
        /// losing focus clears the highlight that matches the current state.
        /// </summary>
        private void btnPlayCanvas_LostFocus(object sender, RoutedEventArgs e)
        {
            if (playCanvas.Visibility == Visibility.Visible)
            {
                play_Highlight.Visibility = Visibility.Collapsed;
            }
            else
            {
                pause_Highlight.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the highlight and tip for the action the button would perform now: play while the
        /// play canvas is visible, pause otherwise.
        /// </summary>
        private void btnPlayCanvas_GotFocus(object sender, RoutedEventArgs e)
        {
            
            if (playCanvas.Visibility == Visibility.Visible)
            {
                play_Highlight.Visibility = Visibility.Visible;
                btnPlayCanvas.Content = media_playTip;
            }
            else
            {
                pause_Highlight.Visibility = Visibility.Visible;
                btnPlayCanvas.Content = media_pauseTip;
            }
        }

        //Mute Button Event
        void muteButton_MouseLeave(object sender, MouseEventArgs e)
        {
            // Hover handlers only toggle the highlight; the mute overlay itself is switched by
            // MuteClick.
            try
            {
                mute_Highlight.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void muteButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                mute_Highlight.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Mouse release on the mute image toggles sound through the same method as
        /// btnMute_Canvas_Click.
        /// </summary>
        void muteButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            MuteClick();
        }

        //Stop Button Events
        void stopButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                stop_Highlight.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void stopButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                stop_Highlight.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void stopButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            StopClick();
        }

        //Pause Button Events
        void pauseButton_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                pause_Highlight.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void pauseButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                pause_Highlight.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        void pauseButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PauseClick();
        }

        //Play Buttton Events
        void playButton_MouseLeave(object sender, MouseEventArgs e)
        {
            play_Highlight.Visibility = Visibility.Collapsed;
        }

        void playButton_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                play_Highlight.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Play, pause and stop images each call the same method as the focusable buttons, so both
        /// paths keep the same state.
        /// </summary>
        void playButton_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PlayClick();
        }

        /// <summary>
        /// This function triggers whenever marker named region is reached, which highlights the read key points
        /// of the specified time.
        /// </summary>
        private void media_MarkerReached(object sender, TimelineMarkerRoutedEventArgs e)
        {
            try
            {
                // The marker time in seconds, fraction included, is matched in KeyPointsReached
                // against each key point's whole seconds.
                KeyPointsReached(e.Marker.Time.TotalSeconds);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// When the media opens, marks it as running and starts the one-second progress chain, then
        /// sets the total-time label and the slider range from the natural duration.
        /// </summary>
        private void media_MediaOpened(object sender, RoutedEventArgs e)
        {
            try
            {
                movieRunning = true;
                SetTimeout(1000, () => CheckProgress());
                // Only hours, minutes and whole seconds are summed, so fractions are dropped:
                // 1:02:03.5 gives 3723, which FormatTime shows as 01:02:03.
                int totalseconds = media.NaturalDuration.TimeSpan.Hours * 3600 + media.NaturalDuration.TimeSpan.Minutes * 60 + media.NaturalDuration.TimeSpan.Seconds;
                totalTime.Text = FormatTime(totalseconds);
                sliderMaximumValue = totalseconds;
                // Slider units are seconds, matching the seconds used by CheckProgress, the arrow
                // keys and KeyPointsSelected.
                sliderMediaPlayer.Maximum = totalseconds;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// At the end, returns the controls to the stopped look. The running flag goes off so the
        /// progress chain ends at its next tick, the slider returns to its minimum, the media
        /// stops, the clock hides, play replaces pause, and every key point is un-highlighted.
        /// </summary>
        private void media_MediaEnded(object sender, RoutedEventArgs e)
        {
            try
            {
                movieRunning = false;

                sliderMediaPlayer.Value = sliderMediaPlayer.Minimum;
                media.Stop();

                timer.Visibility = Visibility.Collapsed;
                stopButton.Visibility = Visibility.Visible;
                playButton.Visibility = Visibility.Visible;
                pauseButton.Visibility = Visibility.Collapsed;

                pauseCanvas.Visibility = Visibility.Collapsed;
                playCanvas.Visibility = Visibility.Visible;

                // The stop image gets opacity 0.4 on end and on stop; play and pause set it to 0.
                stopButton.Opacity = 0.4;
                media_Status.Text = media_stoppedText;

                //reset keypoints highlight to default state
                ResetKeyPoints();

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Highlights the key time number associated with the clickable key points, and sets the media in play/stop/pause modes.
        /// </summary>
        private void cnKeyPoints_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Canvas cnKeyPoints = (Canvas)sender;
                // The key-point number comes from the canvas name: KeyCanvas12 yields 12, the same
                // one-based number used in the markerName and btnKeyPoints_ names.
                string keyPointNumber = cnKeyPoints.Name.Substring("KeyCanvas".Length);
                KeypointsClick(keyPointNumber);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Restores the background saved on mouse enter: the highlight color if the canvas was
        /// highlighted then, or if a click has since saved the highlight into canvasBrush;
        /// otherwise white.
        /// </summary>
        private void cnKeyPoints_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                Canvas cn = sender as Canvas;

                if (canvasBrush != null)
                {
                    // #FFDAE0C6 is the string form of the highlight color (255, 218, 224, 198)
                    // used elsewhere. The cast expects the saved background to be a
                    // SolidColorBrush, and a canvas that had no background leaves canvasBrush
                    // null, which falls to white.
                    if (((SolidColorBrush)canvasBrush).Color.ToString() == "#FFDAE0C6")
                        cn.Background = new SolidColorBrush(Color.FromArgb(255, 218, 224, 198));
                    else
                        cn.Background = new SolidColorBrush(Colors.White);
                }
                else
                {
                    cn.Background = new SolidColorBrush(Colors.White);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves the current background before painting the hover color, so MouseLeave can tell
        /// whether the canvas was highlighted.
        /// </summary>
        private void cnKeyPoints_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                Canvas cn = sender as Canvas;
                canvasBrush = cn.Background;
                cn.Background = new SolidColorBrush(Color.FromArgb(255, 246, 236, 224));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// To provide keyboard accessibility while using the left right arrows to drag the thumb
        /// to forward or backward. Similar to keyboard accessibility as youtube.com.
        /// </summary>
        private void sliderMediaPlayer_KeyDown(object sender, KeyEventArgs e)
        {
            // Keys only seek while playing. The slider and the media both move one second from the
            // media's current position, so at 42.6 s Left sets 41.6 s.
            if (movieRunning == true)
            {

                if (e.Key.ToString().ToLower() == "left")
                {
                    sliderMediaPlayer.Value = media.Position.TotalSeconds - 1;
                    media.Position = TimeSpan.FromSeconds(sliderMediaPlayer.Value);
                }
                else if (e.Key.ToString().ToLower() == "right")
                {
                    sliderMediaPlayer.Value = media.Position.TotalSeconds + 1;
                    media.Position = TimeSpan.FromSeconds(sliderMediaPlayer.Value);
                }

                // Called for every key pressed while playing, not only the arrows, so the
                // highlight follows the current slider value.
                SynchronizeKeyPoint();
            }
        }

        /// <summary>
        /// One focusable button toggles: it plays when the play canvas shows and pauses when the
        /// pause canvas shows; with neither visible it does nothing.
        /// </summary>
        private void btnPlayCanvas_Click(object sender, RoutedEventArgs e)
        {
            if (playCanvas.Visibility == Visibility.Visible)
            {
                PlayClick();
            }
            else if (pauseCanvas.Visibility == Visibility.Visible)
            {
                PauseClick();
            }

        }

        private void btnMute_Canvas_Click(object sender, RoutedEventArgs e)
        {
            MuteClick();
        }

        private void btnStopCanvas_Click(object sender, RoutedEventArgs e)
        {
            StopClick();
        }

        /// <summary>
        /// synchronises seeker with corresponding time frame of the movie and automatically highlights corresponding keys.
        /// </summary>
        private void HorizontalThumb_MouseMove(object sender, MouseEventArgs e)
        {
            // Seeking happens only during a drag. The media follows the slider value, and the
            // clock shows the minute and second components, so 1:05:07 shows as 05:07.
            Thumb thumb = sender as Thumb;

            if (thumb.IsDragging == true)
            {
                media.Position = TimeSpan.FromSeconds(sliderMediaPlayer.Value);
                timer.Text = string.Format("{0:00}:{1:00}", media.Position.Minutes, media.Position.Seconds);
                recSeekerLostFocus.Visibility = Visibility.Collapsed;
                recSeekerGotFocus.Visibility = Visibility.Visible;
                SynchronizeKeyPoint();
            }

        }

        /// <summary>
        /// Clears every key-point highlight, finds the last key point whose time is at or before
        /// the slider value and highlights it, then scrolls the list when it has a scrollbar.
        /// </summary>
        private void SynchronizeKeyPoint()
        {
            int keyPointNumber = 0;
            for (int i = 0; i < timeArray.Count; i++)
            {
                Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + (i + 1).ToString());
                cn.Background = new SolidColorBrush(Colors.White);
            }

            // keyPointNumber ends as the zero-based index of the first later key point, which
            // equals the one-based number of the last passed one, or the count if none is later.
            // With 00:00:10, 00:00:30 and 00:01:00 and the slider at 45 s, the loop stops at index
            // 2, so KeyCanvas2 (30 s) is lit.
            for (int i = 0; i < timeArray.Count; i++)
            {
                keyPointNumber = i;
                // The slider value goes through TimeSpan.ToString into an hh:mm:ss string,
                // possibly with a fraction, which ConvertToSecond floors to whole seconds.
                if (ConvertToSecond(timeArray[i]) > ConvertToSecond(TimeSpan.FromSeconds(sliderMediaPlayer.Value).ToString()))//converting to seconds
                {
                    break;
                }
                else
                {
                    keyPointNumber = timeArray.Count;
                }
            }
            // Zero means the slider is before the first key point, so nothing is highlighted.
            if (keyPointNumber != 0)
            {
                Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + keyPointNumber.ToString());
                cn.Background = new SolidColorBrush(Color.FromArgb(255, 218, 224, 198));
            }

            if (scrollKeyPointCanvas.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
            {
                // Offset is the average entry height times (number - 2): an outer height of 440
                // with 11 entries at number 5 scrolls to 120.
                scrollKeyPointCanvas.ScrollToVerticalOffset((cnOuterKeyPoints.Height / valueArray.Count) * (keyPointNumber - 2));
            }
        }

        /// <summary>
        /// When the pointer leaves the thumb, playback follows the running flag: it resumes if
        /// playing and pauses otherwise.
        /// </summary>
        private void HorizontalThumb_MouseLeave(object sender, MouseEventArgs e)
        {
            recSeekerLostFocus.Visibility = Visibility.Visible;
            recSeekerGotFocus.Visibility = Visibility.Collapsed;
            if (movieRunning == true)
            {
                media.Play();
            }
            else
            {
                media.Pause();
            }
        }

        /// <summary>
        /// The two seeker rectangles show the focused or the unfocused look; these handlers keep
        /// exactly one of them visible.
        /// </summary>
        private void sliderMediaPlayer_GotFocus(object sender, RoutedEventArgs e)
        {

            recSeekerLostFocus.Visibility = Visibility.Collapsed;
            recSeekerGotFocus.Visibility = Visibility.Visible;
        }

        private void sliderMediaPlayer_LostFocus(object sender, RoutedEventArgs e)
        {

            recSeekerLostFocus.Visibility = Visibility.Visible;
            recSeekerGotFocus.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Swaps the placeholder field for the rectangle from the markup once it loads, so later
        /// visibility changes reach the displayed element.
        /// </summary>
        private void seekerLostFocus_Loaded(object sender, RoutedEventArgs e)
        {
            recSeekerLostFocus = sender as Rectangle;
        }

        private void seekerGotFocus_Loaded(object sender, RoutedEventArgs e)
        {
            recSeekerGotFocus = sender as Rectangle;
        }

        /// <summary>
        /// Highlights the key time number associated with the clickable key points, and sets the media in play/stop/pause modes.
        /// </summary>
        private void btnKeyPoints_Click(object sender, RoutedEventArgs e)
        {
            // A name of btnKeyPoints_3 yields 3; the click then does the same as a click on the
            // key point's canvas.
            Button btn = (Button)sender;
            string keyPointNumber = btn.Name.Substring("btnKeyPoints_".Length);
            KeypointsClick(keyPointNumber);
        }

        /// <summary>
        /// Removes the focus outline drawn by btnKeyPoints_GotFocus, found by its number-based name
        /// if it exists, and scrolls the list by the same rule used on focus.
        /// </summary>
        private void btnKeyPoints_LostFocus(object sender, RoutedEventArgs e)
        {
            double scroVal = 0;
            Button btn = (Button)sender;
            string keyPointNumber = btn.Name.Substring("btnKeyPoints_".Length);

            Rectangle rect = cnOuterKeyPoints.FindName("_rectangleHighlightKeyPoints" + keyPointNumber) as Rectangle;
            if (rect != null)
            {
                cnOuterKeyPoints.Children.Remove(rect);
            }
            if (scrollKeyPointCanvas.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
            {
                // Key points 1 to 3 keep the list at the top. Later ones scroll to the average
                // entry height times (number - 1): an outer height of 400 with 10 entries at
                // number 5 gives 160.
                if ((int.Parse(keyPointNumber) >= 1) && (int.Parse(keyPointNumber) <= 3))
                {
                    scrollKeyPointCanvas.ScrollToVerticalOffset(scroVal);
                }
                else
                {
                    scroVal = ((cnOuterKeyPoints.Height / valueArray.Count) * (int.Parse(keyPointNumber) - 1));
                    scrollKeyPointCanvas.ScrollToVerticalOffset(scroVal);
                }
            }
        }

        /// <summary>
        /// Focus on the zero-height button draws a 3 px outline matching the position and size of
        /// the key point's canvas. The outline is named by number so LostFocus can remove it, and
        /// the list scrolls so the entry is in view.
        /// </summary>
        private void btnKeyPoints_GotFocus(object sender, RoutedEventArgs e)
        {
            double scroVal = 0;
            Button btn = (Button)sender;
            string keyPointNumber = btn.Name.Substring("btnKeyPoints_".Length);
            // The canvas is created together with this button in GenerateKeyPointsCanvas, so it
            // exists whenever the button does.
            Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + keyPointNumber);
            Rectangle rect = new Rectangle();
            rect.Name = "_rectangleHighlightKeyPoints" + keyPointNumber;
            rect.SetValue(Canvas.TopProperty, Canvas.GetTop(cn));
            rect.SetValue(Canvas.LeftProperty, Canvas.GetLeft(cn));
            rect.Width = cn.Width;
            rect.Height = cn.Height;
            rect.Stroke = new SolidColorBrush(Color.FromArgb(255, 133, 245, 255));  //Light Blue
            rect.StrokeThickness = 3;

            if (scrollKeyPointCanvas.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
            {
                // Same scroll rule as in btnKeyPoints_LostFocus.
                if ((int.Parse(keyPointNumber) >= 1) && (int.Parse(keyPointNumber) <= 3))
                {
                    scrollKeyPointCanvas.ScrollToVerticalOffset(scroVal);
                }
                else
                {
                    scroVal = ((cnOuterKeyPoints.Height / valueArray.Count) * (int.Parse(keyPointNumber) - 1));
                    scrollKeyPointCanvas.ScrollToVerticalOffset(scroVal);
                }
            }
            // The outline is added to the outer canvas after the key-point canvases, so it draws
            // above them.
            cnOuterKeyPoints.Children.Add(rect);

        }


        #region Private Methods

        /// <summary>
        /// This function is equivalent to setTimeout function of javascript, which executes the given function on specified 
        /// time interval.
        /// </summary>
        private static void _onTimeout(Object sender, EventArgs arg)
        {
            // Each timer made by SetTimeout fires once: it is stopped before its action runs, so
            // an action that calls SetTimeout again starts a new timer instead of reusing this
            // one.
            DispatcherTimerContainingAction dispatcherTimer = sender as DispatcherTimerContainingAction;
            dispatcherTimer.Stop();
            dispatcherTimer.Action();

            // Without disposing of the timer, it will continue 
            // to run. 
            dispatcherTimer.Tick -= _onTimeout;
        }

        /// <summary>
        /// This function loads and displays all the ActionScript Values.
        /// </summary>
        /// <param name="gstringsDoc">XML file name with Content</param>
        private void LoadGlobalStringValues(XDocument gstringsDoc)
        {
            // Walks every element under each localizedStrings element and copies the text of those
            // whose name matches a known key into the matching field, decoding escaped tags. The
            // play, pause, stop, mute and seek tips are also attached as tooltips to their images
            // and to the slider.
            try
            {
                ParseAndFormatClass parseFormat = new ParseAndFormatClass();
                IEnumerable<XElement> text =
                     from x in gstringsDoc.Descendants("localizedStrings").Descendants()
                     select x;
                // Every element visited needs a name attribute; one without it throws, and the
                // catch ends the walk, leaving later strings as they were. A repeated name keeps
                // the last value.
                foreach (XElement node in text)
                {
                    if (node.Attribute("name").Value == "media_TotalTime")
                    {
                        media_TotalTime = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_playingText")
                    {
                        media_playingText = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_stoppedText")
                    {
                        media_stoppedText = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_pausedText")
                    {
                        media_pausedText = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_playTip")
                    {
                        media_playTip = ReplaceWithTags(node.Value);
                        // Tooltips are set here, before any pointer event; the focusable buttons
                        // get the same text as content when they receive focus.
                        ToolTipService.SetToolTip(playButton, media_playTip);
                    }
                    if (node.Attribute("name").Value == "media_pauseTip")
                    {
                        media_pauseTip = ReplaceWithTags(node.Value);
                        ToolTipService.SetToolTip(pauseButton, media_pauseTip);
                    }
                    if (node.Attribute("name").Value == "media_stopTip")
                    {
                        media_stopTip = ReplaceWithTags(node.Value);
                        ToolTipService.SetToolTip(stopButton, media_stopTip);
                    }
                    if (node.Attribute("name").Value == "media_muteTip")
                    {
                        media_muteTip = ReplaceWithTags(node.Value);
                        ToolTipService.SetToolTip(muteButton, media_muteTip);
                    }
                    if (node.Attribute("name").Value == "media_soundTip")
                    {
                        media_soundTip = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_seekTip")
                    {
                        media_seekTip = ReplaceWithTags(node.Value);
                        ToolTipService.SetToolTip(sliderMediaPlayer, media_seekTip);
                    }
                    if (node.Attribute("name").Value == "media_KeyPointsHeader")
                    {
                        media_KeyPointsHeader = ReplaceWithTags(node.Value);
                    }
                    if (node.Attribute("name").Value == "media_KeyPointsText")
                    {
                        media_KeyPointsText = ReplaceWithTags(node.Value);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }


        /// <summary>
        /// This function parses the defination xml file and extracts the visible movie name.
        /// </summary>
        /// <param name="gameDocument">XML xml file passed to be parsed.</param>
        private string LoadMediaURL(XDocument gameDocument)
        {
            // Reads the game definition. The uri of the last media element under topic/activity is
            // returned, and the uri of the last file element goes into xmlFileUri. Without a file
            // element, the child nodes of the second text element become the plain key points.
            string movieURL = "";
            int cnt = 0;
            //retrieve movie name from the defination xml file.
            try
            {
                IEnumerable<XElement> mediaData =
                from x in gameDocument.Descendants("topic").Descendants("activity").Descendants("media")
                select x;
                // With several media elements each overwrites the previous one, so the last uri
                // wins; a media element without a uri attribute throws and ends parsing in the
                // catch.
                foreach (XElement x in mediaData)
                {
                    movieURL = x.Attribute("uri").Value;
                }

                //Get xml file path
                IEnumerable<XElement> fileData = from x in gameDocument.Descendants("topic").Descendants("activity").Descendants("file")
                                                 select x;
                foreach (XElement x in fileData)
                {
                    xmlFileUri = x.Attribute("uri").Value;
                }

                //If xml file is not available then take the text from the text tag.
                if (xmlFileUri == string.Empty)
                {
                    // Only the second matching text element is used; with fewer than two, nothing
                    // is added and the key-point list stays empty.
                    IEnumerable<XElement> data = from x in gameDocument.Descendants("topic").Descendants("activity").Descendants("text")
                                                 select x;
                    foreach (XElement node in data)
                    {
                        cnt = cnt + 1;
                        if (cnt == 2)
                        {
                            for (int j = 0; j < node.Nodes().Count(); j++)
                            {
                                // Each child node is added in its XML string form, so a child
                                // element keeps its markup, such as <b>x</b>, when passed on to
                                // ParseAndFormatTextBlock.
                                valueArray.Add(node.Nodes().ElementAt(j).ToString());
                            }
                        }
                    }
                }


            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Returns whatever was read before any failure, or an empty string.
            return movieURL;
        }

        /// <summary>
        /// This function parses the metadata xml file and extracts all the KeyPoints.
        /// </summary>
        /// <param name="markerDocument">MetaData.XML file passed to be parsed.</param>
        private void LoadMarkerData(XDocument markerDocument)
        {
            // The root element's name picks the format. jobfile and markers read every element
            // under Markers elements with Time and Value attributes. docroot reads header fields
            // from MediaData and markers from markerNodes with time and markerid. Any other root
            // reads every element in the document with Time and Value.
            string rootType = markerDocument.Root.Name.ToString();
            string presName = string.Empty;
            string spkrNameAndTitle = string.Empty;
            string company = string.Empty;
            string presSubject = string.Empty;
            string spkrName = string.Empty;
            string spkrTitle = string.Empty;
            string formattedTime = string.Empty;
            try
            {
                IEnumerable<XElement> text = from x in markerDocument.Descendants()
                                             select x;
                if (rootType.ToLower() == "jobfile")
                {
                    text = from x in markerDocument.Descendants("Markers").Descendants()
                           select x;
                }
                else if (rootType.ToLower() == "markers")
                {
                    text = from x in markerDocument.Descendants("Markers").Descendants()
                           select x;
                }
                else if (rootType.ToLower() == "docroot")
                {
                    //to retrieve header information
                    text = from x in markerDocument.Descendants("MediaData").Descendants()
                           select x;
                    // Header fields are matched by local name ignoring letter case; elements with
                    // other names are skipped.
                    foreach (XElement node in text)
                    {
                        switch (node.Name.LocalName.ToLower())
                        {
                            case "presentationtitle":
                                presName = node.Value;
                                break;

                            case "speakername":
                                spkrName = node.Value;
                                break;

                            case "speakertitle":
                                spkrTitle = node.Value;
                                break;

                            case "company":
                                company = node.Value;
                                break;

                            case "presentationsubject":
                                presSubject = node.Value;
                                break;

                            default:
                                break;
                        }

                        // Recomputed for each node, so it ends as the last speaker name and title
                        // found joined by a space, or a single space if neither exists.
                        spkrNameAndTitle = spkrName + " " + spkrTitle;
                    }

                    text = from x in markerDocument.Descendants("markerNodes").Descendants()
                           select x;
                }

                //Method to Load all the meta data
                LoadMetaData(presName, spkrNameAndTitle, company, presSubject);

                // Every element selected needs the two attributes for its format. A missing one
                // throws, and the catch leaves the lists holding the entries added so far, with
                // their times not yet converted.
                foreach (XElement node in text)
                {
                    if (rootType.ToLower() == "docroot")
                    {
                        //Add key points time and values to array.
                        timeArray.Add(node.Attribute("time").Value);
                        // Adding time and text together keeps the two lists parallel.
                        valueArray.Add(node.Attribute("markerid").Value);
                    }
                    else
                    {
                        //Add key points time and values to array.
                        timeArray.Add(node.Attribute("Time").Value);
                        valueArray.Add(node.Attribute("Value").Value);
                    }
                }


                // Converts every time to the shared hh:mm:ss form. docroot times are read as plain
                // seconds and others as hh:mm:ss, then FormatTime and the 00: prefix apply:
                // docroot 75.4 gives 75.4 s, FormatTime gives 01:15, padded to 00:01:15.
                for (int i = 0; i < timeArray.Count; i++)
                {
                    var seconds = 0.0;
                    if (rootType.ToLower() == "docroot")
                    {
                        //convert time value to seconds
                        seconds = Convert.ToDouble(timeArray[i]);
                    }
                    else
                    {
                        //convert time value to seconds
                        seconds = ConvertToSecond(timeArray[i]);
                    }
                    formattedTime = FormatTime(seconds);
                    // Under an hour FormatTime returns mm:ss, which is 5 characters; the prefix
                    // makes it hh:mm:ss so ConvertToSecond can read three parts.
                    if (formattedTime.Length == 5)
                    {
                        formattedTime = "00:" + formattedTime;
                    }
                    timeArray[i] = formattedTime;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function loads the available media information in the top begining of media player.
        /// </summary>
        private void LoadMetaData(string mediaTitle, string mediaAuthor, string mediaCopyright, string mediaDescription)
        {
            // The title goes to the speaker label, the combined speaker name and title to
            // speakerTitle, and the company to company; for roots other than docroot these are
            // empty strings.
            speaker.Text = mediaTitle;
            speakerTitle.Text = mediaAuthor;
            company.Text = mediaCopyright;
        }

        /// <summary>
        /// Runs the given action once after the specified number of milliseconds.
        /// </summary>
        public static void SetTimeout(int milliseconds, Action func)
        {
            // Each call makes a new timer carrying the action. _onTimeout stops it, runs the
            // action and detaches, so a repeating task has to call SetTimeout again from its
            // action, as CheckProgress does.
            DispatcherTimerContainingAction dispatcherTimer = new DispatcherTimerContainingAction();
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, milliseconds);
            dispatcherTimer.Action = func;
            dispatcherTimer.Tick += _onTimeout;
            dispatcherTimer.Start();
        }

        /// <summary>
        /// One tick of the progress chain. While running, it moves the slider to the media position
        /// in seconds, shows the clock as mm:ss and schedules the next tick one second later. Once
        /// movieRunning is false the chain ends; PlayClick and media_MediaOpened start new chains.
        /// </summary>
        private void CheckProgress()
        {
            try
            {
                if (movieRunning == true)
                {
                    sliderMediaPlayer.Value = media.Position.TotalSeconds;

                    timer.Visibility = Visibility.Visible;
                    timer.Text = string.Format("{0:00}:{1:00}", media.Position.Minutes, media.Position.Seconds);

                    SetTimeout(1000, () => CheckProgress());
                    progressCheckCount++;
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// TO set the heading bar, which holds heading "key points" at the top of displayed key points.
        /// </summary>
        private void GenerateKeyPointHeading()
        {
            try
            {
                // Heading bar built in code on the player canvas at left 400, 350 wide and 25
                // tall, holding the header string; UserControl_Loaded loads the strings before
                // calling this, so the header text is already set.
                Canvas cn = new Canvas();
                cn.Name = "KeyPointsHeading";
                Canvas.SetLeft(cn, 400);
                Canvas.SetTop(cn, 0);
                cn.Width = 350;
                cn.Background = new SolidColorBrush(Color.FromArgb(255, 01, 50, 155));
                cn.Height = 25;


                TextBlock tb = new TextBlock();
                tb.Name = "KeypointHeader";
                Canvas.SetLeft(tb, 5);
                Canvas.SetTop(tb, 5);
                tb.FontFamily = new FontFamily("Times New Roman");
                tb.FontSize = 14.5;
                tb.FontWeight = FontWeights.Normal;
                tb.TextWrapping = TextWrapping.Wrap;
                tb.Text = media_KeyPointsHeader;
                tb.Foreground = new SolidColorBrush(Colors.White);
                tb.Width = 400;
                //set font stretch property
                tb.FontStretch = FontStretches.ExtraExpanded;
                cn.Children.Add(tb);

                // Added to MediaPlayer, so it is hidden along with the player when the player is
                // collapsed for non-wmv media.
                MediaPlayer.Children.Add(cn);
                cn.Visibility = Visibility.Visible;
                tb.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// TO set the Description bar, which holds Description "this is just a text value" at the top of displayed key points.
        /// </summary>
        private void GenerateKeyPointsText()
        {
            // A 350 by 35 bar just below the heading, at top 35, with a white-to-light-blue
            // gradient and the key-points description text.
            Canvas cn = new Canvas();
            cn.Name = "KeyPointsText";
            Canvas.SetLeft(cn, 400);
            Canvas.SetTop(cn, 35);
            cn.Width = 350;
            cn.Height = 35;

            // StartPoint (1, 0.5) and EndPoint (0.5, 1) are relative to the bar, so the gradient
            // runs from the middle of the right edge to the middle of the bottom edge.
            LinearGradientBrush lgb = new LinearGradientBrush();
            lgb.EndPoint = new Point(0.5, 1);
            lgb.StartPoint = new Point(1, 0.5);

            GradientStop gs1 = new GradientStop();
            gs1.Color = Color.FromArgb(255, 255, 255, 255);
            gs1.Offset = 0;

            GradientStop gs2 = new GradientStop();
            gs2.Color = Color.FromArgb(255, 202, 223, 244);
            gs2.Offset = 1;

            GradientStopCollection gbc = new GradientStopCollection();
            gbc.Add(gs1);
            gbc.Add(gs2);

            lgb.GradientStops = gbc;

            cn.Background = lgb;

            TextBlock tb = new TextBlock();
            tb.Name = "KeypointText";
            Canvas.SetLeft(tb, 5);
            Canvas.SetTop(tb, 7);
            tb.FontFamily = new FontFamily("Arial");
            tb.FontSize = 12;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.Text = media_KeyPointsText;
            tb.Foreground = new SolidColorBrush(Colors.Black);
            tb.Width = 400;
            //set font stretch property
            tb.FontStretch = FontStretches.UltraExpanded;

            cn.Children.Add(tb);

            MediaPlayer.Children.Add(cn);
            cn.Visibility = Visibility.Visible;
            tb.Visibility = Visibility.Visible;

        }

        /// <summary>
        /// To generate clickable key points which  navigate the highlighted point as well as relatively time hardlock in 
        /// media player on the keypoints clicked.
        /// </summary>
        /// <param name="index">To set the height and top position of the keypoint canvas.</param>
        /// <param name="markerText">Specifies the KeyPoints sentences.</param>
        private void GenerateKeyPointsCanvas(int index, string markerText)
        {
            // Builds key point index+1 at the current topPosition and advances topPosition by its
            // height plus spacing, so calls must come in index order. In marker-file mode it adds
            // a bullet, a hover- and click-aware canvas and a zero-height focusable button; in
            // plain mode it adds only a canvas with the text.
            try
            {

                Canvas cnBullet = new Canvas();
                ParseAndFormatClass parseFormat = new ParseAndFormatClass();

                if (xmlFileUri != string.Empty)
                {
                    //To create and manage bullet Characterters.
                    cnBullet.Name = "bulletCharacter" + (index + 1).ToString();
                    Canvas.SetLeft(cnBullet, 10);
                    // topPosition starts at 80 in this mode, so the first bullet and canvas sit at
                    // top 0.
                    Canvas.SetTop(cnBullet, topPosition - 80);
                    cnBullet.Background = new SolidColorBrush(Colors.White);
                    cnBullet.Width = 10;

                    //To create bulletText
                    TextBlock tbBullet = new TextBlock();
                    tbBullet.FontFamily = new FontFamily("Verdana");

                    Canvas.SetTop(tbBullet, 4);
                    tbBullet.FontSize = 14;
                    tbBullet.Text = bulletCharacter;

                    cnBullet.Children.Add(tbBullet);
                    cnOuterKeyPoints.Children.Add(cnBullet);
                    tbBullet.Visibility = Visibility.Visible;
                    cnBullet.Visibility = Visibility.Visible;
                }

                //To create Canvas dynamically with the generated name, which holds the KeyPoints.
                Canvas cn = new Canvas();
                cn.Name = "KeyCanvas" + (index + 1).ToString();
                cn.Width = 310;

                //To create button to handle Mouse events, which triggered through individual canvases.
                Button btn = new Button();

                if (xmlFileUri != string.Empty)
                {
                    //To create canvas with button, which has KeyPoints sentences.
                    cn.MouseEnter += new MouseEventHandler(cnKeyPoints_MouseEnter);
                    cn.MouseLeave += new MouseEventHandler(cnKeyPoints_MouseLeave);
                    cn.MouseLeftButtonUp += new MouseButtonEventHandler(cnKeyPoints_MouseLeftButtonUp);
                    cn.Cursor = Cursors.Hand;

                    Canvas.SetTop(cn, topPosition - 80);
                    Canvas.SetLeft(cn, 20);
                    //To create button dynamically with the generated name, for overriding the properties of button.
                    btn.Name = "btnKeyPoints_" + (index + 1).ToString();
                    btn.Width = 310;
                    if (index == 0)
                    {
                        Canvas.SetTop(btn, 20);
                    }
                    else
                    {
                        Canvas.SetTop(btn, topPosition - 90);
                    }
                    Canvas.SetLeft(btn, 0);
                    btn.Background = new SolidColorBrush(Colors.White);
                    btn.BorderThickness = new Thickness(0, 0, 0, 0);
                    // Zero height keeps the button out of sight; it takes Tab focus and keyboard
                    // clicks on behalf of the key point.
                    btn.Height = 0;
                    btn.IsTabStop = true;
                    btn.Content = markerText;
                    //To handle Tab key events.
                    btn.GotFocus += new RoutedEventHandler(btnKeyPoints_GotFocus);
                    btn.LostFocus += new RoutedEventHandler(btnKeyPoints_LostFocus);
                    //To handle Mouse events.
                    btn.Click += new RoutedEventHandler(btnKeyPoints_Click);
                    cn.Children.Add(btn);
                }
                else if (xmlFileUri == string.Empty)
                {
                    // Plain mode: topPosition starts at 30, so the first canvas sits at top 0.
                    Canvas.SetTop(cn, topPosition - 30);
                    Canvas.SetLeft(cn, 10);
                }


                //To Create Textblock programatically with the generated name
                //  and reduce the height and width of ToolBlock in relation with Parent canvas.
                TextBlock tbMarkerText = new TextBlock();
                tbMarkerText.Name = "markerName" + (index + 1).ToString();
                Canvas.SetLeft(tbMarkerText, 5);
                Canvas.SetTop(tbMarkerText, 5);
                tbMarkerText.Width = 300;
                tbMarkerText.FontFamily = new FontFamily("Verdana");
                tbMarkerText.FontSize = 12;
                tbMarkerText.TextWrapping = TextWrapping.Wrap;
                // ParseAndFormatTextBlock is given the marker text and the text block; the height
                // the block reports afterwards sets the sizes below.
                parseFormat.ParseAndFormatTextBlock(markerText, tbMarkerText);

                cn.Children.Add(tbMarkerText);
                cnOuterKeyPoints.Children.Add(cn);
                tbMarkerText.Visibility = Visibility.Visible;
                cn.Visibility = Visibility.Visible;


                //To Adjust the Height of Keypoints canvas according to The content length.
                if (index == 0)
                {
                    // Canvas height is the text height plus 13, so text 30 tall gives a 43-high
                    // canvas.
                    cn.Height = tbMarkerText.ActualHeight + 13;
                }
                else
                {
                    cn.Height = tbMarkerText.ActualHeight + 13;
                }

                if (xmlFileUri != string.Empty)
                {
                    // In marker mode the bullet canvas is 20 taller than the text, and the next
                    // entry starts 15 below it: with text 30 tall, topPosition goes from 80 to
                    // 125, so the next canvas sits at 45.
                    cnBullet.Height = tbMarkerText.ActualHeight + 20;
                    topPosition = topPosition + tbMarkerText.ActualHeight + 15;
                }
                else
                {
                    //Generate all the markers dynamically with arrangement.
                    topPosition = topPosition + tbMarkerText.ActualHeight + 10;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// To highlight the currently played scene name in the media player in relation with the played rows of KeyPoints.
        /// And to automatically scroll down the slider while playing.
        /// </summary>
        /// <param name="sec">parameter accepts the time for to cross check whether tha time matches with the timeArray values.</param>
        private void KeyPointsReached(double sec)
        {
            // Clears every key point and highlights each one whose whole-second time equals the
            // marker time rounded down: a marker at 75.6 s lights the key point stored as
            // 00:01:15, since both sides compare as the string 75.
            double value = 0;
            try
            {
                for (int i = 0; i < timeArray.Count; i++)
                {
                    Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + (i + 1).ToString());
                    cn.Background = new SolidColorBrush(Colors.White);

                    string strSec = ConvertToSecond(timeArray[i]).ToString();
                    if (strSec == Math.Floor(sec).ToString())
                    {
                        if (scrollKeyPointCanvas.VerticalScrollBarVisibility == ScrollBarVisibility.Visible)
                        {
                            // Offset is the average entry height times (index - 1), the same
                            // offset SynchronizeKeyPoint uses for this entry: an outer height of
                            // 440 with 11 entries at index 4 gives 120.
                            value = ((cnOuterKeyPoints.Height / valueArray.Count) * (i - 1));
                            scrollKeyPointCanvas.ScrollToVerticalOffset(value);
                        }
                        cn.Background = new SolidColorBrush(Color.FromArgb(255, 218, 224, 198));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function is used to highlight the specified time (media only,not the keyspoints).
        /// </summary>
        /// <param name="keyTime">string value that takes time</param>
        private void KeyPointsSelected(string keyTime)
        {
            // Seeks to an hh:mm:ss time: the slider, the clock and the media position all take its
            // whole seconds, so 00:01:15 gives 75 s and the clock shows 01:15. Play state is left
            // as it is.
            try
            {
                //Selected time to be highlighted.
                sliderMediaPlayer.Value = ConvertToSecond(keyTime);
                timer.Text = FormatTime(ConvertToSecond(keyTime));
                // The media position is read back from the slider after the assignment, so any
                // limit the slider puts on its value also applies to the seek.
                media.Position = TimeSpan.FromSeconds(sliderMediaPlayer.Value);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function plays the media and set the ButtonControl in visibility mode,which is used to maintain the Silverlight Media buttons.
        /// </summary>
        private void PlayClick()
        {
            // Sets the running flag before scheduling the progress chain, which continues only
            // while the flag is true, then swaps to the playing look and starts playback.
            try
            {
                movieRunning = true;

                SetTimeout(1000, () => CheckProgress());
                play_Highlight.Visibility = Visibility.Collapsed;
                stopButton.Visibility = Visibility.Visible;
                playButton.Visibility = Visibility.Collapsed;
                pauseButton.Visibility = Visibility.Visible;

                pauseCanvas.Visibility = Visibility.Visible;
                playCanvas.Visibility = Visibility.Collapsed;
                media.Play();

                media_Status.Text = media_playingText;

                //Change Transparency
                stopButton.Opacity = 0;
                pause_Highlight.Visibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function pause the media and set the ButtonControl in visibility mode,which is used to maintain the Silverlight Media buttons.
        /// </summary>
        private void PauseClick()
        {
            // Clearing the flag ends the progress chain at its next tick, leaving the slider and
            // clock where they are.
            try
            {
                movieRunning = false;

                pauseButton.Visibility = Visibility.Collapsed;
                pause_Highlight.Visibility = Visibility.Collapsed;
                play_Highlight.Visibility = Visibility.Visible;
                playButton.Visibility = Visibility.Visible;
                pauseCanvas.Visibility = Visibility.Collapsed;
                playCanvas.Visibility = Visibility.Visible;

                //To Change Transparency
                stopButton.Opacity = 0;

                media.Pause();
                media_Status.Text = media_pausedText;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This function stop  the media and set the ButtonControl in visibility mode,which is used to maintain the Silverlight Media buttons.
        /// </summary>
        private void StopClick()
        {
            // Resets to the start. The slider returns to its minimum and the clock hides. The
            // media is stopped, set to position zero and paused, play replaces pause, and all
            // key-point highlights are cleared with the list scrolled to the top.
            try
            {
                movieRunning = false;
                sliderMediaPlayer.Value = sliderMediaPlayer.Minimum;

                stop_Highlight.Visibility = Visibility.Collapsed;
                timer.Visibility = Visibility.Collapsed;

                stopButton.Opacity = 0.4;
                media.Stop();
                media.Position = new TimeSpan(0, 0, 0, 0);
                media.Pause();
                play_Highlight.Visibility = Visibility.Collapsed;
                media_Status.Text = media_stoppedText;
                pauseButton.Visibility = Visibility.Collapsed;
                pauseCanvas.Visibility = Visibility.Collapsed;
                playButton.Visibility = Visibility.Visible;
                playCanvas.Visibility = Visibility.Visible;

                //To reset the highlighted key points
                ResetKeyPoints();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// This function Mute the media volume.
        /// </summary>
        private void MuteClick()
        {
            // Toggles IsMuted and shows the mute overlay exactly while sound is muted.
            try
            {
                if (media.IsMuted == false)
                {
                    media.IsMuted = true;
                    mute.Visibility = Visibility.Visible;
                }
                else
                {
                    media.IsMuted = false;
                    mute.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Common method to highlight the key time number associated with the clicked key point, and sets the media in play mode.
        /// </summary>
        private void KeypointsClick(string keyPointNumber)
        {
            // keyPointNumber is one-based text such as 3; it looks up KeyCanvas3 and markerName3
            // and seeks to timeArray[2].
            Canvas cnClicked = (Canvas)MediaPlayer.FindName("KeyCanvas" + keyPointNumber);
            TextBlock txtBlock = (TextBlock)MediaPlayer.FindName("markerName" + keyPointNumber);

            for (int cnIndex = 0; cnIndex < timeArray.Count; cnIndex++)
            {
                //Reset highlight for all key points first.
                Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + (cnIndex + 1).ToString());
                cn.Background = new SolidColorBrush(Colors.White);
            }

            //Highlight key point on which mouse is over.
            if (txtBlock != null)
            {
                // The highlight is also saved in canvasBrush, so the MouseLeave that follows a
                // click keeps the canvas lit instead of restoring the white it had before the
                // hover.
                cnClicked.Background = new SolidColorBrush(Color.FromArgb(255, 218, 224, 198));
                canvasBrush = cnClicked.Background;
            }

            //highlight the time equvallently to clicked key point.
            KeyPointsSelected(timeArray[Convert.ToInt32(keyPointNumber) - 1]);

        }

        /// <summary>
        /// function to convert string value to int value.
        /// </summary>
        private double ConvertToSecond(string time)
        {
            // Reads hh:mm:ss with an optional fraction on the seconds, which is dropped:
            // 00:01:05.5 gives 0*3600 + 1*60 + 5 = 65.
            double second = 0;
            try
            {
                //get the number of minute, second and etc after the time is split to second using colon as a delimiter
                string[] timeParts = time.Split(':');
                // Fewer than three parts, or a part that is not a number, throws; the error is
                // shown and 0 is returned.
                second = Convert.ToDouble(timeParts[0]) * 3600 + Convert.ToDouble(timeParts[1]) * 60 + Math.Floor(Convert.ToDouble(timeParts[2]));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return second;
        }

        /// <summary>
        /// Formats the given integer into Time format.
        /// </summary>
        /// <param name="seconds">Value which needs to be formatted.</param>
        /// <returns>Formatted Time.</returns>
        private string FormatTime(double seconds)
        {
            // Under an hour it returns mm:ss, so 125 gives 02:05; from 3600 up it returns
            // hh:mm:ss, so 3723 gives 01:02:03. Fractions are floored away and single digits get a
            // leading zero.
            string minutes = string.Empty;
            string sec = string.Empty;
            string hour = string.Empty;
            try
            {
                if (Math.Floor(seconds / 3600) == 0)
                {
                    minutes = (Math.Floor(seconds / 60)).ToString();
                    if (minutes.Length == 1)
                    {
                        minutes = "0" + minutes;
                    }
                    sec = (Math.Floor(seconds % 60)).ToString();
                    if (sec.Length == 1)
                    {
                        sec = "0" + sec;
                    }
                    return minutes + ":" + sec;
                }
                else
                {
                    hour = (Math.Floor(seconds / 3600)).ToString();
                    if (hour.Length == 1)
                    {
                        hour = "0" + hour;
                    }
                    // Minutes and seconds come from what remains after whole hours: 3723 leaves
                    // 123, which gives 2 minutes and 3 seconds.
                    minutes = (Math.Floor(Math.Floor(seconds % 3600) / 60)).ToString();
                    if (minutes.Length == 1)
                    {
                        minutes = "0" + minutes;
                    }
                    sec = (Math.Floor(Math.Floor(seconds % 3600) % 60)).ToString();
                    if (sec.Length == 1)
                    {
                        sec = "0" + sec;
                    }
                    return hour + ":" + minutes + ":" + sec;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            // Reached only after an exception; it returns whichever parts were built before it.
            return hour + ":" + minutes + ":" + sec;
        }

        /// <summary>
        /// This function is used to place the tags like <b>,<i>, etc.,
        /// </summary>
        private string ReplaceWithTags(string textOutput)
        {
            // Turns escaped markup back into characters, so &lt;b&gt; becomes <b>. &amp; is
            // replaced last, so &amp;lt; ends as &lt; rather than <.
            textOutput = textOutput.Replace("&gt;", ">");
            textOutput = textOutput.Replace("&lt;", "<");
            textOutput = textOutput.Replace("&quot;", "\"");
            textOutput = textOutput.Replace("&amp;", "&");
            return textOutput;
        }

        /// <summary>
        /// Paints every key-point canvas white and scrolls the list to the top; StopClick and
        /// media_MediaEnded call it.
        /// </summary>
        private void ResetKeyPoints()
        {
            //Reset highlight for all key points first.
            for (int cnIndex = 0; cnIndex < timeArray.Count; cnIndex++)
            {
                Canvas cn = (Canvas)MediaPlayer.FindName("KeyCanvas" + (cnIndex + 1).ToString());
                cn.Background = new SolidColorBrush(Colors.White);
            }
            scrollKeyPointCanvas.ScrollToVerticalOffset(0);
        }

        #endregion

    }
}
