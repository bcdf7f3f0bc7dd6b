using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// A polled device (IED) of the configuration: where it is polled (port, addresses, link
    /// options) and its signals (Parameters: TS, TI, TU, SP and the status TS). Each device type
    /// derives from it and says which settings it shows.
    /// </summary>
    public class Device : NotifyPropertyChanged
    {
        protected Encs3mEXViewModel _viewModel;

        protected ushort _numTI;
        protected ushort _numTU;
        protected ushort _numTC;
        protected ushort _numSp;
        protected ushort _numTCoprosa;

        public Device(Encs3mEXViewModel viewModel)
        {
            _viewModel = viewModel;
            Parameters = new ObservableCollection<ParameterAddress>();
            Password = new ObservableCollection<byte>(new byte[8]);
            IP = new IpAddress2();
            LenChannelAddress = true;
            LenAsduAddress = true;
            LenCOT = true;
            LenElementAddress = true;
            TimeBeforePoll = 1;
        }

        public virtual TypePollingDeviceEnum Type => default(TypePollingDeviceEnum);

        public virtual TypePollingProtocolEnum Protocol => default(TypePollingProtocolEnum);

        public ObservableCollection<ParameterAddress> Parameters { get; set; }

        #region Name

        /// <summary>
        /// Number of the device in the list, from 1; 0 while it is not in the list.
        /// </summary>
        public ushort DeviceIndex
        {
            get
            {
                var index = _viewModel?.Devices?.ListDevices.IndexOf(this) ?? -1;
                return (ushort)(index < 0 ? 0 : index + 1);
            }
        }

        public virtual string Name => "IED" + DeviceIndex;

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

        public void RefreshName()
        {
            OnPropertyChanged(nameof(DeviceIndex));
            OnPropertyChanged(nameof(Name));
        }

        public void UpdateName()
        {
            RefreshName();
            foreach (var parameter in Parameters)
                parameter.UpdateName();
        }

        #endregion

        #region Port

        public List<EnumDescriptor> PortNames => Encs3mEXFeatures.GetListDeviceInterfacePort(_viewModel, this);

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
            OnPropertyChanged(nameof(PortNames));
            OnPropertyChanged(nameof(IsTcpPort));
            OnPropertyChanged(nameof(IsEthernetPort));
            OnPropertyChanged(nameof(IsTcpAvailable));
            OnPropertyChanged(nameof(IpVisibility));
        }

        /// <summary>
        /// The device is polled over a TCP socket.
        /// </summary>
        public bool IsTcpPort => Port != null && Encs3mEXFeatures.GetDeviceSupportTcpSocketInterfacePort(_viewModel, this).Any(p => p.Index == Port.Index);

        /// <summary>
        /// The device is polled over an Ethernet port (UDP or TCP), so it has an IP address.
        /// </summary>
        public bool IsEthernetPort => IsTcpPort || (Port != null && Encs3mEXFeatures.GetDeviceSupportUdpInterfacePort(_viewModel, Protocol).Any(p => p.Index == Port.Index));

        public virtual bool IsTcpAvailable => IsTcpPort;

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
            set { DeviceAddress = InputValueValidator.ConvertToUint16Valid(value, DeviceAddress); }
        }

        public virtual string DeviceAddressHexString
        {
            get { return string.Format("0x{0}", Convert.ToString(DeviceAddress, 16).PadLeft(2, '0').ToUpper()); }
            set { DeviceAddress = InputValueValidator.ConvertToUint16HexValid(value, DeviceAddress); }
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

        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }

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

        public ushort TcpPort { get; set; }
        public byte TcpRole { get; set; }
        public bool TcpFast { get; set; }
        public bool TcpKeepAlive { get; set; }
        public ushort TcpKeepAliveInterval { get; set; }

        /// <summary>
        /// Eight bytes of device specific settings (some types keep counts or coefficients in it).
        /// </summary>
        public ObservableCollection<byte> Password { get; set; }

        public bool DisablePoll { get; set; }

        private bool _disableTsOprosa;
        public bool DisableTsOprosa
        {
            get { return _disableTsOprosa; }
            set
            {
                _disableTsOprosa = value;
                UpdateDisableTsOprosa();
            }
        }

        public virtual void UpdateDisableTsOprosa()
        {
            OnPropertyChanged(nameof(DisableTsOprosa));
        }

        public bool Enable101 { get; set; }
        public bool EnableSynch { get; set; }
        public virtual string EnableSynchToolTip => null;
        public bool FarDeviceMaskOr { get; set; }
        public byte TimeBeforePoll { get; set; }
        public byte TimeoutAfterReceiveModel { get; set; }

        #endregion

        #region Reserve

        private bool _isReserving;
        /// <summary>
        /// The device is the reserve of another one (ReserveDevice) and polls its signals.
        /// </summary>
        public bool IsReserving
        {
            get { return _isReserving; }
            set
            {
                _isReserving = value;
                OnPropertyChanged(nameof(IsReserving));
                OnPropertyChanged(nameof(ReserveDevice));
            }
        }

        private Device _reserveDevice;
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

        #region Signals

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
                UpdateDynamicParameters(_numTCoprosa, ParameterTypeEnum.TsOprosa);
                OnPropertyChanged(nameof(NumTsOprosa));
                OnPropertyChanged(nameof(NumTsOprosaString));
            }
        }

        public string NumTsString { get { return NumTs.ToString(); } set { NumTs = InputValueValidator.ConvertToUint16Valid(value, NumTs); } }
        public string NumTiString { get { return NumTi.ToString(); } set { NumTi = InputValueValidator.ConvertToUint16Valid(value, NumTi); } }
        public string NumTuString { get { return NumTu.ToString(); } set { NumTu = InputValueValidator.ConvertToUint16Valid(value, NumTu); } }
        public string NumSpString { get { return NumSp.ToString(); } set { NumSp = InputValueValidator.ConvertToUint16Valid(value, NumSp); } }
        public string NumTsOprosaString { get { return NumTsOprosa.ToString(); } set { NumTsOprosa = InputValueValidator.ConvertToUint16Valid(value, NumTsOprosa); } }

        public void SetNumTsWithoutUpdate(ushort num) { _numTC = num; }
        public void SetNumTiWithoutUpdate(ushort num) { _numTI = num; }
        public void SetNumTuWithoutUpdate(ushort num) { _numTU = num; }
        public void SetNumSpWithoutUpdate(ushort num) { _numSp = num; }
        public void SetNumTsOprosaWithoutUpdate(ushort num) { _numTCoprosa = num; }

        /// <summary>
        /// Sets the count and resizes the list, without notifying.
        /// </summary>
        public virtual void SetNumTsWithoutUpdateAndCheck(ushort num)
        {
            SetNumTsWithoutUpdate(num);
            UpdateDynamicParametersWithoutUpdate(num, ParameterTypeEnum.Ts);
        }

        public virtual void SetNumTiWithoutUpdateAndCheck(ushort num)
        {
            SetNumTiWithoutUpdate(num);
            UpdateDynamicParametersWithoutUpdate(num, ParameterTypeEnum.Ti);
        }

        public ushort StartAdrTs { get; set; }
        public ushort StartAdrTi { get; set; }
        public ushort StartAdrTu { get; set; }
        public ushort StartAdrTsOprosa { get; set; }

        public virtual string SpDescription => null;

        /// <summary>
        /// A new parameter of the given type: TU come as ON/OFF pairs, SP and the others as single
        /// addresses.
        /// </summary>
        public virtual ParameterAddress CreateParameter(string name, ParameterTypeEnum type)
        {
            switch (type)
            {
                case ParameterTypeEnum.Tu:
                    return new ParameterAddressTuDouble(name, this, _viewModel);
                case ParameterTypeEnum.Sp:
                    return new ParameterAddressSp(name, this, _viewModel);
                default:
                    return new ParameterAddress(name, type, this, _viewModel);
            }
        }

        /// <summary>
        /// Brings the number of parameters of the type to count: new ones are appended after the
        /// last of their type, surplus ones are removed from the end.
        /// </summary>
        public void UpdateDynamicParametersWithoutUpdate(int count, ParameterTypeEnum type)
        {
            var list = Parameters.Where(p => p.ParameterType == type).ToList();
            for (int i = list.Count; i < count; i++)
            {
                var parameter = CreateParameter(type.ToString(), type);
                ParameterInit(parameter);
                var last = Parameters.LastOrDefault(p => p.ParameterType == type);
                if (last == null)
                    Parameters.Add(parameter);
                else
                    Parameters.Insert(Parameters.IndexOf(last) + 1, parameter);
            }
            for (int i = list.Count - 1; i >= count; i--)
            {
                Parameters.Remove(list[i]);
            }
        }

        public void UpdateDynamicParameters(int count, ParameterTypeEnum type)
        {
            UpdateDynamicParametersWithoutUpdate(count, type);
            UpdateParameters();
        }

        /// <summary>
        /// Initial settings of a new parameter: the first group of its type and every channel.
        /// </summary>
        public virtual void ParameterInit(ParameterAddress parameter)
        {
            parameter.Init();
        }

        public virtual void UpdateParameters()
        {
            foreach (var parameter in Parameters)
                parameter.UpdateAddress();
            NotifyUpdateParameters();
        }

        public void NotifyUpdateParameters()
        {
            OnPropertyChanged(nameof(Parameters));
        }

        public void UpdateGroups()
        {
            foreach (var parameter in Parameters)
                parameter.UpdateGroups();
        }

        #endregion

        public virtual void Init()
        {
        }

        #region Copy

        public virtual void Copy(Device device)
        {
            Description = device.Description;
            Port = device.Port;
            DeviceAddress = device.DeviceAddress;
            AsduAddress = device.AsduAddress;
            LenChannelAddress = device.LenChannelAddress;
            LenAsduAddress = device.LenAsduAddress;
            LenCOT = device.LenCOT;
            LenElementAddress = device.LenElementAddress;
            IP = new IpAddress2 { IPstring = device.IP.IPstring };
            TcpPort = device.TcpPort;
            TcpRole = device.TcpRole;
            TcpFast = device.TcpFast;
            TcpKeepAlive = device.TcpKeepAlive;
            TcpKeepAliveInterval = device.TcpKeepAliveInterval;
            Password = new ObservableCollection<byte>(device.Password);
            DisablePoll = device.DisablePoll;
            DisableTsOprosa = device.DisableTsOprosa;
            Enable101 = device.Enable101;
            EnableSynch = device.EnableSynch;
            FarDeviceMaskOr = device.FarDeviceMaskOr;
            TimeBeforePoll = device.TimeBeforePoll;
            TimeoutAfterReceiveModel = device.TimeoutAfterReceiveModel;
            StartAdrTs = device.StartAdrTs;
            StartAdrTi = device.StartAdrTi;
            StartAdrTu = device.StartAdrTu;
            StartAdrTsOprosa = device.StartAdrTsOprosa;
            CopySpecific(device);
            CopyNumParameters(device);
            // The copied signals keep their settings position by position.
            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
                Parameters[i].Copy(device.Parameters[i]);
        }

        public virtual void CopySpecific(Device device)
        {
        }

        public virtual void CopyNumParameters(Device device)
        {
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);
            SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
            UpdateDynamicParametersWithoutUpdate(_numTC, ParameterTypeEnum.Ts);
            UpdateDynamicParametersWithoutUpdate(_numTI, ParameterTypeEnum.Ti);
            UpdateDynamicParametersWithoutUpdate(_numTU, ParameterTypeEnum.Tu);
            UpdateDynamicParametersWithoutUpdate(_numSp, ParameterTypeEnum.Sp);
            UpdateDynamicParametersWithoutUpdate(_numTCoprosa, ParameterTypeEnum.TsOprosa);
        }

        #endregion

        #region Version

        public virtual void UpdateVersion()
        {
            OnPropertyChanged(nameof(PortNames));
            foreach (var parameter in Parameters)
                parameter.UpdateVersion();
        }

        public virtual void SetLastVersion()
        {
        }

        #endregion

        #region Visibility

        /// <summary>
        /// The device has TS / TI signals to show.
        /// </summary>
        public virtual Visibility TsVisibility => Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Ts) ? Visibility.Visible : Visibility.Collapsed;
        public virtual Visibility TiVisibility => Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Ti) ? Visibility.Visible : Visibility.Collapsed;

        public virtual Visibility NumTiVisibility => Visibility.Collapsed;
        public virtual Visibility NumTuVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsVisibility => Visibility.Collapsed;
        public virtual Visibility NumSpVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility EnableSynchVisibility => Visibility.Collapsed;
        public virtual Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordVisibility => Visibility.Collapsed;
        public virtual Visibility IpVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordStringVisibility => Visibility.Collapsed;
        public virtual Visibility FreqTwoSignAfterDotVisibility => Visibility.Collapsed;
        public virtual Visibility FilterAmpVoltVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTiVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordUShortVisibility => Visibility.Collapsed;
        public virtual Visibility FilterFreqVisibility => Visibility.Collapsed;
        public virtual Visibility AsduVisibility => Visibility.Collapsed;
        public virtual Visibility noteFieldVisibility => Visibility.Collapsed;
        public virtual Visibility SumInternalDeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility SpaBusSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility SnmpSettingVisibility => Visibility.Collapsed;
        public virtual Visibility SiriusSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordEncodingVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordDigitVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusSendCommandTsVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusRegisterOrderTiVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusDoubleRegisterTiVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDODeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility LogicVisibility => Visibility.Collapsed;
        public virtual Visibility Iec61850ClientVisibility => Visibility.Collapsed;
        public virtual Visibility Iec103SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility Iec101SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility GooseSubscriberVisibility => Visibility.Collapsed;
        public virtual Visibility Enable101Visibility => Visibility.Collapsed;
        public virtual Visibility DisableTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility DisableTsOprosaCommentVisibility => Visibility.Collapsed;
        public virtual Visibility CommonSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility AvrVisibility => Visibility.Collapsed;
        public virtual Visibility AsduLenVisibility => Visibility.Collapsed;
        public virtual Visibility AetVisibility => Visibility.Collapsed;
        public virtual Visibility AbbEkipVisibility => Visibility.Collapsed;
        public virtual Visibility A1800SynchModeVisibility => Visibility.Collapsed;
        public virtual bool IsHasGroups => true;
        public virtual bool IsHasAddress => true;
        public virtual bool TuAddressCommentAvailable => false;
        public virtual bool IsNumericDevice => false;
        public virtual bool CanSetTuAddress => false;
        public virtual bool ReservingIsAvailable => false;
        public virtual bool ModbusProtocolTypeAvailable => false;
        public virtual bool CanSetSpAddress => false;
        public virtual bool UserProcessResetAvailable => false;
        public virtual bool SiriusSynchAddressIsAvailable => false;
        public virtual bool SiriusRegisterRpnIsAvailable => false;
        public virtual bool NumDoubleTsAvailable => false;
        public virtual bool ModeAvailable => false;
        public virtual bool ModbusNewSettingsAvailable => false;
        public virtual bool IsUnLimitedParameters => false;
        public virtual bool IsSpodesSettingsAvailable => false;
        public virtual bool IsDnp3SettingsAvailable => false;
        public virtual bool Iec101NewViewSettingsAvailable => false;
        public virtual bool EnableGiIsAvailable => false;
        public virtual bool Dnp3ControlType_IsAvailable => false;
        public virtual bool BitsAvailability => false;

        #endregion
    }
}
