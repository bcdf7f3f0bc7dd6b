/*
 * Holds one wired interface's settings: address, mask, gateway, DHCP, NetBIOS naming and a nested
 * UDP/SNMP block. Changing the address, either as an object or as text, raises both notices. It
 * then asks the owning view model's channel addressing to refresh its polling channels. The
 * NetBIOS flags drive two derived enable states, which the setters re-announce whenever an input
 * changes. The constructor stores the view model and builds the UDP/SNMP settings from it.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class NetWorkLan : NotifyPropertyChanged
    {
        private IpAddress2 _myIP;
        private IpAddress2 _subnet;
        private IpAddress2 _gateway;
        private bool _enableDHCP;
        private bool _enableNetBiosName;
        private bool _defaultNetBiosName;
        private string _netBiosName;
        /// <summary>
        /// Public and settable. UpdateIp and the UDP/SNMP availability check both read it, so it
        /// must be non-null before the address changes.
        /// </summary>
        public Encm3V5ViewModel _viewModel { get; set; }

        public string Name { get; set; }
        public string MyIpDescription => PeldeZa.Properties.Localization.IpAddress;
        public string MyIpToolTip => MyIpDescription;
        public IpAddress2 MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                UpdateIp();
            }
        }
        public string MyIpText
        {
            // Reads through MyIP, so MyIP must be set first or this getter throws a
            // NullReferenceException.
            get { return MyIP.IPstring; }
            set
            {
                // Changes the existing address object in place rather than replacing it, then runs
                // the same refresh as the MyIP setter.
                MyIP.IPstring = value;
                UpdateIp();
            }
        }
        private void UpdateIp()
        {
            OnPropertyChanged("MyIP");
            OnPropertyChanged("MyIpText");
            // Polling channels are recomputed after each address change, whichever property made
            // it.
            _viewModel.ChannelsAdressing.UpdatePollingChannels();
        }

        public string SubnetDescription => PeldeZa.Properties.Localization.SubnetMask;
        public string SubnetToolTip => SubnetDescription;
        public IpAddress2 Subnet
        {
            get { return _subnet; }
            set
            {
                _subnet = value;
                OnPropertyChanged("Subnet");
            }
        }

        public string GatewayDescription => "Gateway";
        public string GatewayToolTip => GatewayDescription;
        public IpAddress2 Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }
        
        public string EnableDhcpDescription => PeldeZa.Properties.Localization.EnableDhcp;
        public string EnableDhcpToolTip => EnableDhcpDescription;
        public bool EnableDHCP
        {
            get { return _enableDHCP; }
            set
            {
                _enableDHCP = value;
                OnPropertyChanged("EnableDHCP");
            }
        }
        
        public string EnableNetBiosNameDescription => PeldeZa.Properties.Localization.EnableNetBiosName;
        public string EnableNetBiosNameToolTip => EnableNetBiosNameDescription;
        public bool EnableNetBiosName
        {
            get { return _enableNetBiosName; }
            set
            {
                _enableNetBiosName = value;
                OnPropertyChanged("EnableNetBiosName");
                // Both derived enable states depend on this flag, so their notices go out with it.
                OnPropertyChanged("DefaultNetBiosNameEnable");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }

        public string DefaultNetBiosNameDescription => PeldeZa.Properties.Localization.Default;
        public string DefaultNetBiosNameToolTip => Localization.DefaultNetBiosNamePropertyFullDescription;
        /// <summary>
        /// Mirrors EnableNetBiosName: the default-name checkbox is only usable while names are on.
        /// </summary>
        public bool DefaultNetBiosNameEnable => EnableNetBiosName;
        public bool DefaultNetBiosName
        {
            get { return _defaultNetBiosName; }
            set
            {
                _defaultNetBiosName = value;
                OnPropertyChanged("DefaultNetBiosName");
                // The custom-name enable state depends on this flag, so its notice is raised here
                // too.
                OnPropertyChanged("NetBiosNameEnable");
            }
        }
        
        public string NetBiosNameDescription => PeldeZa.Properties.Localization.NetBiosName;
        public string NetBiosNameToolTip => NetBiosNameDescription;
        /// <summary>
        /// The custom name is editable only when names are on and the default is off. Names on with
        /// the default gives false; names on without it gives true.
        /// </summary>
        public bool NetBiosNameEnable => EnableNetBiosName && !DefaultNetBiosName;
        public string NetBiosName
        {
            get { return _netBiosName; }
            set
            {
                _netBiosName = value;
                OnPropertyChanged("NetBiosName");
            }
        }

        /// <summary>
        /// Asks Encm3V5Features, passing the view model, whether this device offers the UDP/SNMP
        /// block.
        /// </summary>
        public bool UdpSnmpSettingsIsAvailable => Encm3V5Features.NetWork_UdpSnmp_IsSupport(_viewModel);
        public UdpSnmp UdpSnmpSettings { get; set; }

        public NetWorkLan(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            UdpSnmpSettings = new UdpSnmp(viewModel);
        }

        public void UpdateVersion()
        {

        }
    }
}
