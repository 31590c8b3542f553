// Stand-in of Silverlight's bridge to the browser page (System.Windows.Browser): the page's window is a JavaScript
// engine (the Jint package) that runs the page's script; the program's scriptable objects are set on it as
// plugin.Content.<key>; pop-ups and navigation are recorded and printed, not opened.
using System.Collections.Generic;
using System.Linq;
using Jint;
using Jint.Native;

namespace System.Windows.Browser
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Event)]
    public sealed class ScriptableMemberAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ScriptableTypeAttribute : Attribute { }

    public class HtmlPopupWindowOptions
    {
        public int Left { get; set; }
        public int Top { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
    }

    public class ScriptObject
    {
        public virtual object Invoke(string name, params object[] args) { throw new NotSupportedException(); }
    }

    public class HtmlObject : ScriptObject { }

    public sealed class HtmlWindow : HtmlObject
    {
        internal HtmlWindow() { Engine = new Engine(); }

        // The page's script engine; the host loads the page's script into it.
        public Engine Engine { get; private set; }

        public object Eval(string code) { return Clr(Engine.Evaluate(code)); }

        public override object Invoke(string name, params object[] args) { return Clr(Engine.Invoke(name, args)); }

        public void Navigate(Uri navigateToUri) { Navigate(navigateToUri, "_self"); }

        public void Navigate(Uri navigateToUri, string target) { HtmlPage.Record("navigate " + target + " " + navigateToUri); }

        private static object Clr(JsValue v) { return v == null || v.IsUndefined() || v.IsNull() ? null : v.ToObject(); }
    }

    public sealed class HtmlElement : HtmlObject
    {
        internal HtmlElement(string id) { Id = id; }
        public string Id { get; private set; }
        public void Focus() { }
    }

    public static class HtmlPage
    {
        private static HtmlWindow window;
        private static readonly List<string> opened = new List<string>();

        public static HtmlWindow Window { get { if (window == null) Reset(); return window; } }
        public static HtmlElement Plugin { get; private set; }

        // Whether the browser lets the page open pop-ups: this page does.
        public static bool IsPopupWindowAllowed { get; private set; }

        // Every pop-up, navigation and message box, in order.
        public static IList<string> Opened { get { return opened; } }

        // A new page: a new script engine, nothing opened yet.
        public static void Reset()
        {
            window = new HtmlWindow();
            window.Engine.Execute("var plugin = { id: 'silverlightControl', Content: {} };");
            Plugin = new HtmlElement("silverlightControl");
            IsPopupWindowAllowed = true;
            opened.Clear();
        }

        public static void RegisterScriptableObject(string scriptKey, object instance)
        {
            var content = Window.Engine.Evaluate("plugin.Content").AsObject();
            content.Set(scriptKey, JsValue.FromObject(Window.Engine, instance));
        }

        public static HtmlWindow PopupWindow(Uri navigateToUri, string target, HtmlPopupWindowOptions options)
        {
            Record("popup " + target + " " + navigateToUri);
            return new HtmlWindow();
        }

        internal static void Record(string what)
        {
            opened.Add(what);
            Console.WriteLine("page: " + what);
        }
    }
}
