/*
 * Tests the true-or-false flash card activity. A three-card deck, each card with a true and a
 * false side, is dealt one card at a time. Clicking the card, or pressing Enter or Space while it
 * has the focus, flips it. Submit counts the card right when its true side shows and otherwise
 * sends it to the back of the queue. Play starts the game and waits for the first card. Flip waits
 * for the flip to finish, and Submit flips first when needed, so a test can choose the outcome
 * whatever side was dealt. Progress reads the front bar's width, which grows by 340/3 for each
 * right card.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class FlashCardTests
    {
        // The course's true sides, as the cards show them; the others are false.
        private static readonly string[] TrueSides =
        {
            "\n\nWater boils at 100 degrees Celsius at sea level.",
            "\nThe Pacific Ocean is the largest and deepest of the five oceans on planet Earth.",
            "Light from the Sun\nreaches Earth in about eight minutes.\n            ",
        };

        /// <summary>
        /// The last false side is how an empty side of the course is displayed.
        /// </summary>
        private static readonly string[] FalseSides =
        {
            "\n\nWater boils at 50 degrees Celsius at sea level.",
            "\nThe Atlantic Ocean is the largest and deepest of the five oceans on planet Earth.",
            "\n\nUndefined ",
        };

        /// <summary>
        /// The "game" init parameter is always sent, and game.xml is the default deck.
        /// </summary>
        private static Host Start(string game = "game.xml")
        {
            return Courses.Start("FlashCard.FlashCard", "flashcard", new Dictionary<string, string> { { "game", game } });
        }

        // Starts the game and waits for the first card.
        private static Host Play()
        {
            var host = Start();
            host.Click("StartButton");
            host.Wait(0.5);
            return host;
        }

        private static string Card(Host host) { return host.Find<TextBlock>("textBlockStatement").Text; }

        private static bool OnTrueSide(Host host) { return TrueSides.Contains(Card(host)); }

        private static void Flip(Host host)
        {
            host.Click("BigFlap");
            host.Wait(1.5);
        }

        // Submits the card, on its true side or not, and waits for the next one.
        private static void Submit(Host host, bool trueSide)
        {
            // The card is flipped only when the side showing differs from the one wanted, so
            // exactly the requested side is submitted.
            if (OnTrueSide(host) != trueSide) Flip(host);
            host.Click("Submit");
            // Half a second is enough for the next card to arrive, which Submit waits for before
            // reading it again.
            host.Wait(0.5);
        }

        /// <summary>
        /// The front bar stays collapsed until the first right card and reaches 340 when the deck
        /// is done.
        /// </summary>
        private static double Progress(Host host) { return host.Find<Rectangle>("progressBar_Front").Width; }

        [Fact]
        public void StartScreenShowsTheInstructionsOverTheDisabledGame()
        {
            var host = Start();
            string screen = host.Show();
            Assert.Contains("Flash cards: true or false?", screen);
            Assert.Contains("Each card shows one version of a statement.", screen);
            Assert.Contains("Button StartButton: \"Start\"", screen);
            Assert.False(host.Find<Button>("Submit").IsEnabled);
            Assert.False(host.Find<Button>("Reset").IsEnabled);
            // The card's ContentControl is disabled, like the buttons, while the instructions
            // show.
            Assert.False(host.Find<ContentControl>("ccBigFlap").IsEnabled);
        }

        [Fact]
        public void StartHidesTheInstructionsAndStartsTheStopWatch()
        {
            var host = Start();
            host.Click("StartButton");
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("gameShadow").Visibility);
            Assert.True(host.Find<Button>("Submit").IsEnabled);
            Assert.True(host.Find<Button>("Reset").IsEnabled);
            host.Wait(2);
            // Two seconds after Start, the clock reads "00:03".
            Assert.Equal("00:03", host.Find<TextBlock>("minute_Timer").Text);
        }

        [Fact]
        public void ACardIsDealtShowingOneOfItsSides()
        {
            var host = Play();
            Assert.Equal(Visibility.Visible, host.Find("BigFlap").Visibility);
            Assert.Contains("Click the card to flip it", host.Show());
            Assert.Contains(Card(host), TrueSides.Concat(FalseSides));
        }

        [Fact]
        public void ClickingTheCardFlipsItToTheOtherSide()
        {
            var host = Play();
            bool wasTrue = OnTrueSide(host);
            host.Click("BigFlap");
            // The card text changes at once on click. The "flip" hint hides for the 1.5-second
            // animation and comes back afterwards.
            Assert.NotEqual(wasTrue, OnTrueSide(host));
            Assert.Equal(Visibility.Collapsed, host.Find("txtFlip").Visibility);
            host.Wait(1.5);
            Assert.Equal(Visibility.Visible, host.Find("txtFlip").Visibility);
            host.Click("BigFlap");
            Assert.Equal(wasTrue, OnTrueSide(host));
        }

        [Fact]
        public void EnterOrSpaceOnTheFocusedCardFlipsItAndTheFocusFrameFollowsTheFocus()
        {
            var host = Play();
            bool wasTrue = OnTrueSide(host);
            host.Key("Tab");
            // The highlight frame shows while the card has the focus, and a further Tab away hides
            // it.
            Assert.Same(host.Find("ccBigFlap"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("HighlightRect").Visibility);
            host.Key("Enter");
            Assert.NotEqual(wasTrue, OnTrueSide(host));
            host.Wait(1.5);
            host.Key("Space");
            Assert.Equal(wasTrue, OnTrueSide(host));
            host.Wait(1.5);
            host.Key("Tab");
            Assert.Equal(Visibility.Collapsed, host.Find("HighlightRect").Visibility);
        }

        [Fact]
        public void SubmitOnTheTrueSideCountsTheCardRight()
        {
            var host = Play();
            Assert.Equal(Visibility.Collapsed, host.Find("progressBar_Front").Visibility);
            Submit(host, true);
            Assert.Equal(Visibility.Visible, host.Find("progressBar_Front").Visibility);
            // One right card out of three gives 340 / 3 ≈ 113.33, compared to six decimal places.
            Assert.Equal(340.0 / 3, Progress(host), 6);
            Submit(host, true);
            Assert.Equal(340.0 * 2 / 3, Progress(host), 6);
        }

        [Fact]
        public void SubmitOnTheFalseSideSendsTheCardToTheBackOfTheQueue()
        {
            var host = Play();
            // Turning to the true side first makes the recorded text match when the card comes
            // back later.
            if (!OnTrueSide(host)) Flip(host);
            string first = Card(host);
            // Submitting the false side counts nothing and moves this card behind the other two.
            // Two right answers then clear those, and the card returns, perhaps on the other side,
            // hence the flip.
            Submit(host, false);
            Assert.Equal(0, Progress(host));
            Assert.NotEqual(first, Card(host));
            Submit(host, true);
            Assert.NotEqual(first, Card(host));
            Submit(host, true);
            if (!OnTrueSide(host)) Flip(host);
            Assert.Equal(first, Card(host));
            Submit(host, true);
            Assert.Contains("Congratulations!", host.Show());
        }

        [Fact]
        public void WhenEveryCardIsRightTheGameOverMessageShowsWithTheStoppedTimeAndSubmitIsDisabled()
        {
            var host = Play();
            // All three cards are submitted right, so the bar is full and the deck is done.
            for (int i = 0; i < 3; i++) Submit(host, true);
            Assert.Equal("Congratulations! You have sorted every card.", host.Find<TextBlock>("txtCongrats").Text);
            Assert.Equal(340.0, Progress(host), 6);
            Assert.False(host.Find<Button>("Submit").IsEnabled);
            // The time read now must be unchanged three seconds later, showing the clock stopped
            // at the end.
            string time = host.Find<TextBlock>("minute_Timer").Text;
            host.Wait(3);
            Assert.Equal(time, host.Find<TextBlock>("minute_Timer").Text);
            Assert.False(host.Find<Button>("Submit").IsEnabled);
        }

        [Fact]
        public void ResetDealsAFullDeckAgainAndRestartsTheClock()
        {
            var host = Play();
            // One wrong and one right answer, then a five-second wait, set up a game part-way
            // through with the clock advanced, so Reset has something to undo.
            Submit(host, false);
            Submit(host, true);
            host.Wait(5);
            host.Click("Reset");
            // Straight after Reset the clock reads "00:01" and the bar is back at zero.
            Assert.Equal("00:01", host.Find<TextBlock>("minute_Timer").Text);
            Assert.Equal(0, Progress(host));
            host.Wait(0.5);
            Assert.Equal(Visibility.Visible, host.Find("BigFlap").Visibility);
            // After Reset all three cards must be answered again before the message shows, so the
            // deck is dealt in full.
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal("", host.Find<TextBlock>("txtCongrats").Text);
                Submit(host, true);
            }
            Assert.Contains("Congratulations!", host.Find<TextBlock>("txtCongrats").Text);
        }

        [Fact]
        public void CardSidesAreSpacedByLengthAndAnEmptySideReadsUndefined()
        {
            var host = Play();
            // Reading both sides of each card, before and after one flip, collects all six texts,
            // and the set must equal TrueSides plus FalseSides exactly.
            var seen = new HashSet<string>();
            for (int i = 0; i < 3; i++)
            {
                seen.Add(Card(host));
                Flip(host);
                seen.Add(Card(host));
                Submit(host, true);
            }
            Assert.Equal(TrueSides.Concat(FalseSides).OrderBy(s => s), seen.OrderBy(s => s));
        }

        [Fact]
        public void SubmitIsIgnoredWhileTheNextCardIsStillOnItsWay()
        {
            var host = Play();
            if (!OnTrueSide(host)) Flip(host);
            // The second Submit comes 0.3 seconds later, while the next card is still moving, so
            // only one card is counted.
            host.Click("Submit");
            host.Wait(0.3);
            host.Click("Submit");
            host.Wait(0.5);
            Assert.Equal(340.0 / 3, Progress(host), 6);
            Submit(host, true);
            // Two more right submits finish the deck, confirming the ignored click removed no
            // card.
            Assert.Equal("", host.Find<TextBlock>("txtCongrats").Text);
            Submit(host, true);
            Assert.Contains("Congratulations!", host.Find<TextBlock>("txtCongrats").Text);
        }

        [Fact]
        public void AnEmptyDeckShowsNoCardWithSubmitAndResetDisabled()
        {
            // For the empty deck, the start screen carries a note. After Start no card or hint
            // shows, both buttons stay disabled, and the clock still reads "00:00" after two
            // seconds.
            var host = Start("game_empty.xml");
            Assert.Contains("This deck has no cards yet.", host.Show());
            host.Click("StartButton");
            host.Wait(2);
            Assert.Equal(Visibility.Collapsed, host.Find("BigFlap").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("txtFlip").Visibility);
            Assert.False(host.Find<Button>("Submit").IsEnabled);
            Assert.False(host.Find<Button>("Reset").IsEnabled);
            Assert.Equal("00:00", host.Find<TextBlock>("minute_Timer").Text);
        }
    }
}
