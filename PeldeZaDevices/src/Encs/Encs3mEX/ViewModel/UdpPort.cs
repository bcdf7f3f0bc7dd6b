using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// The UDP polling port of one Ethernet interface: the broadcast addresses, VLAN, the remote
    /// and local ports and the IEC 101 field lengths of the frames.
    /// </summary>
    public class UdpPort : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public UdpPort(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            MAC_broadcast = new MAC_adr();
            IP_broadcast = new IpAddress2();
        }

        public string Name { get; set; }

        public MAC_adr MAC_broadcast { get; set; }
        public IpAddress2 IP_broadcast { get; set; }
        public bool UseVlan { get; set; }
        public ushort Vlan { get; set; }
        public ushort RemotePort { get; set; }
        public ushort LocalPort { get; set; }
        public bool Synhronization { get; set; }
        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
        }

        /// <summary>
        /// After the LAN count changed: the port is shown only for existing LANs.
        /// </summary>
        public void UpdateVisibility()
        {
            OnPropertyChanged(nameof(Visibility));
        }

        public System.Windows.Visibility Visibility => _viewModel?.UdpPorts == null || _viewModel.UdpPorts.ListUdpPorts.IndexOf(this) < _viewModel.NetWorkLans.LanCount ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
    }

    public class UdpPorts : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public UdpPorts(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpPorts = new ObservableCollection<UdpPort>();
        }

        public ObservableCollection<UdpPort> ListUdpPorts { get; set; }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListUdpPorts));
        }
    }

    /// <summary>
    /// The SNMP polling port of one Ethernet interface.
    /// </summary>
    public class UdpSnmpPort : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public UdpSnmpPort(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
        }

        public string Name { get; set; }
        public ushort RemotePort { get; set; }
        public ushort LocalPort { get; set; }
        public bool UseVlan { get; set; }
        public ushort Vlan { get; set; }
    }

    public class UdpSnmpPorts : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public UdpSnmpPorts(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            ListUdpSnmpPorts = new ObservableCollection<UdpSnmpPort>();
        }

        public ObservableCollection<UdpSnmpPort> ListUdpSnmpPorts { get; set; }

        public int Count => ListUdpSnmpPorts.Count;

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(ListUdpSnmpPorts));
        }
    }
}
