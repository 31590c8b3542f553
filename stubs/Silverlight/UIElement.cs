// Stand-in of Silverlight's element tree (System.Windows): UIElement and FrameworkElement, routed events that bubble
// to the root, name scopes and FindName, and the plain geometry the host and the code read (positions, actual sizes).
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public enum Visibility { Visible, Collapsed }
    public enum HorizontalAlignment { Left, Center, Right, Stretch }
    public enum VerticalAlignment { Top, Center, Bottom, Stretch }
    public enum TextAlignment { Center, Left, Right, Justify }
    public enum TextWrapping { NoWrap, Wrap }

    public struct Point
    {
        public Point(double x, double y) : this() { X = x; Y = y; }
        public double X { get; set; }
        public double Y { get; set; }
        public override string ToString() { return X + "," + Y; }
    }

    public struct Size
    {
        /// <summary>
        /// Any width and height are accepted here, negative ones too; Silverlight's Size
        /// constructor throws an ArgumentException when either is negative.
        /// </summary>
        public Size(double width, double height) : this() { Width = width; Height = height; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Rect
    {
        /// <summary>
        /// Negative width or height is stored as given in this stub, whereas Silverlight's Rect
        /// constructor throws an ArgumentException for either.
        /// </summary>
        public Rect(double x, double y, double width, double height) : this() { X = x; Y = y; Width = width; Height = height; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double uniform) : this(uniform, uniform, uniform, uniform) { }
        public Thickness(double left, double top, double right, double bottom) : this() { Left = left; Top = top; Right = right; Bottom = bottom; }
        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public struct CornerRadius
    {
        public CornerRadius(double uniform) : this() { TopLeft = TopRight = BottomRight = BottomLeft = uniform; }
        public double TopLeft { get; set; }
        public double TopRight { get; set; }
        public double BottomRight { get; set; }
        public double BottomLeft { get; set; }
    }

    public enum GridUnitType { Auto, Pixel, Star }

    public struct GridLength
    {
        public GridLength(double pixels) : this(pixels, GridUnitType.Pixel) { }
        public GridLength(double value, GridUnitType type) : this() { Value = value; GridUnitType = type; }
        public static GridLength Auto { get { return new GridLength(1, GridUnitType.Auto); } }
        public double Value { get; private set; }
        public GridUnitType GridUnitType { get; private set; }
    }

    public class RoutedEventArgs : EventArgs
    {
        public object OriginalSource { get; internal set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public abstract class UIElement : DependencyObject
    {
        public static readonly DependencyProperty VisibilityProperty = DependencyProperty.Register("Visibility", typeof(Visibility), typeof(UIElement), null);
        public static readonly DependencyProperty OpacityProperty = DependencyProperty.Register("Opacity", typeof(double), typeof(UIElement), new PropertyMetadata(1.0));
        public static readonly DependencyProperty RenderTransformProperty = DependencyProperty.Register("RenderTransform", typeof(Transform), typeof(UIElement), null);
        public static readonly DependencyProperty RenderTransformOriginProperty = DependencyProperty.Register("RenderTransformOrigin", typeof(Point), typeof(UIElement), null);
        public static readonly DependencyProperty ProjectionProperty = DependencyProperty.Register("Projection", typeof(Projection), typeof(UIElement), null);
        public static readonly DependencyProperty ClipProperty = DependencyProperty.Register("Clip", typeof(Geometry), typeof(UIElement), null);
        public static readonly DependencyProperty IsHitTestVisibleProperty = DependencyProperty.Register("IsHitTestVisible", typeof(bool), typeof(UIElement), new PropertyMetadata(true));

        public Visibility Visibility { get { return (Visibility)GetValue(VisibilityProperty); } set { SetValue(VisibilityProperty, value); } }
        // Silverlight keeps an opacity in single precision: 0.3 reads back as 0.30000001.
        public double Opacity { get { return (float)(double)GetValue(OpacityProperty); } set { SetValue(OpacityProperty, value); } }
        public Transform RenderTransform { get { return (Transform)GetValue(RenderTransformProperty); } set { SetValue(RenderTransformProperty, value); } }
        public Point RenderTransformOrigin { get { return (Point)GetValue(RenderTransformOriginProperty); } set { SetValue(RenderTransformOriginProperty, value); } }
        public Projection Projection { get { return (Projection)GetValue(ProjectionProperty); } set { SetValue(ProjectionProperty, value); } }
        public Geometry Clip { get { return (Geometry)GetValue(ClipProperty); } set { SetValue(ClipProperty, value); } }
        /// <summary>
        /// A plain property that starts false in this stub and is read by nothing shown; in
        /// Silverlight it is a dependency property whose default is true.
        /// </summary>
        public bool UseLayoutRounding { get; set; }
        public bool IsHitTestVisible { get { return (bool)GetValue(IsHitTestVisibleProperty); } set { SetValue(IsHitTestVisibleProperty, value); } }

        internal UIElement VisualParent;

        // The elements this one holds in the tree.
        internal virtual IEnumerable<UIElement> VisualChildren { get { return Enumerable.Empty<UIElement>(); } }

        internal void Adopt(UIElement child)
        {
            if (child == null) return;
            if (child.VisualParent != null && child.VisualParent != this)
                throw new ArgumentException("Element is already the child of another element.");
            child.VisualParent = this;
            if (IsLoaded) Dispatcher.BeginInvoke(new Action(() => { if (child.VisualParent != null && child.IsLoaded) FrameworkElement.RaiseLoaded(child); }));
        }

        internal void Disown(UIElement child)
        {
            if (child != null && child.VisualParent == this) child.VisualParent = null;
        }

        // In the tree under the application's root visual.
        internal bool IsLoaded
        {
            get
            {
                UIElement e = this;
                while (e.VisualParent != null) e = e.VisualParent;
                return Application.Current != null && e == Application.Current.RootVisual;
            }
        }

        // Shown: this element and all its ancestors are Visible.
        internal bool IsShown
        {
            get
            {
                for (UIElement e = this; e != null; e = e.VisualParent)
                    if (e.Visibility != Visibility.Visible) return false;
                return true;
            }
        }

        internal IEnumerable<UIElement> Descendants()
        {
            foreach (var c in VisualChildren.ToList())
            {
                yield return c;
                foreach (var d in c.Descendants()) yield return d;
            }
        }

        // ---- events ----
        private readonly Dictionary<string, Delegate> handlers = new Dictionary<string, Delegate>();

        internal void AddHandler(string name, Delegate handler)
        {
            Delegate d;
            handlers.TryGetValue(name, out d);
            handlers[name] = Delegate.Combine(d, handler);
        }

        internal void RemoveHandler(string name, Delegate handler)
        {
            Delegate d;
            if (handlers.TryGetValue(name, out d)) handlers[name] = Delegate.Remove(d, handler);
        }

        internal void InvokeHandlers(string name, object sender, EventArgs e)
        {
            Delegate d;
            if (!handlers.TryGetValue(name, out d) || d == null) return;
            foreach (var h in d.GetInvocationList())
            {
                try { h.DynamicInvoke(sender, e); }
                catch (Reflection.TargetInvocationException ex) { Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }

        internal static bool IsHandled(RoutedEventArgs e)
        {
            var m = e as MouseButtonEventArgs; if (m != null) return m.Handled;
            var k = e as KeyEventArgs; if (k != null) return k.Handled;
            return false;
        }

        // Raises a routed event on this element and bubbles it up to the root: at each element the class's own
        // handling first, then the handlers added to it, until one marks the event handled.
        internal void RaiseRouted(string name, RoutedEventArgs e)
        {
            e.OriginalSource = this;
            for (UIElement el = this; el != null; el = el.VisualParent)
            {
                el.OnRoutedEvent(name, e);
                if (IsHandled(e)) break;
                el.InvokeHandlers(name, el, e);
                if (IsHandled(e)) break;
            }
        }

        internal virtual void OnRoutedEvent(string name, RoutedEventArgs e) { }

        public event MouseButtonEventHandler MouseLeftButtonDown { add { AddHandler("MouseLeftButtonDown", value); } remove { RemoveHandler("MouseLeftButtonDown", value); } }
        public event MouseButtonEventHandler MouseLeftButtonUp { add { AddHandler("MouseLeftButtonUp", value); } remove { RemoveHandler("MouseLeftButtonUp", value); } }
        public event MouseEventHandler MouseMove { add { AddHandler("MouseMove", value); } remove { RemoveHandler("MouseMove", value); } }
        public event MouseEventHandler MouseEnter { add { AddHandler("MouseEnter", value); } remove { RemoveHandler("MouseEnter", value); } }
        public event MouseEventHandler MouseLeave { add { AddHandler("MouseLeave", value); } remove { RemoveHandler("MouseLeave", value); } }
        public event KeyEventHandler KeyDown { add { AddHandler("KeyDown", value); } remove { RemoveHandler("KeyDown", value); } }
        public event KeyEventHandler KeyUp { add { AddHandler("KeyUp", value); } remove { RemoveHandler("KeyUp", value); } }
        public event RoutedEventHandler GotFocus { add { AddHandler("GotFocus", value); } remove { RemoveHandler("GotFocus", value); } }
        public event RoutedEventHandler LostFocus { add { AddHandler("LostFocus", value); } remove { RemoveHandler("LostFocus", value); } }
        public event MouseEventHandler LostMouseCapture { add { AddHandler("LostMouseCapture", value); } remove { RemoveHandler("LostMouseCapture", value); } }

        // ---- mouse capture ----
        internal static UIElement Captured;

        /// <summary>
        /// The capture moves to this element from whatever element held it, and every call returns
        /// true with no LostMouseCapture raised on the element that lost it; in Silverlight the
        /// call returns false when another element already holds the capture.
        /// </summary>
        public bool CaptureMouse()
        {
            Captured = this;
            return true;
        }

        public void ReleaseMouseCapture()
        {
            if (Captured != this) return;
            Captured = null;
            InvokeHandlers("LostMouseCapture", this, new MouseEventArgs(Mouse.Position));
        }

        // ---- geometry ----
        // The offset of the element's top-left corner from its parent's, as the parent lays it out.
        internal Point OffsetInParent()
        {
            double x = 0, y = 0;
            var panel = VisualParent as Panel;
            if (panel != null)
            {
                var p = panel.ChildOffset(this);
                x += p.X; y += p.Y;
            }
            var fe = this as FrameworkElement;
            if (fe != null) { x += fe.Margin.Left; y += fe.Margin.Top; }
            var t = RenderTransform;
            if (t != null) { var o = t.Offset; x += o.X; y += o.Y; }
            return new Point(x, y);
        }

        // The element's top-left corner in the page's coordinates.
        internal Point PagePosition()
        {
            double x = 0, y = 0;
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                var p = e.OffsetInParent();
                x += p.X; y += p.Y;
            }
            return new Point(x, y);
        }

    }

    public abstract class FrameworkElement : UIElement
    {
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register("Height", typeof(double), typeof(FrameworkElement), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty MarginProperty = DependencyProperty.Register("Margin", typeof(Thickness), typeof(FrameworkElement), null);
        public static readonly DependencyProperty NameProperty = DependencyProperty.Register("Name", typeof(string), typeof(FrameworkElement), new PropertyMetadata(""));
        public static readonly DependencyProperty HorizontalAlignmentProperty = DependencyProperty.Register("HorizontalAlignment", typeof(HorizontalAlignment), typeof(FrameworkElement), new PropertyMetadata(HorizontalAlignment.Stretch));
        public static readonly DependencyProperty VerticalAlignmentProperty = DependencyProperty.Register("VerticalAlignment", typeof(VerticalAlignment), typeof(FrameworkElement), new PropertyMetadata(VerticalAlignment.Stretch));
        public static readonly DependencyProperty CursorProperty = DependencyProperty.Register("Cursor", typeof(Cursor), typeof(FrameworkElement), null);
        public static readonly DependencyProperty TagProperty = DependencyProperty.Register("Tag", typeof(object), typeof(FrameworkElement), null);
        public static readonly DependencyProperty StyleProperty = DependencyProperty.Register("Style", typeof(Style), typeof(FrameworkElement), new PropertyMetadata((d, e) => ((FrameworkElement)d).ApplyStyle((Style)e.NewValue)));

        public double Width { get { return (double)GetValue(WidthProperty); } set { SetValue(WidthProperty, value); } }
        public double Height { get { return (double)GetValue(HeightProperty); } set { SetValue(HeightProperty, value); } }
        public Thickness Margin { get { return (Thickness)GetValue(MarginProperty); } set { SetValue(MarginProperty, value); } }
        public string Name { get { return (string)GetValue(NameProperty); } set { SetValue(NameProperty, value); } }
        public HorizontalAlignment HorizontalAlignment { get { return (HorizontalAlignment)GetValue(HorizontalAlignmentProperty); } set { SetValue(HorizontalAlignmentProperty, value); } }
        public VerticalAlignment VerticalAlignment { get { return (VerticalAlignment)GetValue(VerticalAlignmentProperty); } set { SetValue(VerticalAlignmentProperty, value); } }
        public Cursor Cursor { get { return (Cursor)GetValue(CursorProperty); } set { SetValue(CursorProperty, value); } }
        public object Tag { get { return GetValue(TagProperty); } set { SetValue(TagProperty, value); } }
        public Style Style { get { return (Style)GetValue(StyleProperty); } set { SetValue(StyleProperty, value); } }

        private ResourceDictionary resources;
        public ResourceDictionary Resources
        {
            get { if (resources == null) resources = new ResourceDictionary { Owner = this }; return resources; }
            set { resources = value; if (value != null) value.Owner = this; }
        }

        public DependencyObject Parent { get { return VisualParent; } }

        public event RoutedEventHandler Loaded;

        internal static void RaiseLoaded(UIElement root)
        {
            var fe = root as FrameworkElement;
            if (fe != null && fe.Loaded != null) fe.Loaded(fe, new RoutedEventArgs { OriginalSource = fe });
            foreach (var c in root.VisualChildren.ToList()) RaiseLoaded(c);
        }

        // ---- sizes ----
        public double ActualWidth { get { return double.IsNaN(Width) ? MeasureWidth() : Width; } }
        public double ActualHeight { get { return double.IsNaN(Height) ? MeasureHeight() : Height; } }
        /// <summary>
        /// These sizes exist at once, with no layout pass: the set Width or Height, else the
        /// largest child's actual size, else 0 with no children, ignoring margins and panel
        /// arrangement. In Silverlight, ActualWidth and ActualHeight come from layout and read 0
        /// until the first layout pass has run.
        /// </summary>
        internal virtual double MeasureWidth() { return VisualChildren.OfType<FrameworkElement>().Select(c => c.ActualWidth).DefaultIfEmpty(0).Max(); }
        internal virtual double MeasureHeight() { return VisualChildren.OfType<FrameworkElement>().Select(c => c.ActualHeight).DefaultIfEmpty(0).Max(); }

        // ---- styles ----
        internal virtual void ApplyStyle(Style style)
        {
            if (style == null) return;
            foreach (var setter in style.Setters.OfType<Setter>())
            {
                var dp = setter.ResolveProperty(GetType());
                if (dp != null && !HasLocalValue(dp)) SetValue(dp, setter.ValueFor(dp));
            }
        }

        // ---- names ----
        // The names a XAML load registered here (this element being the root of that load).
        internal Dictionary<string, object> NameScope;

        public object FindName(string name)
        {
            FrameworkElement scope = this;
            for (UIElement e = this; e != null; e = e.VisualParent)
            {
                var f = e as FrameworkElement;
                if (f != null && f.NameScope != null) { scope = f; break; }
                if (e.VisualParent == null && f != null) scope = f;
            }
            return scope.FindInScope(name);
        }

        internal object FindInScope(string name)
        {
            if (string.IsNullOrEmpty(name)) return null; // an empty name finds nothing, as in Silverlight
            var found = FindLive(this, name, true);
            if (found != null) return found;
            object o;
            if (NameScope != null && NameScope.TryGetValue(name, out o))
            {
                var fe = o as FrameworkElement;
                if (fe == null || fe.Name == name) return o;
            }
            return null;
        }

        // The element of this name in the live tree, not looking into other name scopes (user controls, templates).
        private static FrameworkElement FindLive(UIElement e, string name, bool start)
        {
            var fe = e as FrameworkElement;
            if (!start && fe != null && fe.Name == name) return fe;
            if (!start && fe != null && fe.NameScope != null) return null;
            foreach (var c in e.VisualChildren)
            {
                var r = FindLive(c, name, false);
                if (r != null) return r;
            }
            return null;
        }
    }
}
