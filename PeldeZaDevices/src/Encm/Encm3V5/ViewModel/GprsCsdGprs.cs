/*
 * Holds four on/off options: one for the direct GSM channel, one for its link to RS-485, and two
 * for logging PPP traffic. Each flag raises its own change notice when set. There is no
 * constructor body or validation, so all four start false.
 */
using EnsCommon;


namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class GprsCsdGprs : NotifyPropertyChanged
    {
        #region Parameters
        private bool _directGSMDefault;     // (v.2.1.0A) 
        private bool _enableDirectGSMto485; // (v.1.1.19)
        private bool _enableLogPppPackets;  // (v2.05) - логирование пакетов PPP
        private bool _enableLogIPpppPackets;// (v2.05) - логирование IP-пакетов протокола ppp
        #endregion Parameters

        #region Constructor
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Setting this raises only its own notice; no other property here depends on these flags.
        /// </summary>
        public bool DirectGSMDefault
        {
            get { return _directGSMDefault; }
            set {
                _directGSMDefault = value;
                OnPropertyChanged("DirectGSMDefault");
            }
        }
        /// <summary>
        /// Same pattern as above: store the flag, then announce it under its own name.
        /// </summary>
        public bool EnableDirectGSMto485
        {
            get { return _enableDirectGSMto485; }
            set {
                _enableDirectGSMto485 = value;
                OnPropertyChanged("EnableDirectGSMto485");
            }
        }
        public bool EnableLogPppPackets
        {
            get { return _enableLogPppPackets; }
            set {
                _enableLogPppPackets = value;
                OnPropertyChanged("EnableLogPppPackets");
            }
        }
        public bool EnableLogIPpppPackets
        {
            get { return _enableLogIPpppPackets; }
            set {
                _enableLogIPpppPackets = value;
                OnPropertyChanged("EnableLogIPpppPackets");
            }
        }

        #endregion Properties
    }
}
