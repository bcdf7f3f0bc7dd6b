using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// A polled device (IED) of the device: its port, addresses, signal counts and parameter list.
    /// The 39 device classes derive from it and override Type, Protocol and what their settings
    /// show; a plain Device stands for a device type that has no class of its own.
    /// </summary>
    public class Device : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        /// <summary>
        /// Signal counts kept apart from the parameter list, so a subclass can store them elsewhere
        /// (e.g. in Password) and clamp them.
        /// </summary>
        protected ushort _numTI;
        protected ushort _numTU;
        protected ushort _numTC;
        protected ushort _numSp;
        protected ushort _numTCoprosa;

        public Device(Encs3mV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            Parameters = new ObservableCollection<ParameterAddress>();
            Password = new ObservableCollection<byte>(new byte[8]);
            IP = new IpAddress2();
            EnableSynch = true;
        }

        /// <summary>
        /// The device configuration this polled device belongs to.
        /// </summary>
        public Encs3mV2ViewModel ViewModel
        {
            get { return _viewModel; }
        }

        #region Type

        public virtual TypePollingDeviceEnum Type
        {
            get { return TypePollingDeviceEnum.None; }
        }

        public virtual TypePollingProtocolEnum Protocol
        {
            get { return default(TypePollingProtocolEnum); }
        }

        public string TypeString
        {
            get { return Type.ToString(); }
        }

        public string TypeDescription
        {
            get { return Localization.Type; }
        }

        #endregion

        #region Name

        /// <summary>
        /// One-based position in the polled (or reserve) device list, -1 when the device is in
        /// neither.
        /// </summary>
        public int DeviceIndex
        {
            get
            {
                if (_viewModel?.Devices == null) return -1;
                int index = _viewModel.Devices.ListDevices.IndexOf(this);
                if (index >= 0) return index + 1;
                index = _viewModel.Devices.ListReserveDevices.IndexOf(this);
                return index >= 0 ? index + 1 : -1;
            }
        }

        public string Name
        {
            get
            {
                return (IsReserving ? "R" : "") + "IED" + DeviceIndex;
            }
        }

        public void RefreshName()
        {
            OnPropertyChanged(nameof(Name));
            foreach (var parameter in Parameters)
            {
                parameter.UpdateName();
            }
        }

        public void UpdateName()
        {
            RefreshName();
        }

        private string _description;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        public string DescriptionDescription
        {
            get { return Localization.Description; }
        }

        #endregion

        #region Reserve

        private bool _isReserving;
        public bool IsReserving
        {
            get { return _isReserving; }
            set
            {
                _isReserving = value;
                OnPropertyChanged(nameof(IsReserving));
                OnPropertyChanged(nameof(Name));
            }
        }

        private Device _reserveDevice;

        /// <summary>
        /// The polled device that this reserve device backs up.
        /// </summary>
        public Device ReserveDevice
        {
            get { return _reserveDevice; }
            set
            {
                _reserveDevice = value;
                OnPropertyChanged(nameof(ReserveDevice));
            }
        }

        #endregion

        #region Port

        /// <summary>
        /// The interfaces this device can be polled through, as the firmware offers them.
        /// </summary>
        public List<EnumDescriptor> PortNames
        {
            get { return Encs3mV2Features.GetListDeviceInterfacePort(_viewModel, this); }
        }

        private EnumDescriptor _port;
        public EnumDescriptor Port
        {
            get { return _port; }
            set
            {
                _port = value;
                UpdatePort();
            }
        }

        public virtual void UpdatePort()
        {
            OnPropertyChanged(nameof(Port));
            OnPropertyChanged(nameof(IsEthernetPort));
            OnPropertyChanged(nameof(IsTcpPort));
            OnPropertyChanged(nameof(IpVisibility));
        }

        /// <summary>
        /// True when the device is polled over an Ethernet interface rather than a serial or UDP
        /// port.
        /// </summary>
        public bool IsEthernetPort
        {
            get { return Port != null && Encs3mV2Features.DeviceIsEthernetPort(_viewModel, Port); }
        }

        /// <summary>
        /// True when the device is polled over TCP: an Ethernet port on a device type that has TCP.
        /// </summary>
        public bool IsTcpPort
        {
            get { return IsEthernetPort && IsTcpAvailable; }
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

        public string IpDescription
        {
            get { return Localization.IpAddress; }
        }

        private ushort _tcpPort;
        public ushort TcpPort
        {
            get { return _tcpPort; }
            set
            {
                _tcpPort = value;
                OnPropertyChanged(nameof(TcpPort));
            }
        }

        public string TcpPortDescription
        {
            get { return Localization.Port; }
        }

        /// <summary>
        /// The roles a TCP device can take, by their value (server 0, client 1).
        /// </summary>
        public List<string> ListTcpRoles
        {
            get { return Enum.GetValues(typeof(SocketStateEnum)).Cast<SocketStateEnum>().Select(r => r.ToString()).ToList(); }
        }

        private byte _tcpRole;
        public byte TcpRole
        {
            get { return _tcpRole; }
            set
            {
                _tcpRole = value;
                OnPropertyChanged(nameof(TcpRole));
            }
        }

        public string TcpRoleDescription
        {
            get { return Localization.Role; }
        }

        private bool _tcpFast;
        public bool TcpFast
        {
            get { return _tcpFast; }
            set
            {
                _tcpFast = value;
                OnPropertyChanged(nameof(TcpFast));
            }
        }

        private bool _tcpKeepAlive;
        public bool TcpKeepAlive
        {
            get { return _tcpKeepAlive; }
            set
            {
                _tcpKeepAlive = value;
                OnPropertyChanged(nameof(TcpKeepAlive));
            }
        }

        private ushort _tcpKeepAliveInterval;
        public ushort TcpKeepAliveInterval
        {
            get { return _tcpKeepAliveInterval; }
            set
            {
                _tcpKeepAliveInterval = value;
                OnPropertyChanged(nameof(TcpKeepAliveInterval));
            }
        }

        #endregion

        #region Link

        private ushort _deviceAddress;
        public ushort DeviceAddress
        {
            get { return _deviceAddress; }
            set
            {
                _deviceAddress = value;
                OnPropertyChanged(nameof(DeviceAddress));
                OnPropertyChanged(nameof(DeviceAddressString));
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }

        public virtual string DeviceAddressString
        {
            get { return DeviceAddress.ToString(); }
            set
            {
                ushort address;
                if (ushort.TryParse(value, out address))
                {
                    DeviceAddress = address;
                }
            }
        }

        public virtual string DeviceAddressHexString
        {
            get { return DeviceAddress.ToString("X"); }
            set
            {
                ushort address;
                if (ushort.TryParse(value, System.Globalization.NumberStyles.HexNumber, null, out address))
                {
                    DeviceAddress = address;
                }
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

        private bool _lenChannelAddress;
        public bool LenChannelAddress
        {
            get { return _lenChannelAddress; }
            set { _lenChannelAddress = value; OnPropertyChanged(nameof(LenChannelAddress)); }
        }

        private bool _lenAsduAddress;
        public bool LenAsduAddress
        {
            get { return _lenAsduAddress; }
            set { _lenAsduAddress = value; OnPropertyChanged(nameof(LenAsduAddress)); }
        }

        private bool _lenCOT;
        public bool LenCOT
        {
            get { return _lenCOT; }
            set { _lenCOT = value; OnPropertyChanged(nameof(LenCOT)); }
        }

        private bool _lenElementAddress;
        public bool LenElementAddress
        {
            get { return _lenElementAddress; }
            set { _lenElementAddress = value; OnPropertyChanged(nameof(LenElementAddress)); }
        }

        private bool _enable101;
        public bool Enable101
        {
            get { return _enable101; }
            set { _enable101 = value; OnPropertyChanged(nameof(Enable101)); }
        }

        private bool _enableSynch;
        public bool EnableSynch
        {
            get { return _enableSynch; }
            set { _enableSynch = value; OnPropertyChanged(nameof(EnableSynch)); }
        }

        private bool _disablePoll;
        public bool DisablePoll
        {
            get { return _disablePoll; }
            set { _disablePoll = value; OnPropertyChanged(nameof(DisablePoll)); }
        }

        private bool _farDeviceMaskOr;
        public bool FarDeviceMaskOr
        {
            get { return _farDeviceMaskOr; }
            set { _farDeviceMaskOr = value; OnPropertyChanged(nameof(FarDeviceMaskOr)); }
        }

        public string FarDeviceMaskOrDescription
        {
            get { return "Far device mask OR"; }
        }

        private byte _timeBeforePoll;
        public byte TimeBeforePoll
        {
            get { return _timeBeforePoll; }
            set { _timeBeforePoll = value; OnPropertyChanged(nameof(TimeBeforePoll)); }
        }

        private byte _timeoutAfterReceiveModel;

        /// <summary>
        /// The pause after a reply as the model stores it.
        /// </summary>
        public byte TimeoutAfterReceiveModel
        {
            get { return _timeoutAfterReceiveModel; }
            set
            {
                _timeoutAfterReceiveModel = value;
                OnPropertyChanged(nameof(TimeoutAfterReceiveModel));
                OnPropertyChanged(nameof(TimeoutAfterReceiveString));
            }
        }

        public string TimeoutAfterReceiveString
        {
            get { return TimeoutAfterReceiveModel.ToString(); }
            set
            {
                byte timeout;
                if (byte.TryParse(value, out timeout))
                {
                    TimeoutAfterReceiveModel = timeout;
                }
            }
        }

        /// <summary>
        /// Device-specific bytes of the header (8 bytes): password or packed settings of the type.
        /// </summary>
        public ObservableCollection<byte> Password { get; set; }

        #endregion

        #region Start addresses

        private ushort _startAdrTs;
        public ushort StartAdrTs
        {
            get { return _startAdrTs; }
            set { _startAdrTs = value; OnPropertyChanged(nameof(StartAdrTs)); }
        }

        private ushort _startAdrTsOprosa;
        public ushort StartAdrTsOprosa
        {
            get { return _startAdrTsOprosa; }
            set { _startAdrTsOprosa = value; OnPropertyChanged(nameof(StartAdrTsOprosa)); }
        }

        private ushort _startAdrTi;
        public ushort StartAdrTi
        {
            get { return _startAdrTi; }
            set { _startAdrTi = value; OnPropertyChanged(nameof(StartAdrTi)); }
        }

        private ushort _startAdrTu;
        public ushort StartAdrTu
        {
            get { return _startAdrTu; }
            set { _startAdrTu = value; OnPropertyChanged(nameof(StartAdrTu)); }
        }

        #endregion

        #region Parameters

        public ObservableCollection<ParameterAddress> Parameters { get; set; }

        private bool _disableTsOprosa;

        /// <summary>
        /// Switches off the device's state signal (the first TsOprosa parameter).
        /// </summary>
        public bool DisableTsOprosa
        {
            get { return _disableTsOprosa; }
            set
            {
                _disableTsOprosa = value;
                UpdateDisableTsOprosa();
            }
        }

        public string DisableTsOprosaDescription
        {
            get { return Localization.TsState + " (off)"; }
        }

        public virtual void UpdateDisableTsOprosa()
        {
            OnPropertyChanged(nameof(DisableTsOprosa));
            var state = Parameters.FirstOrDefault(p => p.ParameterType == ParameterTypeEnum.TsOprosa);
            if (state != null)
            {
                state.Enable = !DisableTsOprosa;
            }
            _viewModel?.Devices?.UpdateParametersAdressing();
        }

        /// <summary>
        /// Takes the counts from a parameter list set by a constructor.
        /// </summary>
        public void Init()
        {
            _numTC = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ts);
            _numTI = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ti);
            _numTU = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Tu);
            _numSp = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Sp);
            var numTsOprosa = Parameters.Count(p => p.ParameterType == ParameterTypeEnum.TsOprosa);
            // The first TsOprosa parameter is the device state; the count is of the others.
            _numTCoprosa = (ushort)(numTsOprosa > 0 ? numTsOprosa - 1 : 0);
        }

        /// <summary>
        /// Prepares a new parameter before it is put in a list: it gets an address on every
        /// channel, of the kind its type needs (as ChannelsAdressing.InitChannels gives them).
        /// </summary>
        public void ParameterInit(ParameterAddress parameter)
        {
            var channels = _viewModel?.ChannelsSetting?.Channels;
            if (channels == null) return;
            for (int c = parameter.ChannelAddresses.Count; c < channels.Count; c++)
            {
                switch (parameter.ParameterType)
                {
                    case ParameterTypeEnum.Tu:
                        parameter.ChannelAddresses.Add(new ChannelAddressDO(_viewModel, parameter, channels[c]));
                        break;
                    case ParameterTypeEnum.Sp:
                        parameter.ChannelAddresses.Add(new ChannelAddressSP(parameter, channels[c]));
                        break;
                    default:
                        parameter.ChannelAddresses.Add(new ChannelAddress(parameter, channels[c], parameter.ParameterType, true));
                        break;
                }
            }
        }

        public virtual ushort NumTs
        {
            get { return _numTC; }
            set
            {
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged(nameof(NumTs));
                OnPropertyChanged(nameof(NumTsString));
            }
        }

        public virtual ushort NumTi
        {
            get { return _numTI; }
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
            }
        }

        public virtual ushort NumTu
        {
            get { return _numTU; }
            set
            {
                SetNumTuWithoutUpdate(value);
                UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        public virtual ushort NumSp
        {
            get { return _numSp; }
            set
            {
                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged(nameof(NumSp));
                OnPropertyChanged(nameof(NumSpString));
            }
        }

        public virtual ushort NumTsOprosa
        {
            get { return _numTCoprosa; }
            set
            {
                SetNumTsOprosaWithoutUpdate(value);
                // The state signal stays first, so the list holds one more TsOprosa parameter.
                UpdateDynamicParameters((ushort)(_numTCoprosa + 1), ParameterTypeEnum.TsOprosa);
                OnPropertyChanged(nameof(NumTsOprosa));
            }
        }

        public string NumTsString { get { return NumTs.ToString(); } set { ushort v; if (ushort.TryParse(value, out v)) NumTs = v; } }
        public string NumTiString { get { return NumTi.ToString(); } set { ushort v; if (ushort.TryParse(value, out v)) NumTi = v; } }
        public string NumTuString { get { return NumTu.ToString(); } set { ushort v; if (ushort.TryParse(value, out v)) NumTu = v; } }
        public string NumSpString { get { return NumSp.ToString(); } set { ushort v; if (ushort.TryParse(value, out v)) NumSp = v; } }

        public void SetNumTsWithoutUpdate(ushort num) { _numTC = num; }
        public void SetNumTiWithoutUpdate(ushort num) { _numTI = num; }
        public void SetNumTuWithoutUpdate(ushort num) { _numTU = num; }
        public void SetNumSpWithoutUpdate(ushort num) { _numSp = num; }
        public void SetNumTsOprosaWithoutUpdate(ushort num) { _numTCoprosa = num; }

        public virtual void SetNumTsWithoutUpdateAndCheck(ushort numTs)
        {
            SetNumTsWithoutUpdate(numTs);
        }

        public virtual void SetNumTiWithoutUpdateAndCheck(ushort numTi)
        {
            SetNumTiWithoutUpdate(numTi);
        }

        /// <summary>
        /// Makes the list hold num parameters of the given type: new ones are appended after the
        /// last of that type, surplus ones are removed from the end. Then the addressing follows.
        /// </summary>
        public void UpdateDynamicParameters(ushort num, ParameterTypeEnum type)
        {
            var current = Parameters.Where(p => p.ParameterType == type).ToList();
            for (int i = current.Count; i < num; i++)
            {
                ParameterAddress parameter;
                string name = $"{GetParameterTypeName(type)} {i + 1:00}";
                if (type == ParameterTypeEnum.Tu)
                {
                    parameter = Encs3mV2Features.DeviceCreateParameterTu(_viewModel, name, this);
                }
                else
                {
                    parameter = new ParameterAddress(name, type, this, _viewModel);
                }
                var last = Parameters.LastOrDefault(p => p.ParameterType == type);
                if (last == null)
                {
                    Parameters.Add(parameter);
                }
                else
                {
                    Parameters.Insert(Parameters.IndexOf(last) + 1, parameter);
                }
            }
            for (int i = current.Count - 1; i >= num; i--)
            {
                Parameters.Remove(current[i]);
            }
            NotifyUpdateParameters();
        }

        private static string GetParameterTypeName(ParameterTypeEnum type)
        {
            switch (type)
            {
                case ParameterTypeEnum.Ts: return Localization.Ts;
                case ParameterTypeEnum.Ti: return Localization.Ti;
                case ParameterTypeEnum.Tu: return Localization.Tu;
                case ParameterTypeEnum.TsOprosa: return Localization.TsState;
                default: return type.ToString();
            }
        }

        /// <summary>
        /// Pushes a changed parameter list to the addressing, channels and IEC 61850 lists.
        /// </summary>
        public void NotifyUpdateParameters()
        {
            OnPropertyChanged(nameof(Parameters));
            _viewModel?.Devices?.UpdateParametersAdressing();
        }

        public virtual void UpdateParameters()
        {
            OnPropertyChanged(nameof(Parameters));
        }

        public void UpdateGroups()
        {
            foreach (var parameter in Parameters)
            {
                parameter.UpdateGroupList();
            }
        }

        public virtual bool IsUnLimitedParameters
        {
            get { return false; }
        }

        #endregion

        #region Capabilities

        public virtual bool IsHasGroups { get { return true; } }
        public virtual bool IsHasAddress { get { return true; } }
        public virtual bool IsTcpAvailable { get { return false; } }
        public virtual bool IsNumericDevice { get { return false; } }
        public virtual bool CanSetTuAddress { get { return false; } }
        public virtual bool CanSetSpAddress { get { return false; } }

        public Visibility TiVisibility
        {
            get { return NumTi > 0 ? Visibility.Visible : Visibility.Collapsed; }
        }

        #endregion

        #region Version and copy

        public virtual void UpdateVersion()
        {
            foreach (var parameter in Parameters)
            {
                parameter.UpdateVersion();
            }
            OnPropertyChanged(string.Empty);
        }

        public virtual void SetLastVersion()
        {
        }

        /// <summary>
        /// Copies the settings of another device of the same type into this one.
        /// </summary>
        public virtual void Copy(Device device)
        {
            Description = device.Description;
            IsReserving = device.IsReserving;
            ReserveDevice = device.ReserveDevice;
            Port = device.Port;
            IP = new IpAddress2 { IPstring = device.IP?.IPstring };
            TcpPort = device.TcpPort;
            TcpRole = device.TcpRole;
            TcpFast = device.TcpFast;
            TcpKeepAlive = device.TcpKeepAlive;
            TcpKeepAliveInterval = device.TcpKeepAliveInterval;
            DeviceAddress = device.DeviceAddress;
            AsduAddress = device.AsduAddress;
            LenChannelAddress = device.LenChannelAddress;
            LenAsduAddress = device.LenAsduAddress;
            LenCOT = device.LenCOT;
            LenElementAddress = device.LenElementAddress;
            Enable101 = device.Enable101;
            EnableSynch = device.EnableSynch;
            DisablePoll = device.DisablePoll;
            FarDeviceMaskOr = device.FarDeviceMaskOr;
            TimeBeforePoll = device.TimeBeforePoll;
            TimeoutAfterReceiveModel = device.TimeoutAfterReceiveModel;
            StartAdrTs = device.StartAdrTs;
            StartAdrTsOprosa = device.StartAdrTsOprosa;
            StartAdrTi = device.StartAdrTi;
            StartAdrTu = device.StartAdrTu;
            Password = new ObservableCollection<byte>(device.Password);
            CopyNumParameters(device);
            _disableTsOprosa = device.DisableTsOprosa;
            CopySpecific(device);
            var own = Parameters.ToList();
            var other = device.Parameters.ToList();
            for (int i = 0; i < own.Count && i < other.Count; i++)
            {
                own[i].Copy(other[i]);
            }
            UpdateDisableTsOprosa();
        }

        public virtual void CopyNumParameters(Device device)
        {
            if (NumTs != device.NumTs) NumTs = device.NumTs;
            if (NumTi != device.NumTi) NumTi = device.NumTi;
            if (NumTu != device.NumTu) NumTu = device.NumTu;
            if (NumSp != device.NumSp) NumSp = device.NumSp;
            if (NumTsOprosa != device.NumTsOprosa) NumTsOprosa = device.NumTsOprosa;
        }

        public virtual void CopySpecific(Device device)
        {
        }

        #endregion

        #region Settings shown by the device types

        public virtual Visibility A1800SynchModeVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AbbEkipVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility addressASCIIVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AetVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AsduLenVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AsduVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AvrVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility CommonSettingsVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility DisableTsOprosaCommentVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility DisableTsOprosaVisibility { get { return Visibility.Collapsed; } }

        public virtual bool Dnp3ControlType_IsAvailable { get { return false; } }

        public virtual Visibility Enable101Visibility { get { return Visibility.Collapsed; } }

        public virtual bool EnableGiIsAvailable { get { return false; } }

        public virtual string EnableSynchToolTip { get { return string.Empty; } }

        public virtual Visibility EnableSynchVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility FilterAmpVoltVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility FilterFreqVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility FreqTwoSignAfterDotVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility GooseSubscriberVisibility { get { return Visibility.Collapsed; } }

        public virtual bool Iec101NewViewSettingsAvailable { get { return false; } }

        public virtual Visibility Iec101SettingsVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility Iec61850ClientVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility IpVisibility { get { return Visibility.Collapsed; } }

        public virtual bool IsDnp3SettingsAvailable { get { return false; } }

        public virtual bool IsSpodesSettingsAvailable { get { return false; } }

        public virtual Visibility LogicalDODeviceParameterVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility LogicVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility ModbusDoubleRegisterTiVisibility { get { return Visibility.Collapsed; } }

        public virtual bool ModbusNewSettingsAvailable { get { return false; } }

        public virtual bool ModbusProtocolTypeAvailable { get { return false; } }

        public virtual Visibility ModbusRegisterOrderTiVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility ModbusSendCommandTsVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility ModbusVisibility { get { return Visibility.Collapsed; } }

        public virtual bool ModeAvailable { get { return false; } }

        public virtual Visibility noteFieldVisibility { get { return Visibility.Collapsed; } }

        public virtual bool NumDoubleTsAvailable { get { return false; } }

        public virtual Visibility NumSpVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility NumTiVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility NumTsOprosaVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility NumTsVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility NumTuVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility PasswordDigitVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility PasswordEncodingVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility PasswordStringVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility PasswordUShortVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility PasswordVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility requestTypeVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility ReservingVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility SpaBusSettingsVisibility { get { return Visibility.Collapsed; } }

        public virtual string SpDescription { get { return string.Empty; } }

        public virtual Visibility StartAdrTiVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility StartAdrTsOprosaVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility StartAdrTsVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility StartAdrTuVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility SumInternalDeviceParameterVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility TimeoutAfterReceiveVisibility { get { return Visibility.Collapsed; } }

        public virtual bool TuAddressCommentAvailable { get { return false; } }


        public virtual bool UserProcessResetAvailable { get { return false; } }

        #endregion
    }
}
