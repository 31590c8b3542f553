/*
 * Runs the key-point media page on the keypoints course with media/lecture.wmv, a 6 s clip, and
 * checks the player and the key point panel beside it. Playback is checked through status text,
 * position, the seek slider, and the visibility of the play, pause, timer and mute parts. Key
 * points come from the course's caption markers, or from another cc or game file named by an init
 * parameter. Clicking a key point, or pressing Enter on its button, seeks to the marker's whole
 * second. The panel highlights the point whose marker playback last reached, detected by comparing
 * each KeyCanvas background with one fixed colour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class MediaWithKeyPointsTests
    {
        /// <summary>
        /// The background of a highlighted key point; any other colour counts as not highlighted.
        /// </summary>
        private static readonly Color Highlight = Color.FromArgb(255, 218, 224, 198);

        /// <summary>
        /// With a name given, adds that init parameter beside media, pointing at another course
        /// file such as cc or game.
        /// </summary>
        private static Host Start(string name = null, string file = null)
        {
            var initParams = new Dictionary<string, string> { { "media", "media/lecture.wmv" } };
            if (name != null) initParams[name] = file;
            return Courses.Start("MediaWithKeyPoints.MainPage", "keypoints", initParams);
        }

        private static string Text(Host host, string name) { return host.Find<TextBlock>(name).Text; }
        private static double Seconds(Host host) { return host.Find<MediaElement>("media").Position.TotalSeconds; }
        private static System.Windows.Controls.Slider Seeker(Host host) { return host.Find<System.Windows.Controls.Slider>("sliderMediaPlayer"); }

        // The numbers (1-based) of the key points shown highlighted.
        private static IEnumerable<int> Highlighted(Host host)
        {
            // Only KeyCanvas1 to 6 are read, matching the default course's six points; the
            // eleven-point test reads its canvases directly.
            for (int i = 1; i <= 6; i++)
                if (((SolidColorBrush)host.Find<Canvas>("KeyCanvas" + i).Background).Color.Equals(Highlight)) yield return i;
        }

        [Fact]
        public void ThePlayerLoadsTheMediaAndStartsPlaying()
        {
            var host = Start();
            // By 1.5 s the clip has opened: the total time reads 00:06 and the slider's maximum is
            // 6.
            host.Wait(1.5);
            Assert.Equal("Playing", Text(host, "media_Status"));
            Assert.Equal("00:06", Text(host, "totalTime"));
            Assert.Equal(6.0, Seeker(host).Maximum);
            Assert.Equal(MediaElementState.Playing, host.Find<MediaElement>("media").CurrentState);
            Assert.Equal(Visibility.Visible, host.Find("pauseCanvas").Visibility);
        }

        [Fact]
        public void PlayPauseStopAndMute()
        {
            var host = Start();
            host.Wait(1.5);
            // Pausing at 1.5 s freezes the position for the next second; resuming then adds one
            // second, reaching 2.5.
            host.Click("btnPlayCanvas");
            Assert.Equal("Paused", Text(host, "media_Status"));
            Assert.Equal(Visibility.Visible, host.Find("playCanvas").Visibility);
            host.Wait(1);
            Assert.Equal(1.5, Seconds(host), 2);
            host.Click("btnPlayCanvas");
            host.Wait(1);
            Assert.Equal("Playing", Text(host, "media_Status"));
            Assert.Equal(2.5, Seconds(host), 2);
            // Stop rewinds the position and slider to 0, hides the timer text, dims the stop
            // button to 0.4 and shows the play canvas.
            host.Click("btnStopCanvas");
            Assert.Equal("Stopped", Text(host, "media_Status"));
            Assert.Equal(0, Seconds(host));
            Assert.Equal(0, Seeker(host).Value);
            Assert.Equal(Visibility.Collapsed, host.Find("timer").Visibility);
            Assert.Equal(0.4, host.Find("stopButton").Opacity, 6);
            Assert.Equal(Visibility.Visible, host.Find("playCanvas").Visibility);
            // a stopped clip is not running: time passes and the timer stays hidden
            host.Wait(1.5);
            Assert.Equal(Visibility.Collapsed, host.Find("timer").Visibility);
            Assert.Equal("Stopped", Text(host, "media_Status"));
            // Mute toggles the MediaElement's IsMuted and shows the mute mark only while muted.
            host.Click("btnMute_Canvas");
            Assert.True(host.Find<MediaElement>("media").IsMuted);
            Assert.Equal(Visibility.Visible, host.Find("mute").Visibility);
            host.Click("btnMute_Canvas");
            Assert.False(host.Find<MediaElement>("media").IsMuted);
            Assert.Equal(Visibility.Collapsed, host.Find("mute").Visibility);
        }

        [Fact]
        public void TheTimeTextAndSeekSliderFollowPlayback()
        {
            var host = Start();
            // At 3.5 s the timer shows whole seconds, 00:03, and the slider also sits at about 3
            // rather than 3.5.
            host.Wait(3.5);
            Assert.Equal("00:03", Text(host, "timer"));
            Assert.Equal(3.0, Seeker(host).Value, 1);
        }

        [Fact]
        public void DraggingTheThumbOrLeftRightOnTheSliderSeeks()
        {
            var host = Start();
            host.Wait(1.5);
            // the slider spans x 5..385 of the page: x 290 is three quarters of its 6 s
            host.Drag("HorizontalThumb", 290, 284);
            Assert.Equal(4.5, Seconds(host), 2);
            Assert.Equal("00:04", Text(host, "timer"));
            // the last key point at or before 00:04 (its whole seconds) is the fifth, "Seeking..."
            Assert.Equal(new[] { 5 }, Highlighted(host));
            // Tab puts focus on the seek slider. While playing, each Left or Right moves the
            // position by one second: from 4.5 back to 3.5, then on to 5.5.
            host.Key("Tab");
            Assert.Same(Seeker(host), FocusManager.GetFocusedElement());
            host.Key("Left");
            Assert.Equal(3.5, Seconds(host), 2);
            host.Key("Right");
            host.Key("Right");
            Assert.Equal(5.5, Seconds(host), 2);
        }

        [Fact]
        public void ArrowKeysDoNotSeekWhileThePlayerIsPaused()
        {
            var host = Start();
            host.Wait(1.5);
            host.Click("btnPlayCanvas");
            // Once paused, the slider is reached with Shift+Tab, and Right leaves the position at
            // 1.5.
            host.Key("Shift+Tab");
            Assert.Same(Seeker(host), FocusManager.GetFocusedElement());
            host.Key("Right");
            Assert.Equal(1.5, Seconds(host), 2);
        }

        [Fact]
        public void TheKeyPointPanelListsTheMarkersOfCCXml()
        {
            var host = Start();
            // The default cc.xml gives six markers. The header and hint text show, markers 1 and 6
            // carry their names, there is one bullet per point (counted with Regex), and the
            // speaker is empty.
            string screen = host.Show();
            Assert.Contains("TextBlock KeypointHeader: \"Key Points\"", screen);
            Assert.Contains("TextBlock KeypointText: \"Click a key point to jump to that part of the video.\"", screen);
            Assert.Equal("Introduction", Text(host, "markerName1"));
            Assert.Equal("Summary and next steps: click a key point, or tab to it and press Enter", Text(host, "markerName6"));
            Assert.Equal(6, Regex(screen, "TextBlock: \"•\""));
            Assert.Equal("", Text(host, "speaker"));
        }

        [Fact]
        public void ADocRootCCXmlGivesItsSpeakerMetadataAndMarkerNodes()
        {
            // A cc file with a doc root supplies speaker, title and company text along with its
            // marker nodes. Clicking "Key points" then seeks to 4 s.
            var host = Start("cc", "cc_docroot.xml");
            Assert.Equal("Working with Media", Text(host, "speaker"));
            Assert.Equal("Jane Doe Instructional Designer", Text(host, "speakerTitle"));
            Assert.Equal("Example Corp", Text(host, "company"));
            Assert.Equal("Player controls", Text(host, "markerName2"));
            host.Click("Key points");
            Assert.Equal(4.0, Seconds(host), 2);
        }

        [Fact]
        public void WithoutAFileElementTheSecondTextIsAStaticList()
        {
            // A game file without a file element puts its own static text in the marker names,
            // with no bullets, hint text or key point buttons.
            var host = Start("game", "game_static.xml");
            string screen = host.Show();
            Assert.Contains("Static key point one: bold text.", Text(host, "markerName1"));
            Assert.Contains("Static key point three.", Text(host, "markerName3"));
            Assert.DoesNotContain("•", screen);
            Assert.DoesNotContain("KeypointText", screen);
            Assert.DoesNotContain("Button btnKeyPoints", screen);
        }

        [Fact]
        public void ClickingAKeyPointOrEnterOnItJumpsToItsTimeAndHighlightsIt()
        {
            var host = Start();
            host.Wait(0.2);
            // Clicking the fourth key point seeks to its time, sets the slider and timer to match,
            // and makes it the only one highlighted.
            host.Click("KeyCanvas4");
            // 00:00:03.5 counts as its whole seconds
            Assert.Equal(3.0, Seconds(host), 2);
            Assert.Equal(3.0, Seeker(host).Value);
            Assert.Equal("00:03", Text(host, "timer"));
            Assert.Equal(new[] { 4 }, Highlighted(host));
            // Presses Tab at most ten times until btnKeyPoints_2 has focus; Enter then jumps to
            // point 2 at 1 s.
            for (int i = 0; i < 10 && !(FocusManager.GetFocusedElement() is Button b && b.Name == "btnKeyPoints_2"); i++) host.Key("Tab");
            host.Key("Enter");
            Assert.Equal(1.0, Seconds(host), 2);
            Assert.Equal(new[] { 2 }, Highlighted(host));
        }

        [Fact]
        public void TheTenthAndLaterKeyPointsAreFoundByTheirWholeNumber()
        {
            // With eleven points, names are matched by their whole number: clicking KeyCanvas11
            // seeks to 5 s and highlights 11 while 1 stays white. Enter on button 10 (reached in
            // up to 20 Tabs) highlights canvas 10.
            var host = Start("cc", "cc_eleven.xml");
            host.Wait(0.2);
            host.Click("KeyCanvas11");
            Assert.Equal(5.0, Seconds(host), 2);
            Assert.Equal(Highlight, ((SolidColorBrush)host.Find<Canvas>("KeyCanvas11").Background).Color);
            Assert.Equal(Colors.White, ((SolidColorBrush)host.Find<Canvas>("KeyCanvas1").Background).Color);
            for (int i = 0; i < 20 && !(FocusManager.GetFocusedElement() is Button b && b.Name == "btnKeyPoints_10"); i++) host.Key("Tab");
            host.Key("Enter");
            Assert.Equal(5.0, Seconds(host), 2);
            Assert.Equal(Highlight, ((SolidColorBrush)host.Find<Canvas>("KeyCanvas10").Background).Color);
        }

        [Fact]
        public void DuringPlaybackTheKeyPointWhoseMarkerIsReachedIsHighlighted()
        {
            var host = Start();
            // Highlights follow playback, one at a time: point 1 at 0.6 s, point 3 at 2.1 s and
            // point 4 at 3.6 s.
            host.Wait(0.6);
            Assert.Equal(new[] { 1 }, Highlighted(host));
            host.Wait(1.5);
            Assert.Equal(new[] { 3 }, Highlighted(host));
            host.Wait(1.5);
            Assert.Equal(new[] { 4 }, Highlighted(host));
        }

        [Fact]
        public void AtTheEndOfTheMediaThePlayerStopsAndTheHighlightsReset()
        {
            var host = Start();
            // At 5.5 s the sixth point is lit. By 6.5 s the 6 s clip has ended: the status is
            // Stopped, no point stays lit, and the slider, timer and play canvas are back in their
            // stopped state.
            host.Wait(5.5);
            Assert.Equal(new[] { 6 }, Highlighted(host));
            host.Wait(1);
            Assert.Equal("Stopped", Text(host, "media_Status"));
            Assert.Empty(Highlighted(host));
            Assert.Equal(0, Seeker(host).Value);
            Assert.Equal(Visibility.Collapsed, host.Find("timer").Visibility);
            Assert.Equal(Visibility.Visible, host.Find("playCanvas").Visibility);
        }

        /// <summary>
        /// Counts the matches of a regex pattern in text; the key point panel test uses it to count
        /// bullet lines in Show's output.
        /// </summary>
        private static int Regex(string text, string pattern) { return System.Text.RegularExpressions.Regex.Matches(text, pattern).Count; }
    }
}
