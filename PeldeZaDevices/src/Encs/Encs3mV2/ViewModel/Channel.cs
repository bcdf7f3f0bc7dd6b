using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// A communication channel of the device towards the control centre: its interface (serial
    /// port, UDP or Ethernet socket), protocol, start addresses per signal type and the flags of
    /// its transmission algorithms.
    /// </summary>
    public class Channel : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public Channel(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            IP = new IpAddress2();
            ChannelContextMenuItems = new ObservableCollection<ContextMenuItem>();
            InterfacePort = InterfacePortList.FirstOrDefault();
            Protocol = ProtocolList.FirstOrDefault();
        }

        #region Name

        /// <summary>
        /// One-based position among the device's channels.
        /// </summary>
        public string SeqNum
        {
            get { return (_viewModel.ChannelsSetting.Channels.IndexOf(this) + 1).ToString(); }
        }

        public string Name
        {
            get { return Localization.Channel + " " + SeqNum; }
        }

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems { get; set; }

        #endregion

        #region Interface

        /// <summary>
        /// The interfaces a channel can use: serial ports, UDP ports and Ethernet sockets.
        /// </summary>
        public List<EnumDescriptor> InterfacePortList
        {
            get { return Encs3mV2Features.GetListChannelInterfacePort(_viewModel); }
        }

        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get { return _interfacePort; }
            set
            {
                _interfacePort = value;
                UpdateInterfacePort();
            }
        }

        public void UpdateInterfacePort()
        {
            OnPropertyChanged(nameof(InterfacePort));
            OnPropertyChanged(nameof(InterfaceName));
            OnPropertyChanged(nameof(PortSettings));
            OnPropertyChanged(nameof(PortSettingsVisibility));
        }

        /// <summary>
        /// The interface type list (the ports grouped by kind).
        /// </summary>
        public List<EnumDescriptor> InterfaceList
        {
            get { return InterfacePortList; }
        }

        public EnumDescriptor Interface
        {
            get { return InterfacePort; }
            set { InterfacePort = value; }
        }

        private string _interfaceName;

        /// <summary>
        /// The interface's name as the layout numbers it (e.g. "RS-232-1"), or the port's own.
        /// </summary>
        public string InterfaceName
        {
            get { return _interfaceName ?? InterfacePort?.Description ?? string.Empty; }
            set
            {
                _interfaceName = value;
                OnPropertyChanged(nameof(InterfaceName));
            }
        }

        private bool _enableAvr;

        /// <summary>
        /// The channel takes part in the AVR scenario.
        /// </summary>
        public bool EnableAvr
        {
            get { return _enableAvr; }
            set
            {
                _enableAvr = value;
                OnPropertyChanged(nameof(EnableAvr));
            }
        }

        public string CutTimeFromTsTiDescription
        {
            get { return $"{Localization.Ts}/{Localization.Ti}: -time"; }
        }

        public string CutTimeFromTiiTiDescription
        {
            get { return $"{Localization.Ti}: -time"; }
        }

        /// <summary>
        /// The serial port behind the interface, null for UDP and Ethernet.
        /// </summary>
        public AsyncPort PortSettings
        {
            get
            {
                // Serial interfaces have EnumIndex 1 (UART); their SeqIndex is the port's position.
                if (InterfacePort == null || InterfacePort.EnumIndex != 1 || _viewModel.AsyncPorts == null) return null;
                var ports = _viewModel.AsyncPorts.ListAsyncPorts;
                return InterfacePort.SeqIndex < ports.Count ? ports[InterfacePort.SeqIndex] : null;
            }
        }

        public Visibility PortSettingsVisibility
        {
            get { return PortSettings != null ? Visibility.Visible : Visibility.Collapsed; }
        }

        private SocketStateEnum _socketState;
        public SocketStateEnum SocketState
        {
            get { return _socketState; }
            set
            {
                _socketState = value;
                OnPropertyChanged(nameof(SocketState));
            }
        }

        private IpAddress2 _ip;
        public IpAddress2 IP
        {
            get { return _ip; }
            set
            {
                _ip = value;
                OnPropertyChanged(nameof(IP));
            }
        }

        public string KeepAliveIntervalString
        {
            get { return KeepAliveInterval.ToString(); }
            set { KeepAliveInterval = InputValueValidator.ConvertToByteValid(value, KeepAliveInterval); }
        }

        public bool TimeoutChannelEnabled
        {
            get { return true; }
        }

        public string TimeoutChannelString
        {
            get { return TimeoutChannel.ToString(); }
            set { TimeoutChannel = InputValueValidator.ConvertToUint16Valid(value, TimeoutChannel); }
        }

        public bool FarChanelMaskAndEnabled
        {
            get { return !FarChanelMaskOr; }
        }

        public List<string> ModbusLongSendList
        {
            get { return new List<string> { "1", "2" }; }
        }

        #endregion

        #region Protocol

        public List<EnumDescriptor> ProtocolList
        {
            get { return Encs3mV2Features.GetListChannelProtocol(_viewModel); }
        }

        private EnumDescriptor _protocol;
        public EnumDescriptor Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value;
                OnPropertyChanged(nameof(Protocol));
                UpdateChannelVisibility();
            }
        }

        #endregion

        #region Addressing

        private byte _selectAdrOutTable;
        public byte SelectAdrOutTable
        {
            get { return _selectAdrOutTable; }
            set
            {
                SetSelectAdrOutTableWithoutUpdate(value);
                UpdateAddressing();
            }
        }

        public void SetSelectAdrOutTableWithoutUpdate(byte table)
        {
            _selectAdrOutTable = table;
        }

        private uint _startAdressTs;
        private uint _startAdressTi;
        private uint _startAdressTsOprosa;
        private uint _startAdressTu;
        private uint _startAdressSp;

        public uint StartAdressTs { get { return _startAdressTs; } set { SetStartAdressTsWithioutUpdate(value); UpdateAddressing(); } }
        public uint StartAdressTi { get { return _startAdressTi; } set { SetStartAdressTiWithioutUpdate(value); UpdateAddressing(); } }
        public uint StartAdressTsOprosa { get { return _startAdressTsOprosa; } set { SetStartAdressTsOprosaWithioutUpdate(value); UpdateAddressing(); } }
        public uint StartAdressTu { get { return _startAdressTu; } set { SetStartAdressTuWithioutUpdate(value); UpdateAddressing(); } }
        public uint StartAdressSp { get { return _startAdressSp; } set { SetStartAdressSpWithioutUpdate(value); UpdateAddressing(); } }

        public void SetStartAdressTsWithioutUpdate(uint address) { _startAdressTs = address; }
        public void SetStartAdressTiWithioutUpdate(uint address) { _startAdressTi = address; }
        public void SetStartAdressTsOprosaWithioutUpdate(uint address) { _startAdressTsOprosa = address; }
        public void SetStartAdressTuWithioutUpdate(uint address) { _startAdressTu = address; }
        public void SetStartAdressSpWithioutUpdate(uint address) { _startAdressSp = address; }

        public string StartAdressTsString { get { return StartAdressTs.ToString(); } set { StartAdressTs = ParseAddress(value, StartAdressTs); } }
        public string StartAdressTiString { get { return StartAdressTi.ToString(); } set { StartAdressTi = ParseAddress(value, StartAdressTi); } }
        public string StartAdressTsOprosaString { get { return StartAdressTsOprosa.ToString(); } set { StartAdressTsOprosa = ParseAddress(value, StartAdressTsOprosa); } }
        public string StartAdressTuString { get { return StartAdressTu.ToString(); } set { StartAdressTu = ParseAddress(value, StartAdressTu); } }
        public string StartAdressSpString { get { return StartAdressSp.ToString(); } set { StartAdressSp = ParseAddress(value, StartAdressSp); } }

        /// <summary>
        /// Addresses are 24 bits wide; anything else keeps the old value.
        /// </summary>
        private static uint ParseAddress(string value, uint old)
        {
            uint address;
            return uint.TryParse(value, out address) && address <= 0xFFFFFF ? address : old;
        }

        /// <summary>
        /// Start addresses and the table choice move every parameter's address on this channel.
        /// </summary>
        private void UpdateAddressing()
        {
            OnPropertyChanged(string.Empty);
            var index = _viewModel.ChannelsSetting?.Channels.IndexOf(this) ?? -1;
            if (index < 0 || _viewModel.ChannelsAdressing == null) return;
            foreach (var parameter in _viewModel.ChannelsAdressing.ParametersAdressing)
            {
                if (index < parameter.ChannelAddresses.Count)
                {
                    parameter.ChannelAddresses[index].UpdateAddressing();
                }
            }
            _viewModel.ChannelsAdressing.CheckAllAddressing();
        }

        #endregion

        #region Flags

        private bool _archiveTi;
        public bool ArchiveTi
        {
            get { return _archiveTi; }
            set
            {
                _archiveTi = value;
                OnPropertyChanged(nameof(ArchiveTi));
            }
        }

        private bool _cutTimeFromTiiTi;
        public bool CutTimeFromTiiTi
        {
            get { return _cutTimeFromTiiTi; }
            set
            {
                _cutTimeFromTiiTi = value;
                OnPropertyChanged(nameof(CutTimeFromTiiTi));
            }
        }

        private bool _cutTimeFromTsTi;
        public bool CutTimeFromTsTi
        {
            get { return _cutTimeFromTsTi; }
            set
            {
                _cutTimeFromTsTi = value;
                OnPropertyChanged(nameof(CutTimeFromTsTi));
            }
        }

        private bool _disableBackgroundQuality;
        public bool DisableBackgroundQuality
        {
            get { return _disableBackgroundQuality; }
            set
            {
                _disableBackgroundQuality = value;
                OnPropertyChanged(nameof(DisableBackgroundQuality));
            }
        }

        private bool _disableBackgroundTi;
        public bool DisableBackgroundTi
        {
            get { return _disableBackgroundTi; }
            set
            {
                _disableBackgroundTi = value;
                OnPropertyChanged(nameof(DisableBackgroundTi));
            }
        }

        private bool _disableBackgroundTs;
        public bool DisableBackgroundTs
        {
            get { return _disableBackgroundTs; }
            set
            {
                _disableBackgroundTs = value;
                OnPropertyChanged(nameof(DisableBackgroundTs));
            }
        }

        private bool _disableFastIP;
        public bool DisableFastIP
        {
            get { return _disableFastIP; }
            set
            {
                _disableFastIP = value;
                OnPropertyChanged(nameof(DisableFastIP));
            }
        }

        private bool _disableOnSlaveMode;
        public bool DisableOnSlaveMode
        {
            get { return _disableOnSlaveMode; }
            set
            {
                _disableOnSlaveMode = value;
                OnPropertyChanged(nameof(DisableOnSlaveMode));
            }
        }

        private bool _enableAdaptiveTsOprosa;
        public bool EnableAdaptiveTsOprosa
        {
            get { return _enableAdaptiveTsOprosa; }
            set
            {
                _enableAdaptiveTsOprosa = value;
                OnPropertyChanged(nameof(EnableAdaptiveTsOprosa));
            }
        }

        private bool _enableCompressTxAlgoritm;
        public bool EnableCompressTxAlgoritm
        {
            get { return _enableCompressTxAlgoritm; }
            set
            {
                _enableCompressTxAlgoritm = value;
                OnPropertyChanged(nameof(EnableCompressTxAlgoritm));
            }
        }

        private bool _enableDirectTu;
        public bool EnableDirectTu
        {
            get { return _enableDirectTu; }
            set
            {
                _enableDirectTu = value;
                OnPropertyChanged(nameof(EnableDirectTu));
            }
        }

        private bool _enableProgramming;
        public bool EnableProgramming
        {
            get { return _enableProgramming; }
            set
            {
                _enableProgramming = value;
                OnPropertyChanged(nameof(EnableProgramming));
            }
        }

        private bool _enableSverhadaptive;
        public bool EnableSverhadaptive
        {
            get { return _enableSverhadaptive; }
            set
            {
                _enableSverhadaptive = value;
                OnPropertyChanged(nameof(EnableSverhadaptive));
            }
        }

        private bool _enableSynhTime;
        public bool EnableSynhTime
        {
            get { return _enableSynhTime; }
            set
            {
                _enableSynhTime = value;
                OnPropertyChanged(nameof(EnableSynhTime));
            }
        }

        private bool _enableTU;
        public bool EnableTU
        {
            get { return _enableTU; }
            set
            {
                _enableTU = value;
                OnPropertyChanged(nameof(EnableTU));
            }
        }

        private bool _farChanelMaskAnd;
        public bool FarChanelMaskAnd
        {
            get { return _farChanelMaskAnd; }
            set
            {
                _farChanelMaskAnd = value;
                OnPropertyChanged(nameof(FarChanelMaskAnd));
            }
        }

        private bool _farChanelMaskOr;
        public bool FarChanelMaskOr
        {
            get { return _farChanelMaskOr; }
            set
            {
                _farChanelMaskOr = value;
                OnPropertyChanged(nameof(FarChanelMaskOr));
            }
        }

        private bool _keepAlive;
        public bool KeepAlive
        {
            get { return _keepAlive; }
            set
            {
                _keepAlive = value;
                OnPropertyChanged(nameof(KeepAlive));
            }
        }

        private bool _lenAsduAddress;
        public bool LenAsduAddress
        {
            get { return _lenAsduAddress; }
            set
            {
                _lenAsduAddress = value;
                OnPropertyChanged(nameof(LenAsduAddress));
            }
        }

        private bool _lenChannelAddress;
        public bool LenChannelAddress
        {
            get { return _lenChannelAddress; }
            set
            {
                _lenChannelAddress = value;
                OnPropertyChanged(nameof(LenChannelAddress));
            }
        }

        private bool _lenCOT;
        public bool LenCOT
        {
            get { return _lenCOT; }
            set
            {
                _lenCOT = value;
                OnPropertyChanged(nameof(LenCOT));
            }
        }

        private bool _lenElementAddress;
        public bool LenElementAddress
        {
            get { return _lenElementAddress; }
            set
            {
                _lenElementAddress = value;
                OnPropertyChanged(nameof(LenElementAddress));
            }
        }

        private bool _selectAdrType;
        public bool SelectAdrType
        {
            get { return _selectAdrType; }
            set
            {
                _selectAdrType = value;
                OnPropertyChanged(nameof(SelectAdrType));
            }
        }

        private bool _nT;
        public bool NT
        {
            get { return _nT; }
            set
            {
                _nT = value;
                OnPropertyChanged(nameof(NT));
            }
        }

        private bool _iV;
        public bool IV
        {
            get { return _iV; }
            set
            {
                _iV = value;
                OnPropertyChanged(nameof(IV));
            }
        }

        private ushort _asduAddress;
        public ushort AsduAddress
        {
            get { return _asduAddress; }
            set
            {
                _asduAddress = value;
                OnPropertyChanged(nameof(AsduAddress));
            }
        }

        private ushort _channelAddress;
        public ushort ChannelAddress
        {
            get { return _channelAddress; }
            set
            {
                _channelAddress = value;
                OnPropertyChanged(nameof(ChannelAddress));
            }
        }

        private ushort _timeoutChannel;
        public ushort TimeoutChannel
        {
            get { return _timeoutChannel; }
            set
            {
                _timeoutChannel = value;
                OnPropertyChanged(nameof(TimeoutChannel));
            }
        }

        private ushort _port;
        public ushort Port
        {
            get { return _port; }
            set
            {
                _port = value;
                OnPropertyChanged(nameof(Port));
            }
        }

        private byte _doPriority;
        public byte DoPriority
        {
            get { return _doPriority; }
            set
            {
                _doPriority = value;
                OnPropertyChanged(nameof(DoPriority));
            }
        }

        private byte _modbusLongSend;
        public byte ModbusLongSend
        {
            get { return _modbusLongSend; }
            set
            {
                _modbusLongSend = value;
                OnPropertyChanged(nameof(ModbusLongSend));
            }
        }

        private byte _keepAliveInterval;
        public byte KeepAliveInterval
        {
            get { return _keepAliveInterval; }
            set
            {
                _keepAliveInterval = value;
                OnPropertyChanged(nameof(KeepAliveInterval));
            }
        }

        #endregion

        #region Visibility

        public Visibility ArchiveTiVisibility { get { return Encs3mV2Features.ChannelArchiveTiVisibility(_viewModel, Protocol); } }

        public Visibility DisableBackgroundQualityVisibility { get { return Encs3mV2Features.ChannelDisableBackgroundQualityVisibility(_viewModel, Protocol); } }

        public Visibility DisableFastIPVisibility { get { return Encs3mV2Features.ChannelDisableFastIpVisibility(_viewModel, Protocol); } }

        public Visibility EnableDirectTuVisibility { get { return Encs3mV2Features.ChannelEnableDirectTuVisibility(_viewModel, Protocol); } }

        public Visibility ModbusLongSendVisibility { get { return Encs3mV2Features.ChannelModbusLongSendVisibility(_viewModel, Protocol); } }

        public Visibility ReservingVisibility { get { return Encs3mV2Features.ChannelReservingVisibility(_viewModel); } }

        public Visibility KeepAliveVisibility { get { return Encs3mV2Features.ChannelKeepAliveVisibility(_viewModel); } }

        public Visibility CommonSettingsVisibility { get { return Encs3mV2Features.ChannelCommonSettingsVisibility(_viewModel, Protocol); } }

        public Visibility CutTimeVisibility { get { return Encs3mV2Features.ChannelCutTimeVisibility(_viewModel, Protocol); } }

        public Visibility EnableSynhTimeVisibility { get { return Encs3mV2Features.ChannelEnableSynhTimeVisibility(_viewModel, Protocol); } }

        public Visibility EnableProgrammingVisibility { get { return Encs3mV2Features.ChannelEnableProgrammingVisibility(_viewModel, Protocol); } }

        public Visibility EnableSverhadaptiveVisibility { get { return Encs3mV2Features.ChannelEnableSverhadaptiveVisibility(_viewModel, Protocol); } }

        public Visibility DisableBackgroundVisibility { get { return Encs3mV2Features.ChannelDisableBackgroundVisibility(_viewModel, Protocol); } }

        public Visibility EnableCompressTxAlgoritmVisibility { get { return Encs3mV2Features.ChannelEnableCompressTxAlgoritmVisibility(_viewModel, Protocol); } }

        public Visibility EnableAdaptiveTsOprosaVisibility { get { return Encs3mV2Features.ChannelEnableAdaptiveTsOprosaVisibility(_viewModel, Protocol); } }

        public Visibility DisableOnSlaveModeVisibility { get { return Encs3mV2Features.ChannelDisableOnSlaveModeVisibility(_viewModel); } }

        public Visibility SelectAdrOutTableVisibility { get { return Encs3mV2Features.ChannelSelectAdrOutTableVisibility(_viewModel); } }

        public void UpdateChannelVisibility()
        {
            OnPropertyChanged(string.Empty);
        }

        public void UpdateVersion()
        {
            UpdateChannelVisibility();
        }

        #endregion
    }
}
