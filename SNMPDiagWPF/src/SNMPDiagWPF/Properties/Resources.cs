using System.Drawing;

namespace SNMPDiagWPF.Properties
{
    /// <summary>
    /// The images of the diagnostics, embedded from Resources/*.bmp.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap GSMLEVEL_0 => Load("GSMLEVEL_0");
        internal static Bitmap GSMLEVEL_1 => Load("GSMLEVEL_1");
        internal static Bitmap GSMLEVEL_2 => Load("GSMLEVEL_2");
        internal static Bitmap GSMLEVEL_3 => Load("GSMLEVEL_3");
        internal static Bitmap GSMLEVEL_4 => Load("GSMLEVEL_4");
        internal static Bitmap arrow_refresh => Load("arrow_refresh");
        internal static Bitmap Error => Load("Error");
        internal static Bitmap Warning => Load("Warning");
        internal static Bitmap Information => Load("Information");

        private static Bitmap Load(string name)
        {
            using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("SNMPDiagWPF.Resources." + name + ".bmp"))
                return new Bitmap(stream);
        }
    }
}
