// Stand-in of Silverlight's input types (System.Windows.Input): mouse and key event data, keys, cursors, focus.
using System.Windows.Controls;

namespace System.Windows.Input
{
    public enum Key
    {
        None = 0, Back = 1, Tab = 2, Enter = 3, Shift = 4, Ctrl = 5, Alt = 6, CapsLock = 7, Escape = 8, Space = 9,
        PageUp = 10, PageDown = 11, End = 12, Home = 13, Left = 14, Up = 15, Right = 16, Down = 17, Insert = 18, Delete = 19,
        D0 = 20, D1 = 21, D2 = 22, D3 = 23, D4 = 24, D5 = 25, D6 = 26, D7 = 27, D8 = 28, D9 = 29,
        A = 30, B = 31, C = 32, D = 33, E = 34, F = 35, G = 36, H = 37, I = 38, J = 39, K = 40, L = 41, M = 42, N = 43,
        O = 44, P = 45, Q = 46, R = 47, S = 48, T = 49, U = 50, V = 51, W = 52, X = 53, Y = 54, Z = 55,
        F1 = 56, F2 = 57, F3 = 58, F4 = 59, F5 = 60, F6 = 61, F7 = 62, F8 = 63, F9 = 64, F10 = 65, F11 = 66, F12 = 67,
        NumPad0 = 68, NumPad1 = 69, NumPad2 = 70, NumPad3 = 71, NumPad4 = 72, NumPad5 = 73, NumPad6 = 74, NumPad7 = 75,
        NumPad8 = 76, NumPad9 = 77, Multiply = 78, Add = 79, Subtract = 80, Decimal = 81, Divide = 82, Unknown = 255
    }

    [Flags]
    public enum ModifierKeys { None = 0, Alt = 1, Control = 2, Shift = 4, Windows = 8, Apple = 8 }

    public static class Keyboard
    {
        /// <summary>
        /// This is settable here, so the caller chooses the modifiers. In Silverlight it is
        /// read-only and reports the keys actually held down.
        /// </summary>
        public static ModifierKeys Modifiers { get; set; }

        // The Windows virtual-key code of a key, as Silverlight gives it in PlatformKeyCode on Windows.
        internal static int PlatformKeyCode(Key key)
        {
            if (key >= Key.D0 && key <= Key.D9) return 48 + (key - Key.D0);
            if (key >= Key.A && key <= Key.Z) return 65 + (key - Key.A);
            if (key >= Key.F1 && key <= Key.F12) return 112 + (key - Key.F1);
            if (key >= Key.NumPad0 && key <= Key.NumPad9) return 96 + (key - Key.NumPad0);
            switch (key)
            {
                case Key.Back: return 8; case Key.Tab: return 9; case Key.Enter: return 13; case Key.Shift: return 16;
                case Key.Ctrl: return 17; case Key.Alt: return 18; case Key.CapsLock: return 20; case Key.Escape: return 27;
                case Key.Space: return 32; case Key.PageUp: return 33; case Key.PageDown: return 34; case Key.End: return 35;
                case Key.Home: return 36; case Key.Left: return 37; case Key.Up: return 38; case Key.Right: return 39;
                case Key.Down: return 40; case Key.Insert: return 45; case Key.Delete: return 46; case Key.Multiply: return 106;
                case Key.Add: return 107; case Key.Subtract: return 109; case Key.Decimal: return 110; case Key.Divide: return 111;
            }
            return 0;
        }
    }

    // The mouse pointer's place in the page, as the host last moved it.
    public static class Mouse
    {
        internal static Point Position;
    }

    public class MouseEventArgs : RoutedEventArgs
    {
        private readonly Point position;
        public MouseEventArgs(Point pagePosition) { position = pagePosition; }
        public bool Handled { get; set; }

        public Point GetPosition(UIElement relativeTo)
        {
            if (relativeTo == null) return position;
            var o = relativeTo.PagePosition();
            return new Point(position.X - o.X, position.Y - o.Y);
        }
    }

    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButtonEventArgs(Point pagePosition) : base(pagePosition) { }
    }

    public class KeyEventArgs : RoutedEventArgs
    {
        public KeyEventArgs(Key key) { Key = key; PlatformKeyCode = Keyboard.PlatformKeyCode(key); }
        public Key Key { get; private set; }
        public int PlatformKeyCode { get; private set; }
        public bool Handled { get; set; }
    }

    public delegate void MouseEventHandler(object sender, MouseEventArgs e);
    public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);
    public delegate void KeyEventHandler(object sender, KeyEventArgs e);

    public sealed class Cursor
    {
        internal Cursor(string name) { this.name = name; }
        private readonly string name;
        public override string ToString() { return name; }
    }

    public static class Cursors
    {
        /// <summary>
        /// Only two cursors exist here, while Silverlight's Cursors also offers others such as
        /// IBeam and Wait.
        /// </summary>
        public static readonly Cursor Arrow = new Cursor("Arrow");
        public static readonly Cursor Hand = new Cursor("Hand");
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// This class is empty here, unlike Silverlight's Stroke, which carries stylus points and
    /// drawing attributes.
    /// </summary>
    public class Stroke { }
}

namespace System.Windows.Controls
{
    public static class FocusManager
    {
        internal static Control Focused;
        public static object GetFocusedElement() { return Focused; }
    }
}
