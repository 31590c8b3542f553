using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Markup;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Browser;

namespace ParseAndFormat
{
    /// <summary>
    /// All parsing state lives in locals of each public method, so one call does not affect the
    /// next, apart from the click handler that each ParseAndFormatTextBlock call attaches to its
    /// TextBlock.
    /// </summary>
    public class ParseAndFormatClass
    {

        #region Constants

        /// <summary>
        /// Tag names are kept in upper case, and every method upper-cases the reader or XName name
        /// before its switch, so &lt;b&gt;, &lt;B&gt; and &lt;Strong&gt; all match. Tags not listed
        /// here reach the default branch and only update the previous-tag name.
        /// </summary>
        protected const string elementA = "A";
        protected const string elementB = "B";
        protected const string elementBR = "BR";
        protected const string elementEM = "EM";
        protected const string elementI = "I";
        protected const string elementP = "P";
        protected const string elementSTRONG = "STRONG";
        protected const string elementU = "U";
        protected const string elementLI = "LI";
        protected const string elementUL = "UL";
        protected const string elementOL = "OL";
        /// <summary>
        /// Matches a literal &lt;heading&gt; tag. Tags such as &lt;h1&gt; or &lt;h2&gt; fall to the
        /// default branch, so their text gets no heading styling.
        /// </summary>
        protected const string elementH = "HEADING";

        #endregion Constants

        string coursePath = string.Empty;

        #region ParseAndFormatTextBlock
        /// <summary>
        /// A Silverlight 4 version of the class ParseAndFormat which parses an XHTML input string
        ///  and produced a Silverlight TextBlock with Run text elements.
        ///  Items like B and I text are recognized.
        ///  
        ///  Supported types:
        ///  
        ///  1. Bold text (B, STRONG)
        ///  2. Underlined text (U)
        ///  3. Italics text (I, EM)
        ///  4. Plain text
        ///  5. Line breaks, paragraphs and headings
        ///  6. Bulleted (UL) and numbered (OL) lists with LI items
        ///  7. Anchors (A), shown underlined in blue
        /// </summary>
        /// <param name="text"></param>
        /// <param name="textBlock"></param>
        public void ParseAndFormatTextBlock(string text, TextBlock textBlock)
        {
            // Clear old content
            textBlock.Inlines.Clear();
            textBlock.TextWrapping = TextWrapping.Wrap;

            // The handler is removed before it is added, so repeated calls on the same TextBlock
            // from the same instance leave exactly one subscription. Delegate removal compares
            // target and method, so the freshly created delegate still removes the earlier one.
            textBlock.MouseLeftButtonDown -= new System.Windows.Input.MouseButtonEventHandler(tblkUri_MouseLeftButtonDown);
            textBlock.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(tblkUri_MouseLeftButtonDown);

            // The div wrapper gives XmlReader the single root element it needs, so input with bare
            // leading text or several top-level tags, such as "a<b>b</b>c", still parses. The
            // input must still be well-formed XML: an unclosed <br>, mismatched tags or an
            // HTML-only entity such as &nbsp; makes Read throw an XmlException partway through,
            // after some inlines have already been added.
            using (StringReader stringReader = new StringReader("<div>" + text + "</div>"))
            {
                using (XmlReader xmlReader = XmlReader.Create(stringReader))
                {
                    // Each counter holds how many tags of that kind are open right now, so in
                    // <b><b>x</b> y</b> the text " y" is still bold. A style applies while its
                    // counter is above zero.
                    int indentNumberB = 0;
                    int indentNumberI = 0;
                    int indentNumberU = 0;
                    // These count the open LI elements by the list type that was innermost when
                    // each LI opened. Bullet or number prefixes are chosen from these counters,
                    // not from the UL or OL counts.
                    int indentNumberULLI = 0;
                    int indentNumberOLLI = 0;
                    int indentNumberUL = 0;
                    int indentNumberOL = 0;
                    bool isList = false;
                    // Stack of the open UL and OL tags, innermost last. Its size is the nesting
                    // depth used for the left margin.
                    List<string> listOfElementNames = new List<string>();
                    // One counter per open OL, innermost last, holding how many numbered prefixes
                    // that list has emitted so far. The next number shown is that value plus one.
                    List<int> indexForOLList = new List<int>();
                    int heading = 0;
                    // The margin is recomputed only when an LI opens and is otherwise carried
                    // over. Text that follows a closed nested list therefore keeps the inner
                    // margin until the next LI opens.
                    string leftMarginStr = string.Empty;
                    // Holds null outside an anchor and the HREF value inside one. It holds an
                    // empty string when the A tag has no HREF attribute. Only null versus non-null
                    // is tested, to decide on link styling.
                    string anchorHrefContainedInElementA = null;
                    // Name of the last start or end tag seen. It is reset to null once a non-empty
                    // Run is emitted, and it decides both whether a <p> needs a leading break and
                    // whether text is left-trimmed. The wrapper div replaces the initial value on
                    // the first Read.
                    string elementNamePreviousWhileReadingFragment = elementP;
                    while (xmlReader.Read())
                    {
                        // For text and whitespace nodes XmlReader.Name is empty, so only element
                        // nodes make use of this value.
                        string elementName = xmlReader.Name.ToUpper();

                        switch (xmlReader.NodeType)
                        {
                            case XmlNodeType.Element:
                                switch (elementName)
                                {

                                    case elementU: // U
                                        indentNumberU++;
                                        // Opening a style tag inside a list switches the item into
                                        // the LineBreak-tested prefix mode described at isList.
                                        if (listOfElementNames.Count > 0)
                                        {
                                            isList = true;
                                        }
                                        break;
                                    case elementUL:
                                        indentNumberUL++;
                                        listOfElementNames.Add(elementUL);
                                        break;
                                    case elementOL:
                                        indentNumberOL++;
                                        indexForOLList.Add(0);
                                        listOfElementNames.Add(elementOL);
                                        break;
                                    case elementLI: // LI
                                        // The margin is Count-1 groups of three tabs. Depth 1
                                        // gives no margin, depth 2 gives three tabs and depth 3
                                        // gives six (three from the initial assignment plus one
                                        // loop pass). When the stack is empty the margin keeps its
                                        // old value, but the stack-top lookup below needs an
                                        // enclosing UL or OL.
                                        if (listOfElementNames.Count > 1)
                                        {
                                            leftMarginStr = "\t\t\t";
                                            for (int i = 1; i < listOfElementNames.Count - 1; i++)
                                            {
                                                leftMarginStr = leftMarginStr + "\t\t\t";
                                            }
                                        }
                                        else if (listOfElementNames.Count == 1)
                                        {
                                            leftMarginStr = string.Empty;
                                        }
                                        // The innermost open list picks the counter that goes up,
                                        // so an LI directly inside an OL is numbered even when
                                        // that OL sits inside a UL item.
                                        if (listOfElementNames[listOfElementNames.Count - 1] == elementOL)
                                        {
                                            indentNumberOLLI++;
                                        }
                                        else if (listOfElementNames[listOfElementNames.Count - 1] == elementUL)
                                        {
                                            indentNumberULLI++;
                                        }
                                        // Every item starts on a new line. This LineBreak is also
                                        // what the in-paragraph branches test later to decide
                                        // whether a run opens the item's line.
                                        textBlock.Inlines.Add(new LineBreak());
                                        break;
                                    case elementH: // Heading
                                        heading++;
                                        break;
                                    // An empty element such as <br/> produces only this Element
                                    // node and no EndElement, so <br/> adds one break while
                                    // <br></br> adds two.
                                    case elementBR: // Line break
                                        textBlock.Inlines.Add(new LineBreak());
                                        break;
                                    case elementA:
                                        // Starts as empty rather than null, so an anchor without
                                        // an HREF is still styled as a link.
                                        anchorHrefContainedInElementA = "";
                                        if (xmlReader.MoveToFirstAttribute())
                                        {
                                            do
                                            {
                                                // Attributes are scanned in order and the first one
                                                // named HREF, in any letter case, wins. The reader
                                                // stays on that attribute, and the next Read still
                                                // moves past the element to the following node.
                                                string attrName = xmlReader.Name.ToUpper();
                                                if (attrName == "HREF")
                                                {
                                                    anchorHrefContainedInElementA = xmlReader.Value;
                                                    // This break leaves only the do-while loop, not the
                                                    // enclosing switch.
                                                    break;
                                                }
                                            } while (xmlReader.MoveToNextAttribute());
                                        }
                                        break;
                                    case elementB: // Bold
                                    case elementSTRONG: // Bold
                                        indentNumberB++;
                                        if (listOfElementNames.Count > 0)
                                        {
                                            isList = true;
                                        }
                                        break;
                                    case elementI: // Italics
                                    case elementEM: // Italics
                                        indentNumberI++;
                                        if (listOfElementNames.Count > 0)
                                        {
                                            isList = true;
                                        }
                                        break;
                                    case elementP:
                                        // A <p> adds a leading break unless the previous tag was
                                        // P, which is the case right after </p>. Trace for
                                        // "<p>a</p><p>b</p>": the div sets the previous name to
                                        // DIV, so the first <p> adds a break. "a" is emitted. </p>
                                        // adds a break and sets the name to P, so the second <p>
                                        // adds none. The result is break, a, break, b, break.
                                        if (elementNamePreviousWhileReadingFragment != elementP)
                                        {
                                            textBlock.Inlines.Add(new LineBreak());
                                        }
                                        break;
                                    default:
                                        break;
                                }
                                // Every start tag is recorded, recognised or not, so a <p> that
                                // follows a <span> counts as following something other than P.
                                elementNamePreviousWhileReadingFragment = elementName;
                                break;

                            case XmlNodeType.EndElement:
                                switch (elementName)
                                {

                                    case elementB: // Bold
                                    case elementSTRONG: // Bold
                                        indentNumberB--;
                                        break;
                                    case elementI: // Italics
                                    case elementEM: // Italics
                                        indentNumberI--;
                                        break;
                                    case elementU: // U
                                        indentNumberU--;
                                        break;
                                    case elementUL:
                                        indentNumberUL--; // Keep count of UL instances if there are nested ULs
                                        // With well-formed nesting the list being closed is the
                                        // innermost one, so LastIndexOf finds the top of the
                                        // stack.
                                        if (listOfElementNames.LastIndexOf(elementUL) > -1)
                                        {
                                            listOfElementNames.RemoveAt(listOfElementNames.LastIndexOf(elementUL));
                                        }
                                        break;
                                    case elementOL:
                                        indentNumberOL--; // Keep count of OL instances if there are nested OLs
                                        if (listOfElementNames.LastIndexOf(elementOL) > -1)
                                        {
                                            listOfElementNames.RemoveAt(listOfElementNames.LastIndexOf(elementOL));
                                            // The OL's counter is dropped along with it. A later
                                            // list at the same depth therefore starts again at 1,
                                            // and an outer OL carries on with its own count.
                                            indexForOLList.RemoveAt(indexForOLList.Count - 1);
                                        }
                                        break;
                                    case elementLI: // LI
                                        // Clearing isList ends prefix-by-LineBreak mode, so the
                                        // next item starts in plain-prefix mode. Like the opening
                                        // tag, this reads the stack top and needs an enclosing
                                        // list.
                                        isList = false;
                                        if (listOfElementNames[listOfElementNames.Count - 1] == elementOL) // Last element in list
                                        {
                                            indentNumberOLLI--;
                                        }
                                        else if (listOfElementNames[listOfElementNames.Count - 1] == elementUL) // Last element in list
                                        {
                                            indentNumberULLI--;
                                        }
                                        break;
                                    case elementH: // Heading
                                        // A heading is followed by two breaks, which leaves a
                                        // blank line before the next content.
                                        heading--;
                                        textBlock.Inlines.Add(new LineBreak());
                                        textBlock.Inlines.Add(new LineBreak());
                                        break;
                                    case elementBR: // Line break
                                        textBlock.Inlines.Add(new LineBreak());
                                        break;
                                    case elementP:
                                        // Every closing p ends its line. Together with the opening
                                        // rule, this gives one break between consecutive
                                        // paragraphs, as in the trace above.
                                        textBlock.Inlines.Add(new LineBreak());
                                        break;
                                    case elementA:
                                        anchorHrefContainedInElementA = null;
                                        break;
                                    default:
                                        break;
                                }
                                elementNamePreviousWhileReadingFragment = elementName;
                                break;

                            case XmlNodeType.Text:
                            case XmlNodeType.Whitespace:

                                #region Concatenate final content

                                // Newlines become spaces first, and then each run of spaces
                                // shrinks to one. Tabs and other whitespace characters are kept.
                                // The XML parser has already normalised line endings to \n, so no
                                // \r is left to handle.
                                StringBuilder newText = new StringBuilder(xmlReader.Value.Length);
                                // NUL as the starting value means a single leading space is kept;
                                // only the second of two adjacent spaces is dropped.
                                char previous = '\0';
                                string modifiedText = xmlReader.Value.Replace('\n', ' ');
                                // Removed consecutive spaces and newline chars in XML content,
                                // so only 1 space is in HTML.
                                for (int index = 0; index < modifiedText.Length; index++)
                                {
                                    char current = modifiedText[index];

                                    // Example: "a\n   b" becomes "a    b" after the replace, and
                                    // this test then reduces it to "a b".
                                    if (current != ' ' || previous != ' ')
                                        newText.Append(current);

                                    previous = current;
                                }

                                string stringTextFinal = newText.ToString();

                                #endregion Concatenate final content

                                // Remove spaces/tabs on P text beginning.
                                if (elementP == elementNamePreviousWhileReadingFragment
                                    || elementBR == elementNamePreviousWhileReadingFragment
                                    )
                                {
                                    // Text right after a P or BR tag, opening or closing, loses
                                    // its leading whitespace, so source indentation does not
                                    // indent a paragraph. A whitespace-only node in that position
                                    // becomes empty and is skipped.
                                    stringTextFinal = stringTextFinal.TrimStart();
                                }

                                // Empty text emits nothing and leaves the previous-tag name as it
                                // was, so the whitespace between </p> and <p> does not cause an
                                // extra break.
                                if (0 < stringTextFinal.Length)
                                {
                                    Run formats = new Run
                                    {
                                        Text = stringTextFinal
                                    };

                                    if (indentNumberB > 0)
                                    {
                                        formats.FontWeight = FontWeights.Bold;

                                    }

                                    if (indentNumberI > 0)
                                    {
                                        formats.FontStyle = FontStyles.Italic;

                                    }

                                    if (indentNumberU > 0)
                                    {
                                        formats.TextDecorations = TextDecorations.Underline;

                                    }

                                    // A heading reuses plain bold, so bold text inside a heading
                                    // looks the same as the rest of the heading.
                                    if (heading > 0)
                                    {
                                        formats.FontWeight = FontWeights.Bold;

                                    }


                                    // If the UL/LI list is not inside a <p> and shows new-line bullets
                                    if (indentNumberULLI > 0 && ! isList)
                                    {
                                        // Plain list text: every non-empty run inside an LI gets
                                        // the margin, a bullet and two tabs, whitespace runs
                                        // included. At depth 2 the item "b" becomes
                                        // "\t\t\t•\t\tb", and " one" at depth 1 becomes "•\t\t
                                        // one".
                                        formats.Text = leftMarginStr + "•" + "\t\t" + formats.Text;
                                    }
                                        // If the UL is inside a <p>.
                                    else if (indentNumberULLI > 0)
                                    {
                                        if (isList)
                                        {
                                            // Only a run that starts the item's line gets a
                                            // bullet, and later runs on that line get just the
                                            // margin. Trace for "<li><b>x</b> y</li>": the LI adds
                                            // a LineBreak and <b> sets isList. "x" follows the
                                            // LineBreak and becomes "•\t\tx", while " y" follows a
                                            // Run and gets the margin only. Inlines cannot be
                                            // empty here, because the LI already added its break.
                                            if (textBlock.Inlines[textBlock.Inlines.Count - 1].GetType().ToString() == "System.Windows.Documents.LineBreak")
                                            {
                                                formats.Text = leftMarginStr + "•" + "\t\t" + formats.Text;
                                            }
                                            else
                                            {
                                                formats.Text = leftMarginStr + formats.Text;
                                            }
                                        }
                                    }
                                    // If the OL/LI list is not inside a <p> and shows new-line numbers
                                    if (indentNumberOLLI > 0 && ! isList)
                                    {

                                        // The number shown is the innermost OL counter plus one,
                                        // and the counter moves on per prefixed run, not per LI:
                                        // "<ol><li>a</li><li>b</li></ol>" gives "1.\t\ta" and
                                        // "2.\t\tb". When an OL item sits inside a UL item, both
                                        // LI counters are positive, and this number goes in front
                                        // of the bullet prefix added above.
                                        formats.Text = leftMarginStr + (indexForOLList[indexForOLList.Count - 1] + 1) + "." + "\t\t" + formats.Text;
                                        indexForOLList[indexForOLList.Count - 1] = indexForOLList[indexForOLList.Count - 1] + 1;

                                    }

                                        // If the OL is inside a <p> (ordered list in a paragraph).
                                    else if (indentNumberOLLI > 0)
                                    {
                                        if (isList)
                                        {
                                            // This uses the same LineBreak test as the bullet
                                            // branch, so an item with inline formatting moves the
                                            // counter only once, for the run that opens its line.
                                            if (textBlock.Inlines[textBlock.Inlines.Count - 1].GetType().ToString() == "System.Windows.Documents.LineBreak")
                                            {
                                                formats.Text = leftMarginStr + (indexForOLList[indexForOLList.Count - 1] + 1) + "." + "\t\t" + formats.Text;
                                                indexForOLList[indexForOLList.Count - 1] = indexForOLList[indexForOLList.Count - 1] + 1;

                                            }
                                            else
                                            {
                                                formats.Text = leftMarginStr + formats.Text;
                                            }
                                        }
                                    }

                                    if (null != anchorHrefContainedInElementA)
                                    {
                                        formats.TextDecorations = TextDecorations.Underline;
                                        SolidColorBrush textColor = new SolidColorBrush();
                                        textColor.Color = Colors.Blue;
                                        formats.Foreground = textColor;
                                    }

                                    textBlock.Inlines.Add(formats);

                                    // Once real text has been emitted, a later <p> is preceded by
                                    // content and gets its break, and later text is no longer
                                    // left-trimmed.
                                    elementNamePreviousWhileReadingFragment = null;
                                }
                                break;

                            case XmlNodeType.Comment:
                                break;
                            case XmlNodeType.CDATA:
                                break;
                        }
                    }
                }
            }
        }
        #endregion ParseAndFormatTextBlock

        #region ParseAndFormatButtonContent
        /// <summary>
        /// Like ParseAndFormatTextBlock but works for text in a button.
        /// Bold (B, STRONG) and italics (I, EM) elements set the button's font and content;
        /// the text also becomes the button's tooltip.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="button"></param>
        public void ParseAndFormatButtonContent(string text, Button button)
        {
            // The input is parsed with LINQ to XML under a synthetic root, and malformed markup
            // makes XDocument.Load throw. doc.Root.Value is the text of every node joined together
            // with the tags stripped.
            using (StringReader stringReader = new StringReader("<root>" + text + "</root>"))
            {
                XDocument doc = XDocument.Load(stringReader);

                // Descendants() yields only elements, not text nodes. Input with no tags therefore
                // gives an empty sequence and reaches the fallback below.
                IEnumerable<XElement> elements =
		            doc.Descendants("root").Descendants(); 
                foreach (var element in elements)
                {
                    // The tooltip is set to the whole stripped text and is set again for each
                    // element visited.
                    ToolTipService.SetToolTip(button, doc.Root.Value);
                    switch (element.NodeType)
                    {
                        case System.Xml.XmlNodeType.Text:
                            button.Content = element.Value;
                            break;

                        case System.Xml.XmlNodeType.Element:
                            switch (element.Name.ToString().ToUpper())
                            {
                                case elementB: // Bold
                                case elementSTRONG: // Bold
                                    // Font weight and style are only ever set here and never
                                    // cleared, so a button that is reused for plainer text keeps
                                    // its earlier bold or italic.
                                    button.FontWeight = FontWeights.Bold;
                                    button.Content = doc.Root.Value;
                                    break;
                                case elementI: // Italics
                                case elementEM: // Italics
                                    button.FontStyle = FontStyles.Italic;
                                    button.Content = doc.Root.Value;
                                    break;
                                default:
                                    break;
                            }

                            break;
                    }
                }

                // Fallback when no style tag set Content: the raw input, markup included, becomes
                // both the content and the tooltip, so "a<u>b</u>" is shown literally. The test
                // looks at Content itself, so a button that already had content before the call
                // keeps it.
                if (button.Content == null)
                {
                    ToolTipService.SetToolTip(button, text);
                    button.Content = text;
                }
            }
        }
        #endregion ParseAndFormatButtonContent

        /// <summary>
        /// Lays the markup out as a vertical series of children added to stpContainer instead of
        /// one TextBlock. Text goes into one of three XAML string buffers: headings, plain
        /// top-level text, or list-item text. A buffer becomes a control through XamlReader.Load
        /// when text of another kind arrives or at the end. Children therefore follow the order in
        /// which the text kind changes. Style counters and the list stack work as in
        /// ParseAndFormatTextBlock, but &lt;p&gt; and &lt;br&gt; add no breaks and leftMarginStr is
        /// never reassigned, so it stays empty.
        /// </summary>
        public void ParseAndFormatOverlayText(string text, StackPanel stpContainer)
        {
            // This opening tag starts every buffer and declares the Silverlight client XAML
            // namespace that XamlReader.Load uses to resolve TextBlock and Run. It is 115
            // characters long, and every appended Run adds far more than five, so each "Length >
            // 120" test below is true exactly when a buffer holds at least one Run.
            string strXAMLTBlock = "<TextBlock xmlns='http://schemas.microsoft.com/client/2007' xmlns:x='http://schemas.microsoft.com/winfx/2006/xaml'>";
            // Heading buffer. It is flushed into a Grid with a light blue background as soon as
            // non-heading text arrives, and xamlTBlockMainHasContent records whether it holds
            // anything.
            string strXAMLTBlockMain = strXAMLTBlock;
            // Buffer for text that is outside any list and outside headings. It is flushed as a
            // bare TextBlock at the container width.
            string strXAMLTBlockMainTemp = strXAMLTBlockMain;
            // Buffer for list-item text. It is flushed into a StackPanel after a spacer TextBlock
            // whose width grows with list depth.
            string strXAMLTBlockNotes = strXAMLTBlockMain;
            bool xamlTBlockMainHasContent = false;

            using (var stringReader = new StringReader("<div>" + text + "</div>"))
            using (var xmlReader = XmlReader.Create(stringReader))
            {
                int indentNumberB = 0;
                int indentNumberI = 0;
                int indentNumberU = 0;
                int indentNumberULLI = 0;
                int indentNumberOLLI = 0;
                int indentNumberUL = 0;
                int indentNumberOL = 0;
                bool isList = false;
                List<string> listOfElementNames = new List<string>();
                List<int> indexForOLList = new List<int>();
                int heading = 0;
                string leftMarginStr = string.Empty;
                string anchorHrefContainedInElementA = null;
                string elementNamePreviousWhileReadingFragment = elementP;

                Grid gridChild;


                // The width is read once and every child is sized from it. If the panel's Width
                // was never set it is NaN, the derived widths are NaN too, and layout treats them
                // as automatic size.
                double containerWidth = stpContainer.Width;

                while (xmlReader.Read())
                {
                    string elementName = xmlReader.Name.ToUpper();
                    switch (xmlReader.NodeType)
                    {
                        case XmlNodeType.Element:
                            switch (elementName)
                            {

                                case elementU: // U
                                    indentNumberU++;
                                    if (listOfElementNames.Count > 0)
                                    {
                                        isList = true;
                                    }
                                    break;
                                case elementUL:
                                    indentNumberUL++;
                                    listOfElementNames.Add(elementUL);
                                    break;
                                case elementOL:
                                    indentNumberOL++;
                                    indexForOLList.Add(0);
                                    listOfElementNames.Add(elementOL);
                                    break;
                                case elementLI: // LI
                                    // This reads the stack top as the TextBlock method does and
                                    // again needs an enclosing UL or OL. No margin is computed and
                                    // no LineBreak is added here.
                                    if (listOfElementNames[listOfElementNames.Count - 1] == elementOL)
                                    {
                                        indentNumberOLLI++;
                                    }
                                    if (listOfElementNames[listOfElementNames.Count - 1] == elementUL)
                                    {
                                        indentNumberULLI++;
                                    }
                                    break;
                                case elementH: // Heading
                                    heading++;
                                    break;
                                // Breaks and paragraphs produce no output in this method. They
                                // matter only through the previous-tag name, which still
                                // left-trims the text that follows.
                                case elementBR: // Line break
                                    break;
                                case elementA:
                                    anchorHrefContainedInElementA = "";
                                    if (xmlReader.MoveToFirstAttribute())
                                    {

                                        do
                                        {
                                            string attrName = xmlReader.Name.ToUpper();
                                            if (attrName == "HREF")
                                            {
                                                anchorHrefContainedInElementA = xmlReader.Value;
                                                break;
                                            }
                                        } while (xmlReader.MoveToNextAttribute());
                                    }
                                    break;
                                case elementB: // Bold
                                case elementSTRONG: // Bold
                                    indentNumberB++;
                                    if (listOfElementNames.Count > 0)
                                    {
                                        isList = true;
                                    }
                                    break;
                                case elementI: // Italics
                                case elementEM: // Italics
                                    indentNumberI++;
                                    if (listOfElementNames.Count > 0)
                                    {
                                        isList = true;
                                    }
                                    break;
                                case elementP:
                                    break;
                                default:
                                    break;
                            }
                            // Recorded for every start tag, as in the TextBlock method; the
                            // trimming test below depends on it.
                            elementNamePreviousWhileReadingFragment = elementName;
                            break;

                        case XmlNodeType.EndElement:
                            switch (elementName)
                            {
                                case elementB: // Bold
                                case elementSTRONG: // Bold
                                    indentNumberB--;
                                    break;
                                case elementI: // Italics
                                case elementEM: // Italics
                                    indentNumberI--;
                                    break;
                                case elementU: // U
                                    indentNumberU--;
                                    break;
                                case elementUL:
                                    indentNumberUL--; // Keep count of UL instances if there are nested ULs
                                    if (listOfElementNames.LastIndexOf(elementUL) > -1)
                                    {
                                        listOfElementNames.RemoveAt(listOfElementNames.LastIndexOf(elementUL));
                                    }
                                    break;
                                case elementOL:
                                    indentNumberOL--; // Keep count of OL instances if there are nested OLs
                                    if (listOfElementNames.LastIndexOf(elementOL) > -1)
                                    {
                                        listOfElementNames.RemoveAt(listOfElementNames.LastIndexOf(elementOL));
                                        indexForOLList.RemoveAt(indexForOLList.Count - 1);
                                    }
                                    break;
                                case elementLI: // LI
                                    // Clearing isList lets the next item's plain runs receive
                                    // prefixes again.
                                    isList = false;
                                    if (listOfElementNames[listOfElementNames.Count - 1] == elementOL) // Last element in list
                                    {
                                        indentNumberOLLI--;
                                    }
                                    else if (listOfElementNames[listOfElementNames.Count - 1] == elementUL) // Last element in list
                                    {
                                        indentNumberULLI--;
                                    }
                                    break;
                                case elementH: // Heading
                                    heading--;
                                    break;
                                case elementBR: // Line break
                                    break;
                                case elementA:
                                    anchorHrefContainedInElementA = null;
                                    break;
                                default:
                                    break;
                            }
                            elementNamePreviousWhileReadingFragment = elementName;
                            break;

                        case XmlNodeType.Text:
                        case XmlNodeType.Whitespace:

            #region Concatenate final content

                            StringBuilder newText = new StringBuilder(xmlReader.Value.Length);
                            char previous = '\0';
                            string modifiedText = xmlReader.Value.Replace('\n', ' ');
                            // Removed consecutive spaces and newline chars in XML content,
                            // so only 1 space is in HTML.
                            for (int index = 0; index < modifiedText.Length; index++)
                            {
                                char current = modifiedText[index];

                                if (current != ' ' || previous != ' ')
                                    newText.Append(current);

                                previous = current;
                            }

                            string stringTextFinal = newText.ToString();

            #endregion Concatenate final content

                            // Remove spaces/tabs on P text beginning.
                            if (elementP == elementNamePreviousWhileReadingFragment
                                || elementBR == elementNamePreviousWhileReadingFragment
                                )
                            {
                                stringTextFinal = stringTextFinal.TrimStart();
                            }

                            if (0 < stringTextFinal.Length)
                            {

                                // Two versions of the text are kept. stringTextFinal is escaped
                                // into the XAML buffers, and r.Text is what the list branch tests
                                // for whitespace. The bullet goes into both, the number only into
                                // stringTextFinal, and the anchor suffix only into r.Text.
                                Run r = new Run
                                    {
                                        FontSize = 10.5d,
                                        Text = stringTextFinal
                                    };
                                if (0 < indentNumberB)
                                {
                                    r.FontWeight = FontWeights.Bold;
                                }

                                if (0 < indentNumberI)
                                {
                                    r.FontStyle = FontStyles.Italic;
                                }

                                if (0 < indentNumberU)
                                {
                                    r.TextDecorations = TextDecorations.Underline;
                                }

                                if (0 < heading)
                                {
                                    r.FontWeight = FontWeights.Bold;
                                }

                                // FIRST CONDITION : If the UL/LI list is not inside a <p> and shows new-line bullets
                                if (indentNumberULLI > 0 && !isList)
                                {
                                    // The bullet prefix for text inside a UL item starts at the
                                    // beginning of the line, because leftMarginStr is empty in
                                    // this method.
                                    r.Text = leftMarginStr + "•\t\t" + r.Text;
                                    stringTextFinal = leftMarginStr + "•\t\t" + stringTextFinal;
                                }
                                // If the OL/LI list is not inside a <p> and shows new-line numbers
                                if (indentNumberOLLI > 0 && !isList)
                                {
                                    stringTextFinal = leftMarginStr + (indexForOLList[indexForOLList.Count - 1] + 1).ToString() + ".\t\t" + stringTextFinal;
                                    indexForOLList[indexForOLList.Count - 1] = indexForOLList[indexForOLList.Count - 1] + 1;
                                }

                                
                                if (null != anchorHrefContainedInElementA)
                                {
                                    r.TextDecorations = TextDecorations.Underline;
                                    SolidColorBrush textColor = new SolidColorBrush();
                                    textColor.Color = Colors.Blue;
                                    r.Foreground = textColor;

                                    // Appends the href inside angle brackets after a space; for an
                                    // A with no HREF this adds " <>".
                                    r.Text = r.Text + " <" +  anchorHrefContainedInElementA + ">";
                                }

                                // SECOND CONDITION :
                                if (heading > 0) // Heading
                                {
                                    // Heading text always gets bold, plus underline or italic from
                                    // their counters. The B counter does not matter because the
                                    // run is already bold.
                                    strXAMLTBlockMain = strXAMLTBlockMain + " <Run FontWeight=\"Bold\"";

                                    if (0 < indentNumberU)
                                    {
                                        strXAMLTBlockMain = strXAMLTBlockMain + " TextDecorations=\"Underline\"";
                                    }

                                    if (0 < indentNumberI)
                                    {
                                        strXAMLTBlockMain = strXAMLTBlockMain + " FontStyle=\"Italic\"";
                                    }

                                    strXAMLTBlockMain = strXAMLTBlockMain + ">" + EscapeXamlText(stringTextFinal);
                                    strXAMLTBlockMain = strXAMLTBlockMain + "</Run> ";

                                    xamlTBlockMainHasContent = true;

                                    // Before a heading is shown, any plain top-level text gathered
                                    // so far is flushed so that it appears above the heading. The
                                    // heading itself stays buffered until non-heading text arrives
                                    // or the input ends.
                                    if (strXAMLTBlockMainTemp.Length > 120)
                                    {
                                        strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + "</TextBlock>";
                                        // XamlReader.Load parses the buffer as one complete
                                        // element. The text inside it went through EscapeXamlText,
                                        // so characters in the content cannot close or open tags.
                                        TextBlock tblkChild = XamlReader.Load(strXAMLTBlockMainTemp) as TextBlock;
                                        gridChild = new Grid();

                                        tblkChild.TextWrapping = TextWrapping.Wrap;
                                        tblkChild.FontFamily = new FontFamily("Verdana");
                                        tblkChild.FontSize = 11;
                                        tblkChild.Width = containerWidth;
                                        // The trailing LineBreak leaves a blank line between this
                                        // block and the next child.
                                        tblkChild.Inlines.Add(new LineBreak());

                                        stpContainer.Children.Add(tblkChild);
                                        strXAMLTBlockMainTemp = strXAMLTBlock;
                                    }
                                }
                                else
                                {
                                    // Non-heading text ends a heading block. The buffered heading
                                    // is closed, loaded and placed in a Grid that spans the
                                    // container with an ARGB(255,225,237,250) background, and the
                                    // buffer is then reset.
                                    if (xamlTBlockMainHasContent == true)
                                    {
                                        strXAMLTBlockMain = strXAMLTBlockMain + "</TextBlock>";
                                        TextBlock tblkChild = XamlReader.Load(strXAMLTBlockMain) as TextBlock;
                                        gridChild = new Grid();

                                        tblkChild.TextWrapping = TextWrapping.Wrap;
                                        tblkChild.FontFamily = new FontFamily("Verdana");
                                        tblkChild.FontSize = 11;
                                        tblkChild.Inlines.Add(new LineBreak());
                                        gridChild.Children.Add(tblkChild);
                                        gridChild.Width = containerWidth;
                                        gridChild.Background = new SolidColorBrush(Color.FromArgb(255, 225, 237, 250));
                                        stpContainer.Children.Add(gridChild);
                                        xamlTBlockMainHasContent = false;
                                        strXAMLTBlockMain = strXAMLTBlock;
                                    }

                                    if (listOfElementNames.Count > 0) // Level is greater than 0
                                    {
                                        // Inside a list, pending top-level text is flushed first
                                        // so that it stays above the list items.
                                        if (strXAMLTBlockMainTemp.Length > 120)
                                        {
                                            strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + "</TextBlock>";
                                            TextBlock tblkChild = XamlReader.Load(strXAMLTBlockMainTemp) as TextBlock;
                                            gridChild = new Grid();

                                            tblkChild.TextWrapping = TextWrapping.Wrap;
                                            tblkChild.FontFamily = new FontFamily("Verdana");
                                            tblkChild.FontSize = 11;
                                            tblkChild.Width = containerWidth;
                                            tblkChild.Inlines.Add(new LineBreak());
                                            stpContainer.Children.Add(tblkChild);
                                            xamlTBlockMainHasContent = false;
                                            strXAMLTBlockMainTemp = strXAMLTBlock;
                                        }

                                        // Text inside an LI is appended to the list buffer, while
                                        // text at list level outside any LI, usually the
                                        // whitespace between </li> and <li>, flushes that buffer
                                        // instead. So "<ul>\n<li>a</li>\n<li>b</li>\n</ul>" gives
                                        // one block per item. Items written with no whitespace
                                        // between them share one block.
                                        if (indentNumberOLLI > 0 || indentNumberULLI > 0) // LISTS, MIGHT BE NESTED
                                        {
                                            if (!string.IsNullOrWhiteSpace(r.Text))
                                            {
                                                strXAMLTBlockNotes = strXAMLTBlockNotes + " <Run";
                                                if (0 < indentNumberB)
                                                {
                                                    strXAMLTBlockNotes = strXAMLTBlockNotes + " FontWeight=\"Bold\"";
                                                }
                                                if (0 < indentNumberU)
                                                {
                                                    strXAMLTBlockNotes = strXAMLTBlockNotes + " TextDecorations=\"Underline\"";
                                                }
                                                if (0 < indentNumberI)
                                                {
                                                    strXAMLTBlockNotes = strXAMLTBlockNotes + " FontStyle=\"Italic\"";
                                                }

                                                // The text is padded with a space on each side
                                                // inside its Run, and the bold, underline and italic
                                                // attributes come from the open-tag counters.
                                                strXAMLTBlockNotes = strXAMLTBlockNotes + "> " + EscapeXamlText(stringTextFinal) + " ";
                                                strXAMLTBlockNotes = strXAMLTBlockNotes + "</Run> ";
                                            }
                                        }
                                        else if (strXAMLTBlockNotes.Length > 120)
                                        {
                                            strXAMLTBlockNotes = strXAMLTBlockNotes + "</TextBlock>";
                                            TextBlock tblkChild = XamlReader.Load(strXAMLTBlockNotes) as TextBlock;
                                            StackPanel stack = new StackPanel();
                                            TextBlock tblkChild2 = new TextBlock();
                                            // The spacer is one eleventh of the container width
                                            // per nesting level beyond the first, and the text
                                            // block gets the remaining width. For example,
                                            // containerWidth 440 at depth 3 gives a spacer of 80
                                            // and a text width of 360. The panel stacks its
                                            // children vertically, so the spacer is placed above
                                            // the text.
                                            tblkChild2.Width = (listOfElementNames.Count - 1) * containerWidth / 11;
                                            tblkChild.TextWrapping = TextWrapping.Wrap;
                                            tblkChild.FontFamily = new FontFamily("Verdana");
                                            tblkChild.FontSize = 11;
                                            tblkChild.Width = containerWidth - tblkChild2.Width;
                                            tblkChild.Inlines.Add(new LineBreak());
                                            stack.Children.Add(tblkChild2);
                                            stack.Children.Add(tblkChild);
                                            stack.Orientation = Orientation.Vertical;
                                            stpContainer.Children.Add(stack);
                                            strXAMLTBlockNotes = strXAMLTBlock;
                                        }
                                    }
                                    else // Level is 0
                                    {
                                        if (strXAMLTBlockNotes.Length > 120)
                                        {
                                            strXAMLTBlockNotes = strXAMLTBlockNotes + "</TextBlock>";
                                            TextBlock tblkChild = XamlReader.Load(strXAMLTBlockNotes) as TextBlock;
                                            StackPanel stack = new StackPanel();
                                            TextBlock tblkChild2 = new TextBlock();
                                            // At level 0 the stack is empty, so Math.Max clamps -1
                                            // to 0. The spacer has no width and the text block
                                            // takes the full width.
                                            tblkChild2.Width = Math.Max(0, listOfElementNames.Count - 1) * containerWidth / 11;
                                            tblkChild.TextWrapping = TextWrapping.Wrap;
                                            tblkChild.FontFamily = new FontFamily("Verdana");
                                            tblkChild.FontSize = 11;
                                            tblkChild.Width = containerWidth - tblkChild2.Width;
                                            tblkChild.Inlines.Add(new LineBreak());
                                            stack.Children.Add(tblkChild2);
                                            stack.Children.Add(tblkChild);
                                            stack.Orientation = Orientation.Vertical;
                                            stpContainer.Children.Add(stack);
                                            strXAMLTBlockNotes = strXAMLTBlock;
                                        }

                                        // Whitespace-only text at top level is dropped rather than
                                        // buffered, so indentation between tags adds no empty
                                        // runs.
                                        if (!string.IsNullOrWhiteSpace(stringTextFinal))
                                        {
                                            strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + " <Run";
                                            if (0 < indentNumberB)
                                            {
                                                strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + " FontWeight=\"Bold\"";
                                            }

                                            if (0 < indentNumberU)
                                            {
                                                strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + " TextDecorations=\"Underline\"";
                                            }
                                            if (0 < indentNumberI)
                                            {
                                                strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + " FontStyle=\"Italic\"";
                                            }

                                            strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + "> " + EscapeXamlText(stringTextFinal) + " ";
                                            strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + "</Run> ";
                                        }
                                    }
                                }

                                // As in the TextBlock method, emitted text clears the previous-tag
                                // name so later text is no longer trimmed.
                                elementNamePreviousWhileReadingFragment = null;
                            }
                            break;

                        case XmlNodeType.Comment:
                            break;
                        case XmlNodeType.CDATA:
                            break;
                    }
                }

                // Final flush in a fixed order: pending list text, then the heading, then plain
                // text. Unlike the mid-stream flushes, none of these final blocks gets a trailing
                // LineBreak.
                if (strXAMLTBlockNotes.Length > 120)
                {
                    strXAMLTBlockNotes = strXAMLTBlockNotes + "</TextBlock>";
                    TextBlock tblkChild = XamlReader.Load(strXAMLTBlockNotes) as TextBlock;
                    StackPanel stack = new StackPanel();
                    TextBlock tblkChild2 = new TextBlock();
                    tblkChild2.Width = Math.Max(0, listOfElementNames.Count - 1) * containerWidth / 11;
                    tblkChild.TextWrapping = TextWrapping.Wrap;
                    tblkChild.FontFamily = new FontFamily("Verdana");
                    tblkChild.FontSize = 11;
                    tblkChild.Width = containerWidth - tblkChild2.Width;
                    stack.Children.Add(tblkChild2);
                    stack.Children.Add(tblkChild);
                    stack.Orientation = Orientation.Vertical;
                    stpContainer.Children.Add(stack);
                }

                // A heading that was the last text kind in the input is shown here, after any
                // pending list block.
                if (xamlTBlockMainHasContent == true)
                {
                    strXAMLTBlockMain = strXAMLTBlockMain + "</TextBlock>";
                    TextBlock tblkChild = XamlReader.Load(strXAMLTBlockMain) as TextBlock;
                    gridChild = new Grid();

                    tblkChild.TextWrapping = TextWrapping.Wrap;
                    tblkChild.FontFamily = new FontFamily("Verdana");
                    tblkChild.FontSize = 11;
                    gridChild.Children.Add(tblkChild);
                    gridChild.Width = containerWidth;
                    gridChild.Background = new SolidColorBrush(Color.FromArgb(255, 225, 237, 250));
                    stpContainer.Children.Add(gridChild);
                }

                // Remaining top-level text goes last, so plain text that follows a heading appears
                // below that heading's grid.
                if (strXAMLTBlockMainTemp.Length > 120)
                {
                    strXAMLTBlockMainTemp = strXAMLTBlockMainTemp + "</TextBlock>";
                    TextBlock tblkChild = XamlReader.Load(strXAMLTBlockMainTemp) as TextBlock;
                    gridChild = new Grid();

                    tblkChild.TextWrapping = TextWrapping.Wrap;
                    tblkChild.FontFamily = new FontFamily("Verdana");
                    tblkChild.FontSize = 11;
                    tblkChild.Width = containerWidth;
                    stpContainer.Children.Add(tblkChild);
                    xamlTBlockMainHasContent = false;
                    strXAMLTBlockMainTemp = strXAMLTBlock;
                }
            }
        }

        private static string EscapeXamlText(string value)
        {
            // The & must be replaced first, or the &lt; and &gt; produced next would be escaped
            // again into &amp;lt; and &amp;gt;. For example, "a<b & c" becomes "a&lt;b &amp; c".
            // Quotes are left alone because this text is only placed as element content, never
            // inside an attribute.
            return value.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        private void tblkUri_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock tblk = (TextBlock)sender;
            List<string> listOfUris = new List<string>();
            InlineCollection ic = tblk.Inlines;
            int uriCount = 0;
            string runText = string.Empty;
            for (int i = 0; i < ic.Count; i++)
            {
                // The TextBlock method adds only LineBreak and Run inlines, so every other inline
                // is cast to Run. The type check compares the full type name as a string.
                if (ic[i].GetType().ToString() != "System.Windows.Documents.LineBreak")
                {
                    runText = ((Run)ic[i]).Text;
                    if (!string.IsNullOrEmpty(runText) && runText.StartsWith("http://"))
                    {
                        listOfUris.Add(runText);
                        uriCount++;
                    }
                }
            }

            if (uriCount >= 1)
            {
                string uriString = string.Empty;
                for (int i = 0; i < uriCount; i++)
                {
                    uriString = listOfUris[i];
                    if (!string.IsNullOrEmpty(uriString) && uriString.StartsWith("http://"))
                    {
                        // The popup is 900 by 800 pixels, placed 100 pixels from the left and 50
                        // from the top.
                        HtmlPopupWindowOptions options = new HtmlPopupWindowOptions();
                        options.Left = 100;
                        options.Top = 50;
                        options.Width = 900;
                        options.Height = 800;
                        // When the browser allows popups, each address opens through PopupWindow
                        // with the target name "new". Otherwise Window.Navigate is called with the
                        // target name "Link".
                        if (HtmlPage.IsPopupWindowAllowed)
                        {
                            HtmlPage.PopupWindow(new Uri(uriString), "new", options);
                        }
                        else
                        {
                            // Popup blocker is running, navigate instead.
                            HtmlPage.Window.Navigate(new Uri(uriString), "Link");
                        }
                    }
                }
            }
        }
        
    }
}
