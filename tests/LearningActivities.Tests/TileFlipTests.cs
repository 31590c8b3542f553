/*
 * Plays the tile flip game: nine tiles in three rows and three columns, each showing a true or a
 * false arithmetic statement, with a button for each row and each column. Flipping a tile swaps
 * its statement. Pressing a line button costs a turn and either shades the line's false tiles or,
 * when all three are true, removes them. Five turns are given: clearing all nine tiles wins, and
 * reaching zero turns loses. A tile may open on either of its texts, so Set flips a tile only when
 * it lacks the wanted one. Waits cover the start animation and each flip.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class TileFlipTests
    {
        // The true and false text of each tile in stubs/course/tileflip/game.xml, tile 1 to 9.
        private static readonly string[] True = { "2 + 2 = 4", "3 x 3 = 9", "10 - 4 = 6", "8 / 2 = 4", "5 + 7 = 12", "6 x 2 = 12", "9 - 9 = 0", "1 + 1 = 2", "7 x 1 = 7" };
        private static readonly string[] False = { "2 + 2 = 5", "3 x 3 = 6", "10 - 4 = 7", "8 / 2 = 3", "5 + 7 = 13", "6 x 2 = 14", "9 - 9 = 1", "1 + 1 = 11", "7 x 1 = 8" };

        private static Host Start()
        {
            // Launches the MainPage of the tileflip course and waits a second before the first
            // check.
            var host = Courses.Start("TileFlip.MainPage", "tileflip");
            host.Wait(1);
            return host;
        }

        // Started: the instructions closed and the attract animation over.
        private static Host Started()
        {
            var host = Start();
            host.Click("Start");
            // Two seconds cover the attract animation, which in the first test has ended by 1.65
            // seconds.
            host.Wait(2);
            return host;
        }

        /// <summary>
        /// Each tile's statement is read from its "flap"+tile+"_Text" block.
        /// </summary>
        private static string Text(Host host, int tile) { return host.Find<TextBlock>("flap" + tile + "_Text").Text; }
        private static string TurnsLeft(Host host) { return host.Find<TextBlock>("turns_Left").Text; }
        private static bool Shown(Host host, string name) { return Plugin.IsShown(host.Find(name)); }

        // Clicks the tile, and lets its flip end.
        private static void Flip(Host host, int tile)
        {
            host.Click("flap" + tile + "_Mask");
            // 0.6 seconds lets the flip end; a second flip sent sooner is ignored.
            host.Wait(0.6);
        }

        private static void Set(Host host, int tile, bool value)
        {
            // Picks the wanted text for the tile from True or False at its zero-based index; a
            // tile that already shows it is left alone.
            if (Text(host, tile) != (value ? True : False)[tile - 1]) Flip(host, tile);
        }

        [Fact]
        public void InstructionsShowOverTheBoardAndStartRunsTheAttractAnimationThenEnablesTheTiles()
        {
            var host = Start();
            string screen = host.Show();
            Assert.Contains("summaryHeadingTxt: \"Instructions\"", screen);
            Assert.Contains("Each tile shows a statement.", screen);
            Assert.Contains("Button btn_startGame: \"Start\"", screen);
            Assert.Contains("turns_Left: \"5\"", screen);
            // The opening text may be either of the tile's two statements.
            Assert.Contains(Text(host, 1), new[] { True[0], False[0] });
            // Tiles cannot be flipped while the instructions are open.
            Assert.False(host.Find<Button>("flap1_Button").IsEnabled);

            host.Click("Start");
            Assert.DoesNotContain("Instructions", host.Show());
            host.Wait(0.15);
            // 0.15 s into the animation, the first row button's mask is at 0.4 and the tiles are
            // still locked.
            Assert.Equal(0.4, host.Find("rowButton1_Mask").Opacity, 5);
            Assert.False(host.Find<Button>("flap1_Button").IsEnabled);
            host.Wait(1.5);
            Assert.Equal(0, host.Find("colButton3_Mask").Opacity);
            // After 1.65 s in all, the last column's mask is clear and the tiles and line buttons
            // are enabled.
            Assert.True(host.Find<Button>("flap9_Button").IsEnabled);
            Assert.True(host.Find<Button>("colButton3_TextButton").IsEnabled);
        }

        [Fact]
        public void ClickingATileOrSpaceOrEnterOnItFlipsItToItsOtherText()
        {
            var host = Started();
            string before = Text(host, 1);
            string other = before == True[0] ? False[0] : True[0];
            Flip(host, 1);
            Assert.Equal(other, Text(host, 1));
            // The button's content names the tile and its current statement.
            Assert.Equal("Tile 1 - " + other, host.Find<Button>("flap1_Button").Content);

            // Tab focuses tile 1, so Space and Enter each flip it once more.
            host.Key("Tab");
            host.Key("Space");
            host.Wait(0.6);
            Assert.Equal(before, Text(host, 1));
            host.Key("Enter");
            host.Wait(0.6);
            Assert.Equal(other, Text(host, 1));
        }

        [Fact]
        public void ATileMidFlipTakesNoSecondFlipUntilItsTextHasFadedIn()
        {
            var host = Started();
            string before = Text(host, 5);
            host.Click("flap5_Mask");
            // The text changes at the click, before the flip ends.
            string other = Text(host, 5);
            host.Click("flap5_Mask");
            // A second click during the flip is ignored.
            Assert.Equal(other, Text(host, 5));
            host.Wait(0.6);
            Flip(host, 5);
            Assert.Equal(before, Text(host, 5));
        }

        [Fact]
        public void PressingARowShadesItsFalseTilesOrRemovesItsTilesWhenAllAreTrueAndEachPressCostsATurn()
        {
            var host = Started();
            Set(host, 1, true);
            Set(host, 2, false);
            Set(host, 3, true);
            // Row 1 holds tiles 1 to 3. With tile 2 false, the press shades only tile 2 and costs
            // one turn, 5 to 4.
            host.Click("rowButton1_Rect");
            Assert.Equal("4", TurnsLeft(host));
            Assert.Equal(0.3, host.Find("flap2_Mask").Opacity, 5);
            Assert.NotEqual(0.3, host.Find("flap1_Mask").Opacity, 5);
            // A shaded tile still shows its statement.
            Assert.True(Shown(host, "flap2_Text"));

            Flip(host, 2);
            // Flipping the shaded tile clears its shade.
            Assert.Equal(0, host.Find("flap2_Mask").Opacity);
            host.Click("rowButton1_Rect");
            // Two more turns are gone: one for flipping the shaded tile and one for the press, 4
            // to 3 to 2.
            Assert.Equal("2", TurnsLeft(host));
            foreach (int tile in new[] { 1, 2, 3 })
            {
                Assert.False(Shown(host, "flap" + tile + "_Text"));
                Assert.False(host.Find<Button>("flap" + tile + "_Button").IsEnabled);
            }
            // The row button's content is hidden and its back shows at full opacity, while tile 4
            // in row 2 remains.
            Assert.False(Plugin.IsShown(host.Find<UserControl>("rowButton1").Content));
            Assert.Equal(1, host.Find("rowButton1_Back").Opacity);
            Assert.True(Shown(host, "flap4_Text"));
        }

        [Fact]
        public void AColumnChecksItsOwnTilesFromTheKeyboardTooAndARemovedLineCostsNoMoreTurns()
        {
            var host = Started();
            // Column 2 holds tiles 2, 5 and 8. Tile 1 is made false to show that a column looks
            // only at its own tiles.
            foreach (int tile in new[] { 2, 5, 8 }) Set(host, tile, true);
            Set(host, 1, false);
            host.Find<Button>("colButton2_TextButton").Focus();
            // Enter on the focused column button acts like a click.
            host.Key("Enter");
            Assert.Equal("4", TurnsLeft(host));
            Assert.False(Shown(host, "flap5_Text"));
            Assert.True(Shown(host, "flap1_Text"));
            Assert.NotEqual(0.3, host.Find("flap1_Mask").Opacity, 5);
            // The cleared column's button is disabled.
            Assert.False(host.Find<Button>("colButton2_TextButton").IsEnabled);

            host.Click("colButton2_Rect");
            // A second press on the removed column leaves the turns at 4.
            Assert.Equal("4", TurnsLeft(host));
        }

        [Fact]
        public void RemovingAllNineTilesWinsShowsThePictureAndTheCongratulationsAndOkClosesTheMessage()
        {
            var host = Started();
            for (int tile = 1; tile <= 9; tile++) Set(host, tile, true);
            host.Click("rowButton1_Rect");
            host.Click("rowButton2_Rect");
            // Two cleared rows are not yet a win.
            Assert.DoesNotContain("Congratulations!", host.Show());
            host.Click("rowButton3_Rect");
            string screen = host.Show();
            Assert.Contains("Image background: image file:", screen);
            Assert.Contains("tileflip_picture.jpg", screen);
            Assert.Contains("congratulation_Text: \"Congratulations!\"", screen);
            Assert.Contains("gameCompleted_Text: \"You cleared all nine tiles.\"", screen);
            // Three presses at one turn each leave 2 of 5.
            Assert.Contains("turns_Left: \"2\"", screen);
            Assert.False(host.Find<Button>("colButton1_TextButton").IsEnabled);

            // OK closes only the message; the picture stays.
            host.Click("OK");
            screen = host.Show();
            Assert.DoesNotContain("Congratulations!", screen);
            Assert.Contains("Image background", screen);
        }

        [Fact]
        public void RunningOutOfTurnsLosesAndResetStartsANewBoardWithTheTurnsRestored()
        {
            var host = Started();
            foreach (int tile in new[] { 1, 2, 3 }) Set(host, tile, true);
            host.Click("rowButton1_Rect");
            Set(host, 4, false);
            // Row 1's press took one turn. Three presses on row 2, which holds false tile 4, take
            // three more and leave 1.
            for (int i = 0; i < 3; i++) host.Click("rowButton2_Rect");
            Assert.DoesNotContain("Game over", host.Show());
            // The press that spends the last turn loses the game.
            host.Click("rowButton2_Rect");
            string screen = host.Show();
            Assert.Contains("gameOver_Text: \"Game over\"", screen);
            Assert.Contains("You have no turns left.", screen);
            Assert.Contains("turns_Left: \"0\"", screen);
            Assert.False(host.Find<Button>("flap5_Button").IsEnabled);
            // After the loss, tiles are locked and the row button is hidden.
            Assert.False(Shown(host, "rowButton2_Rect"));

            // Reset restores five turns and a fresh board, with every tile and row button back and
            // no shade.
            host.Click("Reset");
            screen = host.Show();
            Assert.DoesNotContain("Game over", screen);
            Assert.Contains("turns_Left: \"5\"", screen);
            for (int tile = 1; tile <= 9; tile++)
            {
                Assert.True(Shown(host, "flap" + tile + "_Text"));
                Assert.Contains(Text(host, tile), new[] { True[tile - 1], False[tile - 1] });
                Assert.True(host.Find<Button>("flap" + tile + "_Button").IsEnabled);
            }
            Assert.True(Plugin.IsShown(host.Find<UserControl>("rowButton1").Content));
            Assert.True(Shown(host, "rowButton2_Rect"));
            Assert.NotEqual(0.3, host.Find("flap4_Mask").Opacity, 5);
        }

        [Fact]
        public void ClickingAShadedTileCostsATurnAndTheLastTurnSpentSoLoses()
        {
            var host = Started();
            Set(host, 1, false);
            // Four presses on row 1, with tile 1 still false, leave one turn.
            for (int i = 0; i < 4; i++) host.Click("rowButton1_Rect");
            Assert.Equal("1", TurnsLeft(host));
            // Clicking the shaded tile takes the last turn and so ends the game.
            host.Click("flap1_Mask");
            Assert.Equal("0", TurnsLeft(host));
            Assert.Contains("Game over", host.Show());
        }

        [Fact]
        public void TabAndTheArrowKeysMoveTheFocusBorderBetweenTilesAndButtons()
        {
            var host = Started();
            host.Key("Tab");
            Assert.Same(host.Find("flap1_Button"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("flap1_Border").Visibility);
            // Right, Down and Left take the focus from tile 1 to tiles 2, 5 and 4; only the
            // focused tile's border shows.
            host.Key("Right");
            host.Key("Down");
            host.Key("Left");
            Assert.Same(host.Find("flap4_Button"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("flap4_Border").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("flap1_Border").Visibility);
            // Left from the first column goes to the button of that tile's row.
            host.Key("Left");
            Assert.Same(host.Find("rowButton2_TextButton"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("rowbutton2_Border").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("flap4_Border").Visibility);
            // Two Ups from row 2's button end on column 1's button.
            host.Key("Up");
            host.Key("Up");
            Assert.Same(host.Find("colButton1_TextButton"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Visible, host.Find("colButton1_Border").Visibility);
            // Tab moves on to column 2's button, and column 1's border goes.
            host.Key("Tab");
            Assert.Same(host.Find("colButton2_TextButton"), FocusManager.GetFocusedElement());
            Assert.Equal(Visibility.Collapsed, host.Find("colButton1_Border").Visibility);
        }

        [Fact]
        public void ArrowKeysSkipRemovedTilesAndDoNothingOnceAPressHidesTheBorder()
        {
            var host = Started();
            foreach (int tile in new[] { 1, 2, 3 }) Set(host, tile, true);
            host.Click("rowButton1_Rect");
            host.Find<Button>("flap4_Button").Focus();
            // Tile 1, above tile 4, is removed, so Up skips to column 1's button.
            host.Key("Up");
            Assert.Same(host.Find("colButton1_TextButton"), FocusManager.GetFocusedElement());

            host.Find<Button>("flap5_Button").Focus();
            // Space flips tile 5 and hides its border.
            host.Key("Space");
            Assert.Equal(Visibility.Collapsed, host.Find("flap5_Border").Visibility);
            // With the border hidden, Right leaves the focus on tile 5.
            host.Key("Right");
            Assert.Same(host.Find("flap5_Button"), FocusManager.GetFocusedElement());
        }
    }
}
