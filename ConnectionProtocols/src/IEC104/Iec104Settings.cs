/*
 * Holds the IEC 104 link parameters k and w and the t1 to t3 timeouts in seconds, along with a
 * localized one-line summary. The setters cap k and w at 255 and the timeouts at 65535 but set no
 * lower bound, and each setter raises change notification for Header only. The constructors store
 * values as given. IEC104 multiplies each timeout by 1000 to get timer milliseconds, so t1 15
 * gives 15000.
 */
using Connection.Properties;

namespace Connection.Protocols.IEC104
{
    public class Iec104Settings : NotifyPropertyChanged
    {
        private int _k = 12;
        /// <summary>
        /// W is how many received I-frames IEC104 lets go unacknowledged before it sends an S-frame
        /// at once; the field defaults match the parameterless constructor.
        /// </summary>
        private int _w = 8;
        private int _t1 = 15;
        private int _t2 = 10;
        private int _t3 = 20;

        public int K
        {
            get => _k;
            set
            {
                if (value > 0xFF)
                {
                    _k = 0xFF;
                }
                else
                {
                    _k = value;
                }
                OnPropertyChanged("Header");
            }
        }
        public int W
        {
            get => _w;
            set
            {
                if (value > 0xFF)
                {
                    _w = 0xFF;
                }
                else
                {
                    _w = value;
                }
                OnPropertyChanged("Header");
            }
        }

        public int T1
        {
            get => _t1;
            set
            {
                if (value > 0xFFFF)
                {
                    _t1 = 0xFFFF;
                }
                else
                {
                    _t1 = value;
                }
                OnPropertyChanged("Header");
            }
        }

        public int T2
        {
            get => _t2;
            set
            {
                if (value > 0xFFFF)
                {
                    _t2 = 0xFFFF;
                }
                else
                {
                    _t2 = value;
                }
                OnPropertyChanged("Header");
            }
        }
        public int T3
        {
            get => _t3;
            set
            {
                if (value > 0xFFFF)
                {
                    _t3 = 0xFFFF;
                }
                else
                {
                    _t3 = value;
                }
                OnPropertyChanged("Header");
            }
        }

        /// <summary>
        /// With the defaults this reads as the localized title followed by k - 12, w - 8, t1 - 15,
        /// t2 - 10, t3 - 20.
        /// </summary>
        public string Header
        {
            get => $"{Localization.Iec104Settings}: k - {K}, w - {W}, t1 - {T1}, t2 - {T2}, t3 - {T3}";
        }

        public Iec104Settings(int k, int w, int t1, int t2, int t3)
        {
            _k = k;
            _w = w;
            _t1 = t1;
            _t2 = t2;
            _t3 = t3;
        }

        public Iec104Settings() : this(12, 8, 15, 10, 20)
        {

        }
    }
}
