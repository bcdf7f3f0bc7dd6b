using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A set of the periodic algorithm of a group: the period of sending.
    /// </summary>
    public class GroupAlgoritmPeriodicSettings : NotifyPropertyChanged
    {
        public string Name { get; set; }

        private ushort _timeTransmit;
        public ushort TimeTransmit { get { return _timeTransmit; } set { _timeTransmit = value; OnPropertyChanged(nameof(TimeTransmit)); OnPropertyChanged(nameof(TimeTransmitString)); } }

        public string TimeTransmitString
        {
            get { return TimeTransmit.ToString(); }
            set { TimeTransmit = InputValueValidator.ConvertToUint16Valid(value, TimeTransmit); }
        }
    }
}
