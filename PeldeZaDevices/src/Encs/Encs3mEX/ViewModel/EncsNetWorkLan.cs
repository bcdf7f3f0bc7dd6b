/*
 * Models the editable settings of one device LAN interface, and a collection of such interfaces.
 * Each EncsNetWorkLan carries address, mask, gateway, DHCP and NetBIOS settings, with label and
 * tooltip texts mostly taken from Localization. It also keeps the owning Encs3mEXViewModel given
 * to its constructor. The NetBIOS settings form a small chain: two derived enable flags are
 * computed from EnableNetBiosName and DefaultNetBiosName, so those setters raise notifications for
 * the flags too. EncsNetWorkLans starts with an empty observable collection and forwards
 * UpdateVersion to every interface in it.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    public class EncsNetWorkLan : NotifyPropertyChanged
    {
        public Encs3mEXViewModel _parentViewModel { get; set; }

        public string Name { get; set; }

        public string MyIpDescription
        {
            get { return Localization.IpAddress; }
        }
        public string MyIpToolTip
        {
            get { return MyIpDescription; }
        }

        private IP_adr _myIP;
        /// <summary>
        /// Replacing the IP_adr value raises only MyIP; the address, mask and gateway setters
        /// notify nothing else.
        /// </summary>
        public IP_adr MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                OnPropertyChanged("MyIP");
            }
        }

        public string SubnetDescription
        {
            get { return Localization.SubnetMask; }
        }
        public string SubnetToolTip
        {
            get { return SubnetDescription; }
        }
        private IP_adr _subnet;
        public IP_adr Subnet
        {
            get { return _subnet; }
            set
            {
                _subnet = value;
                OnPropertyChanged("Subnet");
            }
        }

        /// <summary>
        /// This label is a literal rather than a Localization text.
        /// </summary>
        public string GatewayDescription
        {
            get { return "Gateway"; }
        }
        public string GatewayToolTip
        {
            get { return GatewayDescription; }
        }
        private IP_adr _gateway;
        public IP_adr Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }

        public string EnableDhcpDescription
        {
            get { return Localization.EnableDhcp; }
        }
        public string EnableDhcpToolTip
        {
            get { return EnableDhcpDescription; }
        }
        private bool _enableDHCP;
        public bool EnableDHCP
        {
            get { return _enableDHCP; }
            set
            {
                _enableDHCP = value;
                OnPropertyChanged("EnableDHCP");
            }
        }
        

        public string EnableNetBiosNameDescription
        {
            get { return Localization.EnableNetBiosName; }
        }
        public string EnableNetBiosNameToolTip
        {
            get { return EnableNetBiosNameDescription; }
        }
        private bool _enableNetBiosName;
        /// <summary>
        /// Both derived flags below depend on this value, so the setter also raises
        /// DefaultNetBiosNameEnable and NetBiosNameEnable; without those calls the dependent
        /// controls would keep their old enabled state.
        /// </summary>
        public bool EnableNetBiosName
        {
            get { return _enableNetBiosName; }
            set
            {
                _enableNetBiosName = value;
                OnPropertyChanged("EnableNetBiosName");
                OnPropertyChanged("DefaultNetBiosNameEnable");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }

        public string DefaultNetBiosNameDescription
        {
            get { return Localization.Default; }
        }
        public string DefaultNetBiosNameToolTip
        {
            get { return Localization.DefaultNetBiosNamePropertyFullDescription; }
        }
        /// <summary>
        /// The default-name choice is offered only while NetBIOS naming is switched on.
        /// </summary>
        public bool DefaultNetBiosNameEnable
        {
            get { return EnableNetBiosName; }
        }

        private bool _defaultNetBiosName;
        /// <summary>
        /// The setter raises NetBiosNameEnable because that flag reads this value.
        /// </summary>
        public bool DefaultNetBiosName
        {
            get { return _defaultNetBiosName; }
            set
            {
                _defaultNetBiosName = value;
                OnPropertyChanged("DefaultNetBiosName");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }

        public string NetBiosNameDescription
        {
            get { return Localization.NetBiosName; }
        }
        public string NetBiosNameToolTip
        {
            get { return NetBiosNameDescription; }
        }
        /// <summary>
        /// True only when NetBIOS naming is on and the default name is off. Enabled true with
        /// default false gives true; default true gives false; enabled false gives false whatever
        /// the default is.
        /// </summary>
        public bool NetBiosNameEnable
        {
            get { return EnableNetBiosName && !DefaultNetBiosName; }
        }
        
        private string _netBiosName;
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
        /// Stores the owning view model as given, with no null check.
        /// </summary>
        public EncsNetWorkLan(Encs3mEXViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }
        public void UpdateVersion()
        {
            
        }
    }

    public class EncsNetWorkLans : NotifyPropertyChanged
    {
        private Encs3mEXViewModel _viewModel { get; set; }
        public ObservableCollection<EncsNetWorkLan> ListNetWorkLans { get; set; }

        public EncsNetWorkLans(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListNetWorkLans = new ObservableCollection<EncsNetWorkLan>();
        }
        public void UpdateVersion()
        {
            // Walks the collection in order and calls UpdateVersion on each interface; with an
            // empty collection nothing happens.
            foreach (EncsNetWorkLan item in ListNetWorkLans)
            {
                item.UpdateVersion();
            }
        }
    }
}
