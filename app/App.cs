using System;
using System.Windows;

namespace LearningActivities
{
    // The start: the Silverlight application whose Startup shows the activity that the InitParams name
    // (activity=<namespace.class>).
    public class App : Application
    {
        public App()
        {
            this.Startup += this.Application_Startup;
        }

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            this.RootVisual = (UIElement)Activator.CreateInstance(typeof(App).Assembly.GetType(e.InitParams["activity"], true));
        }
    }
}
