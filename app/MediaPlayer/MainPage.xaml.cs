/*
 * Hosts a browser media player: page script fills the scriptable properties with the media path,
 * template type and XML strings, and the constructor then loads the video, localized labels,
 * transcript and caption markers from them. The constructor also wires every button, slider and
 * media event to the handlers below. A 50 ms timer runs only while the media is in the Playing
 * state. On each tick it moves the scrubber, updates the clock, shows the current caption and
 * hides the controls after a while. Layout, sizing and full-screen changes all branch on the
 * template type string and on saved original sizes and margins.
 */
using System; using System.Collections.Generic; using System.Linq; using System.Net; using System.Windows; using System.Windows.Controls; using System.Windows.Documents; using System.Windows.Ink; using System.Windows.Input; using System.Windows.Media; using System.Windows.Media.Animation; using System.Windows.Shapes; using System.Windows.Browser; using System.Windows.Threading; using System.Windows.Controls.Primitives; using System.Xml; using System.IO; using System.Xml.Linq; using System.Text; using ParseAndFormat; 

namespace MediaPlayer
{
    [ScriptableType]
    public partial class MainPage : UserControl
    {
        #region PRIVATE FIELDS

        /// <summary>
        /// Drives all per-frame updates; its Tick handler is attached in the constructor and it is
        /// started and stopped only by mediaElement_video_CurrentStateChanged.
        /// </summary>
        private DispatcherTimer timer = new DispatcherTimer();
        private DispatcherTimer ccTimer = new DispatcherTimer();
        private string mediaPath = string.Empty;
        private string templateType = string.Empty;
        private string transcriptText = string.Empty;
        /// <summary>
        /// Localized button labels and tooltips; each stays empty until UpdateGlobalStrings finds a
        /// matching name in the strings document.
        /// </summary>
        private string gstringPlay = string.Empty;
        private string gstringPause = string.Empty;
        private string gstringStop = string.Empty;
        private string gstringMute = string.Empty;
        private string gstringSound = string.Empty;
        private string gstringSeek = string.Empty;
        private string gstringClosedCaption = string.Empty;
        private string gstringFullscreen = string.Empty;

        /// <summary>
        /// Counts down two seconds after the controls are shown, then hides them again; its tick
        /// handler stops it, so each Start gives one hide.
        /// </summary>
        private DispatcherTimer timerHide = new DispatcherTimer();
        /// <summary>
        /// Current volume on the media element's 0 to 1 scale; the constructor applies 0.5 to both
        /// the element and the volume slider.
        /// </summary>
        private double playerVolumeVal = 0.5;
        /// <summary>
        /// Volume saved when mute is pressed, so unmuting returns to the level in use before.
        /// </summary>
        private double playerVolumeVal_previous = 0.5;

        #endregion

        #region PUBLIC FIELDS

        /// <summary>
        /// Caption texts, kept by index in step with ccList_time; both lists are static, so every
        /// instance shares them and processCCXml only appends to them.
        /// </summary>
        public static List<string> ccList_value = new List<string>();
        /// <summary>
        /// Caption start times in seconds, in marker order; closedCaptionUpdate scans them on the
        /// assumption that they rise.
        /// </summary>
        public static List<double> ccList_time = new List<double>();

        #endregion

        /// <summary>
        /// Mirrors isFullScreen; content_FullScreenChanged keeps it in step with the host's
        /// full-screen state.
        /// </summary>
        public bool playerFullscreenVal
        {
            get { return isFullScreen; }
            set { isFullScreen = value; }
        }

        /// <summary>
        /// Wraps playerVolumeVal_previous, written on mute and read back on unmute.
        /// </summary>
        public double playerVolume_preMute
        {
            get { return playerVolumeVal_previous; }
            set { playerVolumeVal_previous = value; }
        }

        /// <summary>
        /// Wraps playerVolumeVal; the volume slider handler writes it, and it is 0 whenever the
        /// slider is at 0.
        /// </summary>
        public double playerVolume
        {
            get { return playerVolumeVal; }
            set { playerVolumeVal = value; }
        }

        #region SCRIPTABLE PROPERTIES

        /// <summary>
        /// Path or URI of the media. Only the constructor hands it to SetMedia, so later sets only
        /// change the stored string.
        /// </summary>
        [ScriptableMember]
        public string MediaPath
        {
            get { return mediaPath; }
            set
            {
                mediaPath = value;
            }
        }
        /// <summary>
        /// Inner XML of each transcript element, in document order, for the clickTableAnimation000
        /// template; RowCount picks the entry to show.
        /// </summary>
        List<string> arrTranscriptCTA = new List<string>();

        private int rowCount;

        /// <summary>
        /// Index into arrTranscriptCTA; ReadXmlFile reads it while the constructor runs, and it is
        /// 0 unless script sets it first.
        /// </summary>
        [ScriptableMember]
        public int RowCount
        {
            get { return rowCount; }
            set { rowCount = value; }
        }

        /// <summary>
        /// Turns the XML string into UTF-16 bytes and wraps them in a reader. The document is
        /// parsed later, when the constructor calls XDocument.Load, and only for the two animation
        /// templates.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                MemoryStream ms = new MemoryStream(bytes);
                gameDocumentReader = XmlReader.Create(ms);
            }
        }

        /// <summary>
        /// Same wrapping as GameXML for the caption markers. The constructor loads it only when
        /// this reader has been set; otherwise it disables the caption button.
        /// </summary>
        [ScriptableMember]
        public string CCXml
        {
            set
            {
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                MemoryStream ms = new MemoryStream(bytes);
                ccXMLReader = XmlReader.Create(ms);
            }
        }

        /// <summary>
        /// Reader for the localized strings document. The constructor loads it unconditionally, so
        /// any failure in that load ends up in the constructor's catch.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                byte[] bytes = Encoding.Unicode.GetBytes(value);
                MemoryStream ms = new MemoryStream(bytes);
                gstringsDocReader = XmlReader.Create(ms);
            }
        }

        /// <summary>
        /// Template name that selects the layout and transcript source; the code acts on
        /// "animation000", "clickTableAnimation000" and "demo000".
        /// </summary>
        [ScriptableMember]
        public string TemplateType
        {
            get { return templateType; }
            set
            {
                templateType = value;
            }
        }

        private bool playMedia = false;

        /// <summary>
        /// Besides storing the flag, sets AutoPlay on the media element, so the value takes effect
        /// for the source that is loaded next.
        /// </summary>
        [ScriptableMember]
        public bool PlayMedia
        {
            get { return playMedia; }
            set
            {
                playMedia = value;
                mediaElement_video.AutoPlay = value;
            }
        }

        #endregion

        #region FIELDS

        /// <summary>
        /// Holds the serialized caption document only while CreateCCXmlStream copies it into
        /// closedCaptioningXml.
        /// </summary>
        StringReader ccStream;
        string closedCaptioningXml;
        XDocument ccDocument;
        XDocument gstringsDoc;
        XDocument fileXml;
        /// <summary>
        /// True while the media element reports Playing; play/pause, auto-hide and scrub completion
        /// all branch on it.
        /// </summary>
        bool videoCurrPlaying = false;

        /// <summary>
        /// Set once processCCXml finds at least one Marker; timer_tick updates captions only when
        /// it is true.
        /// </summary>
        bool closedCaptioningAvailable = false;
        bool isFullScreen = false;
        XmlReader ccXMLReader;
        XmlReader gstringsDocReader;
        XmlReader gameDocumentReader;
        /// <summary>
        /// Size captured in the constructor and restored by videoToOriginalSize for the animation
        /// templates.
        /// </summary>
        private double media_origHeight;
        private double media_origWidth;
        private bool isTranscriptClicked = false;
        /// <summary>
        /// Top margins saved after SetMediaControls has run, so align_PlayerControls(false) returns
        /// to the layout of the current template.
        /// </summary>
        private double playerControls_OriginalTop;
        private double transcript_OriginalTop;

        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Every failure during setup, from XML loading to a missing element, ends in the catch
        /// below and is shown as a message box, leaving the player partly set up.
        /// </summary>
        public MainPage()
        {
            try
            {
                InitializeComponent();
                // Registration comes before the script call so page script can reach the
                // scriptable setters. The steps below read mediaPath, templateType, rowCount and
                // the XML readers, and only those setters assign them.
                HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
                // Invoke JS function to load the player:
                HtmlPage.Window.Invoke("loadSilverlightMediaPlayer", HtmlPage.Plugin.Id);

                // Set video source
                SetMedia(mediaPath);

                // The strings must be loaded before the handlers are wired, because the labels set
                // here are the ones the handlers later swap in.
                gstringsDoc = XDocument.Load(gstringsDocReader);
                UpdateGlobalStrings();
                // Only the two animation templates carry a game document with transcript text;
                // other templates never fill the transcript here.
                if (templateType == "animation000" || templateType == "clickTableAnimation000")
                {
                    fileXml = XDocument.Load(gameDocumentReader);
                    ReadXmlFile();
                }


                // An empty transcript after ReadXmlFile, for example under demo000, leaves the
                // transcript button disabled.
                if (string.IsNullOrEmpty(textBlockTranscript.Text))
                {
                    toggleButton_video_transcript.IsEnabled = false;
                }

                // Captions are parsed in two steps: CreateCCXmlStream must fill
                // closedCaptioningXml before processCCXml reads it.
                if (ccXMLReader != null && !string.IsNullOrEmpty(ccXMLReader.ToString()))
                {
                    ccDocument = XDocument.Load(ccXMLReader);
                    CreateCCXmlStream();
                    processCCXml();
                }
                else
                {
                    toggleButton_video_cc.IsEnabled = false;
                }

                toggleButton_video_playPause.Click += new RoutedEventHandler(button_video_playPause_Click);
                toggleButton_video_cc.Click += new RoutedEventHandler(toggleButton_video_cc_Click);
                toggleButton_sound.Click += new RoutedEventHandler(toggleButton_sound_Click);
                button_video_stop.Click += new RoutedEventHandler(button_video_stop_Click);
                toggleButton_video_transcript.Click += new RoutedEventHandler(toggleButton_video_transcript_Click);
                slider_volume.ValueChanged += new RoutedPropertyChangedEventHandler<double>(slider_volume_ValueChanged);

                mediaElement_video.MediaEnded += new RoutedEventHandler(mediaElement_video_MediaEnded);
                mediaElement_video.CurrentStateChanged += new RoutedEventHandler(mediaElement_video_CurrentStateChanged);

                // At 50 ms a tick, the 40-tick count in timer_tick comes to about two seconds of
                // playback.
                timer.Interval = TimeSpan.FromMilliseconds(50);
                timer.Tick += new EventHandler(timer_tick);

                toggleButton_video_fullScreen.Click += new RoutedEventHandler(toggleButton_video_fullScreen_Click);
                Application.Current.Host.Content.FullScreenChanged += new EventHandler(content_FullScreenChanged);

                // Captions start hidden; the caption toggle shows these three elements together.
                textBlock_videoTranscript.Visibility = System.Windows.Visibility.Collapsed;
                transcript_background.Visibility = System.Windows.Visibility.Collapsed;
                transcript_scrollVwr.Visibility = System.Windows.Visibility.Collapsed;

                //Set the volume to 50%
                mediaElement_video.Volume = playerVolume;
                slider_volume.Value = playerVolume;

                // These are the values videoToOriginalSize later restores for the animation
                // templates.
                media_origHeight = mediaElement_video.ActualHeight;
                media_origWidth = mediaElement_video.ActualWidth;

                videoToOriginalSize();
                SetMediaControls();
                //Set horizontal alignment
                mediaElement_video.HorizontalAlignment = HorizontalAlignment.Left;

                // Saved after SetMediaControls so that, under demo000, the moved margins count as
                // the originals.
                playerControls_OriginalTop = Player_Controls.Margin.Top;
                transcript_OriginalTop = transcript_Canvas.Margin.Top;

                // Hides only while videoCurrPlaying is true, which only the state change handler
                // sets.
                Hide_PlayerControls();

                mediaElement_video.Play();

            }
            catch (Exception exception) { MessageBox.Show(exception.Message); }
        }
        /// <summary>
        /// For demo000 only, hides the transcript button, spreads the three control groups across
        /// fixed left offsets and stacks the controls and the transcript against a 600-pixel-high
        /// frame. Example: a control bar 50 high and a transcript 100 high give tops of 550 and
        /// 450.
        /// </summary>
        private void SetMediaControls()
        {
            if (templateType == "demo000")
            {
                toggleButton_video_transcript.Visibility = System.Windows.Visibility.Collapsed;
                Canvas.SetLeft(Play_Pause_Seek_Controls, 27);
                Canvas.SetLeft(Volume_Controls, 303);
                Canvas.SetLeft(FS_CC_Controls, 442);

                double _top = 600 - Player_Controls.Height;
                double _transcriptTop = 600 - Player_Controls.Height - transcript_Canvas.Height;
                Player_Controls.Margin = new Thickness(Player_Controls.Margin.Left, _top, Player_Controls.Margin.Right, Player_Controls.Margin.Bottom);
                transcript_Canvas.Margin = new Thickness(transcript_Canvas.Margin.Left, _transcriptTop, transcript_Canvas.Margin.Right, transcript_Canvas.Margin.Bottom);

            }
        }
        #endregion

        #region MEDIA TRANSCRIPT CONFIGURATION

        /// <summary>
        /// Fills textBlockTranscript from the game document. animation000 formats each "text"
        /// element, after checking that the first one is not empty; First throws when the element
        /// is missing. clickTableAnimation000 collects every "transcript" element and formats only
        /// the entry at rowCount. Under that template, a trimmed value of "&lt;p&gt;&lt;/p&gt;"
        /// disables the transcript button instead.
        /// </summary>
        private void ReadXmlFile()
        {
            if (templateType == "animation000")
            {
                // Reads a serialized copy of the document so ReadInnerXml can return the markup
                // inside each element for the formatter.
                XmlReader gameReader = XmlReader.Create(new StringReader(fileXml.ToString()));
                if (!string.IsNullOrEmpty(fileXml.Descendants("text").First().Value))
                {
                    while (gameReader.Read())
                    {
                        if ((gameReader.NodeType == XmlNodeType.Element) && (gameReader.Name == "text"))
                        {
                            transcriptText = gameReader.ReadInnerXml();
                            ParseAndFormatClass parseAndFormatClass = new ParseAndFormatClass();
                            // Runs once for each "text" element, so with several of them the
                            // formatter is called again on the same text block.
                            parseAndFormatClass.ParseAndFormatTextBlock(transcriptText, textBlockTranscript);
                        }
                    }

                }

            }

            else if (templateType == "clickTableAnimation000")
            {
                XmlReader gameReader = XmlReader.Create(new StringReader(fileXml.ToString()));
                if (fileXml.Descendants("transcript").First().Value != null)
                {
                    while (gameReader.Read())
                    {
                        if ((gameReader.NodeType == XmlNodeType.Element) && (gameReader.Name == "transcript"))
                        {

                            arrTranscriptCTA.Add(gameReader.ReadInnerXml());
                        }
                    }
                }

                // Indexing by rowCount needs at least rowCount + 1 transcript elements; otherwise
                // it throws and the constructor's catch reports it.
                if (arrTranscriptCTA[rowCount].Trim() == "<p></p>")
                {
                    toggleButton_video_transcript.IsEnabled = false;
                }
                else
                {
                    ParseAndFormatClass parseAndFormatClass = new ParseAndFormatClass();
                    parseAndFormatClass.ParseAndFormatTextBlock(arrTranscriptCTA[rowCount], textBlockTranscript);
                }
            }
        }
        #endregion



        #region EVENT HANDLERS

        /// <summary>
        /// Platform key code 9 shows the controls in the same way as a mouse move and arms the
        /// two-second hide timer.
        /// </summary>
        private void Canvas_KeyDown(object sender, RoutedEventArgs e)
        {
            if (((KeyEventArgs)e).PlatformKeyCode == 9)
            {
                PlayerControlsShow.Begin();
                CanvasMoveUp.Begin();
                if (timerHide != null)
                {
                    timerHide.Interval = TimeSpan.FromMilliseconds(2000);
                    timerHide.Tick += new EventHandler(timerHide_Tick);
                    timerHide.Start();
                }
            }
        }

        /// <summary>
        /// isTranscriptClicked tracks which way the panel last slid. Opening makes it visible
        /// before sliding right; closing slides left and collapses it only when that animation
        /// completes, so it stays visible while it moves.
        /// </summary>
        void toggleButton_video_transcript_Click(object sender, RoutedEventArgs e)
        {
            if (isTranscriptClicked == false)
            {
                transcriptCanvas.Visibility = System.Windows.Visibility.Visible;
                CanvasMoveRight.Begin();
                isTranscriptClicked = true;
            }
            else
            {
                CanvasMoveLeft.Begin();
                CanvasMoveLeft.Completed += new EventHandler(CanvasMoveLeft_Completed);
                isTranscriptClicked = false;
            }
        }

        void CanvasMoveLeft_Completed(object sender, EventArgs e)
        {
            transcriptCanvas.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Acts on videoCurrPlaying rather than on the button's checked state; the button's label
        /// and checked state follow later, in the state change handler.
        /// </summary>
        void button_video_playPause_Click(object sender, RoutedEventArgs e)
        {
            if (videoCurrPlaying)
            {
                mediaElement_video.Pause();
            }
            else
            {
                mediaElement_video.Play();
            }
        }

        /// <summary>
        /// The scrubber and clock are reset here because the state change handler stops the timer,
        /// which would otherwise keep updating them.
        /// </summary>
        void button_video_stop_Click(object sender, RoutedEventArgs e)
        {
            mediaElement_video.Stop();
            videoCurrPlaying = false;
            slider_videoScrubber.Value = 0;
            textBlock_videoTimeDisplay.Text = "00:00";
        }

        /// <summary>
        /// The caption text, its background and its scroll viewer always switch together; the text
        /// block's visibility alone decides which way.
        /// </summary>
        void toggleButton_video_cc_Click(object sender, RoutedEventArgs e)
        {
            if (textBlock_videoTranscript.Visibility == System.Windows.Visibility.Visible)
            {
                textBlock_videoTranscript.Visibility = System.Windows.Visibility.Collapsed;
                transcript_background.Visibility = System.Windows.Visibility.Collapsed;
                transcript_scrollVwr.Visibility = System.Windows.Visibility.Collapsed;
            }
            else
            {
                textBlock_videoTranscript.Visibility = System.Windows.Visibility.Visible;
                transcript_background.Visibility = System.Windows.Visibility.Visible;
                transcript_scrollVwr.Visibility = System.Windows.Visibility.Visible;
            }
        }

        /// <summary>
        /// A checked sound button means muted. Example: at volume 0.7, muting stores 0.7 and sets
        /// the slider to 0, and the slider handler then sets the muted label; unmuting restores 0.7
        /// to the element and the slider.
        /// </summary>
        void toggleButton_sound_Click(object sender, RoutedEventArgs e)
        {
            if (toggleButton_sound.IsChecked == true && toggleButton_sound.IsChecked != null)
            {
                playerVolume_preMute = mediaElement_video.Volume;
                mediaElement_video.Volume = 0;
                slider_volume.Value = 0;          
            }
            else
            {
                mediaElement_video.Volume = playerVolume_preMute;
                slider_volume.Value = playerVolume_preMute;            
            }
        }

        /// <summary>
        /// Stopping rewinds the media to the start, and the hide timer is stopped so the controls
        /// stay in place once the media has ended.
        /// </summary>
        void mediaElement_video_MediaEnded(object sender, RoutedEventArgs e)
        {
            mediaElement_video.Stop();
            videoCurrPlaying = false;
            slider_videoScrubber.Value = 0;
            textBlock_videoTimeDisplay.Text = "00:00";
            timerHide.Stop();
        }

        /// <summary>
        /// Only the Playing state runs the timer and shows the pause label; every other state, such
        /// as Paused, Stopped or Buffering, stops the timer and shows the play label.
        /// </summary>
        void mediaElement_video_CurrentStateChanged(object sender, RoutedEventArgs e)
        {
            if (mediaElement_video.CurrentState == System.Windows.Media.MediaElementState.Playing)
            {
                timer.Start();
                videoCurrPlaying = true;
                toggleButton_video_playPause.IsChecked = true;
                toggleButton_video_playPause.Content = gstringPause;
                ToolTipService.SetToolTip(toggleButton_video_playPause, gstringPause);
            }
            else
            {
                timer.Stop();
                videoCurrPlaying = false;
                toggleButton_video_playPause.IsChecked = false;
                toggleButton_video_playPause.Content = gstringPlay;
                ToolTipService.SetToolTip(toggleButton_video_playPause, gstringPlay);
            }
        }

        /// <summary>
        /// Counts ticks with a known duration; the controls hide only on the tick where it reaches
        /// exactly 40.
        /// </summary>
        private int _countHideControls = 0;
        void timer_tick(object sender, EventArgs e)
        {
            // A zero duration, before the media has opened, skips every update and so keeps the
            // percentage below from dividing by zero.
            if (mediaElement_video.NaturalDuration.TimeSpan.TotalSeconds > 0)
            {
                _countHideControls++;
                if (_countHideControls == 40)
                {
                    Hide_PlayerControls();
                }
                // The scrubber runs from 0 to 100 as a percentage. Example: 30 s into a 120 s clip
                // gives 25, and a position of 75 s shows as "01:15".
                slider_videoScrubber.Value = mediaElement_video.Position.TotalSeconds / mediaElement_video.NaturalDuration.TimeSpan.TotalSeconds * 100;
                textBlock_videoTimeDisplay.Text = string.Format("{0:00}:{1:00}", mediaElement_video.Position.Minutes, mediaElement_video.Position.Seconds);
                if (textBlock_videoTranscript.Visibility == System.Windows.Visibility.Visible && closedCaptioningAvailable == true)
                {
                    closedCaptionUpdate();
                }
            }
        }

        /// <summary>
        /// Whenever the slider moves, the media volume and the sound button follow it, including
        /// when the mute handler moves the slider. Above 0, the button shows the mute label and the
        /// value is stored; at 0, the button is checked and shows the sound label.
        /// </summary>
        void slider_volume_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            mediaElement_video.Volume = slider_volume.Value;
            if (slider_volume.Value > 0.00)
            {
                toggleButton_sound.IsChecked = false;
                toggleButton_sound.Content = gstringMute;
                ToolTipService.SetToolTip(toggleButton_sound, gstringMute);
                playerVolume = slider_volume.Value;
            }
            else
            {
                toggleButton_sound.IsChecked = true;
                toggleButton_sound.Content = gstringSound;
                ToolTipService.SetToolTip(toggleButton_sound, gstringSound);
                playerVolume = 0;
            }
        }

        /// <summary>
        /// Pauses while the thumb is dragged and seeks to the slider's percentage. Example: slider
        /// 40 on a 200 s clip seeks to 80,000 ms.
        /// </summary>
        void HorizontalThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            mediaElement_video.Pause();
            mediaElement_video.Position = TimeSpan.FromMilliseconds(mediaElement_video.NaturalDuration.TimeSpan.TotalMilliseconds * (slider_videoScrubber.Value / 100));
        }

        /// <summary>
        /// Seeks again to where the thumb was released, then plays if the element is not marked as
        /// playing and pauses if it is.
        /// </summary>
        void HorizontalThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            mediaElement_video.Position = TimeSpan.FromMilliseconds(mediaElement_video.NaturalDuration.TimeSpan.TotalMilliseconds * (slider_videoScrubber.Value / 100));
            if (!videoCurrPlaying)
                mediaElement_video.Play();
            else
                mediaElement_video.Pause();
        }

        /// <summary>
        /// When checked, flips the host's full-screen flag, sizes the video to the host content and
        /// moves the controls to its bottom edge. When unchecked, it leaves full screen, restores
        /// the template size and clears the grid background.
        /// </summary>
        void toggleButton_video_fullScreen_Click(object sender, RoutedEventArgs e)
        {
            if (toggleButton_video_fullScreen.IsChecked == true && toggleButton_video_fullScreen.IsChecked != null)
            {
                Application.Current.Host.Content.IsFullScreen = !Application.Current.Host.Content.IsFullScreen;
                mediaElement_video.Width = Application.Current.Host.Content.ActualWidth;
                mediaElement_video.Height = Application.Current.Host.Content.ActualHeight;
                //Set horizontal alignment
                mediaElement_video.HorizontalAlignment = HorizontalAlignment.Left;
                align_PlayerControls(true, Application.Current.Host.Content.ActualHeight);
            }
            else
            {
                Application.Current.Host.Content.IsFullScreen = false;

                videoToOriginalSize();
                Grid_videoTemplate.Background = new SolidColorBrush(Colors.Transparent);
                mediaElement_video.HorizontalAlignment = HorizontalAlignment.Left;
            }
        }

        /// <summary>
        /// Runs however full screen was entered or left. On leaving, it restores the video size,
        /// the button state and the saved control margins. Tab navigation cycles within the control
        /// while full screen and is local otherwise.
        /// </summary>
        void content_FullScreenChanged(object sender, EventArgs e)
        {
            if (Application.Current.Host.Content.IsFullScreen)
            {
                playerFullscreenVal = true;
                this.TabNavigation = KeyboardNavigationMode.Cycle;

            }
            else
            {
                videoToOriginalSize();
                playerFullscreenVal = false;
                toggleButton_video_fullScreen.IsChecked = false;
                align_PlayerControls(playerFullscreenVal, 0);
                this.TabNavigation = KeyboardNavigationMode.Local;
            }
        }

        #endregion

        /// <summary>
        /// RelativeOrAbsolute lets mediaPath be either a relative path or a full URI.
        /// </summary>
        private void SetMedia(string mediaPath)
        {
            // Set video source
            mediaElement_video.Source = new Uri(mediaPath, UriKind.RelativeOrAbsolute);
            mediaElement_video.Play();
        }

        /// <summary>
        /// Serializes the loaded caption document to text so processCCXml can read it again with a
        /// forward-only reader.
        /// </summary>
        private void CreateCCXmlStream()
        {
            ccStream = new StringReader(ccDocument.ToString());
            closedCaptioningXml = ccStream.ReadToEnd();
            ccStream.Close();
        }

        /// <summary>
        /// Accepts only a root named Markers or JobFile and otherwise disables the caption button.
        /// For each Marker element, attribute 0 is the time and attribute 1 is the caption, taken
        /// by position rather than by name. Example: a time of "00:01:30.5" becomes 30.5 + 1 × 60 +
        /// 0 × 3600 = 90.5 seconds.
        /// </summary>
        private void processCCXml()
        {
            string rootName = ccDocument.Root.Name.LocalName;
            if (rootName == "Markers" || rootName == "JobFile")
            {
                XmlReader ccReader = XmlReader.Create(new StringReader(closedCaptioningXml));
                using (ccReader)
                {
                    while (ccReader.Read())
                    {
                        if ((ccReader.NodeType == XmlNodeType.Element) && (ccReader.Name == "Marker"))
                        {
                            closedCaptioningAvailable = true;
                            string ccTime = ccReader.GetAttribute(0);
                            string[] timeParts = ccTime.Split(new char[] { ':' });
                            if (timeParts.Length > 0)
                            {
                                string hours = timeParts[0]; // hours
                                string minutes = timeParts[1]; // minutes
                                string seconds = timeParts[2]; // seconds
                                double ccTimeVal = double.Parse(seconds, System.Globalization.CultureInfo.InvariantCulture) + (double.Parse(minutes, System.Globalization.CultureInfo.InvariantCulture) * 60) + (double.Parse(hours, System.Globalization.CultureInfo.InvariantCulture) * 3600); // converting to seconds fot comparison
                                ccList_time.Add(ccTimeVal);
                            }
                            ccList_value.Add(ccReader.GetAttribute(1));
                        }
                    }
                }
                ccReader.Close();
            }
            else
            {
                toggleButton_video_cc.IsEnabled = false;
            }
        }

        /// <summary>
        /// Shows the caption of the last marker whose time the position has reached. Example: times
        /// [2, 5, 9] at 6 s stop at index 2 (6 &lt; 9) and show caption 1. At 10 s, the first pass
        /// finds 10 ≥ 9 and shows the last caption. At 1 s, nothing has been reached and the text
        /// is blank, as it is at a position of 0.
        /// </summary>
        private void closedCaptionUpdate()
        {
            double videoSeconds = mediaElement_video.Position.TotalSeconds;
            if (videoSeconds > 0)
            {
                if (ccList_time.Count != 0)
                {
                    for (int markerIndex = 0; markerIndex <= ccList_time.Count; markerIndex++)
                    {
                        if (videoSeconds < ccList_time[markerIndex])
                        {
                            if (markerIndex == 0)
                            {
                                textBlock_videoTranscript.Text = "";
                            }
                            else
                            {
                                textBlock_videoTranscript.Text = ccList_value[markerIndex - 1];
                            }
                            break;
                        }
                        else if (videoSeconds >= ccList_time[ccList_time.Count - 1])
                        {
                            textBlock_videoTranscript.Text = ccList_value[ccList_time.Count - 1];
                            break;
                        }
                    }
                }
            }
            else
            {
                textBlock_videoTranscript.Text = "";
            }
        }

        /// <summary>
        /// Animation templates return to the size captured in the constructor, and demo000 to a
        /// fixed 800 × 600. For any other template the size is left unchanged.
        /// </summary>
        private void videoToOriginalSize()
        {
                if (templateType == "animation000" || templateType == "clickTableAnimation000")
                {
                    mediaElement_video.Width = media_origWidth;
                    mediaElement_video.Height = media_origHeight;
                }
                else if (templateType == "demo000")
                {
                    mediaElement_video.Width = 800;
                    mediaElement_video.Height = 600;
                }

        }

        /// <summary>
        /// Reads each element under localizedStrings and matches its name attribute against fixed
        /// keys; if a name occurs twice, the later value wins. An element without a name attribute
        /// throws, and the constructor reports it. The play label is only stored here because the
        /// button starts with the pause label and the state change handler swaps the two.
        /// </summary>
        private void UpdateGlobalStrings()
        {
            var results = from x in gstringsDoc.Descendants("localizedStrings").Descendants() select x;
            foreach (var i in results)
            {
                if (i.Attribute("name").Value == "media_pauseTip")
                {
                    gstringPause = i.Value;
                    toggleButton_video_playPause.Content = gstringPause;
                    ToolTipService.SetToolTip(toggleButton_video_playPause, gstringPause);
                }
                if (i.Attribute("name").Value == "media_playTip")
                {
                    gstringPlay = i.Value;
                }
                if (i.Attribute("name").Value == "media_stopTip")
                {
                    gstringStop = i.Value;
                    button_video_stop.Content = gstringStop;
                    ToolTipService.SetToolTip(button_video_stop, gstringStop);
                }
                if (i.Attribute("name").Value == "media_muteTip")
                {
                    gstringMute = i.Value;
                    toggleButton_sound.Content = gstringMute;
                    ToolTipService.SetToolTip(toggleButton_sound, gstringMute);
                }
                if (i.Attribute("name").Value == "media_soundTip")
                {
                    gstringSound = i.Value;                   
                    // The sound label becomes the volume slider's tooltip here; the sound button
                    // takes it only when muted.
                    ToolTipService.SetToolTip(slider_volume, gstringSound);
                }
                if (i.Attribute("name").Value == "media_seekTip")
                {
                    gstringSeek = i.Value;
                    ToolTipService.SetToolTip(slider_videoScrubber, gstringSeek);
                }
                if (i.Attribute("name").Value == "media_fullscreenTip")
                {
                    gstringFullscreen = i.Value;
                    toggleButton_video_fullScreen.Content = gstringFullscreen;
                    ToolTipService.SetToolTip(toggleButton_video_fullScreen, gstringFullscreen);
                }
                if (i.Attribute("name").Value == "media_ccTip")
                {
                    gstringClosedCaption = i.Value;
                    toggleButton_video_cc.Content = gstringClosedCaption;
                    ToolTipService.SetToolTip(toggleButton_video_cc, gstringClosedCaption);
                }
            }
        }

        /// <summary>
        /// When align is true, the controls sit against the bottom of pageHeight with the
        /// transcript just above them. Example: pageHeight 1080, controls 60 high and transcript
        /// 120 high give tops of 1020 and 900. When false, pageHeight is ignored and the saved tops
        /// come back.
        /// </summary>
        private void align_PlayerControls(bool align, double pageHeight)
        {
            if (align == true)
            {
                double _top = pageHeight - Player_Controls.ActualHeight;
                Player_Controls.Margin = new Thickness(Player_Controls.Margin.Left, _top, Player_Controls.Margin.Right, Player_Controls.Margin.Bottom);
                double _transcriptTop = pageHeight - Player_Controls.ActualHeight - transcript_Canvas.ActualHeight;
                transcript_Canvas.Margin = new Thickness(transcript_Canvas.Margin.Left, _transcriptTop, transcript_Canvas.Margin.Right, transcript_Canvas.Margin.Bottom);
            }
            else
            {
                Player_Controls.Margin = new Thickness(Player_Controls.Margin.Left, playerControls_OriginalTop, Player_Controls.Margin.Right, Player_Controls.Margin.Bottom);
                transcript_Canvas.Margin = new Thickness(transcript_Canvas.Margin.Left, transcript_OriginalTop, transcript_Canvas.Margin.Right, transcript_Canvas.Margin.Bottom);
            }
        }

        /// <summary>
        /// The hide animations run only while the video plays, so a paused or stopped player keeps
        /// its controls visible.
        /// </summary>
        private void Hide_PlayerControls()
        {
            if (videoCurrPlaying)
            {
                PlayerControlsHide.Begin();
                CanvasMoveDown.Begin();
            }
        }

        /// <summary>
        /// Any mouse movement over the controls shows them again and arms the two-second hide
        /// timer.
        /// </summary>
        private void Player_Controls_MouseMove(object sender, MouseEventArgs e)
        {
            PlayerControlsShow.Begin();
            CanvasMoveUp.Begin();
            if (timerHide != null)
            {
                timerHide.Interval = TimeSpan.FromMilliseconds(2000);
                timerHide.Tick += new EventHandler(timerHide_Tick);
                timerHide.Start();
            }
        }

        /// <summary>
        /// Hides the controls once and stops the timer, so another show is needed before it fires
        /// again.
        /// </summary>
        void timerHide_Tick(object sender, EventArgs e)
        {
            PlayerControlsHide.Begin();
            CanvasMoveDown.Begin();
            if (timerHide != null)
            {
                timerHide.Stop();
            }
        }
    }
}
