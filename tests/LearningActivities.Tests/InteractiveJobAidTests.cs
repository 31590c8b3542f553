/*
 * Drives the job-aid course through a Host to check its yes/no decision tree. Each answer disables
 * both buttons of its question and shows the chosen side's shadow. It then either adds the next
 * question lower on the canvas, joined by a line, or ends in decision or undefined text. Most
 * tests start from the jobaid course and click through its questions, so their assertions depend
 * on the branches that course's data holds; one test builds its own ten-question list instead. The
 * checks cover button text and focus, line geometry, wrapping and clipping, reset, and answering
 * by keyboard with Tab, Space and Enter.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using SilverlightHost;
using Xunit;

namespace LearningActivities.Tests
{
    public class InteractiveJobAidTests
    {
        /// <summary>
        /// Every test calls this first and then works only on the host it returns.
        /// </summary>
        private static Host Start() { return Courses.Start("LCDSApplication.MainPage", "jobaid"); }

        /// <summary>
        /// Reports whether an element of exactly this name is on the page. It returns false when
        /// Find throws ArgumentException, and also when Find returns something that is not a
        /// FrameworkElement carrying that name. Tests use it to assert absence, such as a question
        /// panel that was never added.
        /// </summary>
        private static bool Has(Host host, string name)
        {
            try { return host.Find(name) is FrameworkElement fe && fe.Name == name; }
            catch (System.ArgumentException) { return false; }
        }

        [Fact]
        public void TheFirstQuestionShowsWithYesAndNoButtons()
        {
            var host = Start();
            Assert.Contains("Does the printer's power light come on?", host.Find<TextBlock>("questionText_1").Text);
            var yes = host.Find<Button>("btnYes_1");
            Assert.Equal("Yes", yes.Content);
            Assert.Equal(FontWeights.Bold, yes.FontWeight);
            Assert.Equal("No", host.Find<Button>("btnNo_1").Content);
            // the templates from XamlReader.Load show the content in their coloured borders
            Assert.Equal("#FFEDF0E5", host.Find<Border>("borderYES_1").Background.ToString());
            Assert.Equal("#FFF6ECE0", host.Find<Border>("borderNO_1").Background.ToString());
            // Focus starts on question 1's Yes button, and no second question exists until one is
            // answered.
            Assert.Same(yes, FocusManager.GetFocusedElement());
            Assert.False(Has(host, "btnYes_2"));
        }

        [Fact]
        public void AnsweringAddsTheNextQuestionBelowMarksTheButtonAndDrawsTheLine()
        {
            var host = Start();
            // Answering locks the question: both buttons go disabled, and only the chosen side's
            // shadow shows.
            host.Click("btnYes_1");
            Assert.False(host.Find<Button>("btnYes_1").IsEnabled);
            Assert.False(host.Find<Button>("btnNo_1").IsEnabled);
            Assert.Equal(Visibility.Visible, host.Find("shadowYes_1").Visibility);
            Assert.Equal(Visibility.Collapsed, host.Find("shadowNo_1").Visibility);
            Assert.Contains("Is paper loaded in the input tray?", host.Find<TextBlock>("questionText_2").Text);
            // The next question's panel must sit lower on the canvas than the one just answered.
            Assert.True(Canvas.GetTop(host.Find("questionPanel_2")) > Canvas.GetTop(host.Find("questionPanel_1")));

            host.Click("btnYes_2");
            // After question 2 is answered, the line joining questions 1 and 2 is checked. It is
            // vertical at x 584 + 85 / 2.0 = 626.5 and runs from 25 below panel 1's top down to
            // panel 2's top. Both answers were Yes, so the line stays on one side; the sideways
            // case is tested further down.
            var line = host.Find<Line>("decTree_1_2");
            Assert.Equal(584 + 85 / 2.0, line.X1);
            Assert.Equal(line.X1, line.X2);
            Assert.Equal(Canvas.GetTop(host.Find("questionPanel_1")) + 25, line.Y1);
            Assert.Equal(Canvas.GetTop(host.Find("questionPanel_2")), line.Y2);
        }

        [Fact]
        public void AnAnswerThatLeadsToADecisionShowsTheDecisionText()
        {
            var host = Start();
            // No on question 1 ends the path at once: the decision box shows the answer's text
            // after "Decision: ", and no second panel is added.
            host.Click("btnNo_1");
            Assert.Equal("Decision: Plug in the power cable, switch the printer on and try again.", host.Find<TextBlock>("decisionText").Text);
            Assert.Equal(Visibility.Visible, host.Find("decisionBox").Visibility);
            Assert.False(Has(host, "questionPanel_2"));
        }

        [Fact]
        public void AMissingQuestionOrABranchWithoutCorrectShowsItsUndefinedMessage()
        {
            // The path Yes, Yes, No splits at question 4. Yes points to a question the course
            // lacks, No has no decision, and each gives its own undefinedText message. The reset
            // between the two runs lets question 1 be answered again.
            var host = Start();
            host.Click("btnYes_1");
            host.Click("btnYes_2");
            host.Click("btnNo_3");
            host.Click("btnYes_4");
            Assert.Equal("The next question has not been defined.", host.Find<TextBlock>("undefinedText").Text);

            host.Click("resetButton");
            host.Click("btnYes_1");
            host.Click("btnYes_2");
            host.Click("btnNo_3");
            host.Click("btnNo_4");
            Assert.Equal("No decision has been defined for this answer.", host.Find<TextBlock>("undefinedText").Text);
        }

        [Fact]
        public void TheTenthQuestionIsMarkedAndAnsweredLikeTheFirst()
        {
            // Builds ten items. Items 1 to 9 each point their Yes at the next item; item 10's Yes
            // has no ref but carries text. Every No is empty.
            string items = "";
            for (int i = 1; i <= 10; i++)
                items += "<item name=\"" + i + "\"><text><p>Question " + i + "?</p></text>"
                    + (i < 10 ? "<yes correct=\"true\" ref=\"" + (i + 1) + "\"/>" : "<yes correct=\"false\">All ten passed.</yes>") + "<no/></item>";
            var host = Host.Start("LCDSApplication.MainPage", Courses.CopyWith("jobaid", "game.xml", "<activity><list>" + items + "</list></activity>"));
            // Nine Yes answers reach question 10, whose Yes highlight rectangle exists there just
            // as for the single-digit questions.
            for (int i = 1; i < 10; i++) host.Click("btnYes_" + i);
            Assert.True(Has(host, "rectangleYesHighlight_10"));
            host.Click("btnYes_10");
            Assert.False(host.Find<Button>("btnYes_10").IsEnabled);
            // The line from 9 to 10 and the decision taken from item 10's Yes text show that the
            // two-digit names are built and found.
            Assert.True(Has(host, "decTree_9_10"));
            Assert.Equal("Decision: All ten passed.", host.Find<TextBlock>("decisionText").Text);
        }

        [Fact]
        public void ResetClearsThePathAndShowsQuestionOneAgain()
        {
            var host = Start();
            host.Click("btnYes_1");
            host.Click("btnNo_2");
            // The path has ended in a decision, so reset has to undo each change it made, down to
            // the reset button's top of 280 and the hidden vertical scroll bar.
            host.Click("resetButton");
            Assert.False(Has(host, "questionPanel_2"));
            Assert.False(Has(host, "decisionText"));
            Assert.True(host.Find<Button>("btnYes_1").IsEnabled);
            Assert.Equal(Visibility.Collapsed, host.Find("shadowYes_1").Visibility);
            Assert.Equal(280.0, Canvas.GetTop(host.Find("cnResetButton")));
            Assert.Equal(ScrollBarVisibility.Hidden, host.Find<ScrollViewer>("scrollCanvas").VerticalScrollBarVisibility);
            // the path starts over: question 1's answers lead where they did
            host.Click("btnYes_1");
            Assert.Contains("Is paper loaded", host.Find<TextBlock>("questionText_2").Text);
        }

        [Fact]
        public void TabMovesBetweenYesNoAndResetWithTheYellowRectangleAndEnterOrSpaceAnswers()
        {
            // Focus starts on btnYes_1, so the first Tab lands on No, the second on reset, and the
            // third wraps back to Yes. At each stop only the focused control's yellow rectangle
            // exists; No's rectangle sits 5 to the left of its x of 685.
            var host = Start();
            host.Key("Tab");
            Assert.Same(host.Find("btnNo_1"), FocusManager.GetFocusedElement());
            var mark = host.Find<Rectangle>("rectangleNoHighlight_1");
            Assert.Equal(Colors.Yellow, ((SolidColorBrush)mark.Stroke).Color);
            Assert.Equal(685 - 5.0, Canvas.GetLeft(mark));
            Assert.False(Has(host, "rectangleYesHighlight_1"));
            host.Key("Tab");
            Assert.Same(host.Find("resetButton"), FocusManager.GetFocusedElement());
            Assert.True(Has(host, "rectangleResetHighlight"));
            Assert.False(Has(host, "rectangleNoHighlight_1"));
            host.Key("Tab");
            Assert.True(Has(host, "rectangleYesHighlight_1"));
            // Space answers the focused Yes. One Tab then reaches question 2's No, and Enter
            // answers it to reach the paper decision.
            host.Key("Space");
            Assert.True(Has(host, "questionPanel_2"));
            host.Key("Tab");
            Assert.Same(host.Find("btnNo_2"), FocusManager.GetFocusedElement());
            host.Key("Enter");
            Assert.Contains("Load paper into the input tray", host.Find<TextBlock>("decisionText").Text);
        }

        [Fact]
        public void TheLineBetweenAnswersRunsFromSideToSideWhenTheAnswerChanges()
        {
            var host = Start();
            host.Click("btnYes_1");
            host.Click("btnYes_2");
            host.Click("btnNo_3");
            host.Click("btnYes_4");
            // Path Yes, Yes, No, Yes: where the answer switches sides, the line runs sideways.
            // From Yes to No it goes from 584 + 85 = 669 to 685; from No to Yes it runs the
            // reverse way.
            var yesToNo = host.Find<Line>("decTree_2_3");
            Assert.Equal(584 + 85.0, yesToNo.X1);
            Assert.Equal(685.0, yesToNo.X2);
            var noToYes = host.Find<Line>("decTree_3_4");
            Assert.Equal(685.0, noToYes.X1);
            Assert.Equal(584 + 85.0, noToYes.X2);
        }

        [Fact]
        public void AQuestionWiderThanTheLimitWrapsAtItAndIsClipped()
        {
            var host = Start();
            host.Click("btnYes_1");
            host.Click("btnYes_2");
            host.Click("btnNo_3");
            // Question 4's text is fixed at 506 wide with a clip rectangle of the same width, and
            // its connector is 50 long. Question 1 has no clip, and its connector starts 14 past
            // the text's actual width.
            var text = host.Find<TextBlock>("questionText_4");
            Assert.Equal(506.0, text.Width);
            Assert.Equal(506.0, ((RectangleGeometry)text.Clip).Rect.Width);
            var connector = host.Find<Line>("connector_4");
            Assert.Equal(connector.X2 - 50, connector.X1);
            Assert.Null(host.Find<TextBlock>("questionText_1").Clip);
            Assert.Equal(host.Find<TextBlock>("questionText_1").ActualWidth + 14, host.Find<Line>("connector_1").X1);
        }
    }
}
