using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A channel to the control centre (upper level): the interface and port it uses, the
    /// protocol and its link settings, and the start addresses of the signals it transmits.
    /// </summary>
    public class Channel : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public Channel(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            IP = new IpAddress2();
            _interface = InterfaceList.FirstOrDefault();
            _interfacePort = InterfacePortList.FirstOrDefault();
            _protocol = ProtocolList.FirstOrDefault();
        }

        /// <summary>
        /// Number of the channel in the list, from 1.
        /// </summary>
        public int Index => (_viewModel?.ChannelsSetting?.Channels.IndexOf(this) ?? -1) + 1;

        private string _interfaceName;
        public string InterfaceName
        {
            get { return _interfaceName; }
            set
            {
                _interfaceName = value;
                OnPropertyChanged(nameof(InterfaceName));
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Name => string.IsNullOrEmpty(InterfaceName) ? Index.ToString() : InterfaceName;

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Index));
            OnPropertyChanged(nameof(Name));
        }

        #region Interface, port, protocol

        public List<EnumDescriptor> InterfaceList => Encs3mEXFeatures.GetListChannelInterface(_viewModel, (byte)Index);

        private EnumDescriptor _interface;
        public EnumDescriptor Interface
        {
            get { return _interface; }
            set
            {
                _interface = value;
                OnPropertyChanged(nameof(Interface));
                UpdateInterfacePort();
            }
        }

        public List<EnumDescriptor> InterfacePortList => _interface == null ? new List<EnumDescriptor>() : Encs3mEXFeatures.GetListChannelInterfacePort(_viewModel, (byte)Index, _interface);

        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get { return _interfacePort; }
            set
            {
                _interfacePort = value;
                OnPropertyChanged(nameof(InterfacePort));
            }
        }

        /// <summary>
        /// After the interface changed: the port and protocol lists follow it, and the choices
        /// that are no longer offered fall back to the first entry.
        /// </summary>
        public void UpdateInterfacePort()
        {
            var ports = InterfacePortList;
            if (_interfacePort == null || !ports.Any(p => p.Index == _interfacePort.Index))
                _interfacePort = ports.FirstOrDefault();
            var protocols = ProtocolList;
            if (_protocol == null || !protocols.Any(p => p.Index == _protocol.Index))
                _protocol = protocols.FirstOrDefault();
            OnPropertyChanged(nameof(InterfacePortList));
            OnPropertyChanged(nameof(InterfacePort));
            OnPropertyChanged(nameof(ProtocolList));
            OnPropertyChanged(nameof(Protocol));
        }

        public List<EnumDescriptor> ProtocolList => _interface == null ? new List<EnumDescriptor>() : Encs3mEXFeatures.GetListChannelProtocol(_viewModel, _interface);

        private EnumDescriptor _protocol;
        public EnumDescriptor Protocol
        {
            get { return _protocol; }
            set
            {
                _protocol = value;
                OnPropertyChanged(nameof(Protocol));
            }
        }

        #endregion

        #region Link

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

        public ushort Port { get; set; }

        public ushort TimeoutChannel { get; set; }

        public SocketStateEnum SocketState { get; set; }

        public ushort ChannelAddress { get; set; }

        public ushort AsduAddress { get; set; }

        public byte ModbusLongSend { get; set; }

        private byte _selectAdrOutTable;
        /// <summary>
        /// Which address table the channel sends from (main or reserve).
        /// </summary>
        public byte SelectAdrOutTable
        {
            get { return _selectAdrOutTable; }
            set
            {
                _selectAdrOutTable = value;
                OnPropertyChanged(nameof(SelectAdrOutTable));
            }
        }

        public void SetSelectAdrOutTableWithoutUpdate(byte table)
        {
            _selectAdrOutTable = table;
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
        #endregion

        #region Start addresses

        private uint _startAdressTs;
        public uint StartAdressTs
        {
            get { return _startAdressTs; }
            set
            {
                _startAdressTs = value;
                UpdateStartAdress();
            }
        }

        public string StartAdressTsString
        {
            get { return StartAdressTs.ToString(); }
            set { StartAdressTs = InputValueValidator.ConvertToUint32Valid(value, StartAdressTs); }
        }

        public void SetStartAdressTsWithioutUpdate(uint address)
        {
            _startAdressTs = address;
        }

        private uint _startAdressTi;
        public uint StartAdressTi
        {
            get { return _startAdressTi; }
            set
            {
                _startAdressTi = value;
                UpdateStartAdress();
            }
        }

        public string StartAdressTiString
        {
            get { return StartAdressTi.ToString(); }
            set { StartAdressTi = InputValueValidator.ConvertToUint32Valid(value, StartAdressTi); }
        }

        public void SetStartAdressTiWithioutUpdate(uint address)
        {
            _startAdressTi = address;
        }

        private uint _startAdressTsOprosa;
        public uint StartAdressTsOprosa
        {
            get { return _startAdressTsOprosa; }
            set
            {
                _startAdressTsOprosa = value;
                UpdateStartAdress();
            }
        }

        public string StartAdressTsOprosaString
        {
            get { return StartAdressTsOprosa.ToString(); }
            set { StartAdressTsOprosa = InputValueValidator.ConvertToUint32Valid(value, StartAdressTsOprosa); }
        }

        public void SetStartAdressTsOprosaWithioutUpdate(uint address)
        {
            _startAdressTsOprosa = address;
        }

        private uint _startAdressTu;
        public uint StartAdressTu
        {
            get { return _startAdressTu; }
            set
            {
                _startAdressTu = value;
                UpdateStartAdress();
            }
        }

        public string StartAdressTuString
        {
            get { return StartAdressTu.ToString(); }
            set { StartAdressTu = InputValueValidator.ConvertToUint32Valid(value, StartAdressTu); }
        }

        public void SetStartAdressTuWithioutUpdate(uint address)
        {
            _startAdressTu = address;
        }

        private uint _startAdressSp;
        public uint StartAdressSp
        {
            get { return _startAdressSp; }
            set
            {
                _startAdressSp = value;
                UpdateStartAdress();
            }
        }

        public string StartAdressSpString
        {
            get { return StartAdressSp.ToString(); }
            set { StartAdressSp = InputValueValidator.ConvertToUint32Valid(value, StartAdressSp); }
        }

        public void SetStartAdressSpWithioutUpdate(uint address)
        {
            _startAdressSp = address;
        }

        private void UpdateStartAdress()
        {
            OnPropertyChanged(nameof(StartAdressTs));
            OnPropertyChanged(nameof(StartAdressTi));
            OnPropertyChanged(nameof(StartAdressTsOprosa));
            OnPropertyChanged(nameof(StartAdressTu));
            OnPropertyChanged(nameof(StartAdressSp));
            OnPropertyChanged(nameof(StartAdressTsString));
            OnPropertyChanged(nameof(StartAdressTiString));
            OnPropertyChanged(nameof(StartAdressTsOprosaString));
            OnPropertyChanged(nameof(StartAdressTuString));
            OnPropertyChanged(nameof(StartAdressSpString));
        }

        #endregion

        /// <summary>
        /// The channel takes part in the automatic reserve switching (AVR).
        /// </summary>
        public bool EnableAvr { get; set; }

        public System.Windows.Visibility KeepAliveVisibility => Encs3mEXFeatures.ChannelKeepAliveVisibility(_viewModel);

        /// <summary>
        /// Keep-alive period of the channel's socket in seconds.
        /// </summary>
        public byte KeepAliveInterval { get; set; }

        public string KeepAliveIntervalString
        {
            get { return KeepAliveInterval.ToString(); }
            set
            {
                KeepAliveInterval = InputValueValidator.ConvertToByteValid(value, KeepAliveInterval);
                OnPropertyChanged(nameof(KeepAliveIntervalString));
            }
        }

        /// <summary>
        /// After the devices or the version changed: the settings shown for the channel follow.
        /// </summary>
        public void UpdateChannelVisibility()
        {
            OnPropertyChanged(nameof(KeepAliveVisibility));
            OnPropertyChanged(nameof(InterfaceList));
            OnPropertyChanged(nameof(ProtocolList));
        }

        public void UpdateVersion()
        {
            OnPropertyChanged(nameof(InterfaceList));
            UpdateInterfacePort();
        }
    }

    /// <summary>
    /// The channels of the configuration (at most 16).
    /// </summary>
    public class ChannelsSetting : NotifyPropertyChanged
    {
        private readonly Encs3mEXViewModel _viewModel;

        public ChannelsSetting(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            Channels = new ObservableCollection<Channel>();
        }

        public ObservableCollection<Channel> Channels { get; set; }

        public Channel CreateNewChannel()
        {
            return new Channel(_viewModel);
        }

        public void AddChannelWithoutUpdate(Channel channel)
        {
            Channels.Add(channel);
        }

        /// <summary>
        /// Gives the groups and the signals of every device their entries for new channels.
        /// </summary>
        public void UpdateNewChannels()
        {
            if (_viewModel?.GroupsSettings != null)
            {
                foreach (var group in _viewModel.GroupsSettings.Groups)
                    group.UpdateChannels();
            }
        }

        public void UpdateChannels()
        {
            foreach (var channel in Channels)
            {
                channel.UpdateInterfacePort();
                channel.UpdateName();
            }
            UpdateChannelsVisibility();
        }

        public void UpdateChannelsVisibility()
        {
            OnPropertyChanged(nameof(Channels));
        }

        public void UpdateVersion()
        {
            foreach (var channel in Channels)
                channel.UpdateVersion();
        }
    }
}
