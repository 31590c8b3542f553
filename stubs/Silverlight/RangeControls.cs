// Stand-in of Silverlight's Slider, Thumb, ToggleButton and ItemsControl: values and their change events, the thumb
// dragged by the mouse, arrow keys on a focused slider, and a list's items shown as text.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Markup;

namespace System.Windows
{
    public class RoutedPropertyChangedEventArgs<T> : RoutedEventArgs
    {
        public RoutedPropertyChangedEventArgs(T oldValue, T newValue) { OldValue = oldValue; NewValue = newValue; }
        public T OldValue { get; private set; }
        public T NewValue { get; private set; }
    }

    public delegate void RoutedPropertyChangedEventHandler<T>(object sender, RoutedPropertyChangedEventArgs<T> e);
}

namespace System.Windows.Controls.Primitives
{
    public abstract class RangeBase : Control
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("Minimum", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0, (d, e) => ((RangeBase)d).Coerce()));
        /// <summary>
        /// Maximum starts at 10 on every RangeBase here; in Silverlight 10 is the Slider's default,
        /// and RangeBase's own is 1.
        /// </summary>
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("Maximum", typeof(double), typeof(RangeBase), new PropertyMetadata(10.0, (d, e) => ((RangeBase)d).Coerce()));
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(double), typeof(RangeBase), new PropertyMetadata((d, e) => ((RangeBase)d).OnValueChanged((double)e.OldValue, (double)e.NewValue)));
        public static readonly DependencyProperty SmallChangeProperty = DependencyProperty.Register("SmallChange", typeof(double), typeof(RangeBase), new PropertyMetadata(0.1));
        public static readonly DependencyProperty LargeChangeProperty = DependencyProperty.Register("LargeChange", typeof(double), typeof(RangeBase), new PropertyMetadata(1.0));

        public double Minimum { get { return (double)GetValue(MinimumProperty); } set { SetValue(MinimumProperty, value); } }
        public double Maximum { get { return (double)GetValue(MaximumProperty); } set { SetValue(MaximumProperty, value); } }
        public double Value { get { return (double)GetValue(ValueProperty); } set { SetValue(ValueProperty, Math.Max(Minimum, Math.Min(Math.Max(Minimum, Maximum), value))); } }
        public double SmallChange { get { return (double)GetValue(SmallChangeProperty); } set { SetValue(SmallChangeProperty, value); } }
        public double LargeChange { get { return (double)GetValue(LargeChangeProperty); } set { SetValue(LargeChangeProperty, value); } }
        public event RoutedPropertyChangedEventHandler<double> ValueChanged;

        // The value stays between Minimum and Maximum (Maximum not below Minimum).
        private void Coerce()
        {
            double v = (double)GetValue(ValueProperty);
            double c = Math.Max(Minimum, Math.Min(Math.Max(Minimum, Maximum), v));
            // Only Value is coerced here; Maximum keeps a value below Minimum, where Silverlight
            // raises Maximum to Minimum.
            if (c != v) SetValue(ValueProperty, c);
        }

        protected virtual void OnValueChanged(double oldValue, double newValue)
        {
            if (ValueChanged != null) ValueChanged(this, new RoutedPropertyChangedEventArgs<double>(oldValue, newValue) { OriginalSource = this });
        }
    }

    public class DragStartedEventArgs : RoutedEventArgs
    {
        public DragStartedEventArgs(double horizontalOffset, double verticalOffset) { HorizontalOffset = horizontalOffset; VerticalOffset = verticalOffset; }
        public double HorizontalOffset { get; private set; }
        public double VerticalOffset { get; private set; }
    }

    public class DragDeltaEventArgs : RoutedEventArgs
    {
        public DragDeltaEventArgs(double horizontalChange, double verticalChange) { HorizontalChange = horizontalChange; VerticalChange = verticalChange; }
        public double HorizontalChange { get; private set; }
        public double VerticalChange { get; private set; }
    }

    public class DragCompletedEventArgs : RoutedEventArgs
    {
        public DragCompletedEventArgs(double horizontalChange, double verticalChange, bool canceled) { HorizontalChange = horizontalChange; VerticalChange = verticalChange; Canceled = canceled; }
        public double HorizontalChange { get; private set; }
        public double VerticalChange { get; private set; }
        public bool Canceled { get; private set; }
    }

    public delegate void DragStartedEventHandler(object sender, DragStartedEventArgs e);
    public delegate void DragDeltaEventHandler(object sender, DragDeltaEventArgs e);
    public delegate void DragCompletedEventHandler(object sender, DragCompletedEventArgs e);

    // A thumb that the mouse drags: DragStarted on the press, DragDelta as it moves, DragCompleted when it lets go.
    public class Thumb : Control
    {
        public Thumb() { IsTabStop = false; }
        public bool IsDragging { get; private set; }
        public event DragStartedEventHandler DragStarted;
        public event DragDeltaEventHandler DragDelta;
        public event DragCompletedEventHandler DragCompleted;
        private Point start;

        internal void BeginDrag(Point p)
        {
            start = p;
            IsDragging = true;
            if (DragStarted != null) DragStarted(this, new DragStartedEventArgs(p.X, p.Y) { OriginalSource = this });
        }

        internal void MoveDrag(Point p)
        {
            if (IsDragging && DragDelta != null) DragDelta(this, new DragDeltaEventArgs(p.X - start.X, p.Y - start.Y) { OriginalSource = this });
        }

        internal void EndDrag(Point p)
        {
            if (!IsDragging) return;
            IsDragging = false;
            if (DragCompleted != null) DragCompleted(this, new DragCompletedEventArgs(p.X - start.X, p.Y - start.Y, false) { OriginalSource = this });
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            CaptureMouse();
            // The press point passed on is relative to the page, so DragStarted's offsets are page
            // coordinates; Silverlight gives them relative to the thumb.
            BeginDrag(e.GetPosition(null));
        }

        protected override void OnMouseMove(MouseEventArgs e) { MoveDrag(e.GetPosition(null)); }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            EndDrag(e.GetPosition(null));
            ReleaseMouseCapture();
        }
    }

    public class ToggleButton : ButtonBase
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(ToggleButton), new PropertyMetadata(false));
        public bool? IsChecked { get { return (bool?)GetValue(IsCheckedProperty); } set { SetValue(IsCheckedProperty, value); } }

        protected override void OnClick()
        {
            // With no IsThreeState and no Checked or Unchecked events here, a click sets IsChecked
            // to true unless it was true, then raises Click.
            IsChecked = IsChecked != true;
            base.OnClick();
        }
    }

    /// <summary>
    /// This stub's RepeatButton clicks as any ButtonBase does; Silverlight's keeps raising Click at
    /// an interval while held.
    /// </summary>
    public class RepeatButton : ButtonBase { }
}

namespace System.Windows.Controls
{
    // A slider: the mouse drags its thumb (the template's HorizontalThumb when it has one) and the value follows the
    // pointer's place along it; on a focused slider the arrow keys move it by SmallChange.
    public class Slider : RangeBase
    {
        private readonly Thumb ownThumb = new Thumb();
        public Slider() { Orientation = Orientation.Horizontal; }
        public Orientation Orientation { get; set; }
        public bool IsDirectionReversed { get; set; }

        private Thumb Thumb
        {
            get { return (GetTemplateChild(Orientation == Orientation.Vertical ? "VerticalThumb" : "HorizontalThumb") as Thumb) ?? ownThumb; }
        }

        private void ValueFrom(Point p)
        {
            var o = PagePosition();
            double along = Orientation == Orientation.Vertical ? 1 - (p.Y - o.Y) / ActualHeight : (p.X - o.X) / ActualWidth;
            if (IsDirectionReversed) along = 1 - along;
            Value = Minimum + Math.Max(0, Math.Min(1, along)) * (Maximum - Minimum);
        }

        // The template's thumb, dragged itself, moves the value with the pointer too.
        public override void OnApplyTemplate()
        {
            if (Thumb != ownThumb) Thumb.DragDelta += (s, e) => ValueFrom(Mouse.Position);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (!IsEnabled) return;
            Focus();
            CaptureMouse();
            Thumb.BeginDrag(e.GetPosition(null));
            // A press anywhere on the slider jumps the value to the pointer here; in Silverlight a
            // press on the track beside the thumb moves it by LargeChange.
            ValueFrom(e.GetPosition(null));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Captured != this) return;
            ValueFrom(e.GetPosition(null));
            Thumb.MoveDrag(e.GetPosition(null));
            if (Thumb != ownThumb) Thumb.InvokeHandlers("MouseMove", Thumb, e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (Captured != this) return;
            ValueFrom(e.GetPosition(null));
            Thumb.EndDrag(e.GetPosition(null));
            ReleaseMouseCapture();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (!IsEnabled) return;
            int sign = e.Key == Key.Right || e.Key == Key.Up ? 1 : e.Key == Key.Left || e.Key == Key.Down ? -1 : 0;
            if (sign == 0) return;
            Value += (IsDirectionReversed ? -sign : sign) * SmallChange;
        }
    }

    public sealed class ItemCollection : Collection<object> { }

    // A list: its items, or the ItemsSource's, shown each as a line of text.
    [ContentProperty("Items")]
    public class ItemsControl : Control
    {
        private readonly ItemCollection items = new ItemCollection();
        private IEnumerable itemsSource;
        private readonly StackPanel panel = new StackPanel();

        public ItemsControl() { Adopt(panel); }

        public ItemCollection Items { get { return items; } }

        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set
            {
                itemsSource = value;
                items.Clear();
                if (value != null) foreach (var i in value) items.Add(i);
                panel.Children.Clear();
                // Items added straight to Items, or later changes to an observable source, are not
                // shown here, unlike in Silverlight's ItemsControl.
                foreach (var i in items) panel.Children.Add(i as UIElement ?? new TextBlock { Text = Convert.ToString(i) });
            }
        }

        internal override IEnumerable<UIElement> VisualChildren { get { return base.VisualChildren.Concat(new[] { panel }); } }
    }
}

namespace System.Windows.Automation
{
    /// <summary>
    /// Empty here; Silverlight's AutomationProperties has attached properties such as Name.
    /// </summary>
    public static class AutomationProperties { }
}

namespace System.Windows.Automation.Peers
{
    public abstract class AutomationPeer { }
}

namespace System.Windows.Automation.Provider
{
    public interface IInvokeProvider { void Invoke(); }
}
