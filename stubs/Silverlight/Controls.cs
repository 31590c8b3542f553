// Stand-in of Silverlight's controls (System.Windows.Controls): panels, content controls, buttons, text, images,
// scroll viewers and tool tips, with focus and Tab order, Click from the mouse and from Enter/Space.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace System.Windows.Controls
{
    public enum Orientation { Vertical, Horizontal }
    public enum ScrollBarVisibility { Disabled, Auto, Hidden, Visible }
    public enum KeyboardNavigationMode { Local, Cycle, Once }
    public enum ClickMode { Release, Press, Hover }

    public class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;
        internal UIElementCollection(UIElement owner) { this.owner = owner; }

        protected override void InsertItem(int index, UIElement item)
        {
            owner.Adopt(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, UIElement item)
        {
            owner.Disown(this[index]);
            owner.Adopt(item);
            base.SetItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            owner.Disown(this[index]);
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var c in this) owner.Disown(c);
            base.ClearItems();
        }
    }

    [ContentProperty("Children")]
    public abstract class Panel : FrameworkElement
    {
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(Panel), null);
        private readonly UIElementCollection children;
        protected Panel() { children = new UIElementCollection(this); }
        public UIElementCollection Children { get { return children; } }
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        internal override IEnumerable<UIElement> VisualChildren { get { return children; } }
        internal virtual Point ChildOffset(UIElement child) { return new Point(); }
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = DependencyProperty.RegisterAttached("Left", typeof(double), typeof(Canvas), null);
        public static readonly DependencyProperty TopProperty = DependencyProperty.RegisterAttached("Top", typeof(double), typeof(Canvas), null);
        public static readonly DependencyProperty ZIndexProperty = DependencyProperty.RegisterAttached("ZIndex", typeof(int), typeof(Canvas), null);
        public static double GetLeft(UIElement element) { return (double)element.GetValue(LeftProperty); }
        public static void SetLeft(UIElement element, double length) { element.SetValue(LeftProperty, length); }
        public static double GetTop(UIElement element) { return (double)element.GetValue(TopProperty); }
        public static void SetTop(UIElement element, double length) { element.SetValue(TopProperty, length); }
        public static void SetZIndex(UIElement element, int value) { element.SetValue(ZIndexProperty, value); }
        internal override Point ChildOffset(UIElement child) { return new Point(GetLeft(child), GetTop(child)); }
        // A canvas is as big as it is set to be, and 0 when it is not.
        internal override double MeasureWidth() { return 0; }
        internal override double MeasureHeight() { return 0; }
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
        internal override Point ChildOffset(UIElement child)
        {
            double along = 0;
            foreach (var c in Children.OfType<FrameworkElement>())
            {
                if (c == child) break;
                if (c.Visibility == Visibility.Visible)
                    along += Orientation == Orientation.Vertical ? c.ActualHeight + c.Margin.Top + c.Margin.Bottom : c.ActualWidth + c.Margin.Left + c.Margin.Right;
            }
            return Orientation == Orientation.Vertical ? new Point(0, along) : new Point(along, 0);
        }
        internal override double MeasureHeight()
        {
            var shown = Children.OfType<FrameworkElement>().Where(c => c.Visibility == Visibility.Visible);
            return Orientation == Orientation.Vertical ? shown.Sum(c => c.ActualHeight) : shown.Select(c => c.ActualHeight).DefaultIfEmpty(0).Max();
        }
        internal override double MeasureWidth()
        {
            var shown = Children.OfType<FrameworkElement>().Where(c => c.Visibility == Visibility.Visible);
            return Orientation == Orientation.Horizontal ? shown.Sum(c => c.ActualWidth) : shown.Select(c => c.ActualWidth).DefaultIfEmpty(0).Max();
        }
    }

    // A grid keeps its columns and each child's column; it lays nothing out by them.
    public class Grid : Panel
    {
        public static readonly DependencyProperty ColumnProperty = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(Grid), null);
        public static readonly DependencyProperty ColumnSpanProperty = DependencyProperty.RegisterAttached("ColumnSpan", typeof(int), typeof(Grid), new PropertyMetadata(1));
        private readonly ColumnDefinitionCollection columns = new ColumnDefinitionCollection();
        public ColumnDefinitionCollection ColumnDefinitions { get { return columns; } }
    }

    public sealed class ColumnDefinition : DependencyObject
    {
        public GridLength Width { get; set; }
    }

    public sealed class ColumnDefinitionCollection : Collection<ColumnDefinition> { }

    [ContentProperty("Child")]
    public class Border : FrameworkElement
    {
        private UIElement child;
        public UIElement Child { get { return child; } set { Disown(child); child = value; Adopt(value); } }
        /// <summary>
        /// Background, BorderBrush, BorderThickness, CornerRadius and Padding are plain properties
        /// here, with no dependency properties behind them as in Silverlight, so
        /// Setter.ResolveProperty finds none for them by name.
        /// </summary>
        public Brush Background { get; set; }
        public Brush BorderBrush { get; set; }
        public Thickness BorderThickness { get; set; }
        public CornerRadius CornerRadius { get; set; }
        public Thickness Padding { get; set; }
        internal override IEnumerable<UIElement> VisualChildren { get { return child == null ? Enumerable.Empty<UIElement>() : new[] { child }; } }
    }

    public class Control : FrameworkElement
    {
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(Control), new PropertyMetadata(true, (d, e) => ((Control)d).OnIsEnabledChanged(e)));
        public static readonly DependencyProperty IsTabStopProperty = DependencyProperty.Register("IsTabStop", typeof(bool), typeof(Control), new PropertyMetadata(true));
        public static readonly DependencyProperty TabIndexProperty = DependencyProperty.Register("TabIndex", typeof(int), typeof(Control), new PropertyMetadata(int.MaxValue));
        public static readonly DependencyProperty TemplateProperty = DependencyProperty.Register("Template", typeof(ControlTemplate), typeof(Control), new PropertyMetadata((d, e) => ((Control)d).ApplyTemplate()));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(Control), null);
        public static readonly DependencyProperty BackgroundProperty = DependencyProperty.Register("Background", typeof(Brush), typeof(Control), null);
        public static readonly DependencyProperty BorderBrushProperty = DependencyProperty.Register("BorderBrush", typeof(Brush), typeof(Control), null);
        public static readonly DependencyProperty BorderThicknessProperty = DependencyProperty.Register("BorderThickness", typeof(Thickness), typeof(Control), null);
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), typeof(Control), new PropertyMetadata(11.0));
        public static readonly DependencyProperty FontFamilyProperty = DependencyProperty.Register("FontFamily", typeof(FontFamily), typeof(Control), null);
        public static readonly DependencyProperty FontWeightProperty = DependencyProperty.Register("FontWeight", typeof(FontWeight), typeof(Control), new PropertyMetadata(FontWeights.Normal));
        public static readonly DependencyProperty FontStyleProperty = DependencyProperty.Register("FontStyle", typeof(FontStyle), typeof(Control), null);
        public static readonly DependencyProperty PaddingProperty = DependencyProperty.Register("Padding", typeof(Thickness), typeof(Control), null);

        public bool IsEnabled { get { return (bool)GetValue(IsEnabledProperty); } set { SetValue(IsEnabledProperty, value); } }
        public bool IsTabStop { get { return (bool)GetValue(IsTabStopProperty); } set { SetValue(IsTabStopProperty, value); } }
        public int TabIndex { get { return (int)GetValue(TabIndexProperty); } set { SetValue(TabIndexProperty, value); } }
        public ControlTemplate Template { get { return (ControlTemplate)GetValue(TemplateProperty); } set { SetValue(TemplateProperty, value); } }
        public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
        public Brush Background { get { return (Brush)GetValue(BackgroundProperty); } set { SetValue(BackgroundProperty, value); } }
        public Brush BorderBrush { get { return (Brush)GetValue(BorderBrushProperty); } set { SetValue(BorderBrushProperty, value); } }
        public Thickness BorderThickness { get { return (Thickness)GetValue(BorderThicknessProperty); } set { SetValue(BorderThicknessProperty, value); } }
        public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
        public FontFamily FontFamily { get { return (FontFamily)GetValue(FontFamilyProperty); } set { SetValue(FontFamilyProperty, value); } }
        public FontWeight FontWeight { get { return (FontWeight)GetValue(FontWeightProperty); } set { SetValue(FontWeightProperty, value); } }
        public FontStyle FontStyle { get { return (FontStyle)GetValue(FontStyleProperty); } set { SetValue(FontStyleProperty, value); } }
        public Thickness Padding { get { return (Thickness)GetValue(PaddingProperty); } set { SetValue(PaddingProperty, value); } }
        public KeyboardNavigationMode TabNavigation { get; set; }

        public event DependencyPropertyChangedEventHandler IsEnabledChanged;

        private void OnIsEnabledChanged(DependencyPropertyChangedEventArgs e)
        {
            if (!IsEnabled && FocusManager.Focused == this) FocusManager.Focused = null;
            if (IsEnabledChanged != null) IsEnabledChanged(this, e);
        }

        // The visual tree made from the Template, when one is set.
        internal UIElement TemplateRoot;
        internal Dictionary<string, object> TemplateNames;

        public bool ApplyTemplate()
        {
            if (Template == null) return false;
            if (TemplateRoot != null) Disown(TemplateRoot);
            TemplateNames = new Dictionary<string, object>();
            TemplateRoot = Template.LoadContent(this, TemplateNames);
            Adopt(TemplateRoot);
            OnApplyTemplate();
            return true;
        }

        public virtual void OnApplyTemplate() { }

        protected DependencyObject GetTemplateChild(string childName)
        {
            object o = null;
            if (TemplateNames != null) TemplateNames.TryGetValue(childName, out o);
            return o as DependencyObject;
        }

        internal override IEnumerable<UIElement> VisualChildren { get { return TemplateRoot == null ? Enumerable.Empty<UIElement>() : new[] { TemplateRoot }; } }

        // Can take the keyboard focus: enabled, a tab stop, and shown.
        internal bool CanFocus { get { return IsEnabled && IsTabStop && IsShown && IsLoaded; } }

        public bool Focus()
        {
            if (!CanFocus) return false;
            var old = FocusManager.Focused;
            if (old == this) return true;
            FocusManager.Focused = this;
            // As in Silverlight, LostFocus and GotFocus are raised asynchronously.
            if (old != null) Dispatcher.BeginInvoke(new Action(() => old.RaiseRouted("LostFocus", new RoutedEventArgs())));
            Dispatcher.BeginInvoke(new Action(() => RaiseRouted("GotFocus", new RoutedEventArgs())));
            return true;
        }

        internal override void OnRoutedEvent(string name, RoutedEventArgs e)
        {
            // Keys reach the class's own handling on the focused control only; the mouse on each control it passes.
            if (name == "KeyDown" && e.OriginalSource == this) OnKeyDown((KeyEventArgs)e);
            else if (name == "KeyUp" && e.OriginalSource == this) OnKeyUp((KeyEventArgs)e);
            else if (name == "MouseLeftButtonDown") OnMouseLeftButtonDown((MouseButtonEventArgs)e);
            else if (name == "MouseLeftButtonUp") OnMouseLeftButtonUp((MouseButtonEventArgs)e);
            else if (name == "MouseMove") OnMouseMove((MouseEventArgs)e);
        }

        protected virtual void OnKeyDown(KeyEventArgs e) { }
        protected virtual void OnKeyUp(KeyEventArgs e) { }
        protected virtual void OnMouseLeftButtonDown(MouseButtonEventArgs e) { }
        protected virtual void OnMouseLeftButtonUp(MouseButtonEventArgs e) { }
        protected virtual void OnMouseMove(MouseEventArgs e) { }
    }

    public delegate void DependencyPropertyChangedEventHandler(object sender, DependencyPropertyChangedEventArgs e);

    [ContentProperty("Content")]
    public class ContentControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(ContentControl), new PropertyMetadata((d, e) => ((ContentControl)d).OnContentChanged(e.OldValue, e.NewValue)));
        public object Content { get { return GetValue(ContentProperty); } set { SetValue(ContentProperty, value); } }

        protected virtual void OnContentChanged(object oldContent, object newContent)
        {
            Disown(oldContent as UIElement);
            Adopt(newContent as UIElement);
        }

        // Whether the template, if any, shows the content.
        internal bool HasContentPresenter { get { return TemplateRoot != null && new[] { TemplateRoot }.Concat(TemplateRoot.Descendants()).OfType<ContentPresenter>().Any(); } }

        internal override IEnumerable<UIElement> VisualChildren
        {
            get
            {
                var c = Content as UIElement;
                return c == null ? base.VisualChildren : base.VisualChildren.Concat(new[] { c });
            }
        }

        internal override double MeasureWidth()
        {
            var s = Content as string;
            return s != null ? TextBlock.TextWidth(s, FontSize) : base.MeasureWidth();
        }

        internal override double MeasureHeight()
        {
            var s = Content as string;
            return s != null ? FontSize * 1.3 : base.MeasureHeight();
        }
    }

    [ContentProperty("Content")]
    public class UserControl : Control
    {
        public UserControl() { IsTabStop = false; }
        private UIElement content;
        public UIElement Content { get { return content; } set { Disown(content); content = value; Adopt(value); } }
        internal override IEnumerable<UIElement> VisualChildren { get { return content == null ? Enumerable.Empty<UIElement>() : new[] { content }; } }
    }

    public class Button : ButtonBase { }

    /// <summary>
    /// HyperlinkButton adds nothing to ButtonBase here: there is no NavigateUri or TargetName,
    /// which in Silverlight make a click navigate the page.
    /// </summary>
    public class HyperlinkButton : ButtonBase { }

    public class ToolTip : ContentControl { }

    public static class ToolTipService
    {
        public static readonly DependencyProperty ToolTipProperty = DependencyProperty.RegisterAttached("ToolTip", typeof(object), typeof(ToolTipService), null);
        public static object GetToolTip(DependencyObject element) { return element.GetValue(ToolTipProperty); }
        public static void SetToolTip(DependencyObject element, object value) { element.SetValue(ToolTipProperty, value); }
    }

    [ContentProperty("Inlines")]
    public class TextBlock : FrameworkElement
    {
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.Register("FontSize", typeof(double), typeof(TextBlock), new PropertyMetadata(11.0));
        public static readonly DependencyProperty ForegroundProperty = DependencyProperty.Register("Foreground", typeof(Brush), typeof(TextBlock), null);
        private readonly InlineCollection inlines = new InlineCollection();

        public InlineCollection Inlines { get { return inlines; } }

        // The text of the inlines: runs as they are, a line break as "\n".
        public string Text
        {
            get { return string.Concat(inlines.Select(i => i is LineBreak ? "\n" : ((Run)i).Text)); }
            set { inlines.Clear(); inlines.Add(new Run { Text = value ?? "" }); }
        }

        public double FontSize { get { return (double)GetValue(FontSizeProperty); } set { SetValue(FontSizeProperty, value); } }
        public Brush Foreground { get { return (Brush)GetValue(ForegroundProperty); } set { SetValue(ForegroundProperty, value); } }
        /// <summary>
        /// FontFamily through Padding are plain properties on this TextBlock, and only FontSize and
        /// Foreground have dependency properties. In Silverlight all of these are dependency
        /// properties.
        /// </summary>
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public TextWrapping TextWrapping { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public TextDecorationCollection TextDecorations { get; set; }
        public FontStretch FontStretch { get; set; }
        public TextTrimming TextTrimming { get; set; }
        public Thickness Padding { get; set; }

        // Plain measuring: half the font size a character, and 1.3 times the font size a line.
        internal static double TextWidth(string s, double fontSize)
        {
            return s.Split('\n').Select(l => l.Length).DefaultIfEmpty(0).Max() * fontSize * 0.5;
        }

        internal int LineCount
        {
            get
            {
                // Wrapping here breaks a line every chars characters, mid-word if need be, while
                // Silverlight breaks at word boundaries. For example, with Width 55 and FontSize
                // 10, chars is 11, and a 23-character line counts as 3 lines. With a NaN Width or
                // NoWrap, each line counts once.
                double chars = double.IsNaN(Width) || TextWrapping == TextWrapping.NoWrap ? double.PositiveInfinity : Math.Max(1, Math.Floor(Width / (FontSize * 0.5)));
                return Text.Split('\n').Sum(l => Math.Max(1, (int)Math.Ceiling(l.Length / chars)));
            }
        }

        internal override double MeasureWidth() { return TextWidth(Text, FontSize); }
        internal override double MeasureHeight() { return LineCount * FontSize * 1.3; }
    }

    public class ScrollViewer : ContentControl
    {
        public static readonly DependencyProperty VerticalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached("VerticalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Visible));
        public static readonly DependencyProperty HorizontalScrollBarVisibilityProperty = DependencyProperty.RegisterAttached("HorizontalScrollBarVisibility", typeof(ScrollBarVisibility), typeof(ScrollViewer), new PropertyMetadata(ScrollBarVisibility.Disabled));
        public ScrollViewer() { IsTabStop = false; }
        public ScrollBarVisibility VerticalScrollBarVisibility { get { return (ScrollBarVisibility)GetValue(VerticalScrollBarVisibilityProperty); } set { SetValue(VerticalScrollBarVisibilityProperty, value); } }
        public ScrollBarVisibility HorizontalScrollBarVisibility { get { return (ScrollBarVisibility)GetValue(HorizontalScrollBarVisibilityProperty); } set { SetValue(HorizontalScrollBarVisibilityProperty, value); } }
        public double VerticalOffset { get; private set; }
        /// <summary>
        /// The viewport here is the whole ActualHeight, while in Silverlight the viewport excludes
        /// the space taken by a visible horizontal scroll bar.
        /// </summary>
        public double ViewportHeight { get { return ActualHeight; } }
        public double ExtentHeight { get { var c = Content as FrameworkElement; return c == null ? 0 : c.ActualHeight; } }
        public double ScrollableHeight { get { return Math.Max(0, ExtentHeight - ViewportHeight); } }
        /// <summary>
        /// The offset changes at once and is clamped to 0..ScrollableHeight. For example, asking
        /// for 500 with an extent of 800 and a viewport of 600 gives 200. In Silverlight,
        /// VerticalOffset changes only after the next layout pass.
        /// </summary>
        public void ScrollToVerticalOffset(double offset) { VerticalOffset = Math.Max(0, Math.Min(offset, ScrollableHeight)); }
    }

    public class Image : FrameworkElement
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(ImageSource), typeof(Image), new PropertyMetadata((d, e) => ((Image)d).Open()));
        public ImageSource Source { get { return (ImageSource)GetValue(SourceProperty); } set { SetValue(SourceProperty, value); } }
        public Stretch Stretch { get; set; }
        public event EventHandler<RoutedEventArgs> ImageOpened;
        public event EventHandler<ExceptionRoutedEventArgs> ImageFailed;

        // The picture opens a moment later, as in the browser: ImageOpened or ImageFailed from the dispatcher.
        private void Open()
        {
            var bitmap = Source as Media.Imaging.BitmapImage;
            if (bitmap == null) return;
            Dispatcher.BeginInvoke(new Action(() =>
            {
                if (Source != bitmap) return;
                if (bitmap.Load())
                {
                    if (ImageOpened != null) ImageOpened(this, new RoutedEventArgs { OriginalSource = this });
                }
                else if (ImageFailed != null) ImageFailed(this, new ExceptionRoutedEventArgs { ErrorException = new Exception("AG_E_NETWORK_ERROR") });
            }));
        }
    }

    public class ContentPresenter : FrameworkElement
    {
        /// <summary>
        /// Content here is a plain property that the shown code never fills; a ContentControl
        /// instead lists its own Content as a visual child beside the template root. In
        /// Silverlight, the template's ContentPresenter takes the content and shows it.
        /// </summary>
        public object Content { get; set; }
    }

    public class ControlTemplate : FrameworkTemplate
    {
        public Type TargetType { get; set; }
    }
}

namespace System.Windows
{
    public class ExceptionRoutedEventArgs : RoutedEventArgs
    {
        public Exception ErrorException { get; internal set; }
    }

    // A template keeps its XAML and makes a new tree from it each time it is applied.
    public abstract class FrameworkTemplate : DependencyObject
    {
        internal System.Xml.Linq.XElement Xaml;
        internal object EventRoot;

        internal UIElement LoadContent(Controls.Control templatedParent, Collections.Generic.Dictionary<string, object> names)
        {
            if (Xaml == null) return null;
            return (UIElement)Markup.XamlReader.LoadTemplate(Xaml, EventRoot, templatedParent, names);
        }

        public DependencyObject LoadContent() { return LoadContent(null, new Collections.Generic.Dictionary<string, object>()); }
    }

    [ContentProperty("Setters")]
    public sealed class Style : DependencyObject
    {
        public Style() { Setters = new SetterBaseCollection(); }
        public Style(Type targetType) : this() { TargetType = targetType; }
        public Type TargetType { get; set; }
        public SetterBaseCollection Setters { get; private set; }
    }

    public sealed class SetterBaseCollection : Collections.ObjectModel.Collection<SetterBase> { }

    public abstract class SetterBase : DependencyObject { }

    public sealed class Setter : SetterBase
    {
        public Setter() { }
        public Setter(DependencyProperty property, object value) { Property = property; Value = value; }
        public DependencyProperty Property { get; set; }
        public object Value { get; set; }
        internal string PropertyName;

        internal DependencyProperty ResolveProperty(Type targetType)
        {
            return Property ?? DependencyProperty.Find(targetType, PropertyName);
        }

        internal object ValueFor(DependencyProperty dp)
        {
            var s = Value as string;
            return s != null && dp.PropertyType != typeof(string) && dp.PropertyType != typeof(object) ? Markup.XamlReader.ConvertValue(s, dp.PropertyType) : Value;
        }
    }

    public sealed class ResourceDictionary : Collections.Generic.Dictionary<object, object>
    {
        internal FrameworkElement Owner;

        public new void Add(object key, object value)
        {
            base.Add(key, value);
            var sb = value as Media.Animation.Storyboard;
            if (sb != null && sb.Owner == null) sb.Owner = Owner;
        }
    }
}
