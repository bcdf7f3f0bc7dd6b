/*
 * Gathers the Ethernet-side settings: the device's own IP address, plus the client port-range and
 * IEC 104 settings objects, which are exposed as plain settable references.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2EthernetSettings : NotifyPropertyChanged
    {
        #region MyIP

        private IP_adr _myIP;

        public IP_adr MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                OnPropertyChanged("MyIP");
            }
        }
        public string MyIPDescription { get { return Localization.IpAddress; } }
        public string MyIPToolTip { get { return MyIPDescription; } }
        #endregion
        public EnkmV2ClientsSettings ClientsSettings { get; set; }

        public EnkmV2Iec104Settings Iec104Settings { get; set; }

    }
}
