using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Browser;


namespace CaptionMedia
{
	[ScriptableType]
	public partial class captionMedia : UserControl
	{
		string coursePath = string.Empty;


		XDocument gameDocument;
		XDocument gstringsDoc;

		XmlReader gameDocumentReader;
		XmlReader gstringsDocReader;

		String global_transcript_hide = string.Empty;
		String global_transcript_show = string.Empty;
		String global_media_play = string.Empty;
		String global_media_pause = string.Empty;
		String global_activity_title = string.Empty;
		String global_transcript = string.Empty;

		bool transcriptVisible;
		bool altTextNotNull;

		string gstring_media_path = string.Empty;

		ParseAndFormat.ParseAndFormatClass formatClass;

		//(E)here for transcript tool tip checker
		string text = "";
		bool mediaToolTip = false;
		bool transcriptTip = false;


		/// <summary>
		/// consumer accessible function used for the data going into the app
		/// </summary>
		[ScriptableMember]
		public string CoursePath
		{
			get { return coursePath; }
			set { coursePath = value; }
		}

		/// <summary>
		/// consumer accessible function used to put the data into the app 
		/// </summary>
		[ScriptableMember]
		public string GameXML
		{
			set
			{
				// GetBytes writes UTF-16 with no byte order mark, so XmlReader has to recognise
				// the encoding from the leading bytes. Only the reader is created here.
				// UserControl_Loaded parses it, so this setter must run before the control loads.
				byte[] fileBytes = System.Text.Encoding.Unicode.GetBytes(value);
				MemoryStream stream = new MemoryStream(fileBytes);
				this.gameDocumentReader = System.Xml.XmlReader.Create(stream);


			}
		}

		/// <summary>
		/// consumer  accessible function used for the gsring localization data going into the app
		/// </summary>
		[ScriptableMember]
		public string GstringsXML
		{
			set
			{
				// Like GameXML, this reader is consumed once by XDocument.Load during load. It
				// must be set before then, and setting it later does not change the strings
				// already shown.
				byte[] fileBytes = System.Text.Encoding.Unicode.GetBytes(value);
				MemoryStream stream = new MemoryStream(fileBytes);

				this.gstringsDocReader = System.Xml.XmlReader.Create(stream);
			}


		}

		/// <summary>
		/// Main constructor of the app
		/// </summary>
		public captionMedia()
		{
			InitializeComponent();

			// Registration comes before the Eval so that page script run by it can already reach
			// this control as "SLScriptableObject" and set CoursePath, GameXML and GstringsXML.
			HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
			HtmlPage.Window.Eval("loadSilverlight();");   //calls the javascript function right after initializing all the app variables. 
		}

		//App is loaded by the system through the javascript
		void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			//Start the rotation animation
			this.rotation.Begin();
			// Both readers must have been set through the scriptable setters by now, because
			// XDocument.Load throws on a null reader.
			this.gameDocument = XDocument.Load(gameDocumentReader);
			this.gstringsDoc = XDocument.Load(gstringsDocReader);

			formatClass = new ParseAndFormat.ParseAndFormatClass();

			//load the data for the app
			this.LoadData();
			// Must follow LoadData, which sets altTextNotNull; the title string picked there
			// depends on it.
			LoadGlobalStringValues();
			// The spinner stays up for at least 250 ms. Timer_GameCanvas_Completed then calls
			// GameVisible to replace it with the game canvas.
			this.Timer_GameCanvas.Duration = new TimeSpan(0, 0, 0, 0, 250); //0.25
			this.Timer_GameCanvas.Begin();
		}

		private void text_transcript1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			//Code to execute when the mouse is clicked while over the transcript text

			TranscriptTextMouseKeyEvents();
		}

		private void btnTranscriptText_GotFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button receives focus through the keyboard
			//focus border for cavas 
			this.borderTranscriptText.Visibility = Visibility.Visible;
		}

		private void btnTranscriptText_LostFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button "lost" the focus through keyboard
			//focus border for cavas 
			this.borderTranscriptText.Visibility = Visibility.Collapsed;
		}

		private void btnTranscriptText_Click(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button is clicked through the mouse
			TranscriptTextMouseKeyEvents();
		}

		private void btnTranscriptText_MouseLeave(object sender, MouseEventArgs e)
		{
			transcriptTip = false;
		}

		private void btnTranscriptText_MouseEnter(object sender, MouseEventArgs e)
		{
			transcriptTip = true;
			String tooltipText = string.Empty;
			// The label names the action a click will take: hide while the transcript is shown,
			// show while it is hidden.
			if (transcriptVisible == true)
			{
				tooltipText = global_transcript_hide;
				btnTranscriptText.Content = global_transcript_hide;
			}
			else
			{
				tooltipText = global_transcript_show;
				btnTranscriptText.Content = global_transcript_show;
			}

			ToolTipService.SetToolTip(text_transcript1, tooltipText);
			ToolTipService.SetToolTip(text_transcript_space, tooltipText);
			ToolTipService.SetToolTip(arrow_transcript, tooltipText);
		}

		private void btnTranscript_GotFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button receives focus through the keyboard
			this.btnTranscript.Content = global_transcript;
			this.borderBtnTranscript.Visibility = Visibility.Visible;
		}

		private void btnTranscript_LostFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button "lost" the focus through keyboard
			this.borderBtnTranscript.Visibility = Visibility.Collapsed;
		}

		private void myAudio_MediaEnded(object sender, RoutedEventArgs e)
		{
			//this prevents a bug that moves the curser down the transcript once it ends
			myAudio.Stop();
			this.pauseButton.Visibility = Visibility.Collapsed;
			this.playButton.Visibility = Visibility.Visible;
			ToolTipService.SetToolTip(this.btnPlayPause, global_media_play);
			this.btnPlayPause.Content = global_media_play;

			// Only recolour when the pointer is not over the button, so a hover highlight from
			// playPauseButton_MouseEnter is kept. These are the same colours MouseLeave restores.
			if (mediaToolTip == false)
			{
				this.playButton_gradientStop1.Color = Color.FromArgb(0xFF, 0x19, 0x4A, 0x82);
				this.playButton_gradientStop2.Color = Color.FromArgb(0xFF, 0x8c, 0xA5, 0xC1);
			}
		}

		private void playPauseButton_MouseEnter(object sender, MouseEventArgs e)
		{
			if (this.playButton.Visibility == Visibility.Visible)
			{
				// mediaToolTip records that the pointer is over the button; myAudio_MediaEnded
				// reads it.
				mediaToolTip = true;
				this.playButton_gradientStop1.Color = Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B);
				this.playButton_gradientStop2.Color = Color.FromArgb(0xFF, 0xff, 0x9e, 0x00);
			}
			else
			{
				mediaToolTip = true;
				this.pauseButton_gradientStop1.Color = Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B);
				this.pauseButton_gradientStop2.Color = Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B);
				this.pauseButton_gradientStop3.Color = Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B);
				this.pauseButton_gradientStop4.Color = Color.FromArgb(0xFF, 0xff, 0x9e, 0x00);
			}
		}

		private void playPauseButton_MouseLeave(object sender, MouseEventArgs e)
		{
			if (this.playButton.Visibility == Visibility.Visible)
			{
				mediaToolTip = false;
				this.playButton_gradientStop1.Color = Color.FromArgb(0xFF, 0x19, 0x4a, 0x82);
				this.playButton_gradientStop2.Color = Color.FromArgb(0xFF, 0x8C, 0xA5, 0xC1);
			}
			else
			{
				mediaToolTip = false;
				this.pauseButton_gradientStop1.Color = Color.FromArgb(0xFF, 0x19, 0x4a, 0x82);
				this.pauseButton_gradientStop2.Color = Color.FromArgb(0xFF, 0x8C, 0xA5, 0xC1);

				this.pauseButton_gradientStop3.Color = Color.FromArgb(0xFF, 0x19, 0x4a, 0x82);
				this.pauseButton_gradientStop4.Color = Color.FromArgb(0xFF, 0x8C, 0xA5, 0xC1);
			}
		}
		private void btnPlayPause_GotFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button receives focus through the keyboard
			//focus border for cavas 
			this.borderPlayPause.Visibility = Visibility.Visible;
		}

		private void btnPlayPause_LostFocus(object sender, RoutedEventArgs e)
		{
			//Code to execute when the transcript button "lost" the focus through keyboard
			//focus border for cavas 
			this.borderPlayPause.Visibility = Visibility.Collapsed;
		}

		private void btnPlayPause_Click(object sender, RoutedEventArgs e)
		{
			TogglePlayPause();
		}

		private void Timer_GameCanvas_Completed(object sender, EventArgs e)
		{
			GameVisible();
		}

		/// <summary>
		/// Loads the localized string values into the app
		/// </summary>
		private void LoadGlobalStringValues()
		{
			// Every descendant of localizedStrings, at any depth, needs a name attribute. If one
			// is missing, Attribute("name") is null and .Value throws.
			var items = from x in this.gstringsDoc.Descendants("localizedStrings").Descendants() select x;
			foreach (XElement i in items)
			{
				if (i.Attribute("name").Value == "voe_transcript")
				{
					text = ReplaceWithTags(i.Value);
					formatClass.ParseAndFormatTextBlock(text, text_transcript1);
					btnTranscriptText.Content = text;
				}

				// With alt text the expert title is used, otherwise the module tip title. If
				// neither string is present, text_title keeps its XAML content.
				if (altTextNotNull == true)
				{


					if (i.Attribute("name").Value == "voe_titleVoiceOfTheExpert")
					{
						text = ReplaceWithTags(i.Value);
						formatClass.ParseAndFormatTextBlock(text, text_title);
					}
				}
				else
				{
					if (i.Attribute("name").Value == "voe_titleModuleTip")
					{
						text = ReplaceWithTags(i.Value);
						formatClass.ParseAndFormatTextBlock(text, text_title);
					}
				}

				if (i.Attribute("name").Value == "voe_showTranscript")
				{
					text = ReplaceWithTags(i.Value);
					global_transcript_show = text;
				}
				if (i.Attribute("name").Value == "voe_hideTranscript")
				{
					text = ReplaceWithTags(i.Value);
					global_transcript_hide = text;
				}

				if (i.Attribute("name").Value == "voe_play")
				{
					text = ReplaceWithTags(i.Value);
					global_media_play = text;
					// The play label starts as the button content and tooltip because the control
					// always starts in the play state.
					ToolTipService.SetToolTip(btnPlayPause, global_media_play);
					btnPlayPause.Content = text;
				}
				if (i.Attribute("name").Value == "voe_pause")
				{
					text = ReplaceWithTags(i.Value);
					global_media_pause = text;
				}
			}

		}

		/// <summary>
		/// &amp;amp; is decoded last so each entity is decoded once: "&amp;amp;lt;" becomes
		/// "&amp;lt;", not "&lt;". Decoding it first would turn "&amp;amp;gt;" into "&gt;".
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
		/// Loads the game data into memory, along with all other data
		/// </summary>
		private void LoadData()
		{
			this.transcriptVisible = false;

			// The game XML must contain a media element with a uri attribute, because First throws
			// on an empty sequence.
			var items = from x in this.gameDocument.Descendants("media") select x;
			if (items != null)
			{
				gstring_media_path = items.First().Attribute("uri").Value;
				// CoursePath is joined by plain concatenation, so it must end with a separator and
				// the result must be an absolute URI. new Uri(string) throws UriFormatException on
				// a relative one.
				string uri = CoursePath + gstring_media_path;
				var img = new BitmapImage(new Uri(uri));
				if (img != null)
				{
					expertImage.Source = img;
				}
			}

			var audioItems = from x in this.gameDocument.Descendants("audio") select x;
			if (audioItems != null)
			{
				// Same rule as the image: an audio element with uri is required, and CoursePath
				// plus that value must form an absolute URI.
				string uri = CoursePath + audioItems.First().Attribute("uri").Value;
				myAudio.Source = new Uri(uri);
			}

			// Only transcript elements inside audio count. The first one fills both the visible
			// transcript and the button content.
			var transcriptItems = from x in this.gameDocument.Descendants("audio").Descendants("transcript") select x;
			if (transcriptItems != null)
			{
				formatClass.ParseAndFormatTextBlock(transcriptItems.First().Value, text_transcript);
				btnTranscript.Content = transcriptItems.First().Value;
			}

			var altItems = from x in this.gameDocument.Descendants("media").Descendants("alt") select x;
			// altTextNotNull changes only when an alt element exists. With none it keeps its
			// default false, so the module tip title is used.
			if (altItems.Any())
			{
				if (altItems.First().Value != "")
				{
					text_list.Text = altItems.First().Value;
					altTextNotNull = true;
				}
				else
				{
					altTextNotNull = false;
				}
			}

			//re-rotate the transcript arrow
			vallarioRot.Angle = 90;
		}
		private void GameVisible()
		{
			// The spinner animation is stopped before aniCanvas is collapsed.
			this.rotation.Stop();
			this.aniCanvas.Visibility = Visibility.Collapsed;
			this.gameCanvas.Visibility = Visibility.Visible;
		}

		private void TogglePlayPause()
		{
			// The play icon's visibility is the play/pause state. The button label and tooltip
			// always name the next action.
			if (this.playButton.Visibility == Visibility.Visible)
			{
				myAudio.Play();
				this.playButton.Visibility = Visibility.Collapsed;
				this.pauseButton.Visibility = Visibility.Visible;
				this.btnPlayPause.Content = global_media_pause;
				ToolTipService.SetToolTip(this.btnPlayPause, global_media_pause);
			}
			else
			{
				myAudio.Pause();
				this.pauseButton.Visibility = Visibility.Collapsed;
				this.playButton.Visibility = Visibility.Visible;
				this.btnPlayPause.Content = global_media_play;
				ToolTipService.SetToolTip(this.btnPlayPause, global_media_play);
			}
		}

		private void TranscriptTextMouseKeyEvents()
		{
			RotateTransform rot = vallarioRot;

			// transcriptVisible, the panel, btnTranscript and the arrow angle change together.
			// Keep them in step with the initial false/90 set in LoadData.
			if (this.transcriptVisible == false)
			{
				this.transcript_panel.Visibility = Visibility.Visible;
				this.btnTranscript.Visibility = Visibility.Visible;
				transcriptVisible = true;
				rot.Angle = 0;
			}
			else
			{
				this.transcript_panel.Visibility = Visibility.Collapsed;
				this.transcriptVisible = false;
				rot.Angle = 90;
				this.btnTranscript.Visibility = Visibility.Collapsed;
			}
		}
	}
}
