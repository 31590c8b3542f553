// Stand-in of the browser page that holds the Silverlight plug-in: it loads the page's script, starts the program's
// App with InitParams, and plays the learner: clicks, drags, keys, waiting, and what the screen holds, as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Browser;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using LearningActivities;

namespace SilverlightHost
{
    public class Host
    {
        public App App { get; private set; }
        public UIElement Root { get { return App.RootVisual; } }

        // Starts an activity ("AdventureActivity.AdventureActivity") with a course folder and further InitParams.
        public static Host Start(string activity, string courseFolder, IDictionary<string, string> initParams = null)
        {
            var host = new Host();
            var parameters = new Dictionary<string, string>(initParams ?? new Dictionary<string, string>());
            parameters["activity"] = activity;
            string folder = Path.GetFullPath(courseFolder);
            host.App = new App();
            HtmlPage.Reset();
            var engine = HtmlPage.Window.Engine;
            engine.SetValue("courseUri", new Uri(folder + Path.DirectorySeparatorChar).AbsoluteUri);
            engine.SetValue("readCourseFile", new Func<string, string>(name => File.ReadAllText(Path.Combine(folder, name))));
            engine.SetValue("initParam", new Func<string, string>(key => parameters.TryGetValue(key, out var v) ? v : null));
            engine.Execute(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "page.js")));
            host.App.Start(parameters);
            return host;
        }

        // The element of that Name (a shown one first), else the first shown element showing that text.
        public UIElement Find(string nameOrText)
        {
            var named = Plugin.Elements().OfType<FrameworkElement>().Where(e => e.Name == nameOrText).ToList();
            UIElement found = named.FirstOrDefault(Plugin.IsShown) ?? named.FirstOrDefault();
            if (found != null) return found;
            var shown = Plugin.Elements().Where(Plugin.IsShown).ToList();
            found = shown.FirstOrDefault(e => Plugin.TextOf(e) == nameOrText)
                ?? shown.FirstOrDefault(e => Plugin.TextOf(e) != null && Plugin.TextOf(e).Contains(nameOrText));
            if (found == null) throw new ArgumentException("Nothing on the screen is called or shows \"" + nameOrText + "\".");
            return found;
        }

        public T Find<T>(string nameOrText) where T : UIElement { return (T)Find(nameOrText); }

        public void Click(string nameOrText)
        {
            var e = Find(nameOrText);
            var p = Plugin.Center(e);
            Plugin.MouseDown(e, p);
            Plugin.MouseUp(e, p);
        }

        // Presses on the element, moves the pointer to (x, y) in the page in a few steps, and lets go.
        public void Drag(string nameOrText, double x, double y)
        {
            var e = Find(nameOrText);
            var from = Plugin.Center(e);
            Plugin.MouseDown(e, from);
            for (int i = 1; i <= 5; i++)
                Plugin.MouseMove(e, new Point(from.X + (x - from.X) * i / 5, from.Y + (y - from.Y) * i / 5));
            Plugin.MouseUp(e, new Point(x, y));
        }

        // A key by its Silverlight name ("Tab", "Enter", "Up", "D1", "NumPad2"); a digit or letter alone stands for
        // its key; "Shift+" before it holds Shift.
        public void Key(string key)
        {
            var modifiers = ModifierKeys.None;
            if (key.StartsWith("Shift+", StringComparison.OrdinalIgnoreCase)) { modifiers = ModifierKeys.Shift; key = key.Substring(6); }
            if (key.Length == 1 && char.IsDigit(key[0])) key = "D" + key;
            Plugin.Key((Key)Enum.Parse(typeof(Key), key, true), modifiers);
        }

        public void Wait(double seconds) { Dispatcher.Advance(TimeSpan.FromSeconds(seconds)); }

        public string Show() { return string.Join(Environment.NewLine, Plugin.Screen()); }

        // Every pop-up and navigation the page was asked for.
        public IList<string> Opened { get { return HtmlPage.Opened; } }
    }
}
