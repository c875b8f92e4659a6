// Small working replacement for the StandaloneFileBrowser plug-in (namespace SFB): instead of a native dialog, it
// prints its title and folder and reads the chosen path from standard input, absolute or relative to that folder.
// An empty line cancels.
using System;
using System.IO;

namespace SFB
{
    // The dialog reads any path, so the filters are not kept.
    public struct ExtensionFilter
    {
        public ExtensionFilter(string filterName, params string[] filterExtensions) { }
    }

    public static class StandaloneFileBrowser
    {
        public static string[] OpenFilePanel(string title, string directory, ExtensionFilter[] extensions, bool multiselect)
        {
            string path = Ask(title, directory);
            return path == "" ? new string[0] : new[] { path };
        }

        public static string[] OpenFilePanel(string title, string directory, string extension, bool multiselect)
        {
            return OpenFilePanel(title, directory, new[] { new ExtensionFilter("", extension) }, multiselect);
        }

        public static string SaveFilePanel(string title, string directory, string defaultName, string extension)
        {
            string path = Ask(title, directory);
            return path == "" || path.EndsWith("." + extension) ? path : path + "." + extension;
        }

        static string Ask(string title, string directory)
        {
            Console.WriteLine(title + " (" + directory + ")");
            string answer = (Console.In.ReadLine() ?? "").Trim();
            return answer == "" ? "" : Path.Combine(directory, answer);
        }
    }
}
