// Stand-in of Silverlight's Application (System.Windows): the start (Startup with InitParams, RootVisual), the
// plug-in's content area, and the program's packed resources (LoadComponent, GetResourceStream).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Resources;
using System.Windows.Threading;

namespace System.Windows
{
    public class StartupEventArgs : EventArgs
    {
        public IDictionary<string, string> InitParams { get; internal set; }
    }

    public delegate void StartupEventHandler(object sender, StartupEventArgs e);

    public class Application
    {
        private UIElement rootVisual;

        public Application()
        {
            Current = this;
            Dispatcher.Reset();
            FocusManager.Focused = null;
            UIElement.Captured = null;
            Interop.Plugin.Hovered.Clear();
            Keyboard.Modifiers = ModifierKeys.None;
            Host = new SilverlightHost();
            Resources = new ResourceDictionary();
        }

        public static Application Current { get; private set; }
        public SilverlightHost Host { get; private set; }
        public ResourceDictionary Resources { get; set; }
        public event StartupEventHandler Startup;

        public UIElement RootVisual
        {
            get { return rootVisual; }
            set
            {
                if (rootVisual != null) throw new InvalidOperationException("RootVisual is already set.");
                rootVisual = value;
            }
        }

        // What the plug-in does when the page has loaded the program: Startup with the page's InitParams, then
        // Loaded through the root visual's tree.
        public void Start(IDictionary<string, string> initParams)
        {
            if (Startup != null) Startup(this, new StartupEventArgs { InitParams = initParams });
            if (rootVisual != null) FrameworkElement.RaiseLoaded(rootVisual);
            Dispatcher.Run();
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var text = ReadResource(component.GetType().Assembly, resourceLocator);
            if (text == null) throw new ArgumentException("No resource " + resourceLocator);
            using (var reader = new StreamReader(text)) Markup.XamlReader.LoadComponent(component, reader.ReadToEnd(), resourceLocator);
        }

        public static StreamResourceInfo GetResourceStream(Uri uriResource)
        {
            var s = ReadResource(null, uriResource);
            return s == null ? null : new StreamResourceInfo(s, null);
        }

        // A packed resource, by its name as "/assembly;component/path" (the leading '/' left out of its logical name).
        internal static Stream ReadResource(Assembly preferred, Uri uri)
        {
            string name = uri.OriginalString.TrimStart('/');
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).ToList();
            if (preferred != null) assemblies.Insert(0, preferred);
            foreach (var a in assemblies)
            {
                var match = a.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
                if (match != null) return a.GetManifestResourceStream(match);
            }
            return null;
        }
    }
}

namespace System.Windows.Resources
{
    public class StreamResourceInfo
    {
        public StreamResourceInfo(Stream stream, string contentType) { Stream = stream; ContentType = contentType; }
        public Stream Stream { get; private set; }
        public string ContentType { get; private set; }
    }
}

namespace System.Windows.Interop
{
    public sealed class SilverlightHost
    {
        public SilverlightHost() { Content = new Content(); }
        public Content Content { get; private set; }
        public Uri Source { get; internal set; }
    }

    // The plug-in's area in the page: its size, and full screen, where it takes the screen's size.
    public sealed class Content
    {
        internal static readonly Size Screen = new Size(1280, 1024);
        private bool fullScreen;
        private Size page;
        /// <summary>
        /// The plug-in area is a fixed 800 by 600 that any code may set, and full screen takes the
        /// fixed Screen size. In Silverlight, ActualWidth and ActualHeight are read-only and report
        /// the plug-in's real size and the real screen's size.
        /// </summary>
        public Content() { ActualWidth = 800; ActualHeight = 600; }
        public double ActualWidth { get; set; }
        public double ActualHeight { get; set; }
        public bool IsFullScreen
        {
            get { return fullScreen; }
            // Any code may switch full screen here, while Silverlight honours the change only
            // during a user-initiated input event.
            set
            {
                if (fullScreen == value) return;
                fullScreen = value;
                if (value) page = new Size(ActualWidth, ActualHeight);
                ActualWidth = value ? Screen.Width : page.Width;
                ActualHeight = value ? Screen.Height : page.Height;
                if (FullScreenChanged != null) FullScreenChanged(this, EventArgs.Empty);
            }
        }
        public event EventHandler FullScreenChanged;
    }
}
