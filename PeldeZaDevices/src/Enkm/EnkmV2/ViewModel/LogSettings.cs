/*
 * Holds two logging switches, one for PPP packets and one for IP packets over PPP, and each raises
 * a change event under its own name when set. The PPP switch has a separate full text for its tool
 * tip. The IP-over-PPP switch reuses its short description as its tool tip.
 */
using EnsCommon;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class LogSettings : NotifyPropertyChanged
    {
        private bool _enableLogPppPackets;
        public bool EnableLogPppPackets
        {
            get { return _enableLogPppPackets; }
            set
            {
                _enableLogPppPackets = value;
                OnPropertyChanged("EnableLogPppPackets");
            }
        }
        public string EnableLogPppPacketsDescription => Localization.EnableLogPppPacketsPropertyDescription;

        public string EnableLogPppPacketsToolTip => Localization.EnableLogPppPacketsPropertyFullDescription;

        private bool _enableLogIpPppPackets;
        public bool EnableLogIpPppPackets
        {
            get { return _enableLogIpPppPackets; }
            set
            {
                _enableLogIpPppPackets = value;
                OnPropertyChanged("EnableLogIpPppPackets");
            }
        }
        public string EnableLogIpPppPacketsDescription => Localization.EnableLogIpPppPacketsPropertyDescription;

        public string EnableLogIpPppPacketsToolTip => EnableLogIpPppPacketsDescription;
    }
}
