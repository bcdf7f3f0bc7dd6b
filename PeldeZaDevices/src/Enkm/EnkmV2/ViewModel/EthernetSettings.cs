/*
 * Groups the device's own IP address, which raises a change event when replaced, with the
 * ClientsSettings and Iec104Settings objects. Those two are plain auto properties, so replacing
 * one raises no event.
 */
using EnsCommon;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EthernetSettings : NotifyPropertyChanged
    {
        private IpAddress2 _myIP;
        public IpAddress2 MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                OnPropertyChanged("MyIP");
            }
        }
        public string MyIPDescription => Localization.IpAddress;

        public string MyIPToolTip => MyIPDescription;

        public ClientsSettings ClientsSettings { get; set; }
        public Iec104Settings Iec104Settings { get; set; }
    }
}
