/*
 * Holds four flags for the direct GSM link and PPP packet logging as bindable properties. Each
 * flag starts false and raises a change notification under its own name when set. None of them
 * touch a parent view model or a command list, and the parameterless constructor sets nothing
 * further.
 */
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5GprsCsdGprs : NotifyPropertyChanged
    {
        public Encm3V5GprsCsdGprs()
        {
        }

        private bool _directGSMDefault = false;
        public bool DirectGSMDefault
        {
            get { return _directGSMDefault; }
            set
            {
                _directGSMDefault = value;
                OnPropertyChanged("DirectGSMDefault");
            }
        }

        private bool _enableDirectGSMto485 = false;
        public bool EnableDirectGSMto485
        {
            get { return _enableDirectGSMto485; }
            set
            {
                _enableDirectGSMto485 = value;
                OnPropertyChanged("EnableDirectGSMto485");
            }
        }

        private bool _enableLogPppPackets = false;
        public bool EnableLogPppPackets
        {
            get { return _enableLogPppPackets; }
            set
            {
                _enableLogPppPackets = value;
                OnPropertyChanged("EnableLogPppPackets");
            }
        }

        private bool _enableLogIPpppPackets = false;
        public bool EnableLogIPpppPackets
        {
            get { return _enableLogIPpppPackets; }
            set
            {
                _enableLogIPpppPackets = value;
                OnPropertyChanged("EnableLogIPpppPackets");
            }
        }
    }
}
