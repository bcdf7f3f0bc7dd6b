/*
 * Holds the LAN-side settings: the port range given to client connections, and the addressing and
 * NetBIOS options of each network interface, collected in an observable list. The NetBIOS flags
 * are linked. The default-name checkbox is editable only while NetBIOS is enabled, and the custom
 * name only while NetBIOS is enabled and the default name is off. Each flag's setter therefore
 * also raises the notices of the enable properties derived from it. UpdateVersion on the
 * collection forwards to every LAN entry.
 */
using System.Collections.ObjectModel;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    public class Encm3V5ClientsSettings : NotifyPropertyChanged
    {
        /// <summary>
        /// A shared caption for the range as a whole; the start and end bounds each have their own
        /// label.
        /// </summary>
        public string EphemeralPortDescription { get { return Localization.RangeOfPortsForClients; } }

        private ushort _ephemeralPortStart;
        public ushort EphemeralPortStart
        {
            get { return _ephemeralPortStart; }
            set
            {
                _ephemeralPortStart = value;
                this.OnPropertyChanged("EphemeralPortStart");
                this.OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartString
        {
            get { return EphemeralPortStart.ToString(); }
            set
            {
                // The text goes through the EphemeralPortStart setter, so both the typed and text
                // notices fire, with the ushort range of 0 to 65535.
                EphemeralPortStart = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid( value, EphemeralPortStart);
                this.OnPropertyChanged("EphemeralPortStartString");
            }
        }
        public string EphemeralPortStartDescription { get { return Localization.StartPortRangeForClients; } }
        public string EphemeralPortStartToolTip { get { return EphemeralPortStartDescription; } }

        /// <summary>
        /// The start and end bounds are stored independently; neither setter compares its value
        /// with the other.
        /// </summary>
        private ushort _ephemeralPortEnd;
        public ushort EphemeralPortEnd
        {
            get { return _ephemeralPortEnd; }
            set
            {
                _ephemeralPortEnd = value;
                this.OnPropertyChanged("EphemeralPortEnd");
                this.OnPropertyChanged("EphemeralPortEndString");
            }
        }
        public string EphemeralPortEndString
        {
            get { return EphemeralPortEnd.ToString(); }
            set
            {
                EphemeralPortEnd = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, EphemeralPortEnd);
                this.OnPropertyChanged("EphemeralPortEndString");
            }
        }
        /// <summary>
        /// Returns the end-of-range label, and the tooltip below repeats it.
        /// </summary>
        public string EphemeralPortМDescription { get { return Localization.EndPortRangeForClients; } }
        public string EphemeralPortМToolTip { get { return EphemeralPortМDescription; } }

        public void UpdateVersion()
        {
        }
    }

    public class Encm3V5NetWorkLan : NotifyPropertyChanged
    {
        public Encm3V5ViewModel _parentViewModel { get; set; }

        public string Name { get; set; }

        private IP_adr _myIP;
        public string MyIpDescription { get { return Localization.IpAddress; } }
        public string MyIpToolTip { get { return MyIpDescription; } }
        public IP_adr MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                OnPropertyChanged("MyIP");
            }
        }

        private IP_adr _subnet;
        public string SubnetDescription { get { return Localization.SubnetMask; } }
        public string SubnetToolTip { get { return SubnetDescription; } }
        public IP_adr Subnet
        {
            get { return _subnet; }
            set
            {
                _subnet = value;
                this.OnPropertyChanged("Subnet");
            }
        }

        private IP_adr _gateway;
        /// <summary>
        /// A literal caption that is not localized, unlike the other labels in this class.
        /// </summary>
        public string GatewayDescription { get { return "Gateway"; } }
        public string GatewayToolTip { get { return GatewayDescription; } }
        public IP_adr Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                this.OnPropertyChanged("Gateway");
            }
        }

        private bool _enableDHCP;
        public string EnableDhcpDescription { get { return Localization.EnableDhcp; } }
        public string EnableDhcpToolTip { get { return EnableDhcpDescription; } }
        public bool EnableDHCP
        {
            get { return _enableDHCP; }
            set
            {
                _enableDHCP = value;
                this.OnPropertyChanged("EnableDHCP");
            }
        }

        private bool _enableNetBiosName;
        public string EnableNetBiosNameDescription { get { return Localization.EnableNetBiosName; } }
        public string EnableNetBiosNameToolTip { get { return EnableNetBiosNameDescription; } }
        public bool EnableNetBiosName
        {
            get { return _enableNetBiosName; }
            set
            {
                _enableNetBiosName = value;
                this.OnPropertyChanged("EnableNetBiosName");
                // DefaultNetBiosNameEnable and NetBiosNameEnable are computed from this flag, so
                // their notices are raised here; without them, bound controls would keep their old
                // enabled state.
                this.OnPropertyChanged("DefaultNetBiosNameEnable");
                this.OnPropertyChanged("NetBiosNameEnable");
            }
        }

        private bool _defaultNetBiosName;
        public string DefaultNetBiosNameDescription { get { return Localization.Default; } }
        public string DefaultNetBiosNameToolTip { get { return Localization.DefaultNetBiosNamePropertyFullDescription; } }
        /// <summary>
        /// The default-name checkbox is enabled exactly when NetBIOS is enabled.
        /// </summary>
        public bool DefaultNetBiosNameEnable { get { return this.EnableNetBiosName; } }
        public bool DefaultNetBiosName
        {
            get { return _defaultNetBiosName; }
            set
            {
                _defaultNetBiosName = value;
                this.OnPropertyChanged("DefaultNetBiosName");
                // Only NetBiosNameEnable depends on this flag, so it is the one derived notice
                // raised here.
                this.OnPropertyChanged("NetBiosNameEnable");
            }
        }

        private string _netBiosName;
        public string NetBiosNameDescription { get { return Localization.NetBiosName; } }
        public string NetBiosNameToolTip { get { return NetBiosNameDescription; } }
        /// <summary>
        /// True only when NetBIOS is on and the default name is off. With EnableNetBiosName true
        /// and DefaultNetBiosName true the result is false; with true and false it is true.
        /// </summary>
        public bool NetBiosNameEnable { get { return this.EnableNetBiosName && ! this.DefaultNetBiosName; } }
        public string NetBiosName
        {
            get { return _netBiosName; }
            set
            {
                _netBiosName = value;
                this.OnPropertyChanged("NetBiosName");
            }
        }
        /// <summary>
        /// Keeps a reference to the owning view model in _parentViewModel. No property is
        /// initialized, so the addresses start as null and the flags as false.
        /// </summary>
        public Encm3V5NetWorkLan(Encm3V5ViewModel viewModel)
        {
            _parentViewModel = viewModel;
        }
        public void UpdateVersion()
        {
        }
    }

    /// <summary>
    /// An observable list of LAN entries. Adding or removing items is announced by the collection
    /// itself, while replacing ListNetWorkLans raises no notice.
    /// </summary>
    public class Encm3V5NetWorkLans : NotifyPropertyChanged
    {
        private Encm3V5ViewModel _viewModel { get; set; }

        public ObservableCollection<Encm3V5NetWorkLan> ListNetWorkLans { get; set; }

        public Encm3V5NetWorkLans(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            ListNetWorkLans = new ObservableCollection<Encm3V5NetWorkLan>();
        }
        public void UpdateVersion()
        {
            // Visits the entries in collection order and does nothing for an empty list. Adding or
            // removing items during this loop would make the enumerator throw.
            foreach (var item in ListNetWorkLans)
            {
                item.UpdateVersion();
            }
        }
    }
}
