/*
 * One entry in a trap's sequence list: a byte count and a seconds value, each with display text.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class SnmpTrapSequence : NotifyPropertyChanged
    {
        private byte _count;

        public byte Count
        {
            get => _count;

            set
            {
                // Values of 45 and above are reset to 0, not capped. For example, 44 stays 44,
                // while 45 or 200 store 0.
                _count = (value < 45) ? value : (byte)0;
            }
        }

        public string CountDescription { get => "Count"; }
        public string CountToolTip { get => CountDescription; }

        public ushort Seconds { get; set; }

        public string SecondsDescription { get => "Seconds"; }
        public string SecondsToolTip { get => SecondsDescription; }
    }
}
