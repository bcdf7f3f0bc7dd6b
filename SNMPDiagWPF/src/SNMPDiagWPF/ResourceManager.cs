/*
 * Loads embedded bitmaps into WPF image sources with white made transparent, and maps a numeric
 * signal level to an index and a color. GetSignalIndex returns 0 to 3, and that value feeds
 * GetColor. The static arrays are built once, when the class is first used, while RefreshImage
 * builds a new source on every read.
 */
using System.Drawing;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace SNMPDiagWPF
{
    static class ResourceManager
    {
        static public BitmapSource[] GSMLVL = new[]
        {
             GetBitmapSource(Properties.Resources.GSMLEVEL_0,Color.White),
             GetBitmapSource(Properties.Resources.GSMLEVEL_1,Color.White),
             GetBitmapSource(Properties.Resources.GSMLEVEL_2,Color.White),
             GetBitmapSource(Properties.Resources.GSMLEVEL_3,Color.White),
             GetBitmapSource(Properties.Resources.GSMLEVEL_4,Color.White)
        };
        static public BitmapSource RefreshImage
        {
            get
            {
                return GetBitmapSource(Properties.Resources.arrow_refresh, Color.White);
            }
        }
        static public BitmapSource[] ExceptionTypeIcon = new[]
        {
            GetBitmapSource(Properties.Resources.Error,Color.White),
            GetBitmapSource(Properties.Resources.Warning,Color.White),
            GetBitmapSource(Properties.Resources.Information,Color.White),
            
        };
        public static BitmapSource GetBitmapSource(Bitmap bitmap, Color color)
        {
            // This changes the bitmap that was passed in, not a copy of it.
            bitmap.MakeTransparent(color);
            return Imaging.CreateBitmapSourceFromHBitmap(
                bitmap.GetHbitmap(),
                System.IntPtr.Zero,
                System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }
        /// <summary>
        /// Example: a level of 30 gives 1 (Orange), and 0 gives 3 (White). Negative values, and
        /// values between 25 and 26 or between 35 and 36 such as 25.5, match no range and end at
        /// the final return 3.
        /// </summary>
        public static int GetSignalIndex(double level)
        {
            if (level == 0)
                return 3;

            if (level > 0 && level <= 25)
            {
                return 2;
            }

            if (level >= 26 && level <= 35)
                return 1;

            if (level >= 36)
                return 0;

            return 3;
        }
        /// <summary>
        /// Any index outside 0 to 2, including the 3 returned by GetSignalIndex, gives White.
        /// </summary>
        public static Color GetColor(int signalIndex)
        {
            switch (signalIndex)
            {
                case 0: return Color.LimeGreen;
                case 1: return Color.Orange;
                case 2: return Color.Red;
                default: return Color.White;
            }
        }
    }
}
