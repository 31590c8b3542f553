using System.Collections.Generic;
using System.IO;
using SilverlightHost;
using Xunit;

// The activities share the one plug-in's state (the application, the clock, the page), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LearningActivities.Tests
{
    // Starts an activity with a course of stubs/course/, as the host does.
    public static class Courses
    {
        public static string Folder(string course)
        {
            // Walks up from the test binaries to the first folder that holds stubs/course. If no
            // ancestor has one, dir becomes null and the loop throws NullReferenceException.
            var dir = new DirectoryInfo(System.AppContext.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "course"))) dir = dir.Parent;
            return Path.Combine(dir.FullName, "stubs", "course", course);
        }

        public static Host Start(string activity, string course, Dictionary<string, string> initParams = null)
        {
            return Host.Start(activity, Folder(course), initParams);
        }

        // A copy of the course's files in which one file holds the given text; its folder.
        public static string CopyWith(string course, string file, string text)
        {
            // The folder is fixed per course, so a later copy of the same course reuses it, and
            // files left there by earlier tests stay.
            string folder = Path.Combine(Path.GetTempPath(), "course-" + course);
            Directory.CreateDirectory(folder);
            foreach (string each in Directory.GetFiles(Folder(course)))
                File.Copy(each, Path.Combine(folder, Path.GetFileName(each)), true);
            // Written after the copy, so the given text replaces the course's own file.
            File.WriteAllText(Path.Combine(folder, file), text);
            return folder;
        }
    }
}
