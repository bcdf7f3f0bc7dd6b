// Stand-in for EnsCommon.LogService of the maker's shared library (not shipped): appends a text to
// a log file, making the file's folder when it is missing.
using System;
using System.IO;

namespace EnsCommon
{
    public static class LogService
    {
        private static readonly object Sync = new object();

        public static void Write(string path, string text)
        {
            lock (Sync)
            {
                var folder = Path.GetDirectoryName(Path.GetFullPath(path));
                if (!string.IsNullOrEmpty(folder))
                    Directory.CreateDirectory(folder);
                File.AppendAllText(path, text + Environment.NewLine);
            }
        }
    }
}
