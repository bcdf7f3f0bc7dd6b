using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    /// <summary>
    /// The Ethernet interfaces of the controller (LAN-1, LAN-2).
    /// </summary>
    public class NetWorkLans : NotifyPropertyChanged
    {
        public ObservableCollection<NetWorkLan> ListNetWorkLans { get; } = new ObservableCollection<NetWorkLan>();
    }

    /// <summary>
    /// One Ethernet interface: its address, DHCP and its NetBIOS name (the configured one or the
    /// default built from the serial number).
    /// </summary>
    public class NetWorkLan : NotifyPropertyChanged
    {
        private readonly NetWorkLans _parent;

        public NetWorkLan(NetWorkLans parent)
        {
            _parent = parent;
        }

        public string Name { get; set; }

        public IpAddress2 MyIP { get; set; }

        public string NetBiosName { get; set; }

        public bool EnableNetBiosName { get; set; }

        public bool EnableDHCP { get; set; }

        public bool DefaultNetBiosName { get; set; }

        /// <summary>
        /// The report reads under this name what the parser sets as DefaultNetBiosName.
        /// </summary>
        public bool DefaultNetBiosNameEnable => DefaultNetBiosName;
    }
}
