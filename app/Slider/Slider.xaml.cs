/*
 * Runs a browser-hosted slider activity. Page script passes in game XML and localized-strings XML
 * through scriptable setters, and the Loaded handler parses both. The game data keeps either the
 * big layout (two to four sliders) or the small one (two sliders), fills each slider's range,
 * labels, start value and markers, and supplies an equation with optional floor, ceiling and
 * decimal settings. The equation is rebuilt from the current slider values, evaluated through the
 * page's JavaScript eval, and shown as text, a pie or a bar scaled between floor and ceiling. Both
 * setters must run before Loaded, and each slider's ValueChanged handler repeats the build,
 * evaluate and gauge steps.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Resources;
using System.Xml;
using System.Xml.Linq;


namespace Slider
{
    [System.Windows.Browser.ScriptableType]
    public partial class Slider : UserControl
    {
        /// <summary>
        /// Inner XML of the first non-empty question element. When it is non-empty at the end of
        /// LoadData, the sliders stay disabled until the start button is clicked.
        /// </summary>
        private string overlayText = string.Empty;
        /// <summary>
        /// Slider count as text. LoadInitialData keeps a single character of it, and BuildEquation
        /// and the min/max calculations compare it with "3" and "4" to decide whether letters c and
        /// d are substituted.
        /// </summary>
        private string noOfSliders;
        private string sliderEquation;
        /// <summary>
        /// Layout selector read from the item's first child. The switches act only on "big" or
        /// "small" after lowering case; the if/else checks elsewhere treat anything other than
        /// "big" as the small layout.
        /// </summary>
        private string sliderType;
        /// <summary>
        /// Gauge kind compared with "text", "pie" and "bar" in PopulateResults and
        /// CalculateFractionValue; any other value shows no gauge.
        /// </summary>
        private string gaugeType;
        /// <summary>
        /// Gauge floor and ceiling as text, taken from the number elements. If one is still empty,
        /// it is derived from the equation at the slider minimums or maximums. Both must parse as
        /// doubles when CalculateFractionValue runs.
        /// </summary>
        private string absFloor;
        private string absCeil;
        /// <summary>
        /// Decimal digit count appended to the "N" format in PopulateResults; empty means the
        /// default double text.
        /// </summary>
        private string decPlaces;
        /// <summary>
        /// Last evaluated equation result. PopulateResults writes it and CalculateFractionValue
        /// reads it, so the gauge scales the value just displayed.
        /// </summary>
        private double resultValue = 0;
        /// <summary>
        /// Ceiling minus floor; the span that the pie and bar fraction is measured against.
        /// </summary>
        private double resultFloorCielDiff = 0;
        /// <summary>
        /// Lowercased equation with each slider letter replaced by its parenthesized current value;
        /// for example, "a*b" with values 3 and 4 becomes "(3)*(4)". It stays null until an
        /// equation has been substituted.
        /// </summary>
        private string sliderEquationWithValues;
        /// <summary>
        /// Pie sweep in degrees, clamped to 0..360. After a sweep over 180 it holds only the part
        /// drawn by the second wedge.
        /// </summary>
        private double angle = 0.0;
        /// <summary>
        /// Text shown beside the result in whichever gauge is active.
        /// </summary>
        private string units;
        /// <summary>
        /// Eight raw strings per slider, in document order: minimum, maximum, unit label, first and
        /// second marker value, start value, and the suffixes appended to the two marker labels. A
        /// and B are read for both layouts; C and D are filled only when more than 16 or 24 values
        /// are collected.
        /// </summary>
        private List<string> sldArrayA = new List<string>();
        private List<string> sldArrayB = new List<string>();
        private List<string> sldArrayC = new List<string>();
        private List<string> sldArrayD = new List<string>();
        /// <summary>
        /// Title attribute of the group element most recently read by LoadSliderSpecificData; each
        /// group overwrites it.
        /// </summary>
        private string slider;
        private string result;
        /// <summary>
        /// Parsed game and localized-string documents, loaded from the two readers in
        /// UserControl_Loaded.
        /// </summary>
        private XDocument gameDocument;
        private XDocument gstringsDoc;
        /// <summary>
        /// Readers created by the GameXML and GstringsXML setters; nothing is read from them until
        /// the control loads.
        /// </summary>
        private XmlReader gameDocumentReader;
        private XmlReader gstringsDocReader;

        /// <summary>
        /// Plain string exposed to page script for reading and writing; it starts out empty.
        /// </summary>
        [ScriptableMember]
        public string CoursePath
        {
            get
            {
                return coursePath;
            }
            set
            {
                coursePath = value;
            }
        }

        private string coursePath = string.Empty;

        /// <summary>
        /// Write-only for page script. The string is turned into UTF-16 bytes, and only a reader
        /// over them is kept. Parsing waits for UserControl_Loaded, so setting it again before load
        /// replaces the pending reader, while a set after load changes nothing on screen.
        /// </summary>
        [ScriptableMember]
        public string GameXML
        {
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                byte[] gameXML = encoding.GetBytes(value);
                MemoryStream gameXMLStream = new MemoryStream(gameXML);
                gameDocumentReader = System.Xml.XmlReader.Create(gameXMLStream);
            }
        }

        /// <summary>
        /// Same pattern as GameXML, for the localized-strings document that supplies the
        /// start-screen heading and button text.
        /// </summary>
        [ScriptableMember]
        public string GstringsXML
        {
            set
            {
                UnicodeEncoding encoding = new UnicodeEncoding();
                byte[] gstringsXML = encoding.GetBytes(value);
                MemoryStream gstringsXMLStream = new MemoryStream(gstringsXML);
                gstringsDocReader = System.Xml.XmlReader.Create(gstringsXMLStream);
            }
        }

        /// <summary>
        /// Builds the XAML tree, exposes this instance to page script as SLScriptableObject, then
        /// calls the page's loadSilverlight function. Registration comes first so that function can
        /// already reach the scriptable members. Any exception is swallowed, which can leave a
        /// control that page script cannot reach.
        /// </summary>
        public Slider()
        {
            try
            {
                InitializeComponent();
                System.Windows.Browser.HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
                System.Windows.Browser.HtmlPage.Window.Eval("loadSilverlight();");
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Localized strings are applied first. The game document is then parsed into gameDocument
        /// before LoadData runs, because GetInstructionsText reads that field rather than the
        /// argument. Both readers must have been set by this point, since XDocument.Load receives
        /// whatever reader the setters left.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            gstringsDoc = XDocument.Load(gstringsDocReader);
            LoadGlobalStringValues(gstringsDoc);
            gameDocument = XDocument.Load(gameDocumentReader);
            LoadData(gameDocument);
        }

        /// <summary>
        /// Steps run in a fixed order. Instructions come first (an empty question calls
        /// StartButton_Click at once), then layout and counts, then per-slider data that depends on
        /// sliderType, and last the equation and gauge that depend on the slider values.
        /// </summary>
        private void LoadData(XDocument xDoc)
        {
            GetInstructionsText();
            LoadInitialData(xDoc);
            LoadSliderSpecificData(xDoc);
            LoadResultRelatedData(xDoc);

            // overlayText was filled by GetInstructionsText at the start of this method. A
            // non-empty overlay disables all six sliders, including those of the removed layout,
            // until StartButton_Click enables them.
            if (!string.IsNullOrEmpty(overlayText))
            {
                sldBigA.IsEnabled = false;
                sldBigB.IsEnabled = false;
                sldBigC.IsEnabled = false;
                sldBigD.IsEnabled = false;
                sldSmallA.IsEnabled = false;
                sldSmallB.IsEnabled = false;
            }
        }

        /// <summary>
        /// Reads layout, slider count and gauge type from the children of each item under activity;
        /// if there are several items, the last one wins. The values are cut out of the serialized
        /// child elements rather than read as attributes.
        /// </summary>
        private void LoadInitialData(XDocument xDoc)
        {
            var items = from x in xDoc.Descendants("activity").Descendants("item")
                        select x;

            // Position alone decides which child is which: first is the layout, second is the
            // count, last is the gauge type.
            foreach (var item in items)
            {
                sliderType = item.FirstNode.ToString();
                noOfSliders = item.FirstNode.NextNode.ToString();
                gaugeType = item.LastNode.ToString();
            }

            // Takes the text between '="' and the four characters '" />' that close a self-closing
            // element with one attribute. For example, '<t v="big" />' is 13 characters long with
            // "=" at index 4, which gives Substring(6, 3) = "big".
            sliderType = sliderType.Substring(sliderType.IndexOf("=") + 2, sliderType.Length - sliderType.IndexOf("=") - 6);
            // Only the single character after '="' is kept. So '<n v="4" />' gives "4", and a
            // count of 10 or more would be read by its first digit.
            noOfSliders = noOfSliders.Substring(noOfSliders.IndexOf("=") + 2, 1);
            gaugeType = gaugeType.Substring(gaugeType.IndexOf("=") + 2, gaugeType.Length - gaugeType.IndexOf("=") - 6);

            // Shows the chosen layout's parts and removes the other layout's canvas from Page. A
            // layout value other than big or small shows and removes nothing.
            switch (sliderType.ToLower())
            {
                case "big":
                    sliderCanvasBig.Visibility = Visibility.Visible;
                    baseRectangleBig.Visibility = Visibility.Visible;
                    baseRectangleBigBgr.Visibility = Visibility.Visible;
                    baseRectangleBigHrEdge.Visibility = Visibility.Visible;
                    baseRectangleBigVrEdge.Visibility = Visibility.Visible;
                    sliderComponentBig_1.Visibility = Visibility.Visible;
                    sliderComponentBig_2.Visibility = Visibility.Visible;

                    // Slider 3 appears for a count of three, sliders 3 and 4 for a count of four;
                    // any other count leaves only the first two visible.
                    if (noOfSliders == "3")
                    {
                        sliderComponentBig_3.Visibility = Visibility.Visible;
                    }
                    else if (noOfSliders == "4")
                    {
                        sliderComponentBig_3.Visibility = Visibility.Visible;
                        sliderComponentBig_4.Visibility = Visibility.Visible;
                    }

                    // The other layout's canvas is detached rather than hidden. Later code still
                    // sets properties on its controls by name, for example when enabling all six
                    // sliders.
                    Canvas smallCanvas = (Canvas)FindName("sliderCanvasSmall");
                    Page.Children.Remove(smallCanvas);
                    break;

                // The small layout has only two slider components, whatever count was read.
                case "small":
                    sliderCanvasSmall.Visibility = Visibility.Visible;
                    baseRectangleSmall.Visibility = Visibility.Visible;
                    baseRectangleSmallBgr.Visibility = Visibility.Visible;
                    baseRectangleSmallHrEdge.Visibility = Visibility.Visible;
                    baseRectangleSmallVrEdge.Visibility = Visibility.Visible;
                    sliderComponentSmall_1.Visibility = Visibility.Visible;
                    sliderComponentSmall_2.Visibility = Visibility.Visible;

                    Canvas bigCanvas = (Canvas)FindName("sliderCanvasBig");
                    Page.Children.Remove(bigCanvas);
                    break;
            }
        }

        /// <summary>
        /// Fills the slider name labels from group elements. It then collects every value two
        /// levels below each group's inner list, splits them eight per slider into sldArrayA to D,
        /// applies them to the active layout's sliders and places the markers.
        /// </summary>
        private void LoadSliderSpecificData(XDocument xDoc)
        {
            // Every descendant of each activity list, nested groups included, in document order.
            var items = from x in xDoc.Descendants("activity").Descendants("list").Descendants()
                        select x;

            int counter = 0;

            // Only elements whose serialized form begins with "<group title" count, so title must
            // be the first attribute. The counter picks the label slot, and groups beyond the
            // fourth fall through the switch.
            foreach (var Item in items)
            {
                if (Item.ToString().StartsWith("<group title"))
                {
                    // Title text between '="' and the first '>'. For example, '<group
                    // title="Speed">' has "=" at 12 and ">" at 20, which gives Substring(14, 5) =
                    // "Speed".
                    slider = Item.ToString().Substring(Item.ToString().IndexOf("=") + 2, Item.ToString().IndexOf(">") - Item.ToString().IndexOf("=") - 3);

                    switch (counter)
                    {
                        case 0:
                            if (sliderType.ToLower() == "big")
                            {
                                // Inner text of the group's first child node: everything after its
                                // first '>' except the last six characters. This matches a
                                // six-character closing tag, so '<tag>Speed</tag>' (16 characters,
                                // '>' at 4) gives Substring(5, 5) = "Speed".
                                sliderNameBig_1.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            }
                            else
                            {
                                sliderNameSmall_1.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            }

                            counter++;
                            break;

                        case 1:
                            if (sliderType.ToLower() == "big")
                            {
                                sliderNameBig_2.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            }
                            else
                            {
                                sliderNameSmall_2.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            }

                            counter++;
                            break;

                        // The third and fourth names go to big-layout labels only, since the small
                        // layout has just two sliders.
                        case 2:
                            sliderNameBig_3.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            counter++;
                            break;

                        case 3:
                            sliderNameBig_4.Text = Item.FirstNode.ToString().Substring(Item.FirstNode.ToString().IndexOf(">") + 1, Item.FirstNode.ToString().Length - Item.FirstNode.ToString().IndexOf(">") - 7);
                            counter++;
                            break;
                    }
                }
            }

            // Descendants().Descendants() yields elements at least two levels below each inner
            // list. An element nested deeper is reached once through each ancestor in between, so
            // the values are expected exactly two levels down.
            var sliderValues = from x in xDoc.Descendants("activity").Descendants("list").Descendants("group").Descendants("list").Descendants().Descendants()
                            select x.Value;

            int valueCounter = 0;
            foreach (var sliderValue in sliderValues)
            {
                // Position decides the slider: values 0-7 go to A, 8-15 to B, 16-23 to C, and
                // everything from 24 on to D. For example, 16 values fill A and B and leave C and
                // D empty, which the big branch treats as a two-slider setup.
                if (valueCounter <= 7)
                {
                    sldArrayA.Add(sliderValue);
                }
                else if (valueCounter > 7 && valueCounter <= 15)
                {
                    sldArrayB.Add(sliderValue);
                }
                else if (valueCounter > 15 && valueCounter <= 23)
                {
                    sldArrayC.Add(sliderValue);
                }
                else if (valueCounter > 23)
                {
                    sldArrayD.Add(sliderValue);
                }

                valueCounter++;
            }

            // Each block reads indexes 0 to 7 of its list with ElementAt, so every slider used
            // needs all eight values, empty ones included. A and B are read in both layouts
            // without a count check.
            switch (sliderType.ToLower())
            {
                case "big":
                    staticMarker1TextBig_1.Text = sldArrayA.ElementAt(0);
                    sldBigA.Minimum = System.Convert.ToDouble(staticMarker1TextBig_1.Text == "" ? "0" : staticMarker1TextBig_1.Text);
                    staticMarker1TextBig_2.Text = sldArrayA.ElementAt(1);
                    sldBigA.Maximum = System.Convert.ToDouble(staticMarker1TextBig_2.Text == "" ? "0" : staticMarker1TextBig_2.Text);
                    sliderUnitLabelBig_1.Text = sldArrayA.ElementAt(2);
                    marker1TextBig_1.Text = sldArrayA.ElementAt(3);
                    marker2TextBig_1.Text = sldArrayA.ElementAt(4);
                    // An empty start value falls back to the minimum. Otherwise the value text
                    // keeps the raw start string, and the slider value is parsed from that text.
                    sliderUnitValueBig_1.Text = sldArrayA.ElementAt(5) == "" ? sldBigA.Minimum.ToString() : sldArrayA.ElementAt(5);
                    sldBigA.Value = System.Convert.ToDouble(sliderUnitValueBig_1.Text == "" ? sldBigA.Minimum.ToString() : sliderUnitValueBig_1.Text);

                    // A start value below the minimum is raised to the minimum and its text
                    // rewritten; no matching check against the maximum is made here.
                    if (System.Convert.ToDouble(sliderUnitValueBig_1.Text) < sldBigA.Minimum)
                    {
                        sldBigA.Value = sldBigA.Minimum;
                        sliderUnitValueBig_1.Text = sldBigA.Value.ToString();
                    }

                    // If either bound was written with a dot, the value text is shown with one
                    // decimal; bounds "0" and "2.5" with start "1" display "1.0". That dot later
                    // tells the ValueChanged handler and BuildEquation to keep one decimal.
                    if (sldArrayA.ElementAt(0).Contains(".") || sldArrayA.ElementAt(1).Contains("."))
                    {
                        sliderUnitValueBig_1.Text = String.Format("{0:0.0}", sldBigA.Value);
                    }

                    // Marker labels become value plus suffix; "50" and " km" give "50 km". The raw
                    // values at indexes 3 and 4 are parsed again below.
                    marker1TextBig_1.Text += sldArrayA.ElementAt(6);
                    marker2TextBig_1.Text += sldArrayA.ElementAt(7);

                    // A marker is shown only when its value is present and not above the maximum.
                    // A value below the minimum still shows and is positioned by extrapolating
                    // past the minimum end of the track.
                    if (!string.IsNullOrEmpty(sldArrayA.ElementAt(3)))
                    {
                        if (double.Parse(sldArrayA.ElementAt(3)) <= sldBigA.Maximum)
                        {
                            marker1Big_1.Visibility = Visibility.Visible;
                        }
                    }

                    if (!string.IsNullOrEmpty(sldArrayA.ElementAt(4)))
                    {
                        if (double.Parse(sldArrayA.ElementAt(4)) <= sldBigA.Maximum)
                        {
                            marker2Big_1.Visibility = Visibility.Visible;
                        }
                    }

                    // Positioning runs after Minimum and Maximum are set because SetMarkerPosition
                    // scales by them.
                    SetMarkerPosition("A");

                    // Slider B repeats the same steps with the second group of eight values.
                    staticMarker2TextBig_1.Text = sldArrayB.ElementAt(0);
                    sldBigB.Minimum = System.Convert.ToDouble(staticMarker2TextBig_1.Text == ""? "0" : staticMarker2TextBig_1.Text);
                    staticMarker2TextBig_2.Text = sldArrayB.ElementAt(1);
                    sldBigB.Maximum = System.Convert.ToDouble(staticMarker2TextBig_2.Text == "" ? "0" : staticMarker2TextBig_2.Text);
                    sliderUnitLabelBig_2.Text = sldArrayB.ElementAt(2);
                    marker1TextBig_2.Text = sldArrayB.ElementAt(3);
                    marker2TextBig_2.Text = sldArrayB.ElementAt(4);
                    sliderUnitValueBig_2.Text = sldArrayB.ElementAt(5) == "" ? sldBigB.Minimum.ToString() : sldArrayB.ElementAt(5);
                    sldBigB.Value = System.Convert.ToDouble(sliderUnitValueBig_2.Text == "" ? sldBigB.Minimum.ToString() : sliderUnitValueBig_2.Text);
                    
                    if (System.Convert.ToDouble(sliderUnitValueBig_2.Text) < sldBigB.Minimum)
                    {
                        sldBigB.Value = sldBigB.Minimum;
                        sliderUnitValueBig_2.Text = sldBigB.Value.ToString();
                    }

                    if (sldArrayB.ElementAt(0).Contains(".") || sldArrayB.ElementAt(1).Contains("."))
                    {
                        sliderUnitValueBig_2.Text = String.Format("{0:0.0}", sldBigB.Value);
                    }
                    marker1TextBig_2.Text += sldArrayB.ElementAt(6);
                    marker2TextBig_2.Text += sldArrayB.ElementAt(7);

                    if (!string.IsNullOrEmpty(sldArrayB.ElementAt(3)))
                    {
                        if (double.Parse(sldArrayB.ElementAt(3)) <= sldBigB.Maximum)
                        {
                            marker1Big_2.Visibility = Visibility.Visible;

                        }
                    }

                    if (!string.IsNullOrEmpty(sldArrayB.ElementAt(4)))
                    {
                        if (double.Parse(sldArrayB.ElementAt(4)) <= sldBigB.Maximum)
                        {
                            marker2Big_2.Visibility = Visibility.Visible;

                        }
                    }

                    SetMarkerPosition("B");

                    // The third slider is configured only when values for it were collected.
                    if (sldArrayC.Count > 0)
                    {
                        staticMarker3TextBig_1.Text = sldArrayC.ElementAt(0);
                        sldBigC.Minimum = System.Convert.ToDouble(staticMarker3TextBig_1.Text == ""? "0" : staticMarker3TextBig_1.Text);
                        staticMarker3TextBig_2.Text = sldArrayC.ElementAt(1);
                        sldBigC.Maximum = System.Convert.ToDouble(staticMarker3TextBig_2.Text == "" ? "0" : staticMarker3TextBig_2.Text);
                        sliderUnitLabelBig_3.Text = sldArrayC.ElementAt(2);
                        marker1TextBig_3.Text = sldArrayC.ElementAt(3);
                        marker2TextBig_3.Text = sldArrayC.ElementAt(4);
                        sliderUnitValueBig_3.Text = sldArrayC.ElementAt(5) == "" ? sldBigC.Minimum.ToString() : sldArrayC.ElementAt(5);
                        sldBigC.Value = System.Convert.ToDouble(sliderUnitValueBig_3.Text == "" ? sldBigC.Minimum.ToString() : sliderUnitValueBig_3.Text);
                        if (System.Convert.ToDouble(sliderUnitValueBig_3.Text) < sldBigC.Minimum)
                        {
                            sldBigC.Value = sldBigC.Minimum;
                            sliderUnitValueBig_3.Text = sldBigC.Value.ToString();
                        }

                        if (sldArrayC.ElementAt(0).Contains(".") || sldArrayC.ElementAt(1).Contains("."))
                        {
                            sliderUnitValueBig_3.Text = String.Format("{0:0.0}", sldBigC.Value);
                        }
                        marker1TextBig_3.Text += sldArrayC.ElementAt(6);
                        marker2TextBig_3.Text += sldArrayC.ElementAt(7);

                        if (!string.IsNullOrEmpty(sldArrayC.ElementAt(3)))
                        {
                            if (double.Parse(sldArrayC.ElementAt(3)) <= sldBigC.Maximum)
                            {
                                marker1Big_3.Visibility = Visibility.Visible;

                            }
                        }

                        if (!string.IsNullOrEmpty(sldArrayC.ElementAt(4)))
                        {
                            if (double.Parse(sldArrayC.ElementAt(4)) <= sldBigC.Maximum)
                            {
                                marker2Big_3.Visibility = Visibility.Visible;

                            }
                        }
                        SetMarkerPosition("C");
                    }

                    // The fourth slider likewise, only when there are values from index 24 on.
                    if (sldArrayD.Count > 0)
                    {
                        staticMarker4TextBig_1.Text = sldArrayD.ElementAt(0);
                        sldBigD.Minimum = System.Convert.ToDouble(staticMarker4TextBig_1.Text == "" ? "0" : staticMarker4TextBig_1.Text);
                        staticMarker4TextBig_2.Text = sldArrayD.ElementAt(1);
                        sldBigD.Maximum = System.Convert.ToDouble(staticMarker4TextBig_2.Text == "" ? "0" : staticMarker4TextBig_2.Text);
                        sliderUnitLabelBig_4.Text = sldArrayD.ElementAt(2);
                        marker1TextBig_4.Text = sldArrayD.ElementAt(3);
                        marker2TextBig_4.Text = sldArrayD.ElementAt(4);
                        sliderUnitValueBig_4.Text = sldArrayD.ElementAt(5) == "" ? sldBigD.Minimum.ToString() : sldArrayD.ElementAt(5);
                        sldBigD.Value = System.Convert.ToDouble(sliderUnitValueBig_4.Text == "" ? sldBigD.Minimum.ToString() : sliderUnitValueBig_4.Text);
                        
                        if (System.Convert.ToDouble(sliderUnitValueBig_4.Text) < sldBigD.Minimum)
                        {
                            sldBigD.Value = sldBigD.Minimum;
                            sliderUnitValueBig_4.Text = sldBigD.Value.ToString();
                        }

                        if (sldArrayD.ElementAt(0).Contains(".") || sldArrayD.ElementAt(1).Contains("."))
                        {
                            sliderUnitValueBig_4.Text = String.Format("{0:0.0}", sldBigD.Value);
                        }

                        marker1TextBig_4.Text += sldArrayD.ElementAt(6);
                        marker2TextBig_4.Text += sldArrayD.ElementAt(7);

                        if (!string.IsNullOrEmpty(sldArrayD.ElementAt(3)))
                        {
                            if (double.Parse(sldArrayD.ElementAt(3)) <= sldBigD.Maximum)
                            {
                                marker1Big_4.Visibility = Visibility.Visible;

                            }
                        }

                        if (!string.IsNullOrEmpty(sldArrayD.ElementAt(4)))
                        {
                            if (double.Parse(sldArrayD.ElementAt(4)) <= sldBigD.Maximum)
                            {
                                marker2Big_4.Visibility = Visibility.Visible;

                            }
                        }
                        SetMarkerPosition("D");
                    }
                    break;

                // The small layout configures only A and B and ignores any values in sldArrayC or
                // sldArrayD.
                case "small":
                    staticMarker1TextSmall_1.Text = sldArrayA.ElementAt(0);
                    sldSmallA.Minimum = System.Convert.ToDouble(staticMarker1TextSmall_1.Text == ""? "0" : staticMarker1TextSmall_1.Text);
                    staticMarker1TextSmall_2.Text = sldArrayA.ElementAt(1);
                    sldSmallA.Maximum = System.Convert.ToDouble(staticMarker1TextSmall_2.Text == "" ? "0" : staticMarker1TextSmall_2.Text);
                    sliderUnitLabelSmall_1.Text = sldArrayA.ElementAt(2);
                    marker1TextSmall_1.Text = sldArrayA.ElementAt(3);
                    marker2TextSmall_1.Text = sldArrayA.ElementAt(4);
                    sliderUnitValueSmall_1.Text = sldArrayA.ElementAt(5) == "" ? sldSmallA.Minimum.ToString() : sldArrayA.ElementAt(5);
                    sldSmallA.Value = System.Convert.ToDouble(sliderUnitValueSmall_1.Text == "" ? sldSmallA.Minimum.ToString() : sliderUnitValueSmall_1.Text);
                    
                    if (System.Convert.ToDouble(sliderUnitValueSmall_1.Text) < sldSmallA.Minimum)
                    {
                        sldSmallA.Value = sldSmallA.Minimum;
                        sliderUnitValueSmall_1.Text = sldSmallA.Value.ToString();
                    }

                    if (sldArrayA.ElementAt(0).Contains(".") || sldArrayA.ElementAt(1).Contains("."))
                    {
                        sliderUnitValueSmall_1.Text = String.Format("{0:0.0}", sldSmallA.Value);
                    }

                    marker1TextSmall_1.Text += sldArrayA.ElementAt(6);
                    marker2TextSmall_1.Text += sldArrayA.ElementAt(7);

                    if (!string.IsNullOrEmpty(sldArrayA.ElementAt(3)))
                    {
                        if (double.Parse(sldArrayA.ElementAt(3)) <= sldSmallA.Maximum)
                        {
                            marker1Small_1.Visibility = Visibility.Visible;
                        }
                    }

                    if (!string.IsNullOrEmpty(sldArrayA.ElementAt(4)))
                    {
                        if (double.Parse(sldArrayA.ElementAt(4)) <= sldSmallA.Maximum)
                        {
                            marker2Small_1.Visibility = Visibility.Visible;
                        }
                    }

                    SetMarkerPosition("A");

                    staticMarker2TextSmall_1.Text = sldArrayB.ElementAt(0);
                    sldSmallB.Minimum = System.Convert.ToDouble(staticMarker2TextSmall_1.Text == ""? "0" : staticMarker2TextSmall_1.Text);
                    staticMarker2TextSmall_2.Text = sldArrayB.ElementAt(1);
                    sldSmallB.Maximum = System.Convert.ToDouble(staticMarker2TextSmall_2.Text == "" ? "0" : staticMarker2TextSmall_2.Text);
                    sliderUnitLabelSmall_2.Text = sldArrayB.ElementAt(2);
                    marker1TextSmall_2.Text = sldArrayB.ElementAt(3);
                    marker2TextSmall_2.Text = sldArrayB.ElementAt(4);
                    sliderUnitValueSmall_2.Text = sldArrayB.ElementAt(5) == "" ? sldSmallB.Minimum.ToString() : sldArrayB.ElementAt(5);
                    sldSmallB.Value = System.Convert.ToDouble(sliderUnitValueSmall_2.Text == "" ? sldSmallB.Minimum.ToString() : sliderUnitValueSmall_2.Text);
                    
                    if (System.Convert.ToDouble(sliderUnitValueSmall_2.Text) < sldSmallB.Minimum)
                    {
                        sldSmallB.Value = sldSmallB.Minimum;
                        sliderUnitValueSmall_2.Text = sldSmallB.Value.ToString();
                    }

                    if (sldArrayB.ElementAt(0).Contains(".") || sldArrayB.ElementAt(1).Contains("."))
                    {
                        sliderUnitValueSmall_2.Text = String.Format("{0:0.0}", sldSmallB.Value);
                    }

                    marker1TextSmall_2.Text += sldArrayB.ElementAt(6);
                    marker2TextSmall_2.Text += sldArrayB.ElementAt(7);

                    if (!string.IsNullOrEmpty(sldArrayB.ElementAt(3)))
                    {
                        if (double.Parse(sldArrayB.ElementAt(3)) <= sldSmallB.Maximum)
                        {
                            marker1Small_2.Visibility = Visibility.Visible;
                        }
                    }

                    if (!string.IsNullOrEmpty(sldArrayB.ElementAt(4)))
                    {
                        if (double.Parse(sldArrayB.ElementAt(4)) <= sldSmallB.Maximum)
                        {
                            marker2Small_2.Visibility = Visibility.Visible;
                        }
                    }

                    SetMarkerPosition("B");
                    break;
            }
        }

        /// <summary>
        /// Places a slider's two marker lines and labels by linear interpolation between the track
        /// ends. Each end is a static marker line's Left plus its canvas's Left, read back by
        /// parsing their string form. Example: ends 10 and 210, range 0 to 100 and marker 25 give
        /// 200/100*25 + 10 = 60. If Maximum equals Minimum, the slope is non-finite.
        /// </summary>
        private void SetMarkerPosition(string slider)
        {
            double point2, point1, markerPosX;

            switch (slider)
            {
                // Sliders A and B exist in both layouts, so sliderType picks the big or small
                // elements.
                case "A":
                    if (sliderType.ToLower() == "big")
                    {
                        point1 = double.Parse(staticMarker1LineBig_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker1CanvasBig_1.GetValue(Canvas.LeftProperty).ToString());
                        point2 = double.Parse(staticMarker1CanvasBig_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker1LineBig_2.GetValue(Canvas.LeftProperty).ToString());

                        // An empty marker value leaves that marker unplaced, matching the
                        // visibility rule in LoadSliderSpecificData.
                        if (!string.IsNullOrEmpty(sldArrayA.ElementAt(3)))
                        {
                            markerPosX = (point2 - point1) / (sldBigA.Maximum - sldBigA.Minimum) * (double.Parse(sldArrayA.ElementAt(3)) - sldBigA.Minimum) + point1;
                            marker1LineBig_1.SetValue(Canvas.LeftProperty, markerPosX);
                            marker1TextBig_1.SetValue(Canvas.LeftProperty, markerPosX);
                        }

                        if (!string.IsNullOrEmpty(sldArrayA.ElementAt(4)))
                        {
                            markerPosX = (point2 - point1) / (sldBigA.Maximum - sldBigA.Minimum) * (double.Parse(sldArrayA.ElementAt(4)) - sldBigA.Minimum) + point1;
                            marker2LineBig_1.SetValue(Canvas.LeftProperty, markerPosX);
                            marker2TextBig_1.SetValue(Canvas.LeftProperty, markerPosX);
                        }
                    }
                    else
                    {
                        point1 = double.Parse(staticMarker1LineSmall_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker1CanvasSmall_1.GetValue(Canvas.LeftProperty).ToString());
                        point2 = double.Parse(staticMarker1CanvasSmall_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker1LineSmall_2.GetValue(Canvas.LeftProperty).ToString());

                        if (!string.IsNullOrEmpty(sldArrayA.ElementAt(3)))
                        {
                            markerPosX = (point2 - point1) / (sldSmallA.Maximum - sldSmallA.Minimum) * (double.Parse(sldArrayA.ElementAt(3)) - sldSmallA.Minimum) + point1;
                            marker1LineSmall_1.SetValue(Canvas.LeftProperty, markerPosX);
                            marker1TextSmall_1.SetValue(Canvas.LeftProperty, markerPosX);
                        }

                        if (!string.IsNullOrEmpty(sldArrayA.ElementAt(4)))
                        {
                            markerPosX = (point2 - point1) / (sldSmallA.Maximum - sldSmallA.Minimum) * (double.Parse(sldArrayA.ElementAt(4)) - sldSmallA.Minimum) + point1;
                            marker2LineSmall_1.SetValue(Canvas.LeftProperty, markerPosX);
                            marker2TextSmall_1.SetValue(Canvas.LeftProperty, markerPosX);
                        }
                    }

                    break;

                case "B":
                    if (sliderType.ToLower() == "big")
                    {
                        point1 = double.Parse(staticMarker2LineBig_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker2CanvasBig_1.GetValue(Canvas.LeftProperty).ToString());
                        point2 = double.Parse(staticMarker2CanvasBig_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker2LineBig_2.GetValue(Canvas.LeftProperty).ToString());

                        if (!string.IsNullOrEmpty(sldArrayB.ElementAt(3)))
                        {
                            markerPosX = (point2 - point1) / (sldBigB.Maximum - sldBigB.Minimum) * (double.Parse(sldArrayB.ElementAt(3)) - sldBigB.Minimum) + point1;
                            marker1LineBig_2.SetValue(Canvas.LeftProperty, markerPosX);
                            marker1TextBig_2.SetValue(Canvas.LeftProperty, markerPosX);
                        }

                        if (!string.IsNullOrEmpty(sldArrayB.ElementAt(4)))
                        {
                            markerPosX = (point2 - point1) / (sldBigB.Maximum - sldBigB.Minimum) * (double.Parse(sldArrayB.ElementAt(4)) - sldBigB.Minimum) + point1;
                            marker2LineBig_2.SetValue(Canvas.LeftProperty, markerPosX);
                            marker2TextBig_2.SetValue(Canvas.LeftProperty, markerPosX);
                        }
                    }
                    else
                    {
                        point1 = double.Parse(staticMarker2LineSmall_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker2CanvasSmall_1.GetValue(Canvas.LeftProperty).ToString());
                        point2 = double.Parse(staticMarker2CanvasSmall_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker2LineSmall_2.GetValue(Canvas.LeftProperty).ToString());

                        if (!string.IsNullOrEmpty(sldArrayB.ElementAt(3)))
                        {
                            markerPosX = (point2 - point1) / (sldSmallB.Maximum - sldSmallB.Minimum) * (double.Parse(sldArrayB.ElementAt(3)) - sldSmallB.Minimum) + point1;
                            marker1LineSmall_2.SetValue(Canvas.LeftProperty, markerPosX);
                            marker1TextSmall_2.SetValue(Canvas.LeftProperty, markerPosX);
                        }

                        if (!string.IsNullOrEmpty(sldArrayB.ElementAt(4)))
                        {
                            markerPosX = (point2 - point1) / (sldSmallB.Maximum - sldSmallB.Minimum) * (double.Parse(sldArrayB.ElementAt(4)) - sldSmallB.Minimum) + point1;
                            marker2LineSmall_2.SetValue(Canvas.LeftProperty, markerPosX);
                            marker2TextSmall_2.SetValue(Canvas.LeftProperty, markerPosX);
                        }
                    }

                    break;

                // Slider C exists only in the big layout, so no layout check is made; the same
                // holds for D.
                case "C":
                    point1 = double.Parse(staticMarker3LineBig_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker3CanvasBig_1.GetValue(Canvas.LeftProperty).ToString());
                    point2 = double.Parse(staticMarker3CanvasBig_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker3LineBig_2.GetValue(Canvas.LeftProperty).ToString());

                    if (!string.IsNullOrEmpty(sldArrayC.ElementAt(3)))
                    {
                        markerPosX = (point2 - point1) / (sldBigC.Maximum - sldBigC.Minimum) * (double.Parse(sldArrayC.ElementAt(3)) - sldBigC.Minimum) + point1;
                        marker1LineBig_3.SetValue(Canvas.LeftProperty, markerPosX);
                        marker1TextBig_3.SetValue(Canvas.LeftProperty, markerPosX);
                    }

                    if (!string.IsNullOrEmpty(sldArrayC.ElementAt(4)))
                    {
                        markerPosX = (point2 - point1) / (sldBigC.Maximum - sldBigC.Minimum) * (double.Parse(sldArrayC.ElementAt(4)) - sldBigC.Minimum) + point1;
                        marker2LineBig_3.SetValue(Canvas.LeftProperty, markerPosX);
                        marker2TextBig_3.SetValue(Canvas.LeftProperty, markerPosX);
                    }

                    break;

                case "D":
                    point1 = double.Parse(staticMarker4LineBig_1.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker4CanvasBig_1.GetValue(Canvas.LeftProperty).ToString());
                    point2 = double.Parse(staticMarker4CanvasBig_2.GetValue(Canvas.LeftProperty).ToString()) + double.Parse(staticMarker4LineBig_2.GetValue(Canvas.LeftProperty).ToString());

                    if (!string.IsNullOrEmpty(sldArrayD.ElementAt(3)))
                    {
                        markerPosX = (point2 - point1) / (sldBigD.Maximum - sldBigD.Minimum) * (double.Parse(sldArrayD.ElementAt(3)) - sldBigD.Minimum) + point1;
                        marker1LineBig_4.SetValue(Canvas.LeftProperty, markerPosX);
                        marker1TextBig_4.SetValue(Canvas.LeftProperty, markerPosX);
                    }

                    if (!string.IsNullOrEmpty(sldArrayD.ElementAt(4)))
                    {
                        markerPosX = (point2 - point1) / (sldBigD.Maximum - sldBigD.Minimum) * (double.Parse(sldArrayD.ElementAt(4)) - sldBigD.Minimum) + point1;
                        marker2LineBig_4.SetValue(Canvas.LeftProperty, markerPosX);
                        marker2TextBig_4.SetValue(Canvas.LeftProperty, markerPosX);
                    }

                    break;
            }
        }

        /// <summary>
        /// Scans every element under activity in document order with one counter for both kinds.
        /// Answer elements alternate between equation and units and then reset the counter to 0;
        /// number elements take floor, ceiling and decimal places in turn. So answer, answer,
        /// number, number, number reads cleanly, while a number placed between the two answers
        /// becomes the ceiling and the second answer is skipped.
        /// </summary>
        private void LoadResultRelatedData(XDocument xDoc)
        {
            var items = from x in xDoc.Descendants("activity").Descendants()
                        select x;

            int counter = 0;

            foreach (var item in items)
            {
                // Prefix tests on the serialized text, so title must be the first attribute; Value
                // joins all the text inside the element, dropping markup.
                if (item.ToString().StartsWith("<answer title="))
                {
                    switch (counter)
                    {
                        case 0:
                            sliderEquation = item.Value;
                            counter++;
                            break;

                        case 1:
                            units = item.Value;
                            // Resetting after the units lets the following number elements start
                            // at the floor slot.
                            counter = 0;
                            break;
                    }
                }

                if (item.ToString().StartsWith("<number title="))
                {
                    switch (counter)
                    {
                        case 0:
                            absFloor = item.Value;
                            counter++;
                            break;

                        case 1:
                            absCeil = item.Value;
                            counter++;
                            break;

                        case 2:
                            decPlaces = item.Value;
                            counter++;
                            break;
                    }
                }
            }

            // BuildEquation also evaluates and displays the result, so resultValue is current
            // before the floor, ceiling and fraction are worked out.
            BuildEquation();

            // A floor or ceiling from the data is kept; only a missing one is derived from the
            // equation.
            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Looks through localizedStrings for entries with a name attribute. The summary heading
        /// fills tblkOverView and the summary button text fills StartButton, both through
        /// ParseAndFormatClass.
        /// </summary>
        private void LoadGlobalStringValues(XDocument xDoc)
        {
            ParseAndFormat.ParseAndFormatClass parseAndFormat = new ParseAndFormat.ParseAndFormatClass();
            var gstringItems = from x in xDoc.Descendants("localizedStrings").Descendants()
                               select x;

            foreach (var gstringItem in gstringItems)
            {
                if (gstringItem.Attribute("name") != null)
                {
                    if (gstringItem.Attribute("name").Value == "activity_summaryHeading")
                    {
                        parseAndFormat.ParseAndFormatTextBlock(gstringItem.Value, tblkOverView);
                    }

                    if (gstringItem.Attribute("name").Value == "activity_summaryButton")
                    {
                        parseAndFormat.ParseAndFormatButtonContent(gstringItem.Value, StartButton);
                        // The scan stops at the button entry, so a heading listed after it is
                        // never applied.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Needs at least one question element, since First() throws when there is none. If the
        /// first question has text, a reader walks the serialized game document and passes the
        /// inner XML, markup included, of the first non-empty question to ParseAndFormatOverlayText
        /// for stpContainer. If it has no text, the start screen is skipped and overlayText stays
        /// empty, so the sliders remain enabled.
        /// </summary>
        private void GetInstructionsText()
        {
            // Reads a fresh serialization of gameDocument, so the field must already be loaded;
            // the document passed to LoadData is not used here.
            StringReader sreader = new StringReader(gameDocument.ToString());
            XmlReader reader = XmlReader.Create(sreader);
            if (!string.IsNullOrEmpty(gameDocument.Descendants("question").First().Value))
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "question")
                        {
                            // ReadInnerXml moves the reader past the element, so a question with
                            // empty content lets the loop continue to the next one.
                            overlayText = reader.ReadInnerXml();

                            if (!string.IsNullOrEmpty(overlayText))
                            {
                                ParseAndFormat.ParseAndFormatClass parseAndFormat = new ParseAndFormat.ParseAndFormatClass();
                                parseAndFormat.ParseAndFormatOverlayText(overlayText, stpContainer);
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // StartButton_Click ignores its sender and event arguments, so new objects are
                // passed.
                StartButton_Click(new Object(), new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Lowercases the equation, replaces each letter a to d with the matching slider's current
        /// value in parentheses, then evaluates through PopulateResults. The parentheses keep
        /// negative values intact ("a-b" with 5 and -2 gives "(5)-(-2)") and let TryEvaluate reject
        /// implied products such as "2a". Replace changes every occurrence of the letter.
        /// PopulateResults runs even with no equation loaded, using the previous substituted text.
        /// </summary>
        private void BuildEquation()
        {
            if (sliderType.ToLower() == "big")
            {
                if (!string.IsNullOrEmpty(sliderEquation))
                {
                    sliderEquationWithValues = sliderEquation.ToLower();

                    // One decimal is used when the value text already shows a dot; otherwise the
                    // value is rounded to a whole number. So 3.46 becomes "(3.5)" or "(3)", and
                    // the result is computed from the rounded display value.
                    if (sliderUnitValueBig_1.Text.Contains("."))
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("a", string.Format("({0:0.0})", sldBigA.Value));
                    }
                    else
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("a", string.Format("({0:0})", sldBigA.Value));
                    }

                    if (sliderUnitValueBig_2.Text.Contains("."))
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("b", string.Format("({0:0.0})", sldBigB.Value));
                    }
                    else
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("b", string.Format("({0:0})", sldBigB.Value));
                    }

                    // Letter c is replaced only when there are three or four sliders. A c left in
                    // the text fails TryEvaluate's character check and gives 0.
                    if (sliderEquationWithValues.Contains("c"))
                    {
                        if (noOfSliders == "3" || noOfSliders == "4")
                        {
                            if (sliderUnitValueBig_3.Text.Contains("."))
                            {
                                sliderEquationWithValues = sliderEquationWithValues.Replace("c", string.Format("({0:0.0})", sldBigC.Value));
                            }
                            else
                            {
                                sliderEquationWithValues = sliderEquationWithValues.Replace("c", string.Format("({0:0})", sldBigC.Value));
                            }
                        }
                    }

                    // Letter d is replaced only for four sliders, under the same rule.
                    if (sliderEquationWithValues.Contains("d"))
                    {
                        if (noOfSliders == "4")
                        {
                            if (sliderUnitValueBig_4.Text.Contains("."))
                            {
                                sliderEquationWithValues = sliderEquationWithValues.Replace("d", string.Format("({0:0.0})", sldBigD.Value));
                            }
                            else
                            {
                                sliderEquationWithValues = sliderEquationWithValues.Replace("d", string.Format("({0:0})", sldBigD.Value));
                            }
                        }
                    }
                }
            }
            else
            {
                // The small layout substitutes only a and b; any other letter stays in the text
                // and evaluates to 0.
                if (!string.IsNullOrEmpty(sliderEquation))
                {
                    sliderEquationWithValues = sliderEquation.ToLower();

                    if (sliderUnitValueSmall_1.Text.Contains("."))
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("a", string.Format("({0:0.0})", sldSmallA.Value));
                    }
                    else
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("a", string.Format("({0:0})", sldSmallA.Value));
                    }

                    if (sliderUnitValueSmall_2.Text.Contains("."))
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("b", string.Format("({0:0.0})", sldSmallB.Value));
                    }
                    else
                    {
                        sliderEquationWithValues = sliderEquationWithValues.Replace("b", string.Format("({0:0})", sldSmallB.Value));
                    }
                }
            }
            
            PopulateResults();
        }

        /// <summary>
        /// Returns the numeric value of an arithmetic string, or 0. A first pass over a copy checks
        /// the character before each opening parenthesis: an operator or the start of the string
        /// allows evaluation, anything else forbids it. Each pass overwrites the flag, so the
        /// rightmost parenthesis decides; "2(3)" returns 0 while "(2)*(3)" is evaluated. A string
        /// with no parenthesis passes this check.
        /// </summary>
        private double TryEvaluate(string expression)
        {
            string rearrangeExp = expression;
            bool canCompute = false;

            // Null input skips the check and leaves canCompute false.
            if (rearrangeExp != null)
            {
                if (rearrangeExp.Contains("("))
                {
                    while (rearrangeExp.Contains("("))
                    {
                        if (rearrangeExp.IndexOf("(") != 0)
                        {
                            int arrangeIndex = rearrangeExp.IndexOf("(") - 1;

                            switch (rearrangeExp.ElementAt(arrangeIndex))
                            {
                                case '+':
                                case '-':
                                case '*':
                                case '/':
                                case '%':
                                    canCompute = true;
                                    break;
                                default:
                                    canCompute = false;
                                    break;
                            }

                            // Removing the parenthesis just examined lets the loop reach the next
                            // one, and a nested one then sees the same preceding operator.
                            rearrangeExp = rearrangeExp.Remove(arrangeIndex + 1, 1);
                        }
                        else
                        {
                            // A parenthesis at the very start has nothing before it and is
                            // accepted.
                            canCompute = true;
                            rearrangeExp = rearrangeExp.Remove(0, 1);
                        }
                    }
                }
                else
                {
                    canCompute = true;
                }
            }


            // Null or blank input gives 0.
            if (expression == null || expression.Trim().Length == 0)
            {
                return 0;
            }
            if (canCompute)
            {
                // Only digits, dot, the four arithmetic operators, parentheses and whitespace can
                // reach the page's eval. A letter left from an unsubstituted slider, a comma, or %
                // makes the result 0.
                if (System.Text.RegularExpressions.Regex.IsMatch(expression, @"^[0-9\.\+\-\*\/\(\)\s]+$"))
                {
                    try
                    {
                        // HtmlPage.Window.Eval runs the string as JavaScript in the host page; any
                        // exception from the call or the conversion is swallowed and gives 0.
                        return Convert.ToDouble(HtmlPage.Window.Eval(expression));
                    }
                    catch (Exception) { }
                }
            }
            return 0;
        }

        /// <summary>
        /// Evaluates the substituted equation into resultValue, formats it, and writes it with the
        /// units into the active layout's gauge. A NaN or infinite result shows the text
        /// "Infinity".
        /// </summary>
        private void PopulateResults()
        {
            resultValue = TryEvaluate(sliderEquationWithValues);

            if (double.IsNaN(resultValue) || double.IsInfinity(resultValue))
            {
                result = "Infinity";
            }
            else
            {
                if (string.IsNullOrEmpty(decPlaces))
                {
                    result = resultValue.ToString();
                }
                else
                {
                    // Above 1e14 the default ToString is kept, and zeros are padded by hand unless
                    // it switched to exponent form: "1" adds ".0", "2" adds ".00", "3" to "6" add
                    // ".000", and other counts add nothing. For example, 123456789012345 with "2"
                    // shows "123456789012345.00".
                    if (resultValue > 100000000000000)
                    {
                        result = resultValue.ToString();
                        if (!result.Contains('E'))
                        {
                            switch (decPlaces)
                            {
                                case "1":
                                    result += ".0";
                                    break;
                                case "2":
                                    result += ".00";
                                    break;
                                case "3":
                                case "4":
                                case "5":
                                case "6":
                                    result += ".000";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // The N format rounds to decPlaces digits and inserts group separators,
                        // which the loop then strips. Under a culture with comma grouping and dot
                        // decimals, 1234.5 with "2" becomes "1,234.50" and then "1234.50".
                        result = resultValue.ToString("N" + decPlaces);
                        // The separator comes from the current culture and may be more than one
                        // character, hence removal by its length.
                        while (result.Contains(NumberFormatInfo.CurrentInfo.NumberGroupSeparator))
                        {
                            result = result.Remove(result.IndexOf(NumberFormatInfo.CurrentInfo.NumberGroupSeparator), NumberFormatInfo.CurrentInfo.NumberGroupSeparator.Length);
                        }
                    }
                }
            }

            // Only the text, pie or bar gauge of the active layout is shown and filled.
            switch (gaugeType.ToLower())
            {
                case "text":
                    if (sliderType.ToLower() == "big")
                    {
                        resultTextBig.Visibility = Visibility.Visible;
                        resultValue_Big.Text = result;
                        gaugeText_big.Text = units;
                    }
                    else
                    {
                        resultTextSmall.Visibility = Visibility.Visible;
                        resultValue_small.Text = result;
                        gaugeText_small.Text = units;
                    }

                    break;

                case "pie":
                    if (sliderType.ToLower() == "big")
                    {
                        resultPieBig.Visibility = Visibility.Visible;
                        resultTextPie_big.Text = result;
                        gaugeTextPie_big.Text = units;
                    }
                    else
                    {
                        resultPieSmall.Visibility = Visibility.Visible;
                        resultTextPie_small.Text = result;
                        gaugeTextPie_small.Text = units;
                    }

                    break;

                case "bar":
                    if (sliderType.ToLower() == "big")
                    {
                        resultBarBig.Visibility = Visibility.Visible;
                        resultTextBar_big.Text = result;
                        gaugeTextBar_big.Text = units;
                    }
                    else
                    {
                        resultBarSmall.Visibility = Visibility.Visible;
                        resultTextBar_small.Text = result;
                        gaugeTextBar_small.Text = units;
                    }

                    break;
            }
        }

        /// <summary>
        /// Derives the ceiling by putting each slider's maximum into the equation and evaluating
        /// it. This equals the top of the result range only when the result rises with every
        /// slider. Values are rounded to whole numbers and inserted without parentheses, so "a*b"
        /// with maxima 10 and 2.6 gives "10*3".
        /// </summary>
        private void CalculateMaxValue()
        {
            string maxValue = null;
            switch (sliderType.ToLower())
            {
                case "big":
                    if (!string.IsNullOrEmpty(sliderEquation))
                    {
                        maxValue = sliderEquation.ToLower();
                        maxValue = maxValue.Replace("a", string.Format("{0:0}", sldBigA.Maximum));
                        maxValue = maxValue.Replace("b", string.Format("{0:0}", sldBigB.Maximum));

                        if (maxValue.Contains("c"))
                        {
                            if (noOfSliders == "3" || noOfSliders == "4")
                            {
                                maxValue = maxValue.Replace("c", string.Format("{0:0}", sldBigC.Maximum));
                            }
                        }

                        if (maxValue.Contains("d"))
                        {
                            if (noOfSliders == "4")
                            {
                                maxValue = maxValue.Replace("d", string.Format("{0:0}", sldBigD.Maximum));
                            }
                        }
                    }

                    break;

                case "small":
                    if (!string.IsNullOrEmpty(sliderEquation))
                    {
                        maxValue = sliderEquation.ToLower();
                        maxValue = maxValue.Replace("a", string.Format("{0:0}", sldSmallA.Maximum));
                        maxValue = maxValue.Replace("b", string.Format("{0:0}", sldSmallB.Maximum));
                    }

                    break;
            }

            // The stored text is never empty, even when evaluation fails and gives "0". So this
            // runs at most once, and later slider moves keep the first ceiling.
            absCeil = TryEvaluate(maxValue).ToString();
        }

        /// <summary>
        /// Mirror of CalculateMaxValue using slider minimums. The stored floor is likewise never
        /// empty afterwards, so it is computed only once.
        /// </summary>
        private void CalculateMinValue()
        {
            string minValue = null;
            switch (sliderType.ToLower())
            {
                case "big":
                    if (!string.IsNullOrEmpty(sliderEquation))
                    {
                        minValue = sliderEquation.ToLower();
                        minValue = minValue.Replace("a", string.Format("{0:0}", sldBigA.Minimum));
                        minValue = minValue.Replace("b", string.Format("{0:0}", sldBigB.Minimum));

                        if (minValue.Contains("c"))
                        {
                            if (noOfSliders == "3" || noOfSliders == "4")
                            {
                                minValue = minValue.Replace("c", string.Format("{0:0}", sldBigC.Minimum));
                            }
                        }

                        if (minValue.Contains("d"))
                        {
                            if (noOfSliders == "4")
                            {
                                minValue = minValue.Replace("d", string.Format("{0:0}", sldBigD.Minimum));
                            }
                        }

                    }

                    break;

                case "small":
                    if (!string.IsNullOrEmpty(sliderEquation))
                    {
                        minValue = sliderEquation.ToLower();
                        minValue = minValue.Replace("a", string.Format("{0:0}", sldSmallA.Minimum));
                        minValue = minValue.Replace("b", string.Format("{0:0}", sldSmallB.Minimum));
                    }

                    break;
            }

            absFloor = TryEvaluate(minValue).ToString();
        }

        /// <summary>
        /// Scales resultValue to a fraction between floor and ceiling and draws it on the active
        /// pie or bar gauge; the text gauge needs nothing here. Example: floor 0, ceiling 200 and
        /// result 50 give 0.25. Floor and ceiling must parse as doubles. Equal bounds give a
        /// non-finite fraction, which sets the bar rectangle to full height or the pie to 360.
        /// </summary>
        private void CalculateFractionValue()
        {
            resultFloorCielDiff = (double.Parse(absCeil) - double.Parse(absFloor));
            // Uses resultValue from the most recent PopulateResults call.
            double fraction = (resultValue - double.Parse(absFloor)) / resultFloorCielDiff;

            switch (gaugeType.ToLower())
            {
                case "bar":
                    if (sliderType.ToLower() == "big")
                    {
                        if (!double.IsInfinity(fraction) && !double.IsNaN(fraction))
                        {
                            // The foreground height is the background height times (1 - fraction),
                            // clamped to 0..background height. Background 200 with fraction 0.25
                            // gives 150; a fraction above 1 gives 0, and a negative one gives the
                            // full height.
                            if (resultGraphBigBgr.Height - (fraction * resultGraphBigBgr.Height) <= 0)
                            {
                                resultGraphBig.Height = 0;
                            }
                            else if (resultGraphBigBgr.Height - (fraction * resultGraphBigBgr.Height) < resultGraphBigBgr.Height)
                            {
                                resultGraphBig.Height = resultGraphBigBgr.Height - (fraction * resultGraphBigBgr.Height);
                            }
                            else
                            {
                                resultGraphBig.Height = resultGraphBigBgr.Height;
                            }
                        }
                        else
                        {
                            // A non-finite fraction leaves the foreground at full background
                            // height.
                            resultGraphBig.Height = resultGraphBigBgr.Height;
                        }
                    }
                    else
                    {
                        if (!double.IsInfinity(fraction) && !double.IsNaN(fraction))
                        {
                            // Same clamp for the small layout; the strict < here and the <= above
                            // both give height 0 at exactly full scale.
                            if (resultGraphSmallBgr.Height - (fraction * resultGraphSmallBgr.Height) < 0)
                            {
                                resultGraphSmall.Height = 0;
                            }
                            else if (resultGraphSmallBgr.Height - (fraction * resultGraphSmallBgr.Height) < resultGraphSmallBgr.Height)
                            {
                                resultGraphSmall.Height = resultGraphSmallBgr.Height - (fraction * resultGraphSmallBgr.Height);
                            }
                            else
                            {
                                resultGraphSmall.Height = resultGraphSmallBgr.Height;
                            }
                        }
                        else
                        {
                            resultGraphSmall.Height = resultGraphSmallBgr.Height;
                        }
                    }

                    break;

                case "pie":
                    // A fraction of 0.75 gives 270 degrees.
                    int totalAngle = 360;
                    angle = fraction * totalAngle;

                    // Non-finite sweeps and sweeps past 360 become a full circle, and negative
                    // ones become 0.
                    if (double.IsInfinity(angle) || double.IsNaN(angle) || angle > 360)
                    {
                        angle = 360;
                    }

                    if (angle < 0)
                    {
                        angle = 0;
                    }

                    if (sliderType.ToLower() == "big")
                    {
                        // A sweep up to 180 uses the first wedge alone. A larger one fills the
                        // first wedge to 180 and shows the second wedge with the rest, so 270
                        // draws 180 plus 90.
                        if (angle >= 0 && angle <= 180)
                        {
                            big_PieAngle1.Angle = angle;
                            big_Circle_Fill2.Visibility = Visibility.Collapsed;
                        }
                        else if (angle > 180 && angle <= 360)
                        {
                            big_PieAngle1.Angle = 180;
                            angle = angle - 180;
                            big_Circle_Fill2.Visibility = Visibility.Visible;
                            big_PieAngle2.Angle = angle;
                        }
                    }
                    else
                    {
                        if (angle >= 0 && angle <= 180)
                        {
                            small_PieAngle1.Angle = angle;
                            small_Circle_Fill2.Visibility = Visibility.Collapsed;
                        }
                        else if (angle > 180 && angle <= 360)
                        {
                            small_PieAngle1.Angle = 180;
                            angle = angle - 180;
                            small_Circle_Fill2.Visibility = Visibility.Visible;
                            small_PieAngle2.Angle = angle;
                        }
                    }

                    break;
            }
        }

        #region SLIDER OPERATIONS

        /// <summary>
        /// Keeps the one-decimal or whole-number display chosen at load by checking the current
        /// text for a dot, then rebuilds and evaluates the equation and redraws the gauge. Ceiling
        /// and floor are derived here only while still empty. A change made before
        /// LoadResultRelatedData has read an equation finds nothing to substitute.
        /// </summary>
        private void sldBigA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueBig_1.Text.Contains("."))
            {
                sliderUnitValueBig_1.Text = String.Format("{0:0.0}", sldBigA.Value);
            }
            else
            {
                sliderUnitValueBig_1.Text = String.Format("{0:0}", sldBigA.Value);
            }

            // The rebuild comes first so that resultValue matches the new position before the
            // gauge is redrawn.
            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Same steps as sldBigA_ValueChanged, for the big layout's second slider.
        /// </summary>
        private void sldBigB_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueBig_2.Text.Contains("."))
            {
                sliderUnitValueBig_2.Text = String.Format("{0:0.0}", sldBigB.Value);
            }
            else
            {
                sliderUnitValueBig_2.Text = String.Format("{0:0}", sldBigB.Value);
            }

            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Same steps for the big layout's third slider; its letter is substituted only for counts
        /// "3" and "4".
        /// </summary>
        private void sldBigC_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueBig_3.Text.Contains("."))
            {
                sliderUnitValueBig_3.Text = String.Format("{0:0.0}", sldBigC.Value);
            }
            else
            {
                sliderUnitValueBig_3.Text = String.Format("{0:0}", sldBigC.Value);
            }

            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Same steps for the big layout's fourth slider; its letter is substituted only for count
        /// "4".
        /// </summary>
        private void sldBigD_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueBig_4.Text.Contains("."))
            {
                sliderUnitValueBig_4.Text = String.Format("{0:0.0}", sldBigD.Value);
            }
            else
            {
                sliderUnitValueBig_4.Text = String.Format("{0:0}", sldBigD.Value);
            }

            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Same steps for the small layout's first slider, which supplies letter a.
        /// </summary>
        private void sldSmallA_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueSmall_1.Text.Contains("."))
            {
                sliderUnitValueSmall_1.Text = String.Format("{0:0.0}", sldSmallA.Value);
            }
            else
            {
                sliderUnitValueSmall_1.Text = String.Format("{0:0}", sldSmallA.Value);
            }

            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        /// <summary>
        /// Same steps for the small layout's second slider, which supplies letter b.
        /// </summary>
        private void sldSmallB_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (sliderUnitValueSmall_2.Text.Contains("."))
            {
                sliderUnitValueSmall_2.Text = String.Format("{0:0.0}", sldSmallB.Value);
            }
            else
            {
                sliderUnitValueSmall_2.Text = String.Format("{0:0}", sldSmallB.Value);
            }

            BuildEquation();

            if (string.IsNullOrEmpty(absCeil))
            {
                CalculateMaxValue();
            }

            if (string.IsNullOrEmpty(absFloor))
            {
                CalculateMinValue();
            }

            CalculateFractionValue();
        }

        #endregion
        
        /// <summary>
        /// Hides the start screen and its shadow and enables all six sliders, including those of
        /// the removed layout. GetInstructionsText also calls it directly when the question is
        /// empty, which is why it ignores its arguments.
        /// </summary>
        private void StartButton_Click(object sender, RoutedEventArgs e)
        {
            Canvas StartScreen = (Canvas)FindName("StartScreen");
            StartScreen.Visibility = Visibility.Collapsed;
            Rectangle gameShadow = (Rectangle)FindName("gameShadow");
            gameShadow.Visibility = Visibility.Collapsed;
            
            sldBigA.IsEnabled = true;
            sldBigB.IsEnabled = true;
            sldBigC.IsEnabled = true;
            sldBigD.IsEnabled = true;
            sldSmallA.IsEnabled = true;
            sldSmallB.IsEnabled = true;
        }

        /// <summary>
        /// While a slider has focus its matching rectangle is visible, and losing focus collapses
        /// it again; the handlers below follow the same pattern for each slider.
        /// </summary>
        private void sldSmallA_GotFocus(object sender, RoutedEventArgs e)
        {
            rectSmallA.Visibility = Visibility.Visible;
        }

        private void sldSmallA_LostFocus(object sender, RoutedEventArgs e)
        {
            rectSmallA.Visibility = Visibility.Collapsed;
        }

        private void sldSmallB_GotFocus(object sender, RoutedEventArgs e)
        {
            rectSmallB.Visibility = Visibility.Visible;
        }

        private void sldSmallB_LostFocus(object sender, RoutedEventArgs e)
        {
            rectSmallB.Visibility = Visibility.Collapsed;
        }

        private void sldBigA_GotFocus(object sender, RoutedEventArgs e)
        {
            rectBigA.Visibility = Visibility.Visible;
        }

        private void sldBigA_LostFocus(object sender, RoutedEventArgs e)
        {
            rectBigA.Visibility = Visibility.Collapsed;
        }

        private void sldBigB_GotFocus(object sender, RoutedEventArgs e)
        {
            rectBigB.Visibility = Visibility.Visible;
        }

        private void sldBigB_LostFocus(object sender, RoutedEventArgs e)
        {
            rectBigB.Visibility = Visibility.Collapsed;
        }

        private void sldBigC_GotFocus(object sender, RoutedEventArgs e)
        {
            rectBigC.Visibility = Visibility.Visible;
        }

        private void sldBigC_LostFocus(object sender, RoutedEventArgs e)
        {
            rectBigC.Visibility = Visibility.Collapsed;
        }

        private void sldBigD_GotFocus(object sender, RoutedEventArgs e)
        {
            rectBigD.Visibility = Visibility.Visible;
        }

        private void sldBigD_LostFocus(object sender, RoutedEventArgs e)
        {
            rectBigD.Visibility = Visibility.Collapsed;
        }
    }
}
