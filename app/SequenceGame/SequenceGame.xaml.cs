/*
 * Runs a browser-hosted ordering game. Items read from page-supplied XML are shuffled into a left
 * column of slots, and the player drags them, or moves them with number and arrow keys, into a
 * right column of numbered slots, then submits to have the order checked. Page script sets the
 * game XML and the string XML through the scriptable properties before the control loads; the
 * Loaded handler then parses them, builds the slot layout and item canvases, and fills in the
 * localized texts. Each item is a Canvas named by its number that holds a Button named access plus
 * that number, and the two alloc arrays record which item number sits in each source and
 * destination slot, with zero meaning empty. A drop or key press picks a free slot, starts
 * MoveAnimation and stores the pending placement in fields; the item's Left/Top and the slot
 * arrays are updated only when the animation completes, and correctAnswer keeps each item's
 * position in the XML, which is the order Submit expects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Browser;
using System.IO.IsolatedStorage;
using ParseAndFormat;

namespace SequenceGame
{
    /// <summary>
    /// Silverlight control for dragging and dropping items.
    /// </summary>
    [ScriptableType]
    public partial class SequenceGame : UserControl
    {
       
            /// <summary>
            /// Canvas.Left/Top of the dragged item when the mouse button went down; a drop that
            /// lands on no free slot animates the item back here.
            /// </summary>
            double originX = 0.0, originY = 0.0;
            /// <summary>
            /// Target Canvas.Left/Top of the current move; MoveAnimation_Completed writes them into
            /// the item once its translation animation has finished.
            /// </summary>
            double moveX = 0.0, moveY = 0.0;
            /// <summary>
            /// ZIndex the item had before dragging; the drag raises it to 100 and mouse-up restores
            /// this value.
            /// </summary>
            int actualZIndex = 0;
            bool isMouseCaptured;
            /// <summary>
            /// Pointer position at the previous mouse event, so each MouseMove shifts the item by
            /// the difference since then; reset to -1 on release.
            /// </summary>
            double mouseVerticalPosition;
            double mouseHorizontalPosition;
            /// <summary>
            /// Number of non-blank items counted by LoadData; loops over items and slots are
            /// bounded by it, with item and slot numbers running from 1 to totalItems.
            /// </summary>
            int totalItems = 0;
            string coursePath;
            /// <summary>
            /// Name of the yellow focus frame ("RectHighlight" plus the item number), or empty when
            /// none is shown; key handling strips the prefix to find the selected item canvas.
            /// </summary>
            string currentSelection = "";
            /// <summary>
            /// Number of the item sent back to its origin after a failed drop, so the completion
            /// handler can focus its button again; empty otherwise.
            /// </summary>
            string pulledBackCanvas = "";
            /// <summary>
            /// Pending placement recorded by PerformAnimation and applied by SetTabIndex after the
            /// animation ends: the target column, the item number and the 1-based slot. acIndex
            /// stays 0 until the first successful move.
            /// </summary>
            bool acIsDestinationContainer = false;
            int actempItemNumber = 0;
            int acIndex = 0;
            /// <summary>
            /// Cleared on mouse-down and set again when MoveAnimation completes; while it is false
            /// a new drag cannot start.
            /// </summary>
            bool isAnimationCompleted = true;
            /// <summary>
            /// Slot occupancy per column: entry k holds the number of the item in slot k+1, or 0
            /// when that slot is empty.
            /// </summary>
            int[] sourceAllocArray = null;
            int[] destAllocArray = null;
            /// <summary>
            /// After Shuffle, correctAnswer[k] is the 0-based position in the XML of the text shown
            /// by item k+1, which is also the index of the destination slot it must end in.
            /// </summary>
            int[] correctAnswer = null;
            /// <summary>
            /// Item texts in display order; item k+1 shows initialDataArray[k].
            /// </summary>
            string[] initialDataArray = null;
            string correctAnswerText = "";
            string incorrectAnswerText = "";
            string showAnswerText = "";
            ParseAndFormatClass formatClass = null;
            /// <summary>
            /// The item canvas whose move is animating; null when the completion handler has no
            /// position to commit.
            /// </summary>
            Canvas movingObject = null;
            /// <summary>
            /// Readers created by the GameXML and GstringsXML setters and consumed once by
            /// UserControl_Loaded.
            /// </summary>
            XmlReader gameDocumentReader = null;
            XmlReader gstringsDocReader = null;
            /// <summary>
            /// Parsed documents, held only while the Loaded handler builds the game and then set
            /// back to null.
            /// </summary>
            XDocument gameDocument = null;
            XDocument gstringsDoc = null;

            /// <summary>
            /// Exposed to page script through the registered scriptable object; it is only stored
            /// here.
            /// </summary>
            [ScriptableMember]
            public string CoursePath
            {
                get { return coursePath; }
                set { coursePath = value; }
            }

            //InputXML to SilverlightControl
            [ScriptableMember]
            public string GameXML
            {
                // Setting this only wraps the text in a reader; the XML is parsed when the control
                // loads, so script must set it before then.
                set
                {
                    // The string is turned into UTF-16 bytes so that XmlReader can read it from a
                    // memory stream.
                    byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);

                    MemoryStream ms = new MemoryStream(bytes);
                    gameDocumentReader = XmlReader.Create(ms);
                }
            }

            //InputXML to SilverlightControl
            [ScriptableMember]
            public string GstringsXML
            {
                // Works like GameXML, but for the localized strings document that is read at the
                // end of loading.
                set
                {
                    byte[] bytes = System.Text.Encoding.Unicode.GetBytes(value);

                    MemoryStream ms = new MemoryStream(bytes);
                    gstringsDocReader = XmlReader.Create(ms);
                }
            }

            /// <summary>
            /// Constructor of SequenceGame User Control
            /// </summary>
            public SequenceGame()
            {
                InitializeComponent();
                //Register to receive HTML and JavaScript events
                HtmlPage.RegisterScriptableObject("SLScriptableObject", this);
                // Called only after registration, so from here on page script can reach this
                // control under the name SLScriptableObject.
                HtmlPage.Window.Eval("loadSilverlight();");
            }

            /// <summary>
            /// Shuffles the elements of the initialDataArray.
            /// </summary>
            /// <param name="pArrayToShuffle">Names of the labels on the drag/drop that need to be shuffled.</param>
            private void Shuffle(string[] pArrayToShuffle)
            {
                string temp;
                int randomIndex, i, tempCrt;

                // A new Random is created for each call.
                Random rand = new Random();

                // Fisher–Yates shuffle from the last index down: each position i swaps with a
                // random index in 0..i. The same swap is applied to correctAnswer, which LoadData
                // must fill first, so each text keeps its original position. Example: texts A,B,C
                // with correctAnswer 0,1,2 that end as C,A,B leave correctAnswer as 2,0,1.
                for (i = pArrayToShuffle.Length - 1; i >= 0; i--)
                {
                    // Randomly generate an index
                    randomIndex = rand.Next(i + 1);

                    // Exchange the items at i and randomIndex
                    temp = pArrayToShuffle[i];
                    pArrayToShuffle[i] = pArrayToShuffle[randomIndex];
                    pArrayToShuffle[randomIndex] = temp;
                    tempCrt = correctAnswer[i];
                    correctAnswer[i] = correctAnswer[randomIndex];
                    correctAnswer[randomIndex] = tempCrt;
                }
            }

            /// <summary>
            /// Creates the items on the game after it's shuffled.
            /// </summary>
            private void CreateRectangles()
            {
                Rectangle highlightRectangle = null;
                SolidColorBrush sourceColor = new SolidColorBrush();
                SolidColorBrush highlightColor = new SolidColorBrush();
                SolidColorBrush borderHighlightColor = new SolidColorBrush();
                // Gradient used to fill every item's face; a single brush instance is shared by
                // all items.
                GradientStop gsStop1 = new GradientStop();
                gsStop1.Color = Color.FromArgb(Convert.ToByte("255"),
                                              Convert.ToByte("252"),
                                              Convert.ToByte("255"),
                                              Convert.ToByte("255"));

                gsStop1.Offset = 0.25;

                GradientStop gsStop2 = new GradientStop();
                gsStop2.Color = Color.FromArgb(Convert.ToByte("255"),
                                               Convert.ToByte("212"),
                                               Convert.ToByte("229"),
                                               Convert.ToByte("245"));
                gsStop2.Offset = 1.0;
                GradientStopCollection myGradientStopCollection = new GradientStopCollection();
                myGradientStopCollection.Add(gsStop1);
                myGradientStopCollection.Add(gsStop2);

                // StartPoint and EndPoint run from top to bottom, so the gradient is vertical.
                LinearGradientBrush myLinearGradientBrush = new LinearGradientBrush(myGradientStopCollection, 90);
                myLinearGradientBrush.StartPoint = new Point(0.5, 0.0);
                myLinearGradientBrush.EndPoint = new Point(0.5, 1.0);

                // Fill colour of the empty slot rectangles.
                sourceColor.Color = Color.FromArgb(Convert.ToByte("255"),
                                                   Convert.ToByte("225"),
                                                   Convert.ToByte("237"),
                                                   Convert.ToByte("250"));

                highlightColor.Color = Colors.White;
                borderHighlightColor.Color = Color.FromArgb(Convert.ToByte("255"),
                                                            Convert.ToByte("1"),
                                                            Convert.ToByte("50"),
                                                            Convert.ToByte("155"));

                Canvas basecanvas = null;
                Rectangle sourceRectangle = null;
                Rectangle destinationRectangle = null;

                // Shuffles the texts and correctAnswer together before any item is built, so item
                // numbers 1..totalItems are assigned in shuffled order.
                Shuffle(initialDataArray);

                Button playButton = null;
                int i = 1;
                // i is declared outside the loop because the padding loop below continues
                // numbering from where this one stops.
                for (; i < (totalItems + 1); i++)
                {
                    // The button does not become a tab stop until StartButton_Click enables it.
                    playButton = new Button();
                    playButton.IsTabStop = false;
                    playButton.Width = 230;
                    playButton.Height = 27;
                    playButton.SetValue(Canvas.TopProperty, 1.0);
                    playButton.Content = initialDataArray[i - 1];
                    ToolTipService.SetToolTip(playButton, initialDataArray[i - 1]);
                    // Every lookup of an item's button builds this name from the item number.
                    playButton.Name = "access"+i.ToString();
                    // The focus handlers draw and remove the yellow frame that marks the
                    // keyboard-selected item.
                    playButton.GotFocus += new RoutedEventHandler(_btnBg_GotFocus);
                    playButton.LostFocus += new RoutedEventHandler(_btnBg_LostFocus);
                    
                    //RectangleBorder on the Source
                    basecanvas = new Canvas();
                    basecanvas.Cursor = Cursors.Hand;
                    // The button is added first, so the highlight rectangle and the text added
                    // after it are drawn over it; it acts mainly as the item's keyboard focus
                    // target.
                    basecanvas.Children.Add(playButton);
                    // The canvas name is the item number; PerformAnimation parses it back with
                    // Convert.ToInt32, and other methods find the canvas with FindName.
                    basecanvas.Name = i.ToString();
                    basecanvas.Width = 233;
                    basecanvas.Height = 30;
                    Canvas.SetLeft(basecanvas, 14.0);
                    // Item i starts in source slot i. The slot top is (i - 1) * 39 + 29, so slot 3
                    // sits at 107, and left 14 matches the source column.
                    Canvas.SetTop(basecanvas, ((i - 1) * 39) + 29); //set the separation between items to 39
                    // Items rest at ZIndex 10, 20, ..., above the slot rectangles at 1 and the
                    // background panels at 0.
                    Canvas.SetZIndex(basecanvas, (i * 10));

                    highlightRectangle = new Rectangle();
                    highlightRectangle.StrokeThickness = 1.0;
                    highlightRectangle.Stroke = borderHighlightColor;
                    // Each item's face uses the shared gradient and the dark blue border, and it
                    // is the same size as a slot.
                    highlightRectangle.Fill = myLinearGradientBrush;

                    sourceRectangle = new Rectangle();
                    destinationRectangle = new Rectangle();

                    highlightRectangle.Width = 233;
                    highlightRectangle.Height = 30;
                    highlightRectangle.RadiusX = 2.6665;
                    highlightRectangle.RadiusY = 2.6665;

                    Grid itemText = new Grid();
                    TextBlock txt = new TextBlock();
                    txt.FontSize = 10.0;
                    txt.SetValue(Canvas.LeftProperty, 3.0);
                    txt.TextWrapping = TextWrapping.Wrap;
                    txt.Width = 233;
                    txt.Height = 35;
                    txt.TextWrapping = TextWrapping.Wrap;
                    // Long texts wrap and are cut with an ellipsis; the full text is also set as
                    // the button's tooltip.
                    txt.TextTrimming = TextTrimming.WordEllipsis;
                    itemText.Children.Add(txt);
                    itemText.SetValue(Canvas.LeftProperty, 3.0);

                    txt.Text = initialDataArray[i-1];
                    // This TranslateTransform is the target of the transX/transY animations, which
                    // slide the item before its Canvas position is updated.
                    basecanvas.RenderTransform = new TranslateTransform();
                    // The drag handlers sit on the canvas, so pressing anywhere on the item starts
                    // a drag.
                    basecanvas.MouseLeftButtonDown += new MouseButtonEventHandler(_base_MouseLeftButtonDown);
                    basecanvas.MouseMove += new MouseEventHandler(_base_MouseMove);
                    basecanvas.MouseLeftButtonUp += new MouseButtonEventHandler(_base_MouseLeftButtonUp);
                    basecanvas.Children.Add(highlightRectangle);
                    basecanvas.Children.Add(itemText);
                    Container.Children.Add(basecanvas);

                    // Each item row also gets its empty source and destination slot rectangles
                    // with the same number.
                    CreateBaseRectangle("source", sourceRectangle, i, borderHighlightColor, sourceColor);
                    Container.Children.Add(sourceRectangle);

                    CreateBaseRectangle("destination", destinationRectangle, i, borderHighlightColor, sourceColor);
                    Container.Children.Add(destinationRectangle);
                }
                // With fewer than three items, empty slots are added up to slot 3 so that both
                // columns show at least three; these slots lie outside the loops bounded by
                // totalItems.
                if (totalItems < 3)
                {
                    for (; i < 4; i++)
                    {
                        sourceRectangle = new Rectangle();
                        CreateBaseRectangle("source", sourceRectangle, i, borderHighlightColor, sourceColor);
                        Container.Children.Add(sourceRectangle);

                        destinationRectangle = new Rectangle();
                        CreateBaseRectangle("destination", destinationRectangle, i, borderHighlightColor, sourceColor);
                        Container.Children.Add(destinationRectangle);
                     }
                }
                highlightRectangle = null;
            }

            /// <summary>
            /// on focus lost in play button removes the highlight.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void _btnBg_LostFocus(object sender, RoutedEventArgs e)
            {
                // Removes the frame created by _btnBg_GotFocus, found by the name kept in
                // currentSelection, and clears that name so a second call does nothing. Mouse-down
                // and key handling also call it directly.
                if (currentSelection != "")
                {
                    Container.Children.Remove(Container.FindName(currentSelection) as Rectangle);
                    currentSelection = "";
                }
            }

            /// <summary>
            /// on focus gotten in play button creates the highlight for item.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void _btnBg_GotFocus(object sender, RoutedEventArgs e)
            {
                // The button's parent is the item canvas; the frame is added to Container, not
                // inside the item, at the canvas position minus 4.
                Canvas parent = ((Button)sender).Parent as Canvas;
                Rectangle highlightRectangle = new Rectangle();
                highlightRectangle.Name = "RectHighlight" + parent.Name;
                currentSelection = highlightRectangle.Name;

                // 8 wider and 7 taller than the 233 by 30 item, so together with the -4 offset it
                // surrounds the item.
                highlightRectangle.Width = 241.0;
                highlightRectangle.Height = 37.0;

                highlightRectangle.Stroke = new SolidColorBrush(Colors.Yellow);
                highlightRectangle.StrokeThickness = 2.0;

                highlightRectangle.SetValue(Canvas.LeftProperty, (Convert.ToDouble(parent.GetValue(Canvas.LeftProperty)) - 4.0));
                highlightRectangle.SetValue(Canvas.TopProperty, (Convert.ToDouble(parent.GetValue(Canvas.TopProperty)) - 4.0));
                // 98 keeps the frame below the ZIndex of 100 that an item gets while it is
                // dragged.
                highlightRectangle.SetValue(Canvas.ZIndexProperty, 98);
                Container.Children.Add(highlightRectangle);
            }

            /// <summary>
            /// Creates the container rectangle for the destination or source of the game items.
            /// </summary>
            /// <param name="pType">source/destination.</param>
            /// <param name="pRectangle">Rectangle to create.</param>
            /// <param name="pIndex">Number assigned to the item.</param>
            /// <param name="pBorderBrush">Border color of the rectangle.</param>
            /// <param name="pFillBrush">Color of the rectangle.</param>
            private void CreateBaseRectangle(string pType, Rectangle pRectangle, int pIndex, Brush pBorderBrush, Brush pFillBrush)
            {
                // Set the size of the rectangle
                pRectangle.Width = 233.0;
                pRectangle.Height = 30.0;

                pRectangle.RadiusX = 2.6665;
                pRectangle.RadiusY = 2.6665;
                // Named base_source or base_destination plus the slot number; PrepareAnimation
                // finds slots by these names.
                pRectangle.Name = "base_" + pType + pIndex.ToString();

                //Place the rectangle on the surface
                Canvas.SetLeft(pRectangle, pType == "source" ? 14 : 314);
                // Source slots sit at left 14 and destination slots at left 314, both using the
                // same 39-pixel row spacing as the items.
                Canvas.SetTop(pRectangle, ((pIndex - 1) * 39) + 29);//set the separation between items to 39
                // ZIndex 1 keeps slots below the items (10 and up) but above the background panels
                // at 0.
                Canvas.SetZIndex(pRectangle, 1);//Z index of the items set to 1

                // Make the border 1 pixel thick.
                pRectangle.StrokeThickness = 1.0;

                // Set the border color
                pRectangle.Stroke = pBorderBrush;

                //Set the fill color
                pRectangle.Fill = pFillBrush;
                // Slots also receive MouseMove; _base_MouseMove casts the sender to Canvas and
                // moves it only while a drag is captured.
                pRectangle.MouseMove += new MouseEventHandler(_base_MouseMove);
            }

            /// <summary>
            /// atempt to release mouse capturing from the project item that was being dragged
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void _base_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
            {
                // Acts only after a drag has started in _base_MouseLeftButtonDown.
                if (isMouseCaptured)
                {
                    Canvas canvas = sender as Canvas;

                    canvas.SetValue(Canvas.ZIndexProperty, actualZIndex);
                    isMouseCaptured = false;
                    canvas.ReleaseMouseCapture();
                    mouseVerticalPosition = -1.0;
                    mouseHorizontalPosition = -1.0;

                    // A key value of 0 makes PrepareAnimation search every slot for a free one
                    // under the item's release position.
                    PrepareAnimation(canvas, 0);
                }
            }

            /// <summary>
            /// Prepares the animation for the item.
            /// </summary>
            /// <param name="pItem">Selected item of the base to be animated.</param>
            private void PrepareAnimation(Canvas pItem, int pKeyPressed)
            {
                // pItem is null when a key is pressed with no item highlighted; nothing happens
                // then.
                if (pItem != null)
                {
                    TranslateTransform translation = null;
                    bool performedAnimation = false;
                    // The item's bounding box at its current Canvas position, which
                    // _base_MouseMove has already shifted during a drag; it is tested against each
                    // slot below.
                    double myLeft = Convert.ToDouble(pItem.GetValue(Canvas.LeftProperty));
                    double myRight = Convert.ToDouble(pItem.GetValue(Canvas.LeftProperty)) + pItem.Width;
                    double myTop = Convert.ToDouble(pItem.GetValue(Canvas.TopProperty));
                    double myBottom = Convert.ToDouble(pItem.GetValue(Canvas.TopProperty)) + pItem.Height;
                    Rectangle baseRectangle = null;

                    // 2 - process keyboard press
                    if (pKeyPressed > 0)
                    {
                        // A positive key value is a destination slot number. The move is forced
                        // wherever the item is, but it is still refused when that slot is taken.
                        baseRectangle = (Rectangle)Container.FindName("base_destination" + pKeyPressed);
                        performedAnimation = PerformAnimation(pKeyPressed, pItem, baseRectangle, myLeft, myRight, myTop, myBottom, true, true);
                        // After a refused key move, focus goes to the submit button and back to
                        // the item's button, so the focus handlers run again for that button.
                        if (!performedAnimation)
                        {
                            btnSubmit.Focus();
                            (Container.FindName("access" + pItem.Name) as Button).Focus();
                        }
                    }
                    else if (pKeyPressed == 0)// calculate destination independent from origin
                    {
                        // Slots are tried in order 1..totalItems, with the destination slot before
                        // the source slot for each number, and the first free slot that the item
                        // overlaps wins. The slot the item itself occupies counts as taken.
                        for (int i = 1; i < totalItems + 1; i++)
                        {
                            // find in destination rect
                            baseRectangle = (Rectangle)Container.FindName("base_destination" + i);
                            performedAnimation = PerformAnimation(i, pItem, baseRectangle, myLeft, myRight, myTop, myBottom, true, false);

                            if (!performedAnimation)
                            {
                                baseRectangle = (Rectangle)Container.FindName("base_source" + i); ;
                                performedAnimation = PerformAnimation(i, pItem, baseRectangle, myLeft, myRight, myTop, myBottom, false, false);
                            }

                            if (performedAnimation)
                            {
                                //success!!
                                break;
                            }
                        }
                    }
                    else// Go back to source
                    {
                        // A negative value is a source slot number with its sign flipped, as sent
                        // by the left-arrow handling. The move happens only when the item's Left
                        // is past 300, that is, when it sits in the destination column at 314.
                        baseRectangle = (Rectangle)Container.FindName("base_source" + (pKeyPressed*-1));

                        //if its already in the source nothing is done
                        if (Convert.ToDouble(pItem.GetValue(Canvas.LeftProperty)) > 300.0)
                            performedAnimation = PerformAnimation((pKeyPressed*-1), pItem, baseRectangle, myLeft, myRight, myTop, myBottom, false, true);
                    }

                    // A failed drop slides the item back to where the drag began; failed key moves
                    // leave the item where it is. transX/transY get the offset from the current
                    // position to originX/originY, and moveX/moveY hold the position written at
                    // completion.
                    if (!performedAnimation && pKeyPressed == 0)
                    {
                        translation = pItem.RenderTransform as TranslateTransform;
                        movingObject = pItem;

                        moveX = originX;
                        transX.To = moveX - myLeft;
                        Storyboard.SetTarget(transX, translation);

                        moveY = originY;
                        transY.To = moveY - myTop;
                        Storyboard.SetTarget(transY, translation);
                        // cantMoveDropper is stopped before Play so that it starts over even if an
                        // earlier drop left it running.
                        cantMoveDropper.Stop();
                        cantMoveDropper.Play();
                        MoveAnimation.Begin();
                        // Lets the completion handler return focus to this item's button.
                        pulledBackCanvas = pItem.Name;
                    }
                }
            }

            /// <summary>
            /// Performs the animation and moves the item from one place to another.
            /// </summary>
            /// <param name="pIndex">Index of the item.</param>
            /// <param name="pItem">Item container canvas (projecItem).</param>
            /// <param name="pHolder">Source or destination rectangles.</param>
            /// <param name="pLeft">Item left coordinate.</param>
            /// <param name="pRight">Item right coordinate.</param>
            /// <param name="pTop">Item top coordinate.</param>
            /// <param name="pBottom">Item bottom coordinate.</param>
            /// <param name="pIsDestinationContainer">True if item is in destination rectangles FALSE if source rectnagles</param>
            /// <param name="pIsKeyPress">True if the animation is prepared by a keypress action (hides the original object)</param>
            /// <returns>True if the animation was performed FALSE otherwise.</returns>
            private bool PerformAnimation(int pIndex, Canvas pItem, Rectangle pHolder, double pLeft, double pRight, double pTop, double pBottom, bool pIsDestinationContainer, bool pIsKeyPress)
            {
                // The slot's box is widened by 5 pixels on every side. For example, destination
                // slot 2 (left 314, top 68) accepts corners with 309 < x < 552 and 63 < y < 103.
                TranslateTransform translation = null;
                //Rect holder rectangle collision detection area.
                double xLeft = Convert.ToDouble(pHolder.GetValue(Canvas.LeftProperty)) - 5.0;
                double xRight = Convert.ToDouble(pHolder.GetValue(Canvas.LeftProperty)) + pHolder.Width + 5.0;
                double xTop = Convert.ToDouble(pHolder.GetValue(Canvas.TopProperty)) - 5.0;
                double xBottom = Convert.ToDouble(pHolder.GetValue(Canvas.TopProperty)) + pHolder.Height + 5.0;

                //Rect work if one of its corners are inside the holder rectangle
                if ((!pIsDestinationContainer ? sourceAllocArray[pIndex-1] == 0 : destAllocArray[pIndex-1] == 0) &&//space is free
                    (((pLeft > xLeft && pLeft < xRight && pTop > xTop && pTop < xBottom) ||
                     (pLeft > xLeft && pLeft < xRight && pBottom > xTop && pBottom < xBottom) ||
                     (pRight > xLeft && pRight < xRight && pTop > xTop && pTop < xBottom) ||
                     (pRight > xLeft && pRight < xRight && pBottom > xTop && pBottom < xBottom)) || pIsKeyPress))//or the move is forced by a key press
                {
                    // Reached when the slot is free in its column's alloc array (pIndex is
                    // 1-based) and either a corner of the item lies strictly inside the widened
                    // box or a key forced the move.
                    try{
                            // The item number comes from the canvas name set in CreateRectangles.
                            int itemNumber = Convert.ToInt32(pItem.Name); //the canvas name is the number of the item

                            translation = pItem.RenderTransform as TranslateTransform;

                            movingObject = pItem;
                            // Any running move is stopped first so the shared transX/transY
                            // animations can be retargeted to this item.
                            MoveAnimation.Stop();

                            //assign values
                            moveX = Convert.ToDouble(pHolder.GetValue(Canvas.LeftProperty));
                            // To is the offset from the item's current Canvas position to the
                            // slot, because the animation drives the translation and not
                            // Canvas.Left/Top. For example, an item at left 14 moving to a
                            // destination slot at 314 gets To = 300.
                            transX.To = moveX - Convert.ToDouble(pItem.GetValue(Canvas.LeftProperty));
                            Storyboard.SetTarget(transX, translation);

                            moveY = Convert.ToDouble(pHolder.GetValue(Canvas.TopProperty));
                            transY.To = moveY - Convert.ToDouble(pItem.GetValue(Canvas.TopProperty));
                            Storyboard.SetTarget(transY, translation);
                            moveDropper.Stop();
                            moveDropper.Play();
                            // MoveAnimation_Completed commits moveX/moveY once this finishes.
                            MoveAnimation.Begin();

                            //values for SetValues
                            acIsDestinationContainer = pIsDestinationContainer;
                            // The slot arrays are not changed yet; SetTabIndex applies these
                            // values when MoveAnimation completes.
                            actempItemNumber = itemNumber;
                            acIndex = pIndex;

                            return true;

                    }catch(System.InvalidOperationException){

                        // If an InvalidOperationException occurs while setting up the move,
                        // movingObject is cleared and false makes the caller try the next slot or
                        // fall back.
                        movingObject = null;
                        return false;
                    }

                }
                else
                {
                    // The slot is taken, or no corner overlaps it and no key forced the move.
                    return false;
                }
            }
            
            /// <summary>
            /// Removes the actual item from the other array form the one that is moved.
            /// </summary>
            /// <param name="pArray">Array to remove item from.</param>
            /// <param name="pAuxArray">Destination or source array.</param>
            /// <param name="pValue">Item to remove.</param>
            private void RemoveFromArray(int[] pArray, int[] pAuxArray, int pValue)
            {
                // Clears the first entry equal to pValue in pArray, and clears it in pAuxArray
                // only when pArray has none, so an item that moves within one column also leaves
                // its old slot. Example: moving item 2 from destination slot 1 to slot 3 calls
                // this with (source, dest, 2); source holds no 2, so dest[0] becomes 0 before
                // SetTabIndex writes dest[2] = 2.
                bool found = false;
                for (int i = 0; i < totalItems; i++)
                {
                    if (pArray[i] == pValue)
                    {
                        pArray[i] = 0;
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    for (int i = 0; i < totalItems; i++)
                    {
                        if (pAuxArray[i] == pValue)
                        {
                            pAuxArray[i] = 0;
                            break;
                        }
                    }
                }

            }

            /// <summary>
            /// Item was released, so calculate new position.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void _base_MouseMove(object sender, MouseEventArgs e)
            {
                Canvas myCanvas = sender as Canvas;

                if (isMouseCaptured)
                {
                    // Keeps the dragged item above all resting items and the focus frame.
                    myCanvas.SetValue(Canvas.ZIndexProperty, 100);
                    // Moves the canvas by the pointer movement since the last event. For example,
                    // a pointer going from (100, 50) to (110, 47) adds 10 to Left and -3 to Top.
                    double deltaY = (e.GetPosition(null).Y - mouseVerticalPosition);
                    double deltaX = (e.GetPosition(null).X - mouseHorizontalPosition);

                    double newTop = deltaY + Convert.ToDouble(myCanvas.GetValue(Canvas.TopProperty));
                    double newLeft = deltaX + Convert.ToDouble(myCanvas.GetValue(Canvas.LeftProperty));

                    myCanvas.SetValue(Canvas.TopProperty, newTop);
                    myCanvas.SetValue(Canvas.LeftProperty, newLeft);

                    // Stores this position as the base for the next MouseMove.
                    mouseVerticalPosition = e.GetPosition(null).Y;
                    mouseHorizontalPosition = e.GetPosition(null).X;
                }
            }

            /// <summary>
            /// The item was selected and a new position was calculated for it.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void _base_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
            {
                // Ignored while a move animation is running. The flag is set again in
                // MoveAnimation_Completed, and for every drop the mouse-up path starts
                // MoveAnimation, either toward a slot or back to the origin.
                if (isAnimationCompleted)//no animation is being performed
                {
                    // Removes any keyboard frame so that it does not stay behind at the item's old
                    // place.
                    _btnBg_LostFocus(sender, new RoutedEventArgs());//remove highlight if there is one
                    Canvas myCanvas = sender as Canvas;
                    mouseVerticalPosition = e.GetPosition(null).Y;
                    mouseHorizontalPosition = e.GetPosition(null).X;

                    // The start position used if the drop fails and the item must slide back.
                    originX = Convert.ToDouble(myCanvas.GetValue(Canvas.LeftProperty));
                    originY = Convert.ToDouble(myCanvas.GetValue(Canvas.TopProperty));

                    isMouseCaptured = true;
                    actualZIndex = Convert.ToInt32(myCanvas.GetValue(Canvas.ZIndexProperty));
                    // Capturing keeps the move and button-up events coming to this canvas even
                    // when the pointer leaves it.
                    myCanvas.CaptureMouse();
                    isAnimationCompleted = false;
                }
            }

            /// <summary>
            /// End of animation.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            void MoveAnimation_Completed(object sender, EventArgs e)
            {
                if (movingObject != null)
                {                    
                    // The final position goes into Canvas.Left/Top; stopping the storyboard below
                    // removes the translation, so the item stays where the animation left it.
                    movingObject.SetValue(Canvas.LeftProperty, moveX);
                    movingObject.SetValue(Canvas.TopProperty, moveY);                
                    // Applies the pending placement that PerformAnimation recorded.
                    SetTabIndex();
                    movingObject = null;
                }
                MoveAnimation.Stop();
                // Lets the next drag start.
                isAnimationCompleted = true;
                

                // After a pull-back, focus goes to the submit button and back to that item's
                // button, so the focus handlers run again for it.
                if (pulledBackCanvas != "")
                {
                    btnSubmit.Focus();
                    (Container.FindName("access" + pulledBackCanvas) as Button).Focus();
                    pulledBackCanvas = "";
                }
            }

            /// <summary>
            /// Sets the tabindex of the items in the container according to where they were placed.
            /// </summary>
            private void SetTabIndex()
            {
                // Commits the recorded move to the slot arrays and sets the tab order. Source
                // items use TabIndex equal to their slot and destination items totalItems plus
                // their slot, so keyboard order runs down the source column and then down the
                // destination column.
                if (acIsDestinationContainer)
                {
                    RemoveFromArray(sourceAllocArray, destAllocArray, actempItemNumber);
                    destAllocArray[acIndex - 1] = actempItemNumber;
                    (Container.FindName("access" + actempItemNumber) as Button).TabIndex = totalItems + acIndex;

                    // Finds the first filled source slot: i ends one past its index, or at
                    // totalItems when the loop runs off the end. Example: source 0,0,3 stops at i
                    // = 3 and focuses access3, while all zeros also leave i = 3 but with entry 0,
                    // so focus goes to submit.
                    int i = 0;
                    while (i < totalItems && sourceAllocArray[i++] == 0) ;

                    if (i < totalItems + 1 && sourceAllocArray[i - 1] > 0) (Container.FindName("access" + sourceAllocArray[i - 1]) as Button).Focus();
                    else btnSubmit.Focus();
                }
                else
                {
                    // acIndex is 0 until the first successful move, so nothing is committed before
                    // then.
                    if (acIndex != 0)
                    {
                        // Moving to the source column: the item leaves its destination slot, or
                        // its old source slot if it was already in that column.
                        RemoveFromArray(destAllocArray, sourceAllocArray, actempItemNumber);
                        sourceAllocArray[acIndex - 1] = actempItemNumber;
                        (Container.FindName("access" + actempItemNumber) as Button).TabIndex = acIndex;
                        (Container.FindName("btnSubmit") as Button).Focus();
                        (Container.FindName("access" + actempItemNumber) as Button).Focus();
                    }
                }

            }

            /// <summary>
            /// Builds the game in an order where each step depends on the one before. LoadData sets
            /// totalItems and the arrays, CreateContainerPath sizes the panels from totalItems,
            /// CreateRectangles shuffles and adds the items, and GetInstructionsText still needs
            /// gameDocument, which is dropped only afterwards. Both readers must have been set
            /// through GameXML and GstringsXML before this runs.
            /// </summary>
            private void UserControl_Loaded(object sender, RoutedEventArgs e)
            {
                // The rotation storyboard runs while the game is built; it is stopped and
                // rotationCanvas is hidden once the items exist.
                rotation.Begin();
                gameDocument = XDocument.Load(gameDocumentReader);
                formatClass = new ParseAndFormatClass();
                // Load XML data for the game
                LoadData(gameDocument);

                // Creates base paths object
                CreateContainerPath();

                // Creates starting rectangles where item can bo placed or removed
                CreateRectangles();

                // Sets up the instruction text
                GetInstructionsText();

                // Discard 
                gameDocument = null;
                
                rotation.Stop();
                rotationCanvas.Visibility = Visibility.Collapsed;
                // Localized strings are applied last; they set the button contents and store the
                // messages used by Submit and Show Answer.
                gstringsDoc = XDocument.Load(gstringsDocReader);
                LoadGlobalStringValues(gstringsDoc);
                gstringsDoc = null;

                // Focus goes to the start button while the start screen is showing; if
                // GetInstructionsText has already started the game, it goes to the first item.
                btnSubmit.Focus();
                if (StartScreen.Visibility != Visibility.Collapsed) StartButton.Focus();
                else{
                    if(Container.FindName("access1") != null) (Container.FindName("access1") as Button).Focus();
                }
            }

            /// <summary>
            /// Creates the container path based on the answers array.
            /// </summary>
            private void CreateContainerPath()
            {
                // The panel height grows with the item count above three. Five items give 5 * 40 +
                // 30 = 230, which clears slot 5's bottom edge at 4 * 39 + 29 + 30 = 215, while up
                // to three items use 150.
                double containerHeight = 0.0;

                if (totalItems > 3) containerHeight = (totalItems * 40.0) + 30.0;
                else containerHeight = 150.0;

                GradientStopCollection gsCollection = new GradientStopCollection();
                GradientStop gs1 = new GradientStop();
                gs1.Color = Color.FromArgb(255, 200, 228, 251);
                gs1.Offset = 0.0;
                gsCollection.Add(gs1);

                GradientStop gs2 = new GradientStop();
                gs2.Color = Color.FromArgb(255, 232, 242, 248);
                gs2.Offset = 1.0;
                gsCollection.Add(gs2);

                // One semi-transparent gradient brush fills both panels.
                LinearGradientBrush gsLinearGradient = new LinearGradientBrush(gsCollection, 90.0);
                gsLinearGradient.Opacity = 0.10;
                gsLinearGradient.StartPoint = new Point(0.5, 0.972);
                gsLinearGradient.EndPoint = new Point(0.5, 0.028);

                // The outline is written as path markup and loaded with XamlReader so that the
                // Data string is parsed into geometry. It runs from (10,2) across the top, down
                // the right side at 261, along the bottom and up the left side to (2,15).
                string data = @"M10,2  L261,2 L261," + containerHeight.ToString() + " L2," + containerHeight.ToString() + " L2,15";
                string xamlns = @"http://schemas.microsoft.com/winfx/2006/xaml/presentation";
                System.Windows.Shapes.Path pathElement = (System.Windows.Shapes.Path)XamlReader.Load("<Path xmlns=" + '"' + xamlns + '"' + " Data=" + '"' + data + '"' + " />");

                pathElement.Stroke = new SolidColorBrush(Color.FromArgb(255, 1, 50, 155));
                pathElement.SetValue(Canvas.ZIndexProperty, 0);
                pathElement.StrokeThickness = 1.0;
                pathElement.Width = 261;
                pathElement.Height = containerHeight;
                pathElement.SetValue(Canvas.LeftProperty, 0.0);
                pathElement.SetValue(Canvas.TopProperty, 0.0);
                pathElement.Fill = gsLinearGradient;
                Container.Children.Add(pathElement);

                // The right panel uses a similar outline with a curved top-right corner and is
                // placed at left 300, behind the destination slots.
                data = @"M10,0  L250,0 C250,0 260,0.1 260,4  L260," + containerHeight.ToString() + " L0," + containerHeight.ToString() + " L0,15";
                System.Windows.Shapes.Path pathElement2 = (System.Windows.Shapes.Path)XamlReader.Load("<Path xmlns=" + '"' + xamlns + '"' + " Data=" + '"' + data + '"' + " />");
                pathElement2.Stroke = new SolidColorBrush(Color.FromArgb(255, 1, 50, 155));


                pathElement2.SetValue(Canvas.ZIndexProperty, 0);
                pathElement2.StrokeThickness = 1.0;
                pathElement2.Width = 259;
                pathElement2.Height = containerHeight;
                pathElement2.SetValue(Canvas.LeftProperty, 300.0);
                pathElement2.SetValue(Canvas.TopProperty, 1.0);
                pathElement2.Fill = gsLinearGradient;
                Container.Children.Add(pathElement2);

                resultRectangle.SetValue(Canvas.TopProperty, containerHeight + 5.0);
                resultText.SetValue(Canvas.TopProperty, containerHeight + 5.0);
                btnReset.SetValue(Canvas.TopProperty, containerHeight + 45.0);
                btnShowAnswer.SetValue(Canvas.TopProperty, containerHeight + 45.0);
                btnSubmit.SetValue(Canvas.TopProperty, containerHeight + 45.0);
                outerRectangle.Height = containerHeight + 75.0;
                gameShadow.Height = containerHeight + 75.0;
            }

            /// <summary>
            /// Loads the XML content read from the controller.
            /// </summary>
            /// <param name="xDoc">XML content.</param>
            private void LoadData(XDocument xDoc)
            {
                // The first pass only counts the non-blank elements anywhere below a list element,
                // so the arrays can be sized exactly.
                int i = 0;
                foreach (var item in from x in xDoc.Descendants("list").Descendants()
                                     select x)
                {
                    if (item.Value.Trim() != "")
                        totalItems++;
                }

                initialDataArray = new string[totalItems];
                sourceAllocArray = new int[totalItems];
                destAllocArray = new int[totalItems];
                correctAnswer = new int[totalItems];

                // In the second pass, document order is the correct order: correctAnswer[i] = i.
                // In sourceAllocArray[i] = ++i the index is evaluated before the increment, so
                // entry 0 gets 1, entry 1 gets 2 and so on, which places item k in source slot k.
                // Texts keep their untrimmed value.
                foreach (var item in from x in xDoc.Descendants("list").Descendants()
                                     select x)
                {
                    if (item.Value.Trim() != "")
                    {
                        initialDataArray[i] = item.Value;
                        correctAnswer[i] = i;
                        sourceAllocArray[i] = ++i;
                    }
                }

                // With no items, the reset, show-answer and submit buttons are disabled.
                btnReset.IsEnabled = btnShowAnswer.IsEnabled = btnSubmit.IsEnabled = totalItems==0 ? false : true;
            }
            
            /// <summary>
            /// Load global string values from GlobalStrings XML.
            /// </summary>
            /// <param name="xDoc">XML content.</param>
            private void LoadGlobalStringValues(XDocument xDoc)
            {
                formatClass = new ParseAndFormatClass();
                
                // Each descendant of localizedStrings is matched on its name attribute, which must
                // be present, and unmatched names are ignored. Button contents and messages pass
                // through ReplaceWithTags, while tooltips get the raw text.
                foreach (var item in from x in xDoc.Descendants("localizedStrings").Descendants()
                                     select x)
                {
                    switch (item.Attribute("name").Value)
                    {
                        case "activity_summaryHeading":
                            formatClass.ParseAndFormatTextBlock(ReplaceWithTags(item.Value), tblkOverView);
                            break;
                        case "sortGame_start":
                            StartButton.Content = ReplaceWithTags(item.Value);
                            ToolTipService.SetToolTip(StartButton, item.Value);
                            break;
                        case "sequence_shuffled":
                            formatClass.ParseAndFormatTextBlock(ReplaceWithTags(item.Value), shuffled_text);
                            break;
                        case "sequence_sequenced":
                            formatClass.ParseAndFormatTextBlock(ReplaceWithTags(item.Value), sequence_text);
                            break;
                        case "sequence_reset":
                            btnReset.Content = ReplaceWithTags(item.Value);
                            ToolTipService.SetToolTip(btnReset, item.Value);
                            break;
                        case "sequence_showAnswer":
                            btnShowAnswer.Content = ReplaceWithTags(item.Value);
                            ToolTipService.SetToolTip(btnShowAnswer, item.Value);
                            break;
                        case "sequence_submit":
                            btnSubmit.Content = ReplaceWithTags((item.Value));
                            ToolTipService.SetToolTip(btnSubmit, item.Value);
                            break;
                        case "sequence_correctMessage":
                            // Stored here for btnSubmit_Click and btnShowAnswer_Click.
                            correctAnswerText = ReplaceWithTags(item.Value);
                            break;
                        case "sequence_incorrectMessage":
                            incorrectAnswerText = ReplaceWithTags((item.Value));
                            break;
                        case "sequence_correctDisplayed":
                            showAnswerText = ReplaceWithTags(item.Value);
                            break;

                    }
                }
                
            }
            
            /// <summary>
            /// Replaces the entity from the string.
            /// </summary>
            /// <param name="textOutput">String to replace.</param>
            /// <returns>New string with values replaced.</returns>
            private string ReplaceWithTags(string textOutput)
            {
                // Decodes four entities. &amp; is replaced last so that an escaped entity decodes
                // only once: "&amp;lt;" becomes "&lt;", not "<".
                textOutput = textOutput.Replace("&gt;", ">");
                textOutput = textOutput.Replace("&lt;", "<");
                textOutput = textOutput.Replace("&quot;", "\"");
                textOutput = textOutput.Replace("&amp;", "&");
                return textOutput;
            }
            
            /// <summary>
            /// Reads the question text from the XML.
            /// </summary>
            private void GetInstructionsText()
            {
                // Runs while gameDocument is still loaded. When there is no question element, or
                // its text is empty, the start screen is skipped by calling StartButton_Click
                // directly; the explicit string conversion of a missing element gives null. Any
                // exception ends the method silently.
                try
                {
                    // The document is serialised and read again with an XmlReader so that
                    // ReadInnerXml can pass the question's inner markup, tags included, to
                    // ParseAndFormatOverlayText.
                    StringReader sr = new System.IO.StringReader(gameDocument.ToString());
                    XmlReader objXmlReader = XmlReader.Create(sr);
                    //this is a check for script file savvy inputs, where no question text is provided   
                    if(!string.IsNullOrEmpty((string)gameDocument.Descendants("question").FirstOrDefault()))
                    {
                        // Stops at the first question element whose inner XML is not empty.
                        while (objXmlReader.Read())
                        {
                            if (objXmlReader.NodeType == XmlNodeType.Element)
                            {
                                if (objXmlReader.Name == "question")
                                {
                                    string tmpXml = objXmlReader.ReadInnerXml();
                                    if (!string.IsNullOrEmpty(tmpXml))
                                    {
                                        formatClass.ParseAndFormatOverlayText(tmpXml, stpContainer);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else //script input handling
                    {
                        // No question text, so the game starts at once.
                        StartButton_Click(new object(), new RoutedEventArgs());
                    }
                }catch{;}
            }

            /// <summary>
            /// Begins the game.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void StartButton_Click(object sender, RoutedEventArgs e)
            {
                // Items become tab stops in item order, which matches their starting source slots.
                for (int i = 1; i < totalItems + 1; i++)
                {
                    Button thisButton = Container.FindName("access" + i) as Button;
                    thisButton.TabIndex = i;
                    thisButton.IsTabStop = true;
                }
                btnReset.IsTabStop = btnShowAnswer.IsTabStop = btnSubmit.IsTabStop = true;
                StartScreen.Visibility = System.Windows.Visibility.Collapsed;
                gameShadow.Visibility = System.Windows.Visibility.Collapsed;
                // Focus goes to the first item when one exists.
                if (Container.FindName("access1") != null) (Container.FindName("access1") as Button).Focus();
            }

            /// <summary>
            /// User pressed submit check if they are correct.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnSubmit_Click(object sender, RoutedEventArgs e)
            {
                // For each destination slot i (0-based), the item in it must have correctAnswer
                // equal to i. An empty slot holds 0, so correctAnswer[-1] throws
                // IndexOutOfRangeException, which counts as wrong. Example: shuffled texts C,A,B
                // give correctAnswer 2,0,1, so the right fill is destAllocArray 2,3,1.
                bool allRight = true;
                for (int i = 0; i < totalItems; i++)
                {
                    try
                    {
                        if (correctAnswer[destAllocArray[i] - 1] != i)
                        {
                            allRight = false;
                            break;
                        }
                    }
                    catch (IndexOutOfRangeException)
                    {//some space was not filled
                        allRight = false;
                        break;
                    }
                }
                if (allRight) resultText.Text = correctAnswerText;
                else resultText.Text = incorrectAnswerText;
            }

            /// <summary>
            /// Resets the game so that the user can start over.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnReset_Click(object sender, RoutedEventArgs e)
            {
                // Puts every item straight back in its source slot without animation, resets both
                // arrays and the tab order to the starting state, and clears the result text.
                for (int i = 1; i < totalItems + 1; i++)
                {
                    Canvas projectItem = Container.FindName(i.ToString()) as Canvas;
                    Canvas.SetLeft(projectItem, 14.0);
                    Canvas.SetTop(projectItem, (i - 1) * 39 + 29);
                    sourceAllocArray[i - 1] = i;
                    destAllocArray[i - 1] = 0;
                    (projectItem.FindName("access" + i) as Button).TabIndex = i;
                }
                (Container.FindName("access1") as Button).Focus();
                resultText.Text = "";
            }

            /// <summary>
            /// Shows the answers of the game.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void btnShowAnswer_Click(object sender, RoutedEventArgs e)
            {
                // Reset first so the arrays start from a known state; then each item is placed in
                // its correct destination slot, and sourceAllocArray is cleared because every item
                // has left the source column.
                btnReset_Click(sender, e);
                for (int i = 1; i < totalItems + 1; i++)
                {
                    MoveItem(i);
                    (Container.FindName("access" + i) as Button).TabIndex = correctAnswer[i - 1] + 1;
                    sourceAllocArray[i - 1] = 0;
                }
                resultText.Text = showAnswerText;
                btnShowAnswer.Focus();
            }

            /// <summary>
            /// Moves the item to the place it belongs (show answers)
            /// </summary>
            /// <param name="pIndex">Item to move.</param>
            private void MoveItem(int pIndex)
            {
                Canvas projectItem = null;

                // Item pIndex goes to destination slot correctAnswer[pIndex - 1] + 1. The loop
                // then fills destination slot pIndex with the item whose correct slot is pIndex,
                // so once all items are moved, destAllocArray matches what btnSubmit_Click
                // accepts. With correctAnswer 2,0,1, MoveItem(1) sets destAllocArray[0] = 2.
                projectItem = Container.FindName(pIndex.ToString()) as Canvas;
                projectItem.SetValue(Canvas.LeftProperty, 314.0);
                projectItem.SetValue(Canvas.TopProperty, Convert.ToDouble((correctAnswer[pIndex - 1] * 39) + 29));
                //set the new destinations
                
                for (int i = 0; i < totalItems; i++)
                    if (correctAnswer[i] == pIndex-1)
                    {
                        destAllocArray[pIndex - 1] = i + 1;
                        break;
                    }
                
            }

            /// <summary>
            /// KeyDown: Call animation to put item on spesific place.
            /// </summary>
            /// <param name="sender"></param>
            /// <param name="e"></param>
            private void UserControl_KeyDown(object sender, KeyEventArgs e)
            {
                //96 - 48+return key 105 - 57+returnkey numeric keyboard ASCII
                int numPadEnd = 97 + totalItems, digitEnd = 49 + totalItems;
                // Digit keys and numeric-pad keys from 1 up to totalItems pick a destination slot:
                // codes from 49 and from 97 minus 48 or 96 give the slot number. With 4 items,
                // code 51 and code 99 both mean slot 3.
                if (e.PlatformKeyCode > 96 && e.PlatformKeyCode < numPadEnd || (e.PlatformKeyCode > 48 && e.PlatformKeyCode < digitEnd))//Prepare animation for move
                {
                    // Acts only when no move animation is running.
                    if (MoveAnimation.GetCurrentState() == ClockState.Stopped)
                    {
                        // The selected item is the canvas named by currentSelection without its
                        // RectHighlight prefix; the frame is removed afterwards.
                        PrepareAnimation((Container.FindName(currentSelection.Replace("RectHighlight", "")) as Canvas), e.PlatformKeyCode - (e.PlatformKeyCode > 58 ? 96 : 48));
                        _btnBg_LostFocus(sender, new RoutedEventArgs());
                    }
                }
                else if (e.PlatformKeyCode == 37) //Go back to source
                {
                    // Code 37 is the left-arrow key. The loop leaves i as the 1-based number of
                    // the first empty source slot; if none is empty it stops at totalItems, whose
                    // slot is taken, so PerformAnimation refuses the move. Example: source 1,0,3
                    // stops at i = 2.
                    int i = 0;
                    while (sourceAllocArray[i++] != 0 && i < totalItems);

                    if (i < totalItems + 1)//found an opening
                    {
                        // The negated slot number tells PrepareAnimation to send the item back to
                        // the source column.
                        PrepareAnimation((Container.FindName(currentSelection.Replace("RectHighlight", "")) as Canvas), (-1 * i));
                        _btnBg_LostFocus(sender, new RoutedEventArgs());//remove highlight
                    }
                }
            }
    }
}
