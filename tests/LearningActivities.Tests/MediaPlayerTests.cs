/*
 * Starts the media player page on the mediaplayer course with intro.mp4 and checks its controls
 * against the MediaElement. These cover play/pause, stop, the scrubber and time text, volume and
 * mute, captions from cc.xml, the sliding transcript, full screen, and controls that hide during
 * play. Timing tests advance the host with Wait and read positions, captions and opacity at set
 * seconds, so their numbers follow from the clip's length and caption marks noted below. Two
 * caption tests build a copy of the course with their own cc.xml; one also clears the player's
 * static caption lists before and after its run.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    // The course's intro.mp4 lasts 5 s; its captions start at 0.5 s, 2 s and 3.5 s. The scrubber spans x 120..240 of
    // the page at y 580, the volume slider x 344..424 at y 570.
    public class MediaPlayerTests
    {
        /// <summary>
        /// TemplateType and RowCount default to the animation000 layout and row 0. PlayMedia is
        /// true here, and the tests expect the clip to be playing at once.
        /// </summary>
        private static Host Start(string templateType = "animation000", string rowCount = "0")
        {
            return Courses.Start("MediaPlayer.MainPage", "mediaplayer", new Dictionary<string, string>
            {
                { "TemplateType", templateType }, { "RowCount", rowCount }, { "PlayMedia", "true" }, { "media", "intro.mp4" },
            });
        }

        private static MediaElement Media(Host host) { return host.Find<MediaElement>("mediaElement_video"); }
        private static double Scrubber(Host host) { return host.Find<System.Windows.Controls.Slider>("slider_videoScrubber").Value; }
        private static string Time(Host host) { return host.Find<TextBlock>("textBlock_videoTimeDisplay").Text; }
        private static string Caption(Host host) { return host.Find<TextBlock>("textBlock_videoTranscript").Text; }
        private static double BarTop(Host host) { return host.Find<Canvas>("Player_Controls").Margin.Top; }
        private static double CaptionsTop(Host host) { return host.Find<Canvas>("transcript_Canvas").Margin.Top; }

        [Fact]
        public void PlayPauseButtonFollowsTheMediaState()
        {
            var host = Start();
            var button = host.Find<ToggleButton>("toggleButton_video_playPause");
            Assert.Equal(MediaElementState.Playing, Media(host).CurrentState);
            // Show() renders the page as text. The play/pause toggle reads Pause while playing and
            // Play while paused, and its IsChecked follows the same state.
            Assert.Contains("toggleButton_video_playPause: \"Pause\"", host.Show());
            host.Click("Pause");
            Assert.Equal(MediaElementState.Paused, Media(host).CurrentState);
            Assert.Contains("toggleButton_video_playPause: \"Play\"", host.Show());
            Assert.False(button.IsChecked);
            host.Click("Play");
            Assert.Equal(MediaElementState.Playing, Media(host).CurrentState);
            Assert.True(button.IsChecked);
        }

        [Fact]
        public void StopReturnsToTheStart()
        {
            var host = Start();
            // Stop after 1.5 s must reset the position, time text and scrubber to zero and the
            // label to Play, not merely pause.
            host.Wait(1.5);
            host.Click("Stop");
            Assert.Equal(MediaElementState.Stopped, Media(host).CurrentState);
            Assert.Equal(0.0, Media(host).Position.TotalSeconds);
            Assert.Equal("00:00", Time(host));
            Assert.Equal(0.0, Scrubber(host));
            Assert.Contains("toggleButton_video_playPause: \"Play\"", host.Show());
        }

        [Fact]
        public void WhilePlayingTheTimeAndTheScrubberFollowThePosition()
        {
            var host = Start();
            // At 2.5 s the time reads 00:02, so whole seconds are shown without rounding up. 2.5
            // of 5 s is half the clip, and the scrubber may read anywhere from 48 to 50.
            host.Wait(2.5);
            Assert.Equal("00:02", Time(host));
            Assert.InRange(Scrubber(host), 48.0, 50.0);
        }

        [Fact]
        public void DraggingTheScrubberSeeksAndPlaysOn()
        {
            var host = Start();
            host.Wait(1);
            // x 210 is (210 - 120) / 120 = 0.75 of the scrubber's span, and 0.75 × 5 s = 3.75 s.
            // Play goes on from there, so 0.5 s later the time reads 00:04.
            host.Drag("slider_videoScrubber", 210, 580);
            Assert.Equal(3.75, Media(host).Position.TotalSeconds, 3);
            Assert.Equal(MediaElementState.Playing, Media(host).CurrentState);
            host.Wait(0.5);
            Assert.Contains("textBlock_videoTimeDisplay: \"00:04\"", host.Show());
        }

        [Fact]
        public void VolumeSliderSetsTheVolumeAndMuteRestoresIt()
        {
            var host = Start();
            var volume = host.Find<System.Windows.Controls.Slider>("slider_volume");
            // Volume starts at 0.5. x 364 is (364 - 344) / 80 = 0.25 of the slider, and that value
            // is set on the drag and restored again after mute.
            Assert.Equal(0.5, Media(host).Volume);
            host.Drag("slider_volume", 364, 570);
            Assert.Equal(0.25, Media(host).Volume, 3);
            host.Click("Mute");
            Assert.Equal(0.0, Media(host).Volume);
            Assert.Equal(0.0, volume.Value);
            Assert.Contains("toggleButton_sound: \"Sound\"", host.Show());
            host.Click("Sound");
            Assert.Equal(0.25, Media(host).Volume, 3);
            Assert.Equal(0.25, volume.Value, 3);
            Assert.Contains("toggleButton_sound: \"Mute\"", host.Show());
            // the slider at its bottom mutes too
            host.Drag("slider_volume", 344, 570);
            Assert.True(host.Find<ToggleButton>("toggleButton_sound").IsChecked);
            Assert.Contains("toggleButton_sound: \"Sound\"", host.Show());
        }

        [Fact]
        public void CaptionsShowTheMarkerForTheCurrentTimeWhenTurnedOn()
        {
            var host = Start();
            // Captions stay hidden until CC is pressed. At 1.1 s the first marker (0.5 s) applies,
            // at 2.6 s the second (2 s), and at 3.8 s the third (3.5 s).
            host.Wait(1);
            Assert.DoesNotContain("Welcome to the course.", host.Show());
            host.Click("CC");
            host.Wait(0.1);
            Assert.Contains("textBlock_videoTranscript: \"Welcome to the course.\"", host.Show());
            host.Wait(1.5);
            Assert.Equal("The captions change as the video passes each marker.", Caption(host));
            host.Wait(1.2);
            Assert.Equal("The last caption stays until the end.", Caption(host));
            // Turning CC off hides both the caption text and its background.
            host.Click("CC");
            Assert.DoesNotContain("The last caption", host.Show());
            Assert.Equal(Visibility.Collapsed, host.Find("transcript_background").Visibility);
        }

        [Fact]
        public void BeforeTheFirstMarkerNoCaptionShows()
        {
            var host = Start();
            host.Click("CC");
            host.Wait(0.3);
            // At 0.3 s no marker has been passed yet, so the caption is empty.
            Assert.Equal("", Caption(host));
        }

        private static Host StartWithCaptions(string cc)
        {
            // These hosts get a copy of the course with the given cc.xml and no PlayMedia
            // parameter.
            return Host.Start("MediaPlayer.MainPage", Courses.CopyWith("mediaplayer", "cc.xml", cc),
                new Dictionary<string, string> { { "TemplateType", "animation000" }, { "media", "intro.mp4" } });
        }

        [Fact]
        public void CaptionsOtherThanMarkersDisableTheCaptionButton()
        {
            // A file whose root is captions rather than Markers disables the CC button, while
            // playback still goes on.
            var host = StartWithCaptions("<captions><Marker Time=\"00:00:01\" Value=\"x\" /></captions>");
            Assert.Contains("toggleButton_video_cc: \"CC\" [disabled]", host.Show());
            Assert.Equal(MediaElementState.Playing, Media(host).CurrentState);
        }

        [Fact]
        public void ACaptionFileThatCannotBeReadIsReported()
        {
            // Here the root is Markers, but the time 5 is not in hh:mm:ss form. The test expects
            // the host to have opened a message.
            var host = StartWithCaptions("<Markers><Marker Time=\"5\" Value=\"x\" /></Markers>");
            Assert.Contains(host.Opened, o => o.StartsWith("message "));
        }

        [Fact]
        public void CaptionTimesCountTheirHoursAndReadAlikeInEveryCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            // the caption lists are static: each player started in this process adds to them
            MediaPlayer.MainPage.ccList_time.Clear();
            MediaPlayer.MainPage.ccList_value.Clear();
            try
            {
                // de-DE writes decimals with a comma, yet 00:00:00.500 must still read as half a
                // second. The second marker lies at one hour, and Welcome still showing at 4 s
                // shows that marker is not taken as already reached.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                var host = StartWithCaptions(
                    "<Markers><Marker Time=\"00:00:00.500\" Value=\"Welcome\" /><Marker Time=\"01:00:00.000\" Value=\"An hour in\" /></Markers>");
                host.Click("CC");
                host.Wait(1);
                Assert.Equal("Welcome", Caption(host));
                host.Wait(3);
                Assert.Equal("Welcome", Caption(host));
            }
            finally
            {
                // Restoring the culture and emptying the lists keeps de-DE and these markers out
                // of later tests in the same process.
                CultureInfo.CurrentCulture = culture;
                MediaPlayer.MainPage.ccList_time.Clear();
                MediaPlayer.MainPage.ccList_value.Clear();
            }
        }

        [Fact]
        public void TranscriptPanelSlidesInWithTheTextAndOutAgain()
        {
            var host = Start();
            // After 0.5 s the panel's TranslateTransform X is 0. Show writes the transcript's
            // leading line break as \n.
            host.Click("toggleButton_video_transcript");
            host.Wait(0.5);
            var panel = host.Find<Canvas>("transcriptCanvas");
            Assert.Equal(0.0, ((TranslateTransform)panel.RenderTransform).X);
            Assert.Contains("textBlockTranscript: \"\\nTranscript. Welcome to the course.", host.Show());
            host.Click("toggleButton_video_transcript");
            host.Wait(0.5);
            Assert.Equal(Visibility.Collapsed, panel.Visibility);
            Assert.DoesNotContain("Transcript. Welcome", host.Show());
        }

        [Fact]
        public void ClickTableTranscriptIsTheRowOfRowCountAndAnEmptyRowDisablesTheButton()
        {
            // For the click-table layout, the transcript is the row named by RowCount: row 0 has
            // text, while row 1's empty row leaves the button disabled.
            var host = Start("clickTableAnimation000", "0");
            host.Click("toggleButton_video_transcript");
            Assert.Contains("Row 0 transcript: the first clip of the click table.", host.Show());

            host = Start("clickTableAnimation000", "1");
            Assert.False(host.Find<ToggleButton>("toggleButton_video_transcript").IsEnabled);
        }

        [Fact]
        public void FullScreenPutsTheControlsAtTheScreensBottomAndBack()
        {
            var host = Start();
            // In full screen the video takes the 1024 screen height. The control bar's top margin
            // becomes 1024 - 40 = 984, and the captions sit 60 above it at 924. Back in the window
            // they return to 560 and 500, again 60 apart. Tab navigation cycles only while in full
            // screen.
            host.Click("Full screen");
            Assert.True(Application.Current.Host.Content.IsFullScreen);
            Assert.Equal(1024.0, Media(host).Height);
            Assert.Equal(1024.0 - 40, BarTop(host));
            Assert.Equal(1024.0 - 40 - 60, CaptionsTop(host));
            Assert.Equal(KeyboardNavigationMode.Cycle, ((UserControl)host.Root).TabNavigation);
            host.Click("Full screen");
            Assert.False(Application.Current.Host.Content.IsFullScreen);
            Assert.Equal(560.0, BarTop(host));
            Assert.Equal(500.0, CaptionsTop(host));
            Assert.Equal(KeyboardNavigationMode.Local, ((UserControl)host.Root).TabNavigation);
        }

        [Fact]
        public void EscLeavesFullScreenAndUnchecksTheButton()
        {
            var host = Start();
            host.Click("Full screen");
            // Escape leaves full screen without a click on the toggle, and the toggle and layout
            // must still follow.
            host.Key("Escape");
            Assert.False(Application.Current.Host.Content.IsFullScreen);
            Assert.False(host.Find<ToggleButton>("toggleButton_video_fullScreen").IsChecked);
            Assert.Equal(560.0, BarTop(host));
            Assert.Equal(500.0, CaptionsTop(host));
        }

        [Fact]
        public void ControlsHideAfterTwoSecondsOfPlayAndComeBackOnMouseMove()
        {
            var host = Start();
            // After 2.6 s of play the controls are gone from Show. A click on the time display
            // brings them back within 0.3 s, and they go again 2.5 s later.
            host.Wait(2.6);
            Assert.DoesNotContain("Stop", host.Show());
            host.Click("textBlock_videoTimeDisplay");
            host.Wait(0.3);
            Assert.Contains("button_video_stop: \"Stop\"", host.Show());
            host.Wait(2.5);
            Assert.DoesNotContain("Stop", host.Show());
        }

        [Fact]
        public void TabInTheControlsBringsThemBack()
        {
            var host = Start();
            // Clicking CC first puts the following Tab among the controls, which by then are at
            // opacity 0.
            host.Click("CC");
            host.Wait(2.6);
            Assert.Equal(0.0, host.Find("Player_Controls").Opacity);
            host.Key("Tab");
            host.Wait(0.3);
            Assert.Contains("button_video_stop: \"Stop\"", host.Show());
        }

        [Fact]
        public void AtTheEndThePlayerStopsAndResetsTheScrubber()
        {
            var host = Start();
            // At 4 s the scrubber is past 70 (4 of 5 s is 80). Once the 5 s clip ends, the player
            // stops and rewinds the scrubber, time and label to their start.
            host.Wait(4);
            Assert.True(Scrubber(host) > 70);
            host.Wait(1.5);
            Assert.Equal(MediaElementState.Stopped, Media(host).CurrentState);
            Assert.Equal(0.0, Scrubber(host));
            Assert.Equal("00:00", Time(host));
            Assert.Equal("Play", host.Find<ToggleButton>("toggleButton_video_playPause").Content);
        }
    }
}
