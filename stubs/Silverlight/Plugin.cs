// Stand-in of the Silverlight plug-in's input and output: what it does with the learner's mouse and keys (the host
// says where the pointer is and what it is over, as nothing is drawn to hit-test), and what the screen holds, as text.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace System.Windows.Interop
{
    public static class Plugin
    {
        internal static List<UIElement> Hovered = new List<UIElement>();

        private static UIElement Root { get { return Application.Current.RootVisual; } }

        // Every element in the tree, from the root down.
        public static IEnumerable<UIElement> Elements() { return new[] { Root }.Concat(Root.Descendants()); }

        // Shown: visible, with all its ancestors.
        public static bool IsShown(UIElement e) { return e.IsShown; }

        // What an element shows as text, if it shows any.
        public static string TextOf(UIElement e)
        {
            var tb = e as TextBlock;
            if (tb != null) return tb.Text.Length > 0 ? tb.Text : null;
            var cc = e as ContentControl;
            if (cc != null && cc.Content is string && !(cc is ToolTip) && (cc.Template == null || cc.HasContentPresenter)) return (string)cc.Content;
            return null;
        }

        // The middle of an element, in the page's coordinates.
        public static Point Center(UIElement e)
        {
            var fe = (FrameworkElement)e;
            var p = e.PagePosition();
            return new Point(p.X + fe.ActualWidth / 2, p.Y + fe.ActualHeight / 2);
        }

        // The pointer moves to p over the element: MouseLeave on what it leaves, MouseEnter on what it enters, and
        // MouseMove to the element that holds the mouse capture, else to the element.
        public static void MouseMove(UIElement over, Point p)
        {
            Dispatcher.Run();
            Mouse.Position = p;
            var chain = new List<UIElement>();
            for (var e = over; e != null; e = e.VisualParent) chain.Add(e);
            foreach (var e in Hovered.Except(chain).ToList()) e.InvokeHandlers("MouseLeave", e, new MouseEventArgs(p) { OriginalSource = e });
            foreach (var e in Enumerable.Reverse(chain).Except(Hovered).ToList()) e.InvokeHandlers("MouseEnter", e, new MouseEventArgs(p) { OriginalSource = e });
            Hovered = chain;
            Input(UIElement.Captured ?? over).RaiseRouted("MouseMove", new MouseEventArgs(p));
            Dispatcher.Run();
        }

        public static void MouseDown(UIElement over, Point p)
        {
            MouseMove(over, p);
            Input(over).RaiseRouted("MouseLeftButtonDown", new MouseButtonEventArgs(p));
            Dispatcher.Run();
        }

        public static void MouseUp(UIElement over, Point p)
        {
            Mouse.Position = p;
            var target = UIElement.Captured ?? over;
            Input(target).RaiseRouted("MouseLeftButtonUp", new MouseButtonEventArgs(p));
            var captured = UIElement.Captured;
            if (captured != null) captured.ReleaseMouseCapture();
            Dispatcher.Run();
        }

        // A disabled control takes no mouse input: it goes to its parent.
        private static UIElement Input(UIElement e)
        {
            while (e is Control && !((Control)e).IsEnabled && e.VisualParent != null) e = e.VisualParent;
            return e;
        }

        // Input comes after the work already queued (such as focus events).
        // A key pressed and let go: KeyDown and KeyUp go to the focused control (else the root); Tab, when nothing
        // handles it, moves the focus along the Tab order (backwards with Shift).
        public static void Key(Key key, ModifierKeys modifiers = ModifierKeys.None)
        {
            Dispatcher.Run();
            // In full screen, Esc is the plug-in's own: it leaves full screen and the program gets no key.
            if (key == System.Windows.Input.Key.Escape && Application.Current.Host.Content.IsFullScreen)
            {
                Application.Current.Host.Content.IsFullScreen = false;
                Dispatcher.Run();
                return;
            }
            Keyboard.Modifiers = modifiers;
            UIElement target = FocusManager.Focused != null && FocusManager.Focused.CanFocus ? (UIElement)FocusManager.Focused : Root;
            var down = new KeyEventArgs(key);
            target.RaiseRouted("KeyDown", down);
            Dispatcher.Run();
            if (key == System.Windows.Input.Key.Tab && !down.Handled) MoveFocus((modifiers & ModifierKeys.Shift) != 0);
            UIElement upTarget = FocusManager.Focused != null ? (UIElement)FocusManager.Focused : Root;
            upTarget.RaiseRouted("KeyUp", new KeyEventArgs(key));
            Keyboard.Modifiers = ModifierKeys.None;
            Dispatcher.Run();
        }

        // The controls that Tab reaches, in Tab order: by TabIndex, then as they stand in the tree.
        private static IList<Control> TabOrder()
        {
            return Elements().OfType<Control>().Where(c => c.CanFocus).Select((c, i) => new { c, i })
                .OrderBy(x => x.c.TabIndex).ThenBy(x => x.i).Select(x => x.c).ToList();
        }

        private static void MoveFocus(bool back)
        {
            var order = TabOrder();
            if (order.Count == 0) return;
            int at = order.IndexOf(FocusManager.Focused);
            int next = at < 0 ? (back ? order.Count - 1 : 0) : (at + (back ? order.Count - 1 : 1)) % order.Count;
            order[next].Focus();
        }

        // What the screen holds: each shown element that shows something (and is not sized 0), a line each.
        public static IEnumerable<string> Screen()
        {
            foreach (var e in Elements())
            {
                if (!e.IsShown || Transparent(e)) continue;
                var fe = (FrameworkElement)e;
                if (fe.Width == 0 || fe.Height == 0) continue;
                string what = Describe(e);
                if (what == null) continue;
                var c = e as Control;
                string flags = (c != null && !c.IsEnabled ? " [disabled]" : "") + (c != null && FocusManager.Focused == c ? " [focus]" : "");
                yield return e.GetType().Name + (string.IsNullOrEmpty(fe.Name) ? "" : " " + fe.Name) + ": " + what + flags;
            }
        }

        // Not seen: the element or one of its ancestors has Opacity 0 (an element's opacity applies to what it holds).
        private static bool Transparent(UIElement e)
        {
            for (; e != null; e = e.VisualParent)
                if (e.Opacity == 0) return true;
            return false;
        }

        private static string Describe(UIElement e)
        {
            string text = TextOf(e);
            if (text != null) return "\"" + text.Replace("\n", "\\n") + "\"";
            var image = e as Image;
            if (image != null && image.Source is Media.Imaging.BitmapImage && ((Media.Imaging.BitmapImage)image.Source).Opened)
                return "image " + ((Media.Imaging.BitmapImage)image.Source).UriSource;
            return null;
        }
    }
}
