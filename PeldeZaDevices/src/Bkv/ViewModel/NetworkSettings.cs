using System.Collections.ObjectModel;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Bkv.ViewModel
{
    /// <summary>
    /// The unit's Ethernet side: one entry per LAN (address, NetBIOS, DHCP, NTP server, PTP port)
    /// and the PRP and PTP settings common to the LANs (from V02).
    /// </summary>
    public class NetworkSettings : NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public ObservableCollection<NetWorkLan> NetWorkLans { get; set; }
        public PrpSettings Prp { get; set; }
        public PtpSettings Ptp { get; set; }

        public NetworkSettings(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            NetWorkLans = new ObservableCollection<NetWorkLan>();
            Ptp = new PtpSettings(viewModel);
        }
    }

    /// <summary>
    /// One LAN of the unit. A LAN past the usable count, or the second one while PRP joins the
    /// two, is not available (BkvFeatures.Ethernet_NetworkLan_IsAvailable).
    /// </summary>
    public class NetWorkLan : NotifyPropertyChanged
    {
        private BkvViewModel _viewModel;

        public string Name { get; set; }
        public IpAddress2 MyIP { get; set; }
        public string NetBiosName { get; set; }
        public bool EnableNetBiosName { get; set; }
        public bool DefaultNetBiosName { get; set; }
        public bool EnableDHCP { get; set; }
        public NtpSettings Ntp { get; set; }
        public PtpLanSettings Ptp { get; set; }

        public bool IsAvailable => BkvFeatures.Ethernet_NetworkLan_IsAvailable(_viewModel, this);

        /// <summary>
        /// Called when PRP is switched: the availability of the LAN follows it.
        /// </summary>
        public void UpdatePrp()
        {
            OnPropertyChanged(nameof(IsAvailable));
        }

        public NetWorkLan(BkvViewModel viewModel)
        {
            _viewModel = viewModel;
            MyIP = new IpAddress2();
            Ntp = new NtpSettings();
            Ptp = new PtpLanSettings(viewModel);
        }
    }

    /// <summary>
    /// The NTP server of one LAN as shown: its port (123 unless overridden), multicast time
    /// messages every TimeToSendMulticast x 16 s, and answers to anycast requests.
    /// </summary>
    public class NtpSettings : NotifyPropertyChanged
    {
        public bool Enable_NTP_server { get; set; }
        public bool Overwrite_default_NTP_port { get; set; }

        private ushort _overwriteNtpPort = 123;
        public ushort OverwriteNtpPort
        {
            get => _overwriteNtpPort;
            set { _overwriteNtpPort = value; OnPropertyChanged(); OnPropertyChanged(nameof(OverwriteNtpPortString)); }
        }
        public string OverwriteNtpPortString
        {
            get => OverwriteNtpPort.ToString();
            set { OverwriteNtpPort = InputValueValidator.ConvertToUint16Valid(value, OverwriteNtpPort); OnPropertyChanged(); }
        }

        public bool Send_multicast_NTP_time { get; set; }
        public IpAddress2 NTP_multicast { get; set; }
        public MAC_adr MAC_multicast { get; set; }

        private ushort _timeToSendMulticast;
        public ushort TimeToSendMulticast
        {
            get => _timeToSendMulticast;
            set { _timeToSendMulticast = value; OnPropertyChanged(); OnPropertyChanged(nameof(TimeToSendMulticastString)); }
        }
        public string TimeToSendMulticastString
        {
            get => TimeToSendMulticast.ToString();
            set { TimeToSendMulticast = InputValueValidator.ConvertToUint16Valid(value, TimeToSendMulticast); OnPropertyChanged(); }
        }

        public bool Recept_anycast_zapros { get; set; }
        public IpAddress2 NTP_anycast { get; set; }
        public MAC_adr MAC_anycast { get; set; }

        public NtpSettings()
        {
            NTP_multicast = new IpAddress2();
            MAC_multicast = new MAC_adr();
            NTP_anycast = new IpAddress2();
            MAC_anycast = new MAC_adr();
        }
    }
}
