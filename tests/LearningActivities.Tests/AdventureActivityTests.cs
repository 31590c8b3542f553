/*
 * Drives the adventure activity through the stub host the way a learner would, using the course
 * folder named adventure. Each test starts its own host, clicks choices and buttons by their shown
 * text or Name, presses keys, and reads the scene back from the TextBlock named tblkTextArea.
 * Together the tests pin down moving between scenes, the Previous and Reset buttons, empty and
 * missing choices, keyboard focus order and link pop-ups.
 */
using System.Windows;
using System.Windows.Controls;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class AdventureActivityTests
    {
        /// <summary>
        /// Every test gets a fresh host, so no scene history carries over between tests; Wait(1)
        /// advances the stub dispatcher's clock by one second before anything on the screen is
        /// checked.
        /// </summary>
        private static Host Start()
        {
            var host = Courses.Start("AdventureActivity.AdventureActivity", "adventure");
            host.Wait(1);
            return host;
        }

        /// <summary>
        /// Host.Find throws ArgumentException when no element has this Name or shows this text, so
        /// a missing text area fails the test there rather than with a null.
        /// </summary>
        private static string Scene(Host host) { return host.Find<TextBlock>("tblkTextArea").Text; }

        [Fact]
        public void StartSceneShowsInstructionsTextImageAndItsNonEmptyChoices()
        {
            var host = Start();
            string screen = host.Show();
            Assert.Contains("Read each scene, then choose what to do next.", screen);
            Assert.Contains("A farmer reports yellow leaves", Scene(host));
            Assert.Contains("images/adventure_farm.jpg", screen);
            Assert.Equal(Visibility.Collapsed, host.Find("choiceButton2").Visibility);
            // the multi-line answer is one line, moved up into the empty slot
            var third = host.Find<HyperlinkButton>("choiceButton3");
            // The comparison is exact, so the trailing space is part of the expected content.
            Assert.Equal("Call the soil lab before you go ", third.Content);
            Assert.Equal(330.0, Canvas.GetTop(third));
        }

        [Fact]
        public void ChoosingMovesToItsSceneAndEnablesPreviousAndReset()
        {
            var host = Start();
            Assert.False(host.Find<Button>("btnPrevious").IsEnabled);
            host.Click("Visit the farm");
            Assert.Contains("the yellowing is uneven", Scene(host));
            // The expected text is a bullet followed by two tab characters, so a change in how
            // list items are rendered breaks this check.
            Assert.Contains("•\t\tworse in low spots", Scene(host));
            Assert.True(host.Find<Button>("btnPrevious").IsEnabled);
            Assert.True(host.Find<Button>("btnReset").IsEnabled);
        }

        [Fact]
        public void PreviousGoesBackOneSceneAndTheNextChoiceIsReadFromThatScene()
        {
            var host = Start();
            host.Click("Visit the farm");
            host.Click("Ask the soil lab");
            host.Click("btnPrevious");
            Assert.Contains("the yellowing is uneven", Scene(host));
            // This checks that after Previous the choices come from the restored scene: this
            // choice and the later Ask the soil lab then Send the sample path both have to reach
            // Well done.
            host.Click("Take a soil sample");
            Assert.Contains("Well done.", Scene(host));
            host.Click("btnPrevious");
            host.Click("Ask the soil lab");
            host.Click("Send the sample");
            Assert.Contains("Well done.", Scene(host));
        }

        [Fact]
        public void ResetAndRestartingChoicesReturnToTheStart()
        {
            var host = Start();
            host.Click("Visit the farm");
            host.Click("btnReset");
            Assert.Contains("A farmer reports yellow leaves", Scene(host));
            Assert.False(host.Find<Button>("btnReset").IsEnabled);

            host.Click("Visit the farm");
            host.Click("Go back to the office (start over)");
            Assert.Contains("A farmer reports yellow leaves", Scene(host));
            Assert.False(host.Find<Button>("btnPrevious").IsEnabled);

            // The shown content ends in a space (see the first test), so Host.Find finds no exact
            // text match and falls back to the first shown element whose text contains this
            // string.
            host.Click("Call the soil lab before you go");
            host.Click("Give up (start over)");
            Assert.Contains("A farmer reports yellow leaves", Scene(host));
        }

        [Fact]
        public void ARefToAMissingSceneShowsUndefinedAndPreviousLeavesIt()
        {
            var host = Start();
            host.Click("Visit the farm");
            host.Click("Follow the missing trail");
            // The scene text must be exactly the word undefined, and the first choice slot must be
            // collapsed rather than show an empty link.
            Assert.Equal("undefined", Scene(host));
            Assert.Equal(Visibility.Collapsed, host.Find("choiceButton1").Visibility);
            host.Click("btnPrevious");
            Assert.Contains("the yellowing is uneven", Scene(host));
        }

        [Fact]
        public void KeysMoveBetweenTheChoicesAndTheButtonsAndEnterChooses()
        {
            var host = Start();
            host.Click("Visit the farm");
            Assert.Same(host.Find("choiceButton1"), FocusManager.GetFocusedElement());
            host.Key("Down");
            host.Key("Down");
            host.Key("Down");
            // After three Downs from the first choice, Right has to leave the choices and land on
            // btnPrevious; brdPrevious is the border expected to be visible while it holds focus.
            host.Key("Right");
            Assert.Same(host.Find("btnPrevious"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("brdPrevious").Visibility);
            host.Key("Down");
            Assert.Same(host.Find("btnReset"), FocusManager.GetFocusedElement());
            host.Key("Up");
            host.Key("Left");
            host.Key("Up");
            // From btnReset, Up returns to btnPrevious and Left goes back into the choices; the
            // test expects one more Up from there to reach choiceButton3.
            Assert.Same(host.Find("choiceButton3"), FocusManager.GetFocusedElement());
            host.Key("Enter");
            Assert.Contains("composite", Scene(host));
        }

        [Fact]
        public void ClickingTextWithALinkOpensItInAPopup()
        {
            var host = Start();
            host.Click("Visit the farm");
            host.Click("tblkTextArea");
            // Host.Opened lists every pop-up and navigation the page asked for, and the test
            // expects this exact entry for the link in the scene text.
            Assert.Contains("popup new http://example.org/corn", host.Opened);
        }
    }
}
