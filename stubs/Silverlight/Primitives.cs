// Stand-in of Silverlight's ButtonBase (System.Windows.Controls.Primitives), with Click from the mouse and from
// Enter/Space; of its text runs (System.Windows.Documents); and of its shapes (System.Windows.Shapes).
using System.Windows.Input;

namespace System.Windows.Controls.Primitives
{
    public abstract class ButtonBase : ContentControl
    {
        public static readonly DependencyProperty ClickModeProperty = DependencyProperty.Register("ClickMode", typeof(ClickMode), typeof(ButtonBase), null);
        public ClickMode ClickMode { get { return (ClickMode)GetValue(ClickModeProperty); } set { SetValue(ClickModeProperty, value); } }
        public event RoutedEventHandler Click;
        public bool IsPressed { get; private set; }

        protected virtual void OnClick()
        {
            if (Click != null) Click(this, new RoutedEventArgs { OriginalSource = this });
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (!IsEnabled) return;
            IsPressed = true;
            // Silverlight's ButtonBase also captures the mouse on this press; this stub does not.
            Focus();
            if (ClickMode == ClickMode.Press) OnClick();
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            e.Handled = true;
            bool pressed = IsPressed;
            IsPressed = false;
            // ClickMode.Hover clicks on release here; Silverlight clicks a Hover button when the
            // pointer enters it.
            if (pressed && IsEnabled && ClickMode != ClickMode.Press) OnClick();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Both keys click on key down here; Silverlight's ButtonBase clicks on Space only when
            // the key comes up.
            if (!IsEnabled || (e.Key != Key.Enter && e.Key != Key.Space)) return;
            e.Handled = true;
            OnClick();
        }
    }
}

namespace System.Windows.Documents
{
    using System.Collections.ObjectModel;
    using System.Windows.Markup;
    using System.Windows.Media;

    public abstract class TextElement : DependencyObject
    {
        public double FontSize { get; set; }
        public FontFamily FontFamily { get; set; }
        public FontWeight FontWeight { get; set; }
        public FontStyle FontStyle { get; set; }
        public Brush Foreground { get; set; }
    }

    public abstract class Inline : TextElement
    {
        public TextDecorationCollection TextDecorations { get; set; }
    }

    [ContentProperty("Text")]
    public sealed class Run : Inline
    {
        public Run() { Text = ""; }
        public string Text { get; set; }
    }

    public sealed class LineBreak : Inline { }

    public sealed class InlineCollection : Collection<Inline> { }
}

namespace System.Windows.Shapes
{
    using System.Windows.Media;

    public abstract class Shape : FrameworkElement
    {
        public static readonly DependencyProperty FillProperty = DependencyProperty.Register("Fill", typeof(Brush), typeof(Shape), null);
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Shape), null);
        public static readonly DependencyProperty StrokeThicknessProperty = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Shape), new PropertyMetadata(1.0));
        public Brush Fill { get { return (Brush)GetValue(FillProperty); } set { SetValue(FillProperty, value); } }
        public Brush Stroke { get { return (Brush)GetValue(StrokeProperty); } set { SetValue(StrokeProperty, value); } }
        public double StrokeThickness { get { return (double)GetValue(StrokeThicknessProperty); } set { SetValue(StrokeThicknessProperty, value); } }
        public Stretch Stretch { get; set; }
        public PenLineCap StrokeStartLineCap { get; set; }
        public PenLineCap StrokeEndLineCap { get; set; }
        public PenLineJoin StrokeLineJoin { get; set; }
        /// <summary>
        /// StrokeMiterLimit starts at 0 here; Silverlight's Shape starts it at 10.
        /// </summary>
        public double StrokeMiterLimit { get; set; }
    }

    public sealed class Rectangle : Shape
    {
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
    }

    public sealed class Ellipse : Shape { }

    public sealed class Path : Shape
    {
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(Geometry), typeof(Path), null);
        public Geometry Data { get { return (Geometry)GetValue(DataProperty); } set { SetValue(DataProperty, value); } }
    }

    public sealed class Line : Shape
    {
        public static readonly DependencyProperty X1Property = DependencyProperty.Register("X1", typeof(double), typeof(Line), null);
        public static readonly DependencyProperty Y1Property = DependencyProperty.Register("Y1", typeof(double), typeof(Line), null);
        public static readonly DependencyProperty X2Property = DependencyProperty.Register("X2", typeof(double), typeof(Line), null);
        public static readonly DependencyProperty Y2Property = DependencyProperty.Register("Y2", typeof(double), typeof(Line), null);
        public double X1 { get { return (double)GetValue(X1Property); } set { SetValue(X1Property, value); } }
        public double Y1 { get { return (double)GetValue(Y1Property); } set { SetValue(Y1Property, value); } }
        public double X2 { get { return (double)GetValue(X2Property); } set { SetValue(X2Property, value); } }
        public double Y2 { get { return (double)GetValue(Y2Property); } set { SetValue(Y2Property, value); } }
    }
}

namespace System.Windows.Media
{
    public enum PenLineCap { Flat, Square, Round, Triangle }
    public enum PenLineJoin { Miter, Bevel, Round }
}
