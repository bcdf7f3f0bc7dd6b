using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// An upstream channel to a control centre: its interface (TCP/IP or UART), port and protocol,
    /// its IEC 101/104 link settings, what it may do (TU, programming, time sync, ...) and the
    /// start addresses its parameters are numbered from.
    /// </summary>
    public class Channel : NotifyPropertyChanged
    {
        protected EnmuViewModel _viewModel;

        public Channel(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            IP = new IpAddress2();
            ChannelContextMenuItems = new ObservableCollection<ContextMenuItem>();
            _interface = InterfaceList.FirstOrDefault();
            _interfacePort = InterfacePortList.FirstOrDefault();
            _protocol = ProtocolList.FirstOrDefault();
        }

        #region Name

        /// <summary>
        /// 1-based number of the channel in the list.
        /// </summary>
        public int SeqNum => (_viewModel?.ChannelsSetting?.Channels.IndexOf(this) ?? -1) + 1;

        private string _name;
        public string Name
        {
            get { return _name ?? $"{Localization.Channel}-{SeqNum:00}"; }
            set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
                OnPropertyChanged(nameof(ToolTipText));
            }
        }

        /// <summary>
        /// Channels alternate their header colour.
        /// </summary>
        public bool ChannelEven => SeqNum % 2 == 0;

        public string ToolTipText => $"{Name}: {Interface?.ShortDescription} {InterfacePort?.ShortDescription} {Protocol?.ShortDescription}";

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems { get; set; }

        #endregion

        #region Interface, port, protocol

        private byte Index => (byte)(SeqNum > 0 ? SeqNum - 1 : 0);

        public List<EnumDescriptor> InterfaceList => EnmuFeatures.GetListChannelInterface(_viewModel, Index);

        private EnumDescriptor _interface;
        public EnumDescriptor Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged(nameof(Interface));
                OnPropertyChanged(nameof(InterfaceName));
                UpdateInterfacePort();
                UpdateProtocol();
            }
        }

        private string _interfaceName;
        /// <summary>
        /// The name of the socket or port the channel is on; the interface's name until one is
        /// given.
        /// </summary>
        public string InterfaceName
        {
            get { return _interfaceName ?? Interface?.ShortDescription; }
            set { _interfaceName = value; OnPropertyChanged(nameof(InterfaceName)); }
        }

        public List<EnumDescriptor> InterfacePortList => Interface == null ? new List<EnumDescriptor>() : EnmuFeatures.GetListChannelInterfacePort(_viewModel, Index, Interface);

        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get { return _interfacePort; }
            set
            {
                _interfacePort = value;
                OnPropertyChanged(nameof(InterfacePort));
                OnPropertyChanged(nameof(ToolTipText));
                _viewModel?.Devices?.UpdateChannelSettings();
            }
        }

        /// <summary>
        /// Chooses the port again from the ports of the interface: the same port by number when
        /// it is still offered, else the first.
        /// </summary>
        public void UpdateInterfacePort()
        {
            var ports = InterfacePortList;
            _interfacePort = ports.FirstOrDefault(p => p == _interfacePort) ?? ports.FirstOrDefault(p => _interfacePort != null && p.Index == _interfacePort.Index) ?? ports.FirstOrDefault();
            OnPropertyChanged(nameof(InterfacePortList));
            OnPropertyChanged(nameof(InterfacePort));
        }

        public List<EnumDescriptor> ProtocolList => Interface == null ? new List<EnumDescriptor>() : EnmuFeatures.GetListChannelProtocol(_viewModel, Interface);

        private EnumDescriptor _protocol;
        public EnumDescriptor Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value;
                OnPropertyChanged(nameof(Protocol));
                OnPropertyChanged(nameof(ToolTipText));
                UpdateChannelVisibility();
                _viewModel?.Devices?.UpdateChannelSettings();
                _viewModel?.ChannelsAdressing?.UpdatePollingChannels();
            }
        }

        private void UpdateProtocol()
        {
            var protocols = ProtocolList;
            _protocol = protocols.FirstOrDefault(p => p == _protocol) ?? protocols.FirstOrDefault(p => _protocol != null && p.Index == _protocol.Index) ?? protocols.FirstOrDefault();
            OnPropertyChanged(nameof(ProtocolList));
            OnPropertyChanged(nameof(Protocol));
            UpdateChannelVisibility();
        }

        #endregion

        #region Socket

        private IpAddress2 _ip;
        public IpAddress2 IP { get { return _ip; } set { _ip = value; OnPropertyChanged(nameof(IP)); } }

        private ushort _port;
        public ushort Port { get { return _port; } set { _port = value; OnPropertyChanged(nameof(Port)); OnPropertyChanged(nameof(PortString)); } }

        public string PortString
        {
            get { return Port.ToString(); }
            set { Port = InputValueValidator.ConvertToUint16Valid(value, Port); }
        }

        private ushort _timeoutChannel;
        public ushort TimeoutChannel { get { return _timeoutChannel; } set { _timeoutChannel = value; OnPropertyChanged(nameof(TimeoutChannel)); OnPropertyChanged(nameof(TimeoutChannelString)); } }

        public string TimeoutChannelString
        {
            get { return TimeoutChannel.ToString(); }
            set { TimeoutChannel = InputValueValidator.ConvertToUint16Valid(value, TimeoutChannel); }
        }

        private SocketStateEnum _socketState;
        public SocketStateEnum SocketState
        {
            get { return _socketState; }
            set
            {
                _socketState = value;
                OnPropertyChanged(nameof(SocketState));
                _viewModel?.ChannelsAdressing?.UpdatePollingChannels();
            }
        }

        private bool _keepAlive;
        public bool KeepAlive { get { return _keepAlive; } set { _keepAlive = value; OnPropertyChanged(nameof(KeepAlive)); } }

        public Visibility KeepAliveVisibility => _viewModel != null && EnmuFeatures.ChannelKeepAliveAvailabilityForChannel(_viewModel, Protocol, Interface) ? Visibility.Visible : Visibility.Collapsed;

        private ushort _keepAliveInterval;
        public ushort KeepAliveInterval { get { return _keepAliveInterval; } set { _keepAliveInterval = value; OnPropertyChanged(nameof(KeepAliveInterval)); OnPropertyChanged(nameof(KeepAliveIntervalString)); } }

        public string KeepAliveIntervalString
        {
            get { return KeepAliveInterval.ToString(); }
            set { KeepAliveInterval = InputValueValidator.ConvertToUint16Valid(value, KeepAliveInterval); }
        }

        #endregion

        #region IEC 101 link

        private ushort _channelAddress;
        public ushort ChannelAddress { get { return _channelAddress; } set { _channelAddress = value; OnPropertyChanged(nameof(ChannelAddress)); } }

        private ushort _asduAddress;
        public ushort AsduAddress { get { return _asduAddress; } set { _asduAddress = value; OnPropertyChanged(nameof(AsduAddress)); } }

        private bool _lenChannelAddress;
        public bool LenChannelAddress { get { return _lenChannelAddress; } set { _lenChannelAddress = value; OnPropertyChanged(nameof(LenChannelAddress)); } }

        private bool _lenAsduAddress;
        public bool LenAsduAddress { get { return _lenAsduAddress; } set { _lenAsduAddress = value; OnPropertyChanged(nameof(LenAsduAddress)); } }

        private bool _lenCOT;
        public bool LenCOT { get { return _lenCOT; } set { _lenCOT = value; OnPropertyChanged(nameof(LenCOT)); } }

        private bool _lenElementAddress;
        public bool LenElementAddress { get { return _lenElementAddress; } set { _lenElementAddress = value; OnPropertyChanged(nameof(LenElementAddress)); } }

        #endregion

        #region Allowed

        public bool EnableDirectTu { get; set; }
        public bool EnableTU { get; set; }
        public bool EnableProgramming { get; set; }
        public bool EnableSynhTime { get; set; }
        public bool EnableSverhadaptive { get; set; }
        public bool DisableBackgroundTi { get; set; }
        public bool DisableBackgroundTs { get; set; }
        public bool DisableBackgroundQuality { get; set; }
        public bool EnableCompressTxAlgoritm { get; set; }
        public bool EnableAdaptiveTsOprosa { get; set; }
        public bool FarChanelMaskAnd { get; set; }
        public bool FarChanelMaskOr { get; set; }
        public byte ModbusLongSend { get; set; }
        public bool CutTimeFromTsTi { get; set; }
        public bool CutTimeFromTiiTi { get; set; }
        public bool ArchiveTi { get; set; }
        public bool DisableFastIP { get; set; }

        /// <summary>
        /// Network time (NT) and invalid (IV) flags sent with the values.
        /// </summary>
        public bool NT { get; set; }
        public bool IV { get; set; }

        #endregion

        #region Addressing

        private uint _startAdressTs;
        private uint _startAdressTi;
        private uint _startAdressTsOprosa;
        private uint _startAdressTu;
        private uint _startAdressSp;
        private byte _selectAdrOutTable;
        private bool _selectAdrType;

        public uint StartAdressTs { get { return _startAdressTs; } set { _startAdressTs = value; UpdateAddressing(nameof(StartAdressTs)); } }
        public uint StartAdressTi { get { return _startAdressTi; } set { _startAdressTi = value; UpdateAddressing(nameof(StartAdressTi)); } }
        public uint StartAdressTsOprosa { get { return _startAdressTsOprosa; } set { _startAdressTsOprosa = value; UpdateAddressing(nameof(StartAdressTsOprosa)); } }
        public uint StartAdressTu { get { return _startAdressTu; } set { _startAdressTu = value; UpdateAddressing(nameof(StartAdressTu)); } }
        public uint StartAdressSp { get { return _startAdressSp; } set { _startAdressSp = value; UpdateAddressing(nameof(StartAdressSp)); } }

        public void SetStartAdressTsWithioutUpdate(uint value) { _startAdressTs = value; }
        public void SetStartAdressTiWithioutUpdate(uint value) { _startAdressTi = value; }
        public void SetStartAdressTsOprosaWithioutUpdate(uint value) { _startAdressTsOprosa = value; }
        public void SetStartAdressTuWithioutUpdate(uint value) { _startAdressTu = value; }
        public void SetStartAdressSpWithioutUpdate(uint value) { _startAdressSp = value; }

        /// <summary>
        /// The output table (main or reserve) whose addresses the channel sends.
        /// </summary>
        public byte SelectAdrOutTable { get { return _selectAdrOutTable; } set { _selectAdrOutTable = value; UpdateAddressing(nameof(SelectAdrOutTable)); } }

        public void SetSelectAdrOutTableWithoutUpdate(byte value) { _selectAdrOutTable = value; }

        /// <summary>
        /// TI addresses in the Modbus register form.
        /// </summary>
        public bool SelectAdrType { get { return _selectAdrType; } set { _selectAdrType = value; UpdateAddressing(nameof(SelectAdrType)); } }

        /// <summary>
        /// The addresses of the parameters in this channel follow its start addresses and table.
        /// </summary>
        private void UpdateAddressing(string propertyName)
        {
            OnPropertyChanged(propertyName);
            var index = _viewModel?.ChannelsSetting?.Channels.IndexOf(this) ?? -1;
            if (index < 0 || _viewModel.ChannelsAdressing == null)
                return;
            foreach (var parameter in _viewModel.ChannelsAdressing.ParametersAdressing.Where(p => index < p.ChannelAddresses.Count))
                parameter.ChannelAddresses[index].UpdateAddressing();
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }

        #endregion

        #region Visibility

        public Visibility AsduVisibility => _viewModel != null ? EnmuFeatures.ChannelAsduVisibility(_viewModel, Protocol) : Visibility.Collapsed;
        public Visibility AddressVisibility => _viewModel != null ? EnmuFeatures.ChannelAddressVisibility(_viewModel, Protocol, Interface) : Visibility.Collapsed;
        public Visibility Iec101Visibility => _viewModel != null ? EnmuFeatures.ChannelIec101Visibility(_viewModel, Protocol, Interface) : Visibility.Collapsed;
        public Visibility PortSettingsVisibility => _viewModel != null ? EnmuFeatures.ChannelPortSettingsVisibility(_viewModel, Protocol, Interface) : Visibility.Collapsed;
        public Visibility IpVisibility => _viewModel != null ? EnmuFeatures.ChannelIpVisibility(_viewModel, Protocol, Interface) : Visibility.Collapsed;

        /// <summary>
        /// Refreshes what the channel shows after its interface or protocol changed.
        /// </summary>
        public void UpdateChannelVisibility()
        {
            OnPropertyChanged(nameof(AsduVisibility));
            OnPropertyChanged(nameof(AddressVisibility));
            OnPropertyChanged(nameof(Iec101Visibility));
            OnPropertyChanged(nameof(PortSettingsVisibility));
            OnPropertyChanged(nameof(IpVisibility));
            OnPropertyChanged(nameof(KeepAliveVisibility));
        }

        public virtual void UpdateVersion()
        {
            OnPropertyChanged(nameof(InterfaceList));
            UpdateInterfacePort();
            UpdateProtocol();
        }

        #endregion
    }
}
