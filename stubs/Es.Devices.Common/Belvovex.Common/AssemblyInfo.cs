// Stand-in for Belvovex.Common.AssemblyInfo of the maker's shared library (not shipped): the version
// of the program (the entry assembly) and the date it was built (the time its file was written).
using System;
using System.IO;
using System.Reflection;

namespace Belvovex.Common
{
    public static class AssemblyInfo
    {
        private static Assembly Entry => Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();

        public static Version Version => Entry.GetName().Version;

        public static DateTime DateTime => File.GetLastWriteTime(Entry.Location);
    }
}
