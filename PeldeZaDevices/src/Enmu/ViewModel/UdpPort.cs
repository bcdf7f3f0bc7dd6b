using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A UDP polling port of a LAN: broadcast addresses, VLAN, local and remote UDP ports, time
    /// sync and the IEC 101 field lengths of its devices.
    /// </summary>
    public class UdpPort : NotifyPropertyChanged
    {
        private readonly EnmuViewModel _viewModel;

        public UdpPort(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            MAC_broadcast = new MAC_adr();
            IP_broadcast = new IpAddress2();
        }

        /// <summary>
        /// LAN-1 (UDP), ... after the place of the port.
        /// </summary>
        public string Name
        {
            get
            {
                var index = _viewModel?.UdpPorts?.ListUdpPorts.IndexOf(this) ?? -1;
                var ports = _viewModel?.NetWorkLans?.ListUdpPort;
                return ports != null && index >= 0 && index < ports.Count ? ports[index].ShortDescription : $"UDP-{index + 1}";
            }
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
        }

        public MAC_adr MAC_broadcast { get; set; }

        public IpAddress2 IP_broadcast { get; set; }

        private bool _useVlan;
        public bool UseVlan { get { return _useVlan; } set { _useVlan = value; OnPropertyChanged(nameof(UseVlan)); OnPropertyChanged(nameof(VlanVisibility)); } }

        public Visibility VlanVisibility => UseVlan ? Visibility.Visible : Visibility.Collapsed;

        private ushort _vlan;
        public ushort Vlan { get { return _vlan; } set { _vlan = value; OnPropertyChanged(nameof(Vlan)); OnPropertyChanged(nameof(VlanString)); } }

        public string VlanString
        {
            get { return Vlan.ToString(); }
            set { Vlan = InputValueValidator.ConvertToUint16Valid(value, Vlan); }
        }

        private ushort _localPort;
        public ushort LocalPort { get { return _localPort; } set { _localPort = value; OnPropertyChanged(nameof(LocalPort)); } }

        private ushort _remotePort;
        public ushort RemotePort { get { return _remotePort; } set { _remotePort = value; OnPropertyChanged(nameof(RemotePort)); } }

        public bool Synhronization { get; set; }

        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }

        public void UpdateVisibility()
        {
            OnPropertyChanged(nameof(VlanVisibility));
        }
    }
}
