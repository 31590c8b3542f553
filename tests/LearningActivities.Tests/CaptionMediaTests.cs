/*
 * Checks the caption and media panel through the stub host, starting from the captionmedia course
 * with a game file passed as the game InitParam or written into a copied folder. The tests follow
 * the panel's title and caption for each kind of alt text, play, pause and the end of the clip on
 * the stub's timed clock, the play shape's gradient colours as the pointer comes and goes, the
 * transcript toggle with its arrow and labels, and Tab focus borders. The tests read state from
 * the lines Host.Show prints, from Visibility, from ToolTipService and from named resources found
 * with FindName.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class CaptionMediaTests
    {
        /// <summary>
        /// The game file name reaches the activity as the game InitParam; Wait(1) advances the stub
        /// dispatcher's clock by one second before anything is checked.
        /// </summary>
        private static Host Start(string game = "game.xml")
        {
            var host = Courses.Start("CaptionMedia.captionMedia", "captionmedia", new Dictionary<string, string> { { "game", game } });
            host.Wait(1);
            return host;
        }

        private static MediaElement Audio(Host host) { return host.Find<MediaElement>("myAudio"); }
        /// <summary>
        /// Only Visible counts as shown, so a Collapsed element gives false.
        /// </summary>
        private static bool Shown(Host host, string name) { return host.Find(name).Visibility == Visibility.Visible; }
        /// <summary>
        /// The name must belong to a GradientStop: a different element type throws
        /// InvalidCastException, and a name that is not found gives null, so reading Color then
        /// throws.
        /// </summary>
        private static Color Stop(Host host, string name) { return ((GradientStop)((FrameworkElement)host.Root).FindName(name)).Color; }

        [Fact]
        public void PanelShowsExpertImageAltCaptionVoiceOfTheExpertTitleAndTranscriptButton()
        {
            var host = Start();
            string screen = host.Show();
            // Host.Show prints one line per element, starting with its type and Name, so each
            // check here matches a whole element line.
            Assert.Contains("Image expertImage: image file://", screen);
            Assert.Contains("images/expert_portrait.jpg", screen);
            Assert.Contains("TextBlock text_list: \"Dr. Ana Ruiz, Soil Scientist\"", screen);
            Assert.Contains("TextBlock text_title: \"Voice of the Expert\"", screen);
            Assert.Contains("Button btnTranscriptText: \"Transcript\"", screen);
            Assert.Contains("Button btnPlayPause: \"Play\"", screen);
            // The transcript text must not appear on the screen until the transcript is opened.
            Assert.DoesNotContain("Hello, I am", screen);
            Assert.False(Shown(host, "aniCanvas"));
            Assert.Equal(MediaElementState.Stopped, Audio(host).CurrentState);
        }

        [Fact]
        public void EmptyAltGivesTheModuleTipTitleAndNoCaption()
        {
            var host = Start("game_moduletip.xml");
            string screen = host.Show();
            Assert.Contains("TextBlock text_title: \"Module Tip\"", screen);
            Assert.Contains("images/tip_icon.png", screen);
            // With an empty alt there is no caption element at all, not even an empty one.
            Assert.DoesNotContain("text_list", screen);
            Assert.DoesNotContain("Voice of the Expert", screen);
        }

        [Fact]
        public void NoAltGivesTheModuleTipTitleToo()
        {
            // This game file has no alt element, and no game InitParam is given; the folder comes
            // from Courses.CopyWith with this text as game.xml.
            var host = Host.Start("CaptionMedia.captionMedia", Courses.CopyWith("captionmedia", "game.xml",
                "<topic><media uri=\"images/tip_icon.png\" /><audio uri=\"audio/module_tip.mp3\"><transcript>Tip</transcript></audio></topic>"));
            host.Wait(1);
            Assert.Contains("TextBlock text_title: \"Module Tip\"", host.Show());
            Assert.DoesNotContain("text_list", host.Show());
        }

        [Fact]
        public void PlayStartsTheAudioAndPausePausesIt()
        {
            var host = Start();
            host.Click("btnPlayPause");
            host.Wait(1);
            Assert.Equal(MediaElementState.Playing, Audio(host).CurrentState);
            Assert.True(Shown(host, "pauseButton"));
            Assert.False(Shown(host, "playButton"));
            Assert.Contains("Button btnPlayPause: \"Pause\"", host.Show());
            Assert.Equal("Pause", ToolTipService.GetToolTip(host.Find("btnPlayPause")));

            host.Click("btnPlayPause");
            // The position is read at the moment of the pause, so the check after Wait(1) proves
            // that a paused clip's position stays still while the clock moves on.
            TimeSpan at = Audio(host).Position;
            host.Wait(1);
            Assert.Equal(MediaElementState.Paused, Audio(host).CurrentState);
            Assert.Equal(at, Audio(host).Position);
            // One second of Wait should give about one second of play; the range from 0.9 to 1.1
            // seconds allows for steps in the stub clock.
            Assert.True(at >= TimeSpan.FromSeconds(0.9) && at <= TimeSpan.FromSeconds(1.1));
            Assert.True(Shown(host, "playButton"));
            Assert.Contains("Button btnPlayPause: \"Play\"", host.Show());
        }

        [Fact]
        public void AtTheEndOfTheClipTheControlReturnsToThePlayState()
        {
            var host = Start();
            host.Click("btnPlayPause");
            // Five seconds of Wait has to reach the end of the clip, since the test expects the
            // clip to be stopped and rewound to zero by then.
            host.Wait(5);
            Assert.Equal(MediaElementState.Stopped, Audio(host).CurrentState);
            Assert.Equal(TimeSpan.Zero, Audio(host).Position);
            Assert.True(Shown(host, "playButton"));
            Assert.False(Shown(host, "pauseButton"));
            Assert.Contains("Button btnPlayPause: \"Play\"", host.Show());
            Assert.Equal("Play", ToolTipService.GetToolTip(host.Find("btnPlayPause")));
            // the pointer is still over the button: the play shape keeps its hover colour
            Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B), Stop(host, "playButton_gradientStop1"));

            // A second Play after the end must start the clip again from the stopped state.
            host.Click("btnPlayPause");
            host.Wait(0.5);
            Assert.Equal(MediaElementState.Playing, Audio(host).CurrentState);
        }

        [Fact]
        public void PlayShapeColoursFollowThePointerAndResetAtTheEndWhenItIsAway()
        {
            var host = Start();
            // the pointer enters while the play shape shows (orange), and leaves while the pause shape shows
            host.Click("btnPlayPause");
            Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B), Stop(host, "playButton_gradientStop1"));
            // Clicking another element moves the pointer off the button, so this click stands for
            // the pointer leaving while the pause shape is showing.
            host.Click("text_list");
            Assert.Equal(Color.FromArgb(0xFF, 0x19, 0x4A, 0x82), Stop(host, "pauseButton_gradientStop1"));
            Assert.Equal(Color.FromArgb(0xFF, 0xFF, 0xCF, 0x6B), Stop(host, "playButton_gradientStop1"));
            host.Wait(5);
            // The clip ends while the pointer is away, so the play shape's two gradient stops must
            // now hold these values instead of the hover colour.
            Assert.Equal(Color.FromArgb(0xFF, 0x19, 0x4A, 0x82), Stop(host, "playButton_gradientStop1"));
            Assert.Equal(Color.FromArgb(0xFF, 0x8C, 0xA5, 0xC1), Stop(host, "playButton_gradientStop2"));
        }

        [Fact]
        public void TheTranscriptButtonShowsAndTheHeadingTextHidesTheTranscript()
        {
            var host = Start();
            // The arrow's RotateTransform is found by Name on the root; it starts at 90 degrees
            // while the transcript is closed.
            var arrow = (RotateTransform)((FrameworkElement)host.Root).FindName("vallarioRot");
            Assert.Equal(90, arrow.Angle);

            host.Click("btnTranscriptText");
            Assert.True(Shown(host, "transcript_panel"));
            Assert.Equal(0, arrow.Angle);
            // The doubled backslash in the C# string means the screen shows a backslash and an n
            // at that point, not a line break.
            Assert.Contains("Hello, I am Ana Ruiz.\\nNitrogen moves with water, so test early. More at http://example.org/n", host.Show());

            host.Click("text_transcript1");
            Assert.False(Shown(host, "transcript_panel"));
            // Clicking the heading text hides both the panel and btnTranscript, and turns the
            // arrow back to 90 degrees.
            Assert.False(Shown(host, "btnTranscript"));
            Assert.Equal(90, arrow.Angle);
            Assert.DoesNotContain("Hello, I am", host.Show());
        }

        [Fact]
        public void PointingAtTheTranscriptButtonOffersToShowOrHideByItsState()
        {
            var host = Start();
            host.Click("btnTranscriptText");
            // The label is expected to be the one chosen when the pointer arrived, before the
            // click opened the panel: on the first arrival the transcript was hidden, so the label
            // offers to show it.
            Assert.Contains("Button btnTranscriptText: \"Show transcript\"", host.Show());
            Assert.Equal("Show transcript", ToolTipService.GetToolTip(host.Find("arrow_transcript")));
            host.Click("text_list");
            // Clicking text_list moved the pointer away first, so on this second arrival the
            // transcript is open and the label offers to hide it; the tooltips on the arrow and
            // the heading text must match the label.
            host.Click("btnTranscriptText");
            Assert.Contains("Button btnTranscriptText: \"Hide transcript\"", host.Show());
            Assert.Equal("Hide transcript", ToolTipService.GetToolTip(host.Find("text_transcript1")));
        }

        [Fact]
        public void TabShowsTheFocusBordersAndSpaceOrEnterActsAsAClick()
        {
            var host = Start();
            host.Key("Tab");
            // The first Tab focuses btnPlayPause, which Host.Show marks with [focus];
            // borderPlayPause is the focus border that must become visible.
            Assert.Contains("Button btnPlayPause: \"Play\" [focus]", host.Show());
            Assert.True(Shown(host, "borderPlayPause"));
            host.Key("Space");
            Assert.Equal(MediaElementState.Playing, Audio(host).CurrentState);
            Assert.True(Shown(host, "pauseButton"));

            host.Key("Tab");
            Assert.False(Shown(host, "borderPlayPause"));
            Assert.True(Shown(host, "borderTranscriptText"));
            // Enter acts on btnTranscriptText, which now has focus, so the transcript panel opens.
            host.Key("Enter");
            Assert.True(Shown(host, "transcript_panel"));

            host.Key("Tab");
            Assert.Equal(FocusManager.GetFocusedElement(), host.Find("btnTranscript"));
            Assert.True(Shown(host, "borderBtnTranscript"));
            Assert.False(Shown(host, "borderTranscriptText"));
            // Host.Key splits off the Shift+ prefix and sends Tab with Shift held, which takes
            // focus back to btnTranscriptText; the following Space then closes the panel.
            host.Key("Shift+Tab");
            host.Key("Space");
            Assert.False(Shown(host, "transcript_panel"));
            Assert.False(Shown(host, "borderBtnTranscript"));
        }

        [Fact]
        public void AGameWithoutItsAudioFailsToStart()
        {
            string folder = Courses.CopyWith("captionmedia", "game.xml", "<topic><media uri=\"images/tip_icon.png\"><alt></alt></media></topic>");
            // This game file has media but no audio element, and Host.Start itself is expected to
            // throw InvalidOperationException, so no host is returned.
            Assert.Throws<InvalidOperationException>(() => Host.Start("CaptionMedia.captionMedia", folder));
        }
    }
}
