/*
 * Checks ParseAndFormatClass, which reads tagged markup and fills controls with it: a TextBlock's
 * inlines, a Button's content, font and tooltip, and a StackPanel of overlay blocks. The tests
 * check each run's weight, style, decorations and colour, the line layout the tags produce in the
 * text, and the order and width of the overlay's children. Text that is not well-formed XML throws
 * an XmlException.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using ParseAndFormat;
using Xunit;

namespace LearningActivities.Tests
{
    public class ParseAndFormatTests
    {
        /// <summary>
        /// Formats the markup into a new TextBlock through ParseAndFormatTextBlock and returns it.
        /// </summary>
        private static TextBlock Format(string text)
        {
            var tb = new TextBlock();
            new ParseAndFormatClass().ParseAndFormatTextBlock(text, tb);
            return tb;
        }

        /// <summary>
        /// Returns the first Run whose text contains the fragment; First throws if none does, which
        /// fails the test.
        /// </summary>
        private static Run RunOf(TextBlock tb, string text) { return tb.Inlines.OfType<Run>().First(r => r.Text.Contains(text)); }

        [Fact]
        public void InlineTagsSetBoldItalicUnderlineAndLinksBlue()
        {
            // b and strong both give bold, and i and em both give italic. u underlines, and a
            // link's text is underlined and blue. Wrapping is turned on for the block.
            var tb = Format("<p>a <b>bold</b> <strong>strong</strong> <i>it</i> <em>em</em> <u>under</u> <a href='x'>http://x.org</a></p>");
            Assert.Equal(FontWeights.Bold, RunOf(tb, "bold").FontWeight);
            Assert.Equal(FontWeights.Bold, RunOf(tb, "strong").FontWeight);
            Assert.Equal(FontStyles.Italic, RunOf(tb, "it").FontStyle);
            Assert.Equal(FontStyles.Italic, RunOf(tb, "em").FontStyle);
            Assert.Same(TextDecorations.Underline, RunOf(tb, "under").TextDecorations);
            var link = RunOf(tb, "http://x.org");
            Assert.Same(TextDecorations.Underline, link.TextDecorations);
            Assert.Equal(Colors.Blue, ((SolidColorBrush)link.Foreground).Color);
            Assert.Equal(TextWrapping.Wrap, tb.TextWrapping);
        }

        [Fact]
        public void ParagraphsBreaksHeadingsAndListsLayOutLines()
        {
            var tb = Format("<heading>Title</heading><p>one<br/>two</p><ul><li>x</li><li>y</li></ul><ol><li>first</li><li>second</li></ol>");
            Assert.Equal(FontWeights.Bold, RunOf(tb, "Title").FontWeight);
            // A heading is followed by three line breaks, br gives one, and the end of a paragraph
            // gives two. Each list item starts a line with its bullet or number followed by two
            // tabs.
            Assert.Equal("Title\n\n\none\ntwo\n\n•\t\tx\n•\t\ty\n1.\t\tfirst\n2.\t\tsecond", tb.Text);
        }

        [Fact]
        public void NestedListsIndentAndNumberPerLevel()
        {
            // An item of the nested list is indented by three more tabs and numbered from 1 again,
            // while the outer list goes on at 2.
            var tb = Format("<ol><li>a<ol><li>b</li></ol></li><li>c</li></ol>");
            Assert.Contains("\t\t\t1.\t\tb", tb.Text);
            Assert.Contains("2.\t\tc", tb.Text);
        }

        [Fact]
        public void ButtonContentTakesTheWholeTextInTheBoldOrItalicFont()
        {
            var bold = new Button();
            // A b tag anywhere makes the whole button bold. The tags are stripped from the
            // content, and the tooltip repeats the plain text, as it also does for untagged text.
            new ParseAndFormatClass().ParseAndFormatButtonContent("<b>Start</b> now", bold);
            Assert.Equal("Start now", bold.Content);
            Assert.Equal(FontWeights.Bold, bold.FontWeight);
            Assert.Equal("Start now", ToolTipService.GetToolTip(bold));

            var plain = new Button();
            new ParseAndFormatClass().ParseAndFormatButtonContent("Reset", plain);
            Assert.Equal("Reset", plain.Content);
            Assert.Equal("Reset", ToolTipService.GetToolTip(plain));
        }

        [Fact]
        public void OverlayTextPutsHeadingsInShadedGridsAndTextAndListsInBlocks()
        {
            var panel = new StackPanel { Width = 300 };
            // Each heading becomes a Grid and each paragraph a TextBlock, both as wide as the
            // 300-wide panel. A list becomes a StackPanel of two TextBlocks, 0 and 300 wide, with
            // the bullet item among them. Children keep the order of the markup.
            new ParseAndFormatClass().ParseAndFormatOverlayText("<heading>How to play</heading><p>Drag <b>each</b> card.</p><ul><li>one</li></ul><p>Then submit.</p><heading>Good luck</heading>", panel);
            var heading = (Grid)panel.Children[0];
            Assert.Equal("How to play", ((TextBlock)heading.Children[0]).Text.Trim());
            Assert.Equal(300.0, heading.Width);
            var body = (TextBlock)panel.Children[1];
            Assert.Equal(FontWeights.Bold, RunOf(body, "each").FontWeight);
            Assert.Equal(300.0, body.Width);
            var item = (StackPanel)panel.Children[2];
            Assert.Contains(item.Children.OfType<TextBlock>(), t => t.Text.Contains("•") && t.Text.Contains("one"));
            Assert.Equal(new[] { 0.0, 300.0 }, item.Children.Select(c => ((TextBlock)c).Width));
            Assert.Equal("Then submit.", ((TextBlock)panel.Children[3]).Text.Trim());
            Assert.Equal("Good luck", ((TextBlock)((Grid)panel.Children[4]).Children[0]).Text.Trim());
        }

        [Fact]
        public void AnOverlayTextThatEndsInAListShowsItsItems()
        {
            var panel = new StackPanel { Width = 300 };
            // A list at the very end of the text must still be added, with both items in its last
            // TextBlock.
            new ParseAndFormatClass().ParseAndFormatOverlayText("<p>Press Go to begin.</p><ul><li>set the hours worked</li><li>set the hourly rate</li></ul>", panel);
            Assert.Equal("Press Go to begin.", ((TextBlock)panel.Children[0]).Text.Trim());
            var list = ((StackPanel)panel.Children[1]).Children.OfType<TextBlock>().Last().Text;
            Assert.Equal(new[] { 0.0, 300.0 }, ((StackPanel)panel.Children[1]).Children.Select(c => ((TextBlock)c).Width));
            Assert.Contains("• set the hours worked", list);
            Assert.Contains("• set the hourly rate", list);
        }

        [Fact]
        public void TextThatIsNotWellFormedThrows()
        {
            // A bare ampersand is not well-formed XML, so parsing throws; ThrowsAny also accepts
            // subclasses of XmlException.
            Assert.ThrowsAny<System.Xml.XmlException>(() => Format("a & b"));
        }
    }
}
