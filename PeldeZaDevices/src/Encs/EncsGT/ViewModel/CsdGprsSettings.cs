/*
 * Four independent on/off flags for CSD/GPRS handling. Each setter stores its value and raises
 * change for that property alone, with no checks or links between the flags. ModemSettings exposes
 * an instance as csdGprsSettings.
 */
using EnsCommon;

namespace PeldeZa.Devices.Encs.EncsGT.ViewModel
{
    public class CsdGprsSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// The two direct GSM-to-485 flags are stored separately; setting one never changes the
        /// other.
        /// </summary>
        bool _directGSMto485With0506;
        bool _enableDirectGSMto485;
        bool _enableLogPppPackets;
        bool _enableLogIPpppPackets;

        public bool DirectGSMto485With0506
        {
            get { return _directGSMto485With0506; }
            set { _directGSMto485With0506 = value; OnPropertyChanged("DirectGSMto485With0506"); }
        }

        public bool EnableDirectGSMto485
        {
            get { return _enableDirectGSMto485; }
            set { _enableDirectGSMto485 = value; OnPropertyChanged("EnableDirectGSMto485"); }
        }

        public bool EnableLogPppPackets
        {
            get { return _enableLogPppPackets; }
            set { _enableLogPppPackets = value; OnPropertyChanged("EnableLogPppPackets"); }
        }

        public bool EnableLogIPpppPackets
        {
            get { return _enableLogIPpppPackets; }
            set { _enableLogIPpppPackets = value; OnPropertyChanged("EnableLogIPpppPackets"); }
        }

    }
}
