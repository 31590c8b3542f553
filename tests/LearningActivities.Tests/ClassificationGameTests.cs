/*
 * Drives the classification sorting game through the SilverlightHost test host and checks it from
 * start to finish: sorting by click, digit key or Enter, wrong answers going back into the queue,
 * the two-basket and few-item game files, the clock, the answers panel, reset and arrow-key focus.
 * Each test starts its own host through Courses.Start and then issues clicks and keys. Between
 * these it calls Wait so the game's item animations and timers can advance before controls are
 * read by name. Basket and Keys let a test work out the right or a wrong answer for whatever item
 * Front reports.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class ClassificationGameTests
    {
        /// <summary>
        /// Maps each item of the default course to its class, and the class string is also what
        /// host.Click is given to press that basket; any lookup of an item outside these six throws
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, string> Basket = new Dictionary<string, string>
        {
            { "Dog", "Mammals" }, { "Whale", "Mammals" }, { "Eagle", "Birds" }, { "Penguin", "Birds" }, { "Lizard", "Reptiles" }, { "Turtle", "Reptiles" },
        };
        /// <summary>
        /// The digit that sorts into each class; the same digit also builds the button name
        /// "busket" + digit, so "1" to "3" match busket1 to busket3.
        /// </summary>
        private static readonly Dictionary<string, string> Keys = new Dictionary<string, string> { { "Mammals", "1" }, { "Birds", "2" }, { "Reptiles", "3" } };

        /// <summary>
        /// Opens the default course, presses Start and waits a second each side, so the first item
        /// is on screen before Front is read.
        /// </summary>
        private static Host Start()
        {
            var host = Courses.Start("LCDSApplication.NewSortGame", "classification");
            host.Wait(1);
            host.Click("StartButton");
            host.Wait(1);
            return host;
        }

        // The item at the front of the queue: the shown dropper lowest on the screen.
        private static string Front(Host host)
        {
            // Searches only dropper1 to dropper4, keeps the visible ones and takes the largest Y
            // translation. First throws if none is visible, so Front can only be read while the
            // game is showing items. The item text comes from the TextBlock named after the
            // dropper plus "_Text".
            var front = Enumerable.Range(1, 4).Select(i => host.Find<Canvas>("dropper" + i)).Where(d => d.Visibility == Visibility.Visible)
                .OrderByDescending(d => ((TranslateTransform)d.RenderTransform).Y).First();
            return host.Find<TextBlock>(front.Name + "_Text").Text;
        }

        /// <summary>
        /// Tests compare this width against zero or an earlier reading rather than against exact
        /// values.
        /// </summary>
        private static double Progress(Host host) { return host.Find<FrameworkElement>("progressBar").Width; }

        [Fact]
        public void StartHidesTheInstructionsAndBringsTheItems()
        {
            var host = Courses.Start("LCDSApplication.NewSortGame", "classification");
            host.Wait(1);
            // Show returns the rendered screen as text, so the instruction sentence is found there
            // until Start is pressed.
            Assert.Contains("Sort each animal into its class", host.Show());
            host.Click("StartButton");
            host.Wait(1);
            Assert.DoesNotContain("Sort each animal into its class", host.Show());
            Assert.Contains(Front(host), Basket.Keys);
        }

        [Fact]
        public void TheRightBasketCountsTheItemAndBringsTheNext()
        {
            var host = Start();
            string item = Front(host);
            host.Click(Basket[item]);
            // 1.5 seconds lets the sorted item leave and the next one move to the front before
            // Front is read again.
            host.Wait(1.5);
            Assert.True(Progress(host) > 0);
            Assert.NotEqual(item, Front(host));
        }

        [Fact]
        public void AWrongBasketSendsTheItemToTheBackUncounted()
        {
            var host = Start();
            string item = Front(host);
            // Any class other than the item's own gives a wrong answer, so the test does not
            // depend on which one First returns.
            host.Click(Basket.Values.First(b => b != Basket[item]));
            host.Wait(1.5);
            Assert.Equal(0.0, Progress(host));
            Assert.NotEqual(item, Front(host));
            // Sorts up to three other items correctly and stops as soon as the wrongly sorted item
            // is at the front again; the final assert then proves it came back within that many
            // moves.
            for (int i = 0; i < 3 && Front(host) != item; i++)
            {
                host.Click(Basket[Front(host)]);
                host.Wait(1.5);
            }
            Assert.Equal(item, Front(host));
        }

        [Fact]
        public void KeysAndEnterSortIntoTheBaskets()
        {
            var host = Start();
            string item = Front(host);
            host.Key(Keys[Basket[item]]);
            host.Wait(1.5);
            double afterKey = Progress(host);
            Assert.True(afterKey > 0);
            item = Front(host);
            // Enter on a focused basket sorts the front item into it, so progress must grow past
            // the reading taken after the digit key.
            host.Find<Button>("busket" + Keys[Basket[item]]).Focus();
            host.Key("Enter");
            host.Wait(1.5);
            Assert.True(Progress(host) > afterKey);
        }

        [Fact]
        public void WithTwoBasketsTheMiddleOneIsHiddenAndKeyTwoSortsIntoTheOther()
        {
            // The "game" init parameter picks another game file from the same course folder.
            var host = Courses.Start("LCDSApplication.NewSortGame", "classification", new Dictionary<string, string> { { "game", "game_2baskets.xml" } });
            host.Wait(1);
            host.Click("StartButton");
            host.Wait(1);
            Assert.Equal(Visibility.Collapsed, host.Find("busket2").Visibility);
            Assert.Equal("Odd", host.Find<Button>("busket3").Content);
            // The items in this file are numbers, and the visible busket3 is labelled Odd. Key "2"
            // sorts into busket3 even though busket2 is hidden, and key "1" sorts into busket1.
            bool odd = int.Parse(Front(host)) % 2 == 1;
            host.Key(odd ? "2" : "1");
            host.Wait(1.5);
            Assert.True(Progress(host) > 0);
        }

        [Fact]
        public void FewerThanFourItemsWithAnEmptyFirstBasketLoadAndEndTheGame()
        {
            var host = Courses.Start("LCDSApplication.NewSortGame", "classification", new Dictionary<string, string> { { "game", "game_fewitems.xml" } });
            host.Wait(1);
            host.Click("StartButton");
            host.Wait(1);
            // With fewer than four items, the fourth dropper stays collapsed.
            Assert.Equal(Visibility.Collapsed, host.Find("dropper4").Visibility);
            // Every item is sorted with key "2", and the first basket is left empty. After three
            // moves the game ends, and the basket's answer list holds the three items.
            for (int i = 0; i < 3; i++)
            {
                host.Key("2");
                host.Wait(1.5);
            }
            Assert.True(Plugin(host.Find<TextBlock>("congratulation_Text")));
            Assert.Equal(new[] { "3", "7", "9" }, host.Find<ItemsControl>("LstsampleAnswers2").Items.Cast<string>().OrderBy(s => s));
        }

        [Fact]
        public void TheClockRunsWhilePlaying()
        {
            var host = Start();
            host.Wait(2);
            // Start has already waited one second after pressing Start, so two more seconds should
            // show "00:03".
            Assert.Equal("00:03", host.Find<TextBlock>("minute_Timer").Text);
        }

        [Fact]
        public void SortingEveryItemEndsTheGameWithTheTime()
        {
            var host = Start();
            for (int i = 0; i < 6; i++)
            {
                host.Click(Basket[Front(host)]);
                host.Wait(1.5);
            }
            // The extra second lets the end message appear after the sixth item is sorted.
            host.Wait(1);
            var text = host.Find<TextBlock>("congratulation_Text");
            Assert.True(Plugin(text));
            Assert.Contains("Congratulations!", text.Text);
            Assert.Contains("Your time:", host.Show());
            // the game is over: a digit sorts nothing and throws nothing
            string screen = host.Show();
            // The screen text is captured before the key press, so any change the key makes would
            // show up as a difference.
            host.Key("1");
            host.Wait(1.5);
            Assert.Equal(screen, host.Show());
        }

        [Fact]
        public void AnswersListEachBasketAndCloseResetAndStartPlayAgain()
        {
            var host = Start();
            host.Click("answer");
            host.Wait(1);
            var mammals = host.Find<ItemsControl>("LstsampleAnswers1");
            Assert.True(Plugin(mammals));
            Assert.Equal(new[] { "Dog", "Whale" }, mammals.Items.Cast<string>().OrderBy(s => s));
            // while the answers show, a digit sorts none of the hidden items
            host.Key(Keys[Basket[Front(host)]]);
            host.Wait(1.5);
            Assert.Equal(0.0, Progress(host));
            host.Click("close");
            host.Wait(1);
            Assert.False(Plugin(mammals));
            Assert.Contains("Start", host.Show());

            host.Click("reset");
            host.Wait(1);
            Assert.Contains("Game reset. Click Start to play again.", host.Show());
            host.Click("start");
            host.Wait(1);
            Assert.Equal(0.0, Progress(host));
            Assert.Contains(Front(host), Basket.Keys);
            // One second after "start", the clock reads "00:01", so it restarted rather than
            // carrying on from the first run.
            Assert.Equal("00:01", host.Find<TextBlock>("minute_Timer").Text);
        }

        [Fact]
        public void ArrowKeysMoveBetweenTheBasketsResetAndAnswers()
        {
            var host = Start();
            host.Find<Button>("busket1").Focus();
            // Left from the reset button reaches busket3, so the two further Right presses pass
            // busket3 on the way to reset. Up from answer returns to the reset row.
            host.Key("Right");
            Assert.Same(host.Find("busket2"), FocusManager.GetFocusedElement());
            host.Key("Right");
            host.Key("Right");
            Assert.Same(host.Find("reset"), FocusManager.GetFocusedElement());
            host.Key("Down");
            Assert.Same(host.Find("answer"), FocusManager.GetFocusedElement());
            host.Key("Up");
            host.Key("Left");
            Assert.Same(host.Find("busket3"), FocusManager.GetFocusedElement());
            host.Key("Left");
            Assert.Same(host.Find("busket2"), FocusManager.GetFocusedElement());
        }

        /// <summary>
        /// Wraps System.Windows.Interop.Plugin.IsShown, which the tests use to check whether an
        /// element is on screen.
        /// </summary>
        private static bool Plugin(UIElement e) { return System.Windows.Interop.Plugin.IsShown(e); }
    }
}
