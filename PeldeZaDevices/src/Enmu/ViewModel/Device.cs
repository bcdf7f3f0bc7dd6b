using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Encs.Common;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A field device (IED) that the controller polls: its port and addressing, the counts of its
    /// TS, TI, TU, SP and TS-of-polling parameters (Parameters) and the flags of its polling.
    /// Each device type derives from it and says which settings it shows; a plain Device is the
    /// reserve of another device (IsReserving).
    /// </summary>
    public class Device : NotifyPropertyChanged
    {
        protected EnmuViewModel _viewModel;

        protected ushort _numTC;
        protected ushort _numTCoprosa;
        protected ushort _numTI;
        protected ushort _numTU;
        protected ushort _numSp;

        public Device(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            // A plain device is the reserve of another one and only reports the state of its
            // polling; each device type replaces the list with its own parameters.
            Parameters = new ObservableCollection<ParameterAddress>
            {
                new ParameterAddress(Localization.TsState, ParameterTypeEnum.TsOprosa, this, viewModel)
            };
            _numTCoprosa = 1;
            Password = new ObservableCollection<byte>(new byte[EnmuConstants.password_for_cet_max]);
            IP = new IpAddress2();
            EnableSynch = true;
        }

        #region Type

        /// <summary>
        /// A reserve device takes the type of the device it reserves.
        /// </summary>
        public virtual TypePollingDeviceEnum Type => IsReserving && ReserveDevice != null && ReserveDevice != this ? ReserveDevice.Type : default(TypePollingDeviceEnum);

        public virtual TypePollingProtocolEnum Protocol => IsReserving && ReserveDevice != null && ReserveDevice != this ? ReserveDevice.Protocol : TypePollingProtocolEnum.None;

        public string TypeDescription => EnmuFeatures.GetPollingDeviceDescription(Type);

        #endregion

        #region Parameters

        public ObservableCollection<ParameterAddress> Parameters { get; set; }

        /// <summary>
        /// The device settings bytes that some types keep their own settings in (counts, modes).
        /// </summary>
        public ObservableCollection<byte> Password { get; set; }

        /// <summary>
        /// Takes the parameters the type created into the device: their numbers and counts.
        /// </summary>
        public void Init()
        {
            _numTC = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ts);
            _numTCoprosa = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.TsOprosa);
            _numTI = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Ti);
            _numTU = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Tu);
            _numSp = (ushort)Parameters.Count(p => p.ParameterType == ParameterTypeEnum.Sp);
            ParameterInit();
        }

        /// <summary>
        /// Gives each parameter its default group and name.
        /// </summary>
        public virtual void ParameterInit()
        {
            foreach (var parameter in Parameters)
            {
                ParameterInit(parameter);
            }
        }

        /// <summary>
        /// Gives a parameter of the device its default group and name.
        /// </summary>
        public virtual void ParameterInit(ParameterAddress parameter)
        {
            parameter.UpdateGroups();
            parameter.UpdateName();
        }

        /// <summary>
        /// Sets the number of parameters of a type to count: missing ones are added after the
        /// last of that type ("TS 5", "TS 6", ...), surplus ones are removed from the end.
        /// </summary>
        public virtual void UpdateDynamicParameters(ushort count, ParameterTypeEnum type)
        {
            var existing = Parameters.Where(p => p.ParameterType == type).ToList();
            for (int i = existing.Count; i > count; i--)
            {
                Parameters.Remove(existing[i - 1]);
            }
            for (int i = existing.Count; i < count; i++)
            {
                var parameter = CreateDynamicParameter(type, i + 1);
                var last = Parameters.LastOrDefault(p => p.ParameterType == type);
                Parameters.Insert(last != null ? Parameters.IndexOf(last) + 1 : Parameters.Count, parameter);
            }
            UpdateParameters();
        }

        /// <summary>
        /// The parameter number number of a type, as dynamic counts add it.
        /// </summary>
        protected virtual ParameterAddress CreateDynamicParameter(ParameterTypeEnum type, int number)
        {
            switch (type)
            {
                case ParameterTypeEnum.Ts:
                    return new ParameterAddress($"{Localization.Ts} {number:00}", type, this, _viewModel);
                case ParameterTypeEnum.Ti:
                    return new ParameterAddress($"{Localization.Ti} {number:00}", type, this, _viewModel);
                case ParameterTypeEnum.Tu:
                    return new ParameterAddressTuDouble($"{Localization.Tu} {number:00}", this, _viewModel);
                case ParameterTypeEnum.Sp:
                    return new ParameterAddressSp($"{Localization.SetPoint} {number:00}", this, _viewModel);
                default:
                    return new ParameterAddress($"{Localization.TsState} {number:00}", type, this, _viewModel);
            }
        }

        /// <summary>
        /// Refreshes the addressing after the parameters of the device changed.
        /// </summary>
        public virtual void UpdateParameters()
        {
            foreach (var parameter in Parameters)
            {
                parameter.UpdateName();
            }
            OnPropertyChanged(nameof(Parameters));
        }

        public void NotifyUpdateParameters()
        {
            _viewModel?.Devices?.UpdateParametersAdressing();
        }

        public virtual bool IsUnLimitedParameters => false;

        public virtual bool IsNumericDevice => false;

        public virtual bool IsHasGroups => true;

        public virtual bool IsHasAddress => true;

        #endregion

        #region Name

        /// <summary>
        /// 1-based place of the device in its list; 0 when it is in none.
        /// </summary>
        public int DeviceIndex
        {
            get
            {
                if (_viewModel?.Devices == null)
                    return 0;
                var index = _viewModel.Devices.ListDevices.IndexOf(this);
                if (index < 0)
                    index = _viewModel.Devices.ListReserveDevices.IndexOf(this);
                return index + 1;
            }
        }

        /// <summary>
        /// IED1, IED2, ... after the place in the list; a reserve device is named after its main
        /// device.
        /// </summary>
        public string Name
        {
            get
            {
                if (IsReserving)
                    return $"{Localization.Reserving} {ReserveDevice?.Name}";
                return $"IED{DeviceIndex}";
            }
        }

        public string FullName => string.IsNullOrEmpty(Description) ? Name : $"{Name} ({Description})";

        private string _description = string.Empty;
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value ?? string.Empty;
                if (_description.Length > EnmuConstants.string_device_descriptor_max_length)
                    _description = _description.Substring(0, EnmuConstants.string_device_descriptor_max_length);
                OnPropertyChanged(nameof(Description));
                OnPropertyChanged(nameof(FullName));
            }
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(FullName));
            OnPropertyChanged(nameof(DeviceIndex));
            foreach (var parameter in Parameters)
            {
                parameter.UpdateName();
            }
        }

        public void RefreshName()
        {
            UpdateName();
        }

        #endregion

        #region Port

        private EnumDescriptor _port;
        public EnumDescriptor Port
        {
            get { return _port; }
            set
            {
                _port = value;
                UpdatePortProperties();
                _viewModel?.Devices?.UpdateChannelSettings();
            }
        }

        public List<EnumDescriptor> PortNames => _viewModel != null ? EnmuFeatures.GetListDeviceInterfacePort(_viewModel, this) : new List<EnumDescriptor>();

        /// <summary>
        /// The port lies on Ethernet (UDP, GOOSE, TCP or a channel), not on a UART.
        /// </summary>
        public bool IsEthernetPort => Port != null && Port.EnumIndex == 0;

        /// <summary>
        /// The device is reached over a TCP connection.
        /// </summary>
        public bool IsTcpPort => Port != null && (_viewModel?.NetWorkLans?.ListTcpPort?.Any(p => p.Index == Port.Index && p.ShortDescription == Port.ShortDescription) ?? false);

        /// <summary>
        /// Chooses the port again from the ports the device may use now: the same port (by
        /// number) when it is still offered, else the first one.
        /// </summary>
        public void UpdatePort()
        {
            var ports = PortNames;
            var port = ports.FirstOrDefault(p => p == _port) ?? ports.FirstOrDefault(p => _port != null && p.Index == _port.Index) ?? ports.FirstOrDefault();
            _port = port;
            OnPropertyChanged(nameof(PortNames));
            UpdatePortProperties();
        }

        protected virtual void UpdatePortProperties()
        {
            OnPropertyChanged(nameof(Port));
            OnPropertyChanged(nameof(IsEthernetPort));
            OnPropertyChanged(nameof(IsTcpPort));
            OnPropertyChanged(nameof(IpVisibility));
            OnPropertyChanged(nameof(AsduLenVisibility));
            OnPropertyChanged(nameof(TimeoutAfterReceiveVisibility));
            OnPropertyChanged(nameof(DeviceAddressString));
            OnPropertyChanged(nameof(DeviceAddressHexString));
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

        #endregion

        #region Address

        private ushort _deviceAddress = 1;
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
                DeviceAddress = InputValueValidator.ConvertToUint16Valid(value, DeviceAddress);
                OnPropertyChanged(nameof(DeviceAddressString));
            }
        }

        public virtual string DeviceAddressHexString
        {
            get { return string.Format("{0:X}", DeviceAddress).PadLeft(2, '0'); }
            set
            {
                DeviceAddress = InputValueValidator.ConvertToUint16HexValid(value, DeviceAddress);
                OnPropertyChanged(nameof(DeviceAddressHexString));
            }
        }

        private ushort _asduAddress = 1;
        public ushort AsduAddress
        {
            get { return _asduAddress; }
            set
            {
                _asduAddress = value;
                OnPropertyChanged(nameof(AsduAddress));
                OnPropertyChanged(nameof(AsduAddressString));
            }
        }

        public string AsduAddressString
        {
            get { return AsduAddress.ToString(); }
            set { AsduAddress = InputValueValidator.ConvertToUint16Valid(value, AsduAddress); }
        }

        private bool _lenChannelAddress;
        public bool LenChannelAddress { get { return _lenChannelAddress; } set { _lenChannelAddress = value; OnPropertyChanged(nameof(LenChannelAddress)); } }

        private bool _lenAsduAddress;
        public bool LenAsduAddress { get { return _lenAsduAddress; } set { _lenAsduAddress = value; OnPropertyChanged(nameof(LenAsduAddress)); } }

        private bool _lenCOT;
        public bool LenCOT { get { return _lenCOT; } set { _lenCOT = value; OnPropertyChanged(nameof(LenCOT)); } }

        private bool _lenElementAddress;
        public bool LenElementAddress { get { return _lenElementAddress; } set { _lenElementAddress = value; OnPropertyChanged(nameof(LenElementAddress)); } }

        #endregion

        #region Start addresses

        private ushort _startAdrTs;
        public ushort StartAdrTs
        {
            get { return _startAdrTs; }
            set { _startAdrTs = value; UpdateStartAddress(nameof(StartAdrTs), ParameterTypeEnum.Ts); }
        }

        public string StartAdrTsString
        {
            get { return StartAdrTs.ToString(); }
            set { StartAdrTs = InputValueValidator.ConvertToUint16Valid(value, StartAdrTs); }
        }

        private ushort _startAdrTsOprosa;
        public ushort StartAdrTsOprosa
        {
            get { return _startAdrTsOprosa; }
            set { _startAdrTsOprosa = value; UpdateStartAddress(nameof(StartAdrTsOprosa), ParameterTypeEnum.TsOprosa); }
        }

        public string StartAdrTsOprosaString
        {
            get { return StartAdrTsOprosa.ToString(); }
            set { StartAdrTsOprosa = InputValueValidator.ConvertToUint16Valid(value, StartAdrTsOprosa); }
        }

        private ushort _startAdrTi;
        public ushort StartAdrTi
        {
            get { return _startAdrTi; }
            set { _startAdrTi = value; UpdateStartAddress(nameof(StartAdrTi), ParameterTypeEnum.Ti); }
        }

        public string StartAdrTiString
        {
            get { return StartAdrTi.ToString(); }
            set { StartAdrTi = InputValueValidator.ConvertToUint16Valid(value, StartAdrTi); }
        }

        private ushort _startAdrTu;
        public ushort StartAdrTu
        {
            get { return _startAdrTu; }
            set { _startAdrTu = value; UpdateStartAddress(nameof(StartAdrTu), ParameterTypeEnum.Tu); }
        }

        public string StartAdrTuString
        {
            get { return StartAdrTu.ToString(); }
            set { StartAdrTu = InputValueValidator.ConvertToUint16Valid(value, StartAdrTu); }
        }

        /// <summary>
        /// The addresses of the parameters of a type follow the start address, so their names
        /// change with it.
        /// </summary>
        private void UpdateStartAddress(string propertyName, ParameterTypeEnum type)
        {
            foreach (var parameter in Parameters.Where(p => p.ParameterType == type))
            {
                parameter.UpdateName();
            }
            OnPropertyChanged(propertyName);
            OnPropertyChanged(propertyName + "String");
        }

        #endregion

        #region Counts

        public virtual ushort NumTs
        {
            get { return _numTC; }
            set
            {
                SetNumTsWithoutUpdate(value);
                OnPropertyChanged(nameof(NumTs));
                OnPropertyChanged(nameof(NumTsString));
            }
        }

        public string NumTsString
        {
            get { return NumTs.ToString(); }
            set { NumTs = InputValueValidator.ConvertToUint16Valid(value, NumTs); }
        }

        public virtual ushort NumTsOprosa
        {
            get { return _numTCoprosa; }
            set
            {
                SetNumTsOprosaWithoutUpdate(value);
                OnPropertyChanged(nameof(NumTsOprosa));
                OnPropertyChanged(nameof(NumTsOprosaString));
            }
        }

        public string NumTsOprosaString
        {
            get { return NumTsOprosa.ToString(); }
            set { NumTsOprosa = InputValueValidator.ConvertToUint16Valid(value, NumTsOprosa); }
        }

        public virtual ushort NumTi
        {
            get { return _numTI; }
            set
            {
                SetNumTiWithoutUpdate(value);
                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
                OnPropertyChanged(nameof(TiVisibility));
            }
        }

        public string NumTiString
        {
            get { return NumTi.ToString(); }
            set { NumTi = InputValueValidator.ConvertToUint16Valid(value, NumTi); }
        }

        public virtual ushort NumTu
        {
            get { return _numTU; }
            set
            {
                SetNumTuWithoutUpdate(value);
                OnPropertyChanged(nameof(NumTu));
                OnPropertyChanged(nameof(NumTuString));
            }
        }

        public string NumTuString
        {
            get { return NumTu.ToString(); }
            set { NumTu = InputValueValidator.ConvertToUint16Valid(value, NumTu); }
        }

        public virtual ushort NumSp
        {
            get { return _numSp; }
            set
            {
                SetNumSpWithoutUpdate(value);
                OnPropertyChanged(nameof(NumSp));
                OnPropertyChanged(nameof(NumSpString));
            }
        }

        public string NumSpString
        {
            get { return NumSp.ToString(); }
            set { NumSp = InputValueValidator.ConvertToUint16Valid(value, NumSp); }
        }

        public void SetNumTsWithoutUpdate(ushort numTs) { _numTC = numTs; }

        public void SetNumTsOprosaWithoutUpdate(ushort numTsOprosa) { _numTCoprosa = numTsOprosa; }

        public void SetNumTiWithoutUpdate(ushort numTi) { _numTI = numTi; }

        public void SetNumTuWithoutUpdate(ushort numTu) { _numTU = numTu; }

        public void SetNumSpWithoutUpdate(ushort numSp) { _numSp = numSp; }

        /// <summary>
        /// Sets the count without rebuilding the parameters; types with limits check it here.
        /// </summary>
        public virtual void SetNumTsWithoutUpdateAndCheck(ushort numTs) { SetNumTsWithoutUpdate(numTs); }

        public virtual void SetNumTiWithoutUpdateAndCheck(ushort numTi) { SetNumTiWithoutUpdate(numTi); }

        public virtual string SpDescription => Localization.SetPoint;

        #endregion

        #region Polling

        private byte _timeoutAfterReceiveModel;
        /// <summary>
        /// The pause after a reply, as the model stores it.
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
            set { TimeoutAfterReceiveModel = InputValueValidator.ConvertToByteValid(value, TimeoutAfterReceiveModel); }
        }

        private bool _disablePoll;
        public bool DisablePoll { get { return _disablePoll; } set { _disablePoll = value; OnPropertyChanged(nameof(DisablePoll)); } }

        private bool _enable101;
        public bool Enable101 { get { return _enable101; } set { _enable101 = value; OnPropertyChanged(nameof(Enable101)); } }

        private bool _enableSynch;
        public bool EnableSynch { get { return _enableSynch; } set { _enableSynch = value; OnPropertyChanged(nameof(EnableSynch)); } }

        public virtual string EnableSynchToolTip => Localization.Device_SynchronizeTime;

        private bool _farDeviceMaskOr;
        public bool FarDeviceMaskOr { get { return _farDeviceMaskOr; } set { _farDeviceMaskOr = value; OnPropertyChanged(nameof(FarDeviceMaskOr)); } }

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
            }
        }

        private Device _reserveDevice;
        /// <summary>
        /// For a reserve device the device it reserves; the first device while none is chosen.
        /// </summary>
        public Device ReserveDevice
        {
            get
            {
                if (!IsReserving || _reserveDevice != null)
                    return _reserveDevice;
                return _viewModel?.Devices?.ListDevices.FirstOrDefault();
            }
            set
            {
                _reserveDevice = value;
                OnPropertyChanged(nameof(ReserveDevice));
                OnPropertyChanged(nameof(Name));
                UpdatePort();
            }
        }

        public ObservableCollection<Device> ListDevices => _viewModel?.Devices?.ListDevices;

        #endregion

        #region Capabilities and visibility

        public virtual bool CanSetTuAddress => false;

        public virtual bool CanSetSpAddress => false;

        public virtual bool TuAddressCommentAvailable => false;

        public virtual bool InternalTuTypeAvailable => false;

        public virtual Visibility TiVisibility => NumTi > 0 ? Visibility.Visible : Visibility.Collapsed;

        public virtual Visibility FreqTwoSignAfterDotVisibility => Visibility.Collapsed;

        public virtual Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordStringVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordUShortVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordEncodingVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordDigitVisibility => Visibility.Collapsed;
        public virtual Visibility EnableSynchVisibility => Visibility.Collapsed;
        public virtual Visibility Enable101Visibility => Visibility.Collapsed;
        public virtual Visibility DisableTsOprosaVisibility => Visibility.Visible;
        public virtual Visibility DisableTsOprosaCommentVisibility => Visibility.Collapsed;
        public virtual Visibility ReservingVisibility => IsReserving ? Visibility.Visible : Visibility.Collapsed;
        public virtual Visibility IpVisibility => Visibility.Collapsed;
        public virtual Visibility AsduVisibility => Visibility.Collapsed;
        public virtual Visibility AsduLenVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTiVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility NumTiVisibility => Visibility.Collapsed;
        public virtual Visibility NumTuVisibility => Visibility.Collapsed;
        public virtual Visibility NumSpVisibility => Visibility.Collapsed;
        public virtual Visibility FilterAmpVoltVisibility => Visibility.Collapsed;
        public virtual Visibility FilterFreqVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusSendCommandTsVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusRegisterOrderTiVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusDoubleRegisterTiVisibility => Visibility.Collapsed;
        public virtual Visibility Iec101SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility Iec103SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility GooseSubscriberVisibility => Visibility.Collapsed;
        public virtual Visibility AetVisibility => Visibility.Collapsed;
        public virtual Visibility AbbEkipVisibility => Visibility.Collapsed;
        public virtual Visibility A1800SynchModeVisibility => Visibility.Collapsed;
        public virtual Visibility SiriusSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility SumInternalDeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDODeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDOTuTsSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility LogicVisibility => Visibility.Collapsed;
        public virtual Visibility InternalDIVisibility => Visibility.Collapsed;
        public virtual Visibility noteFieldVisibility => Visibility.Collapsed;
        public virtual Visibility addressASCIIVisibility => Visibility.Collapsed;

        #endregion

        #region Version

        /// <summary>
        /// Refreshes what depends on the version of the controller.
        /// </summary>
        public virtual void UpdateVersion()
        {
            UpdatePort();
        }

        /// <summary>
        /// A new device takes the settings of the newest firmware its type knows.
        /// </summary>
        public virtual void SetLastVersion()
        {
            UpdatePort();
        }

        public virtual void UpdateGroups()
        {
            foreach (var parameter in Parameters)
            {
                parameter.UpdateGroups();
            }
        }

        #endregion

        #region Copy

        /// <summary>
        /// Takes the settings and parameters of another device of the same type.
        /// </summary>
        public virtual void Copy(Device device)
        {
            Description = device.Description;
            DeviceAddress = device.DeviceAddress;
            AsduAddress = device.AsduAddress;
            LenChannelAddress = device.LenChannelAddress;
            LenAsduAddress = device.LenAsduAddress;
            LenCOT = device.LenCOT;
            LenElementAddress = device.LenElementAddress;
            IP = new IpAddress2 { IPstring = device.IP?.IPstring };
            Password = new ObservableCollection<byte>(device.Password);
            TimeoutAfterReceiveModel = device.TimeoutAfterReceiveModel;
            DisablePoll = device.DisablePoll;
            Enable101 = device.Enable101;
            EnableSynch = device.EnableSynch;
            FarDeviceMaskOr = device.FarDeviceMaskOr;
            DisableTsOprosa = device.DisableTsOprosa;
            StartAdrTs = device.StartAdrTs;
            StartAdrTsOprosa = device.StartAdrTsOprosa;
            StartAdrTi = device.StartAdrTi;
            StartAdrTu = device.StartAdrTu;

            CopyNumParameters(device);
            UpdateDynamicParameters(NumTs, ParameterTypeEnum.Ts);
            UpdateDynamicParameters(NumTsOprosa, ParameterTypeEnum.TsOprosa);
            UpdateDynamicParameters(NumTi, ParameterTypeEnum.Ti);
            UpdateDynamicParameters(NumTu, ParameterTypeEnum.Tu);
            UpdateDynamicParameters(NumSp, ParameterTypeEnum.Sp);
            CopySpecific(device);

            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }

            _port = device.Port;
            UpdatePort();
            UpdateName();
        }

        /// <summary>
        /// Takes the counts of the parameters of another device.
        /// </summary>
        public virtual void CopyNumParameters(Device device)
        {
        }

        /// <summary>
        /// Takes the settings that only the device type has.
        /// </summary>
        public virtual void CopySpecific(Device device)
        {
        }

        #endregion
    }
}
