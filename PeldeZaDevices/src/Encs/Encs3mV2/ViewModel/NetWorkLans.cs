/*
 * Holds the editable settings of a device's LAN interfaces for data binding and passes changes on
 * to the rest of the view model. Each NetWorkLan wraps one interface's address, subnet, gateway,
 * DHCP, NetBIOS and reserving values. On a change it raises notifications for the property and for
 * the derived properties computed from it. NetWorkLans owns the interface list and the shared PTP
 * and RSTP settings; a change to LanMode walks every interface and then calls an update method on
 * the ports, channels, routes, NTP entries, devices and GOOSE publishers. Availability values are
 * not stored but asked of Encs3mV2Features on every read, so they only refresh when their change
 * notifications are raised again, as UpdateVersion does.
 */
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// One LAN interface's settings. Several properties here are computed, so each setter also
    /// announces the computed properties that depend on it.
    /// </summary>
    public class NetWorkLan : NotifyPropertyChanged
    {
        private IpAddress2 _myIP;
        private IpAddress2 _subnet;
        private IpAddress2 _gateway;
        private Boolean _enableDHCP;
        private bool _enableNetBiosName;
        private bool _defaultNetBiosName;
        private string _netBiosName;
        private byte _reserving;

        /// <summary>
        /// Set by the constructor. Feature queries, IsAvailable and the update methods all reach
        /// through it, so it must not be null.
        /// </summary>
        public Encs3mV2ViewModel _viewModel { get; set; }

        public Boolean IsAvailable
        {
            get
            {
                // Position-based. With LanCount 2, the interfaces at index 0 and 1 are available
                // and the one at index 2 is not. An interface missing from the list gets index -1,
                // which counts as available whenever LanCount is zero or more.
                return _viewModel.NetWorkLans.ListNetWorkLans.IndexOf(this) <
                       _viewModel.NetWorkLans.LanCount;
            }
        }

        /// <summary>
        /// IsAvailable has no backing field, so nothing announces it by itself. NetWorkLans calls
        /// this after LanMode changes.
        /// </summary>
        public void UpdateAvailable()
        {
            OnPropertyChanged("IsAvailable");
        }

        public String Name { get; set; }

        public String MyIpDescription => PeldeZa.Properties.Localization.IpAddress;

        public String MyIpToolTip => MyIpDescription;

        public IpAddress2 MyIP
        {
            get { return _myIP; }
            set
            {
                _myIP = value;
                UpdateIp();
            }
        }

        public String MyIpText
        {
            get
            {
                // Requires MyIP to be non-null. It returns the text form held by that object.
                return MyIP.IPstring;
            }
            // This writes into the current MyIP object in place, so MyIP must be set before any
            // text is assigned. No new instance is created, and UpdateIp signals that MyIP and
            // MyIpText changed.
            set
            {
                MyIP.IPstring = value;
                UpdateIp();
            }
        }


        /// <summary>
        /// Both the object and its text view are announced, because either setter can change what
        /// the other shows. Polling channels are then refreshed. ChannelsAdressing is used without
        /// a null check here, so it must exist before MyIP or MyIpText is assigned.
        /// </summary>
        private void UpdateIp()
        {
            OnPropertyChanged("MyIP");
            OnPropertyChanged("MyIpText");
            _viewModel.ChannelsAdressing.UpdatePollingChannels();
        }

        public String SubnetDescription => PeldeZa.Properties.Localization.SubnetMask;

        public String SubnetToolTip => SubnetDescription;

        /// <summary>
        /// Recomputed on each read from the device features. UpdateVersion re-raises it when those
        /// features may have changed.
        /// </summary>
        public Visibility SubnetAvailability => Encs3mV2Features.NetWorkLanSubnetVisibility(_viewModel);


        public IpAddress2 Subnet
        {
            get { return _subnet; }
            set
            {
                _subnet = value;
                OnPropertyChanged("Subnet");
            }
        }

        public String GatewayDescription => "Gateway";

        public String GatewayToolTip => GatewayDescription;

        public Visibility GatewayAvailability => Encs3mV2Features.NetWorkLanGatewayVisibility(_viewModel);

        public IpAddress2 Gateway
        {
            get { return _gateway; }
            set
            {
                _gateway = value;
                OnPropertyChanged("Gateway");
            }
        }

        public String EnableDhcpDescription =>
            PeldeZa.Properties.Localization.EnableDhcp;

        public String EnableDhcpToolTip => EnableDhcpDescription;

        public Boolean EnableDHCP
        {
            get { return _enableDHCP; }
            set
            {
                _enableDHCP = value;
                OnPropertyChanged("EnableDHCP");
            }
        }

        public String EnableNetBiosNameDescription =>
            PeldeZa.Properties.Localization.EnableNetBiosName;

        public String EnableNetBiosNameToolTip => EnableNetBiosNameDescription;

        public Boolean EnableNetBiosName
        {
            get { return _enableNetBiosName; }
            set
            {
                _enableNetBiosName = value;
                OnPropertyChanged("EnableNetBiosName");
                // DefaultNetBiosNameEnable and NetBiosNameEnable are both computed from this flag.
                // They must be announced here, or bound controls keep their old enabled state.
                OnPropertyChanged("DefaultNetBiosNameEnable");
                OnPropertyChanged("NetBiosNameEnable");
            }
        }

        public String DefaultNetBiosNameDescription =>
            PeldeZa.Properties.Localization.Default;

        public String DefaultNetBiosNameToolTip =>
            PeldeZa.Properties.Localization.DefaultNetBiosNamePropertyFullDescription;

        public Boolean DefaultNetBiosNameEnable => EnableNetBiosName;

        public Boolean DefaultNetBiosName
        {
            get { return _defaultNetBiosName; }
            set
            {
                _defaultNetBiosName = value;
                OnPropertyChanged("DefaultNetBiosName");
                // NetBiosNameEnable also depends on this flag, so it is announced as well.
                OnPropertyChanged("NetBiosNameEnable");
            }
        }

        public String NetBiosNameDescription =>
            PeldeZa.Properties.Localization.NetBiosName;

        public String NetBiosNameToolTip => NetBiosNameDescription;

        /// <summary>
        /// The custom name is editable only when NetBIOS is on and the default name is off. With
        /// EnableNetBiosName true and DefaultNetBiosName false the result is true. If either flag
        /// is changed, it becomes false.
        /// </summary>
        public Boolean NetBiosNameEnable => EnableNetBiosName && !DefaultNetBiosName;

        public String NetBiosName
        {
            get { return _netBiosName; }
            set
            {
                _netBiosName = value;
                OnPropertyChanged("NetBiosName");
            }
        }

        public Boolean UdpSnmpSettingsIsAvailable => Encs3mV2Features.NetWork_UdpSnmp_IsSupport(_viewModel);

        public UdpSnmp UdpSnmpSettings { get; set; }

        public PtpLanSettings Ptp { get; set; }

        public RstpPort Rstp { get; set; }

        public Boolean ReservingAvailable => Encs3mV2Features.NetWork_Reserving_IsAvailable(_viewModel);

        public String ReservingDescription =>
            PeldeZa.Properties.Localization.Reserving;

        public String ReservingToolTip =>
            ReservingDescription;

        /// <summary>
        /// Queried from Encs3mV2Features on every read. UpdateReserving re-announces it so bound
        /// lists re-read it.
        /// </summary>
        public List<String> ListReserving => Encs3mV2Features.NetWork_Reserving_List(_viewModel);

        public byte Reserving
        {
            get { return _reserving; }
            set
            {
                _reserving = value;
                // A new reserving value can change whether RSTP and PRP are offered, so the parent
                // is asked to re-announce those too.
                UpdateReserving();
            }
        }
        /// <summary>
        /// Re-announces the availability, the choice list and the value, then the parent's RSTP and
        /// PRP availability. It is called from the Reserving setter and for every interface when
        /// LanMode changes.
        /// </summary>
        public void UpdateReserving()
        {
            OnPropertyChanged("ReservingAvailable");
            OnPropertyChanged("ListReserving");
            OnPropertyChanged("Reserving");
            _viewModel.NetWorkLans.UpdateIsRstpAvailable();
            _viewModel.NetWorkLans.UpdateIsPrpAvailable();
        }
        /// <summary>
        /// A lighter form of UpdateReserving that leaves the list and the selected value alone.
        /// </summary>
        public void UpdateReservingAvailable()
        {
            OnPropertyChanged("ReservingAvailable");
            _viewModel.NetWorkLans.UpdateIsRstpAvailable();
            _viewModel.NetWorkLans.UpdateIsPrpAvailable();
        }

        /// <summary>
        /// Each interface gets its own PTP, RSTP port and UDP/SNMP objects, all built from the same
        /// view model.
        /// </summary>
        public NetWorkLan(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Ptp = new PtpLanSettings(viewModel);
            Rstp = new RstpPort(viewModel);
            UdpSnmpSettings = new UdpSnmp(viewModel);
        }

        /// <summary>
        /// Only the feature-based Visibility values are re-announced. Values stored in fields are
        /// left as they are.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged("SubnetAvailability");
            OnPropertyChanged("GatewayAvailability");

        }
    }
    /// <summary>
    /// Collection-level network settings. ListNetWorkLans starts empty and is filled from outside.
    /// LanMode is the change that drives the widest refresh in the view model.
    /// </summary>
    public class NetWorkLans : NotifyPropertyChanged
    {
        private int _lanMode;

        private Encs3mV2ViewModel _viewModel { get; set; }

        public String LanModeDescription => PeldeZa.Properties.Localization.Mode;

        public String LanModeToolTip => LanModeDescription;

        public Boolean LanModeAvailable => Encs3mV2Features.NetWork_IsLanModeAvailable(_viewModel);

        public List<String> ListLanModes { get; set; }

        public int LanMode
        {
            get { return _lanMode; }
            set
            {
                // The field is assigned before UpdateLanMode runs, so any handler that reads
                // LanMode during the notifications sees the new value.
                _lanMode = value;
                UpdateLanMode();
            }
        }

        private void UpdateLanMode()
        {
            OnPropertyChanged("LanMode");
            OnPropertyChanged("IsRstpAvailable");
            UpdateLanInterfaces();
        }

        /// <summary>
        /// The interfaces are refreshed first, then each dependent group in turn. The groups other
        /// than the device lists and the GOOSE publishers are skipped when their container is null.
        /// The inner lists themselves are not null-checked.
        /// </summary>
        private void UpdateLanInterfaces()
        {

            foreach (var lan in ListNetWorkLans)
            {
                lan.UpdateAvailable();
                lan.UpdateReservingAvailable();
                lan.UpdateReserving();
            }
            
            if (_viewModel.UdpPorts != null)
                foreach (var udpPort in _viewModel.UdpPorts?.ListUdpPorts)
                {
                    udpPort.UpdateAvailable();
                }

            if (_viewModel.AsyncPorts != null)
                foreach (var asyncPort in _viewModel.AsyncPorts?.ListAsyncPorts)
                {
                    asyncPort.UpdatePortThroughMode();
                }

            if (_viewModel.VirtualPorts != null)
                foreach (var virtualPort in _viewModel.VirtualPorts?.ListVirtualPorts)
                {
                    virtualPort.UpdateEthPortList();
                }

            if (_viewModel.ChannelsAdressing != null)
                foreach (var chennel in _viewModel.ChannelsAdressing?.Channels)
                {
                    // Assigning Interface to itself runs its setter again, if it is a property,
                    // before UpdateInterfacePort is called.
                    chennel.Interface = chennel.Interface;
                    chennel.UpdateInterfacePort();
                }

            if (_viewModel.RoutingSettings != null)
                foreach (var routingSetting in _viewModel.RoutingSettings.ListRoutingItems)
                {
                    routingSetting.UpdateInterface();
                }

            if (_viewModel.NtpSettings != null)
                foreach (var ntpSetting in _viewModel.NtpSettings)
                {
                    ntpSetting.UpdateEthPort();
                }

            // The main device list and the reserve device list both get UpdatePort.
            if (_viewModel.Devices != null)
            {
                foreach (var device in _viewModel.Devices.ListDevices)
                {
                    device.UpdatePort();
                }

                foreach (var device in _viewModel.Devices.ListReserveDevices)
                {
                    device.UpdatePort();
                }
            }

            // The null-conditional skips this loop when either Iec61850Model or its
            // GoosePublishers is null.
            if (_viewModel.Iec61850Model?.GoosePublishers != null)
                foreach (var goosepublisher in _viewModel.Iec61850Model.GoosePublishers.ListGoosePublishers)
                {
                    goosepublisher.UpdateEthernetPorts();
                }
        }

        /// <summary>
        /// Read by each NetWorkLan.IsAvailable to decide which interfaces are in use.
        /// </summary>
        public int LanCount => Encs3mV2Features.NetWork_Lan_Count(_viewModel);

        public ObservableCollection<NetWorkLan> ListNetWorkLans { get; set; }

        public Visibility SubnetAvailability => Encs3mV2Features.NetWorkLanSubnetVisibility(_viewModel);

        public Visibility GatewayAvailability => Encs3mV2Features.NetWorkLanGatewayVisibility(_viewModel);


        public Boolean IsPtpSupport => Encs3mV2Features.NetWork_IsPtpAvailable(_viewModel);

        public PtpSettings Ptp { get; set; }

        public bool IsRstpSupport => Encs3mV2Features.NetWork_RstpSettings_IsSupport(_viewModel);

        public bool IsRstpAvailable => Encs3mV2Features.NetWork_IsRstpAvailable(_viewModel);
        /// <summary>
        /// Called by each NetWorkLan when its reserving value or availability changes, because this
        /// value has no setter to announce it.
        /// </summary>
        public void UpdateIsRstpAvailable()
        {
            OnPropertyChanged("IsRstpAvailable");
        }

        public RstpSettings Rstp { get; set; }

        public bool IsPrpAvailable => Encs3mV2Features.NetWork_IsRstpAvailable(_viewModel);
        public void UpdateIsPrpAvailable()
        {
            OnPropertyChanged("IsPrpAvailable");
        }

        /// <summary>
        /// RSTP settings are built without the view model, unlike PTP. No interfaces are added
        /// here.
        /// </summary>
        public NetWorkLans(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Ptp = new PtpSettings(viewModel);
            Rstp = new RstpSettings();

            ListNetWorkLans = new ObservableCollection<NetWorkLan>();
            ListLanModes = new List<string>();

            // Builds one label per possible interface count. With a maximum of 3 the list is "1
            // LAN", "2 LAN", "3 LAN". The list is built only once, so a later change in the
            // maximum does not update it.
            for (int i = 0; i < Encs3mV2Features.NetWork_Lan_MaxCount(_viewModel); i++)
            {
                ListLanModes.Add($"{i + 1} LAN");
            }
        }

        /// <summary>
        /// Re-announces the subnet and gateway visibility for the collection and then for every
        /// interface currently in the list.
        /// </summary>
        public void UpdateVersion()
        {
            OnPropertyChanged("SubnetAvailability");
            OnPropertyChanged("GatewayAvailability");
            foreach (var lan in ListNetWorkLans)
            {
                lan.UpdateVersion();

            }
        }

    }
}
