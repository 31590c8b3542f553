/*
 * Tests the drag-and-drop sorting activity, in which seven item cards in the left column are
 * placed into up to three boxes, either by pointer drags or by Tab plus digit keys. Submit marks
 * the placement, Show Answer fills the boxes, and Reset returns everything to the start. Start
 * opens the draganddrop course, optionally with another game file, and StartGame also presses
 * Start to leave the instructions overlay. The helpers read controls by their page names: draggerN
 * for the card in slot N (0-6) and dropboxK for box K (0-2). A box's text is its items in drop
 * order, each followed by "\n". BoxOf gives each item's expected box, so a test can place any
 * shuffled order rightly or wrongly.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class DragAndDropTests
    {
        // The course's items and their boxes (1 Mammals, 2 Birds, 3 Reptiles); the game shuffles them into the slots.
        private static readonly Dictionary<string, int> BoxOf = new Dictionary<string, int>
        {
            { "Dog", 1 }, { "Whale", 1 }, { "Bat", 1 }, { "Eagle", 2 }, { "Penguin", 2 }, { "Lizard", 3 }, { "Tortoise", 3 }
        };

        /// <summary>
        /// A null game sends no init parameters, so the course's own game file is used. The
        /// one-second wait lets the page load before anything is read.
        /// </summary>
        private static Host Start(string game = null)
        {
            var host = Courses.Start("DragAndDrop.DragandDrop", "draganddrop",
                game == null ? null : new Dictionary<string, string> { { "game", game } });
            host.Wait(1);
            return host;
        }

        /// <summary>
        /// There is no wait after Start, so tests that use this read the state straight after the
        /// click.
        /// </summary>
        private static Host StartGame()
        {
            var host = Start();
            host.Click("StartButton");
            return host;
        }

        /// <summary>
        /// Slots are numbered from 0, which matches the "dragger0" to "dragger6" names.
        /// </summary>
        private static string Item(Host host, int i) { return host.Find<TextBlock>("dragger" + i + "_text").Text; }
        /// <summary>
        /// Box takes a 0-based index, whereas DragTo and the key digits use 1 to 3, so box 2 is
        /// read as Box(host, 1).
        /// </summary>
        private static string Box(Host host, int k) { return host.Find<TextBlock>("dropbox" + k + "_text").Text; }
        private static string Status(Host host) { return host.Find<TextBlock>("textStatus").Text; }
        private static object Focused() { return FocusManager.GetFocusedElement(); }

        // The middle of box k (1-3) in the page, where a dragged item's middle lands in it.
        private static void DragTo(Host host, int i, int box) { host.Drag("dragger" + i + "_ctrl", 400, 60 + 101 * (box - 1)); }

        // Tab to the first item, then place the items in their order with the keys, each in its box but wrongItem.
        private static void PlaceAllByKeys(Host host, int wrongItem = -1)
        {
            // Tab focuses dragger0. After each placement the focus moves on to the next card, so
            // the loop never needs to tab again.
            host.Key("Tab");
            for (int i = 0; i < 7; i++)
            {
                int box = BoxOf[Item(host, i)];
                // box % 3 + 1 moves the wrong item one box along (1→2, 2→3, 3→1), so it always
                // lands in a box other than its own. The one-second wait lets the key move finish,
                // since a box only shows the item once the move ends.
                host.Key((i == wrongItem ? box % 3 + 1 : box).ToString());
                host.Wait(1);
            }
        }

        [Fact]
        public void TheInstructionsOverlayShowsItsHeadingTextAndStartWhichShowsTheGame()
        {
            var host = Start();
            string screen = host.Show();
            // Show renders each control as its type, name and quoted text, and marks the focused
            // one with "[focus]", so Start has the focus at load.
            Assert.Contains("TextBlock tblkOverView: \"Overview\"", screen);
            Assert.Contains("Drag each card from the left column", screen);
            Assert.Contains("• Keyboard: press Tab to pick a card", screen);
            Assert.Contains("Button StartButton: \"Start\" [focus]", screen);
            // Under the overlay, Submit and the cards stay disabled until Start is pressed.
            Assert.False(host.Find<Button>("btnSubmit").IsEnabled);
            Assert.False(host.Find<Control>("dragger0_ctrl").IsEnabled);
            Assert.Equal(Visibility.Visible, host.Find("gameShadow").Visibility);

            host.Click("Start");
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("gameShadow").Visibility);
            Assert.True(host.Find<Button>("btnSubmit").IsEnabled);
            Assert.True(host.Find<Button>("btnReset").IsEnabled);
            Assert.True(host.Find<Button>("btnShowAnswer").IsEnabled);
            Assert.True(host.Find<Control>("dragger6_ctrl").IsEnabled);
            // The textDrop0 to textDrop2 headings come from the course, in box order.
            Assert.Equal(new[] { "Mammals", "Birds", "Reptiles" }, new[] { 0, 1, 2 }.Select(k => host.Find<TextBlock>("textDrop" + k).Text));
            // The slots hold the same seven items as BoxOf in shuffled order, so both sides are
            // sorted before they are compared.
            Assert.Equal(BoxOf.Keys.OrderBy(s => s), Enumerable.Range(0, 7).Select(i => Item(host, i)).OrderBy(s => s));
        }

        [Fact]
        public void AGameWithoutInstructionsStartsAtOnce()
        {
            // This game file has no instructions, so no Start button is rendered and the game is
            // playable at once.
            var host = Start("game_2boxes.xml");
            Assert.DoesNotContain("StartButton", host.Show());
            Assert.True(host.Find<Button>("btnSubmit").IsEnabled);
            Assert.True(host.Find<Control>("dragger0_ctrl").IsEnabled);
        }

        [Fact]
        public void DraggingAnItemOntoABoxDropsItThereAndDroppingOutsideSendsItBack()
        {
            var host = StartGame();
            string first = Item(host, 0);
            // Dropping on box 2 fills dropbox1_text, and the card hides. The focus then moves to
            // the next card, dragger1.
            DragTo(host, 0, 2);
            Assert.Equal(first + "\n", Box(host, 1));
            Assert.Equal(Visibility.Collapsed, host.Find("dragger0_ctrl").Visibility);
            Assert.Same(host.Find("dragger1_ctrl"), Focused());

            string second = Item(host, 1);
            // A drop away from every box sends the card back to its slot. For slot 1 that is left
            // 14 and top 23 + 39 × 1 = 62, the layout that AssertAtStart checks.
            host.Drag("dragger1_ctrl", 100, 300);
            var back = host.Find("dragger1_ctrl");
            Assert.Equal(Visibility.Visible, back.Visibility);
            Assert.Equal(14.0, Canvas.GetLeft(back));
            Assert.Equal(62.0, Canvas.GetTop(back));
            Assert.Equal(1.0, host.Find("dragbox_1_Copy1").Opacity);
            Assert.Equal(first + "\n", Box(host, 1));
            Assert.Equal("", Box(host, 0));
        }

        [Fact]
        public void EachBoxTakesTheItemsDroppedOnItAndDraggingPastTheEdgeSendsTheItemBack()
        {
            var host = StartGame();
            DragTo(host, 0, 1);
            DragTo(host, 1, 3);
            DragTo(host, 2, 1);
            // Box 1 lists items 0 and 2 in the order they were dropped, one per line.
            Assert.Equal(Item(host, 0) + "\n" + Item(host, 2) + "\n", Box(host, 0));
            Assert.Equal(Item(host, 1) + "\n", Box(host, 2));

            // Dragging to x 640 goes past the page edge, so the card returns to left 14 and box 2
            // stays empty.
            host.Drag("dragger3_ctrl", 640, 60);
            Assert.Equal(Visibility.Visible, host.Find("dragger3_ctrl").Visibility);
            Assert.Equal(14.0, Canvas.GetLeft(host.Find("dragger3_ctrl")));
            Assert.Equal("", Box(host, 1));
        }

        [Fact]
        public void TabReachesAnItemAndKeysOneToThreePlaceItInBoxOneToThree()
        {
            var host = StartGame();
            host.Key("Tab");
            Assert.Same(host.Find("dragger0_ctrl"), Focused());
            // Straight after key "1" the box is still empty, because the key move animates. It
            // fills only after the one-second wait.
            host.Key("1");
            Assert.Equal("", Box(host, 0));
            host.Wait(1);
            Assert.Equal(Item(host, 0) + "\n", Box(host, 0));
            Assert.Equal(Visibility.Collapsed, host.Find("dragger0_ctrl").Visibility);
            Assert.Same(host.Find("dragger1_ctrl"), Focused());

            host.Key("2");
            host.Wait(1);
            // The number-pad digit places into box 3 just as the top-row digit does.
            host.Key("NumPad3");
            host.Wait(1);
            Assert.Equal(Item(host, 1) + "\n", Box(host, 1));
            Assert.Equal(Item(host, 2) + "\n", Box(host, 2));
            Assert.Same(host.Find("dragger3_ctrl"), Focused());

            // "4" names no box, so the focused card stays where it is.
            host.Key("4");
            host.Wait(1);
            Assert.Equal(Visibility.Visible, host.Find("dragger3_ctrl").Visibility);
        }

        [Fact]
        public void AKeyMovePlacesItsOwnItemWhenThePointerOrAnotherKeyComesDuringIt()
        {
            var host = StartGame();
            host.Key("Tab");
            // A pointer click 0.3 seconds into the key move neither stops it nor moves dragger3.
            // Card 0 still ends in box 0.
            host.Key("1");
            host.Wait(0.3);
            host.Click("dragger3_text");
            host.Wait(1);
            Assert.Equal(Item(host, 0) + "\n", Box(host, 0));
            Assert.Equal(Visibility.Collapsed, host.Find("dragger0_ctrl").Visibility);
            Assert.Equal(Visibility.Visible, host.Find("dragger3_ctrl").Visibility);

            Assert.Same(host.Find("dragger1_ctrl"), Focused());
            // Tab and "3" pressed during the "2" move are ignored: card 1 lands in box 2, box 3
            // stays empty, and dragger2 keeps its place.
            host.Key("2");
            host.Wait(0.3);
            host.Key("Tab");
            host.Key("3");
            host.Wait(1);
            Assert.Equal(Item(host, 1) + "\n", Box(host, 1));
            Assert.Equal("", Box(host, 2));
            Assert.Equal(Visibility.Collapsed, host.Find("dragger1_ctrl").Visibility);
            Assert.Equal(Visibility.Visible, host.Find("dragger2_ctrl").Visibility);
        }

        [Fact]
        public void WithTwoBoxesKeyThreeDoesNothing()
        {
            var host = Start("game_2boxes.xml");
            host.Key("Tab");
            // With two boxes, key "3" leaves the card in place.
            host.Key("3");
            host.Wait(1);
            Assert.Equal(Visibility.Visible, host.Find("dragger0_ctrl").Visibility);
            // Find throws ArgumentException for the name dropBox2 in this file.
            Assert.Throws<System.ArgumentException>(() => host.Find("dropBox2"));
            host.Key("2");
            host.Wait(1);
            Assert.Equal(Item(host, 0) + "\n", Box(host, 1));
        }

        [Fact]
        public void SubmitSaysCorrectWhenEveryItemIsInItsBox()
        {
            var host = StartGame();
            PlaceAllByKeys(host);
            // Once the last card is placed, the focus moves to Submit.
            Assert.Same(host.Find("btnSubmit"), Focused());
            host.Click("btnSubmit");
            Assert.Equal("Correct - well done!", Status(host));
        }

        [Fact]
        public void SubmitSaysIncorrectWhenAnItemIsInAWrongBoxOrNotAllArePlaced()
        {
            var host = StartGame();
            // Card 4 goes to the wrong box, and after an incorrect answer the focus moves to
            // Reset.
            PlaceAllByKeys(host, wrongItem: 4);
            host.Click("btnSubmit");
            Assert.Equal("Not quite. Click Reset and try again.", Status(host));
            Assert.Same(host.Find("btnReset"), Focused());

            host.Click("btnReset");
            // After Reset, only one mammal is placed and the rest stay in the column. Submit marks
            // this incorrect too, so a partial answer is not accepted.
            int mammal = Enumerable.Range(0, 7).First(i => BoxOf[Item(host, i)] == 1);
            DragTo(host, mammal, 1);
            host.Click("btnSubmit");
            Assert.Equal("Not quite. Click Reset and try again.", Status(host));
        }

        [Fact]
        public void TwoBoxesAreMarkedToo()
        {
            var host = Start("game_2boxes.xml");
            var fruit = new[] { "Apple", "Pear" };
            // This file has four items: the two fruits belong in box 1 and the others in box 2.
            for (int i = 0; i < 4; i++) DragTo(host, i, fruit.Contains(Item(host, i)) ? 1 : 2);
            host.Click("btnSubmit");
            Assert.Equal("Correct - well done!", Status(host));
        }

        [Fact]
        public void ShowAnswerPlacesEveryItemInItsBox()
        {
            var host = StartGame();
            // Card 0 is placed wrongly first, so Show Answer has to move it as well.
            DragTo(host, 0, BoxOf[Item(host, 0)] % 3 + 1);
            host.Click("btnShowAnswer");
            Assert.Equal("The correct answer is displayed.", Status(host));
            for (int k = 1; k <= 3; k++)
            {
                // Each box lists its items in slot order. For example, with Bat in slot 0, Dog in
                // slot 2 and Whale in slot 5, box 1 reads "Bat\nDog\nWhale\n".
                var expected = Enumerable.Range(0, 7).Select(i => Item(host, i)).Where(t => BoxOf[t] == k);
                Assert.Equal(string.Concat(expected.Select(t => t + "\n")), Box(host, k - 1));
            }
            // All the card canvases hide once the answer is shown.
            for (int i = 0; i < 7; i++) Assert.Equal(Visibility.Collapsed, host.Find("dragger" + i + "_canvas").Visibility);
            host.Click("btnSubmit");
            Assert.Equal("Correct - well done!", Status(host));
        }

        [Fact]
        public void ALongTwoLineItemIsKeptAsItsCardShowsIt()
        {
            // CopyWith writes a temporary copy of the course in which game.xml's Bat item becomes
            // indented text over two lines.
            var host = Host.Start("DragAndDrop.DragandDrop", Courses.CopyWith("draganddrop", "game.xml",
                File.ReadAllText(Path.Combine(Courses.Folder("draganddrop"), "game.xml")).Replace(
                "<item>Bat</item>", "<item>\n            Bats are the only mammals that can truly fly\n            using wings made of skin stretched between long fingers\n</item>")));
            host.Wait(1);
            host.Click("StartButton");
            host.Click("btnShowAnswer");
            // The box keeps the first line whole and cuts the second at "using wings mad". Submit
            // still marks the answer correct.
            Assert.Contains("Bats are the only mammals that can truly fly\nusing wings mad\n", Box(host, 0));
            host.Click("btnSubmit");
            Assert.Equal("Correct - well done!", Status(host));
        }

        [Fact]
        public void ResetReturnsEveryItemToTheStartAndTheButtonsToTheirStartState()
        {
            var host = StartGame();
            // The slot order is recorded before any moves, because Reset must restore this same
            // order rather than deal a new shuffle.
            var items = Enumerable.Range(0, 7).Select(i => Item(host, i)).ToList();
            DragTo(host, 0, 1);
            host.Key("Tab");
            host.Key("2");
            host.Wait(1);
            // Submitting before Reset leaves a status message, which AssertAtStart requires Reset
            // to clear.
            host.Click("btnSubmit");
            host.Click("btnReset");
            AssertAtStart(host, items);

            host.Click("btnShowAnswer");
            host.Click("btnReset");
            AssertAtStart(host, items);
        }

        /// <summary>
        /// Checks the start state: each card visible and back at (14, 23 + 39 × i), so slot 0 sits
        /// at top 23 and slot 6 at 257. All boxes are empty, no status is shown, all three buttons
        /// are enabled and dragger0 has the focus.
        /// </summary>
        private static void AssertAtStart(Host host, List<string> items)
        {
            for (int i = 0; i < 7; i++)
            {
                var c = host.Find("dragger" + i + "_ctrl");
                Assert.True(c.Visibility == Visibility.Visible && host.Find("dragger" + i + "_canvas").Visibility == Visibility.Visible);
                Assert.Equal(new Point(14, 23 + 39 * i), new Point(Canvas.GetLeft(c), Canvas.GetTop(c)));
                Assert.Equal(items[i], Item(host, i));
            }
            Assert.Equal(new[] { "", "", "" }, new[] { Box(host, 0), Box(host, 1), Box(host, 2) });
            Assert.Equal("", Status(host));
            Assert.True(host.Find<Button>("btnSubmit").IsEnabled && host.Find<Button>("btnReset").IsEnabled && host.Find<Button>("btnShowAnswer").IsEnabled);
            Assert.Same(host.Find("dragger0_ctrl"), Focused());
        }
    }
}
