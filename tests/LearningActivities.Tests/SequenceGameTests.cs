/*
 * Drives the sequence activity through a Host and checks its screen after clicks, drags and keys.
 * Five steps are shuffled into a left column at left 14, and can be moved into five slots of a
 * right column at left 314. Both columns stack rows 39 apart, starting at top 29. The shuffle
 * changes from run to run, so the tests never assume an order: they read each item's text from its
 * "access" button and look up its right slot in Steps. Most tests press Start first, and every
 * drag is followed by a one-second wait before positions are read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class SequenceGameTests
    {
        // The course's items in their right order.
        private static readonly string[] Steps =
        {
            "Fill the kettle with water", "Boil the water", "Put a tea bag in the cup",
            "Pour the boiling water into the cup", "Remove the tea bag and add milk",
        };

        /// <summary>
        /// Launches the SequenceGame page with the "sequence" course; a null initParams is passed
        /// on as it is.
        /// </summary>
        private static Host Start(Dictionary<string, string> initParams = null)
        {
            return Courses.Start("SequenceGame.SequenceGame", "sequence", initParams);
        }

        private static Host Started()
        {
            var host = Start();
            host.Click("StartButton");
            return host;
        }

        // Item i (1..5, in shuffled order) and its right slot (1..5), read from the screen.
        private static Canvas Item(Host host, int i) { return host.Find<Canvas>(i.ToString()); }
        /// <summary>
        /// Item i's step text comes from button "access"+i, and its index in Steps plus one is its
        /// right slot. If access1 shows "Boil the water", IndexOf gives 1 and the right slot is 2.
        /// </summary>
        private static int RightSlot(Host host, int i) { return Array.IndexOf(Steps, host.Find<Button>("access" + i).Content) + 1; }
        /// <summary>
        /// The drop point for slot k of a column is taken from the element named "base_"+column+k.
        /// </summary>
        private static Point Slot(Host host, string column, int k) { return Plugin.Center(host.Find("base_" + column + k)); }

        private static void AssertAt(Canvas item, double left, double top)
        {
            Assert.Equal(left, Canvas.GetLeft(item));
            Assert.Equal(top, Canvas.GetTop(item));
        }

        private static void Drag(Host host, int i, Point to)
        {
            host.Drag(i.ToString(), to.X, to.Y);
            // Positions are read only after this wait, so the drop has time to settle.
            host.Wait(1);
        }

        [Fact]
        public void StartScreenShowsInstructionsAndStartShowsTheShuffledItemsInTheLeftColumn()
        {
            var host = Start();
            Assert.Contains("Sequence activity", host.Find<TextBlock>("tblkOverView").Text);
            string screen = host.Show();
            Assert.Contains("Making a cup of tea", screen);
            Assert.Contains("Drag each step from the Shuffled column", screen);
            Assert.Same(host.Find("StartButton"), FocusManager.GetFocusedElement());

            host.Click("Start");
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("gameShadow").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("rotationCanvas").Visibility);
            // Both lists are sorted before they are compared, so the check holds whatever order
            // the shuffle gave.
            Assert.Equal(Steps.OrderBy(s => s), Enumerable.Range(1, 5).Select(i => (string)host.Find<Button>("access" + i).Content).OrderBy(s => s));
            // Row i of the left column: item 1 at top 29, item 2 at 68, item 5 at 185.
            for (int i = 1; i <= 5; i++) AssertAt(Item(host, i), 14, (i - 1) * 39 + 29);
            Assert.Same(host.Find("access1"), FocusManager.GetFocusedElement());
        }

        [Fact]
        public void AQuestionLeftEmptyStartsAtOnceWithSlotsForAtLeastThreeItems()
        {
            // With the game file that has no question, the start screen is skipped and focus goes
            // straight to the first item.
            var host = Start(new Dictionary<string, string> { { "game", "game-noquestion.xml" } });
            Assert.Equal(Visibility.Collapsed, host.Find("StartScreen").Visibility);
            Assert.Same(host.Find("access1"), FocusManager.GetFocusedElement());
            // A third destination slot must exist even in this shorter game.
            Assert.NotNull(host.Find("base_destination3"));
        }

        [Fact]
        public void DraggingAnItemOntoAFreeSlotOfTheSequenceColumnMovesItThere()
        {
            var host = Started();
            Drag(host, 1, Slot(host, "destination", 2));
            // Slot 2 lies at top (2-1)*39+29 = 68. The render offset left by the drag is back at
            // zero, and focus moves on to the next item.
            AssertAt(Item(host, 1), 314, 68);
            Assert.Equal(0.0, ((System.Windows.Media.TranslateTransform)Item(host, 1).RenderTransform).X);
            Assert.Same(host.Find("access2"), FocusManager.GetFocusedElement());
        }

        [Fact]
        public void DroppingElsewhereOrOnATakenSlotSendsTheItemBack()
        {
            var host = Started();
            // A point that is no slot sends item 2 back to its own left row, top 68.
            Drag(host, 2, new Point(300, 400));
            AssertAt(Item(host, 2), 14, 68);

            Drag(host, 1, Slot(host, "destination", 1));
            // Slot 1 already holds item 1, so item 2 goes back while item 1 keeps its place.
            Drag(host, 2, Slot(host, "destination", 1));
            AssertAt(Item(host, 2), 14, 68);
            AssertAt(Item(host, 1), 314, 29);
        }

        [Fact]
        public void KeysPlaceTheFocusedItemInTheTypedSlotAndLeftSendsItBack()
        {
            var host = Started();
            host.Key("Tab");
            Assert.Same(host.Find("access2"), FocusManager.GetFocusedElement());
            Assert.NotNull(host.Find("RectHighlight2"));
            // The digit names the target slot: item 2 lands in slot 3, at top 107.
            host.Key("3");
            host.Wait(1);
            AssertAt(Item(host, 2), 314, 107);

            host.Key("NumPad3"); // slot 3 is taken: item 1 stays
            host.Wait(1);
            AssertAt(Item(host, 1), 14, 29);
            host.Key("Left"); // already in the left column
            host.Wait(1);
            AssertAt(Item(host, 1), 14, 29);

            while (FocusManager.GetFocusedElement() != host.Find("access2")) host.Key("Tab");
            // Once Tab has brought the focus back to item 2, Left returns it to its left row, top
            // 68.
            host.Key("Left");
            host.Wait(1);
            AssertAt(Item(host, 2), 14, 68);
        }

        [Fact]
        public void ADigitWithNoStepChosenChangesNothing()
        {
            var host = Start();
            string screen = host.Show();
            host.Key("1");
            host.Wait(1);
            // Before Start no item is chosen, so the whole screen text must stay the same.
            Assert.Equal(screen, host.Show());
        }

        [Fact]
        public void SubmitMarksTheSequenceRightOnlyWhenEverySlotHoldsItsItem()
        {
            var host = Started();
            host.Click("Submit");
            Assert.Equal("Not quite. Rearrange the steps and submit again.", host.Find<TextBlock>("resultText").Text);

            // Sending each item to slot 6 minus its right slot reverses the order. The item whose
            // right slot is 3 stays right, but the other four do not, so the result must still be
            // "Not quite".
            for (int i = 1; i <= 5; i++) Drag(host, i, Slot(host, "destination", 6 - RightSlot(host, i)));
            host.Click("Submit");
            Assert.Equal("Not quite. Rearrange the steps and submit again.", host.Find<TextBlock>("resultText").Text);

            // Reset empties the column before the right placement, so no slot is still taken from
            // the reversed run.
            host.Click("Reset");
            for (int i = 1; i <= 5; i++) Drag(host, i, Slot(host, "destination", RightSlot(host, i)));
            host.Click("Submit");
            Assert.Equal("Correct! All steps are in the right order.", host.Find<TextBlock>("resultText").Text);
        }

        [Fact]
        public void ShowAnswerPutsEveryItemInItsRightSlot()
        {
            var host = Started();
            // Item 3 is placed first, so Show Answer must also move an item that is already in the
            // column.
            Drag(host, 3, Slot(host, "destination", 1));
            host.Click("Show Answer");
            for (int i = 1; i <= 5; i++) AssertAt(Item(host, i), 314, (RightSlot(host, i) - 1) * 39 + 29);
            Assert.Equal("The correct order is now displayed.", host.Find<TextBlock>("resultText").Text);
            host.Click("Submit");
            Assert.Equal("Correct! All steps are in the right order.", host.Find<TextBlock>("resultText").Text);
        }

        [Fact]
        public void ResetReturnsAllItemsToTheLeftColumn()
        {
            var host = Started();
            Drag(host, 1, Slot(host, "destination", 4));
            host.Click("Show Answer");
            host.Click("Reset");
            for (int i = 1; i <= 5; i++) AssertAt(Item(host, i), 14, (i - 1) * 39 + 29);
            Assert.Equal("", host.Find<TextBlock>("resultText").Text);
            Assert.Same(host.Find("access1"), FocusManager.GetFocusedElement());
            // Slot 4, which was taken before Reset, is free again: item 2 lands at top (4-1)*39+29
            // = 146.
            Drag(host, 2, Slot(host, "destination", 4));
            AssertAt(Item(host, 2), 314, 146);
        }
    }
}
