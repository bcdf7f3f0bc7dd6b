using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Канал передачи данных на верхний уровень: интерфейс (TCP/IP или UART) и его порт, протокол,
    /// адресация МЭК 101/104, начальные адреса параметров и разрешения. The lists of interfaces,
    /// ports and protocols come from Encm3V5Features for the device version.
    /// </summary>
    public class Channel : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public Channel(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            IP = new IpAddress2();
            ChannelContextMenuItems = new ObservableCollection<ContextMenuItem>();
            var interfaces = InterfaceList;
            _interface = interfaces.FirstOrDefault();
            _interfacePort = InterfacePortList.FirstOrDefault();
            _protocol = ProtocolList.FirstOrDefault();
        }

        #region Name

        /// <summary>
        /// Номер канала в списке (с 1)
        /// </summary>
        public int SeqNum => (_viewModel?.ChannelsSetting?.Channels.IndexOf(this) ?? -1) + 1;

        private string _interfaceName;
        public string InterfaceName
        {
            get => _interfaceName;
            set
            {
                _interfaceName = value;
                OnPropertyChanged(nameof(InterfaceName));
                OnPropertyChanged(nameof(Name));
            }
        }

        public string Name => InterfaceName;

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems { get; set; }

        #endregion

        #region Interface / protocol

        public List<EnumDescriptor> InterfaceList => Encm3V5Features.GetListChannelInterface(_viewModel, 0);

        private EnumDescriptor _interface;
        public EnumDescriptor Interface
        {
            get => _interface;
            set
            {
                _interface = value;
                OnPropertyChanged(nameof(Interface));
                OnPropertyChanged(nameof(InterfacePortList));
                OnPropertyChanged(nameof(ProtocolList));
                if (_interface != null && (_interfacePort == null || _interfacePort.EnumIndex != _interface.EnumIndex))
                    InterfacePort = InterfacePortList.FirstOrDefault();
                if (_interface != null && (_protocol == null || _protocol.EnumIndex != _interface.EnumIndex))
                    Protocol = ProtocolList.FirstOrDefault();
                UpdateChannelVisibility();
            }
        }

        public List<EnumDescriptor> InterfacePortList => _interface == null ? new List<EnumDescriptor>() : Encm3V5Features.GetListChannelInterfacePort(_viewModel, _interface);

        private EnumDescriptor _interfacePort;
        public EnumDescriptor InterfacePort
        {
            get => _interfacePort;
            set
            {
                _interfacePort = value;
                OnPropertyChanged(nameof(InterfacePort));
                OnPropertyChanged(nameof(PortSettings));
                UpdateChannelVisibility();
            }
        }

        public List<EnumDescriptor> ProtocolList => _interface == null ? new List<EnumDescriptor>() : Encm3V5Features.GetListChannelProtocol(_viewModel, this);

        private EnumDescriptor _protocol;
        public EnumDescriptor Protocol
        {
            get => _protocol;
            set
            {
                _protocol = value;
                OnPropertyChanged(nameof(Protocol));
                UpdateChannelVisibility();
            }
        }

        /// <summary>
        /// Настройки последовательного порта канала UART (по номеру порта, с 1)
        /// </summary>
        public AsyncPort PortSettings
        {
            get
            {
                if (_interface == null || _interface.EnumIndex != (int)ChannelInterfaceEnum.Uart || _interfacePort == null)
                    return null;
                var ports = _viewModel?.AsyncPorts?.ListAsyncPorts;
                if (ports == null) return null;
                int index = _interfacePort.Index - 1;
                return index >= 0 && index < ports.Count ? ports[index] : ports.FirstOrDefault();
            }
        }

        public Visibility PortSettingsVisibility => Encm3V5Features.ChannelPortSettingsVisibility(_viewModel, PortSettings, Protocol, Interface);

        public void UpdateChannelVisibility()
        {
            OnPropertyChanged(nameof(PortSettings));
            OnPropertyChanged(nameof(PortSettingsVisibility));
        }

        #endregion

        #region TCP/IP

        public IpAddress2 IP { get; set; }

        public ushort Port { get; set; }

        public ushort TimeoutChannel { get; set; }

        public SocketStateEnum SocketState { get; set; }

        public bool KeepAlive { get; set; }

        public bool DisableFastIP { get; set; }

        #endregion

        #region IEC 101/104

        public ushort ChannelAddress { get; set; }
        public ushort AsduAddress { get; set; }
        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }

        /// <summary>
        /// Флаги NT и IV в передаваемых данных
        /// </summary>
        public bool NT { get; set; }
        public bool IV { get; set; }

        #endregion

        #region Enable

        public bool EnableTU { get; set; }
        public bool EnableDirectTu { get; set; }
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

        /// <summary>
        /// Канал передает данные АВР
        /// </summary>
        public bool EnableAvr { get; set; }
        public bool TransmitElementArchivesInSeparateFrames { get; set; }

        #endregion

        #region SMS

        public string SmsNumber { get; set; }
        public string SmsLegendFirstGroupTs { get; set; }
        public string SmsLegendSecondGroupTs { get; set; }

        #endregion

        #region Addressing

        private byte _selectAdrOutTable;
        /// <summary>
        /// Номер таблицы адресов RTU, которую передает канал
        /// </summary>
        public byte SelectAdrOutTable
        {
            get => _selectAdrOutTable;
            set
            {
                _selectAdrOutTable = value;
                OnPropertyChanged(nameof(SelectAdrOutTable));
                _viewModel?.ChannelsAdressing?.UpdateParameters();
            }
        }

        public void SetSelectAdrOutTableWithoutUpdate(byte value) { _selectAdrOutTable = value; }

        /// <summary>
        /// Адресация Modbus (иначе МЭК)
        /// </summary>
        public bool SelectAdrType { get; set; }

        private uint _startAdressTi, _startAdressTs, _startAdressTsOprosa, _startAdressTu, _startAdressSp;

        public uint StartAdressTi { get => _startAdressTi; set { _startAdressTi = value; UpdateStartAdress(); } }
        public uint StartAdressTs { get => _startAdressTs; set { _startAdressTs = value; UpdateStartAdress(); } }
        public uint StartAdressTsOprosa { get => _startAdressTsOprosa; set { _startAdressTsOprosa = value; UpdateStartAdress(); } }
        public uint StartAdressTu { get => _startAdressTu; set { _startAdressTu = value; UpdateStartAdress(); } }
        public uint StartAdressSp { get => _startAdressSp; set { _startAdressSp = value; UpdateStartAdress(); } }

        public string StartAdressTiString { get => StartAdressTi.ToString(); set => StartAdressTi = InputValueValidator.ConvertToUint32Valid(value, StartAdressTi); }
        public string StartAdressTsString { get => StartAdressTs.ToString(); set => StartAdressTs = InputValueValidator.ConvertToUint32Valid(value, StartAdressTs); }
        public string StartAdressTsOprosaString { get => StartAdressTsOprosa.ToString(); set => StartAdressTsOprosa = InputValueValidator.ConvertToUint32Valid(value, StartAdressTsOprosa); }
        public string StartAdressTuString { get => StartAdressTu.ToString(); set => StartAdressTu = InputValueValidator.ConvertToUint32Valid(value, StartAdressTu); }
        public string StartAdressSpString { get => StartAdressSp.ToString(); set => StartAdressSp = InputValueValidator.ConvertToUint32Valid(value, StartAdressSp); }

        public void SetStartAdressTiWithioutUpdate(uint value) { _startAdressTi = value; }
        public void SetStartAdressTsWithioutUpdate(uint value) { _startAdressTs = value; }
        public void SetStartAdressTsOprosaWithioutUpdate(uint value) { _startAdressTsOprosa = value; }
        public void SetStartAdressTuWithioutUpdate(uint value) { _startAdressTu = value; }
        public void SetStartAdressSpWithioutUpdate(uint value) { _startAdressSp = value; }

        private void UpdateStartAdress()
        {
            OnPropertyChanged(nameof(StartAdressTi));
            OnPropertyChanged(nameof(StartAdressTs));
            OnPropertyChanged(nameof(StartAdressTsOprosa));
            OnPropertyChanged(nameof(StartAdressTu));
            OnPropertyChanged(nameof(StartAdressSp));
            _viewModel?.ChannelsAdressing?.UpdateParameters();
        }

        #endregion
    }
}
