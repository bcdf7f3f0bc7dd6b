using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Контролируемое устройство (КД): порт, адресация, число параметров каждого типа и сами
    /// параметры. Each device type overrides Type and Protocol and the parts of the screen it shows
    /// (the *Visibility and *Available members); the counts rebuild the parameter list.
    /// </summary>
    public class Device : NotifyPropertyChanged
    {
        protected Encm3V5ViewModel _viewModel;

        protected ushort _numTI;
        protected ushort _numTC;
        protected ushort _numTU;
        protected ushort _numSp;
        protected ushort _numTCoprosa;

        public Device(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            Parameters = new ObservableCollection<ParameterAddress>();
            Password = new ObservableCollection<byte>();
            IP = new IpAddress2();
            EnableSynch = true;
        }

        #region Type

        public virtual TypePollingDeviceEnum Type => TypePollingDeviceEnum.Iec101Ied;

        public virtual TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.None;

        public string TypeDescription => Localization.Type;

        public string TypeString => Encm3V5Features.GetPollingDeviceDescription(Type);

        #endregion

        #region Name

        private string _description;
        /// <summary>
        /// Описание устройства (вводит пользователь)
        /// </summary>
        public string Description
        {
            get => _description;
            set
            {
                _description = value;
                OnPropertyChanged(nameof(Description));
                UpdateName();
            }
        }

        public string DescriptionDescription => Localization.Description;

        /// <summary>
        /// Номер устройства в списке (с 0), -1 - нет в основном списке
        /// </summary>
        public int DeviceIndex => _viewModel?.Devices?.ListDevices == null ? -1 : _viewModel.Devices.ListDevices.IndexOf(this);

        public string Name => string.IsNullOrEmpty(Description)
            ? string.Format("{0}. {1}", DeviceIndex + 1, TypeString)
            : string.Format("{0}. {1} ({2})", DeviceIndex + 1, TypeString, Description);

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DeviceIndex));
        }

        public void RefreshName()
        {
            UpdateName();
            foreach (var parameter in Parameters)
                parameter.UpdateName();
        }

        #endregion

        #region Port

        public List<EnumDescriptor> PortNames => Encm3V5Features.GetListDeviceInterfacePort(_viewModel, this);

        private EnumDescriptor _port;
        public EnumDescriptor Port
        {
            get => _port;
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
            OnPropertyChanged(nameof(DeviceAddressString));
        }

        /// <summary>
        /// Порт - TCP/IP (LAN, 3G или авто)
        /// </summary>
        public bool IsEthernetPort => Port != null && Port.EnumIndex == (int)ChannelInterfaceEnum.TcpIp;

        /// <summary>
        /// TCP: LAN (SeqIndex 0) или сотовая сеть (SeqIndex 2); остальные сетевые порты - UDP
        /// </summary>
        public bool IsTcpPort => IsEthernetPort && (Port.SeqIndex == 0 || Port.SeqIndex == 2);

        public virtual bool IsTcpAvailable => false;

        public IpAddress2 IP { get; set; }

        public string IpDescription => Localization.IpAddress;

        public virtual Visibility IpVisibility => Encm3V5Features.DeviceIpVisibility(_viewModel, this);

        public ushort TcpPort { get; set; }

        public string TcpPortDescription => Localization.Port;

        /// <summary>
        /// 0 - клиент, 1 - сервер
        /// </summary>
        public byte TcpRole { get; set; }

        public string TcpRoleDescription => Localization.Mode;

        public List<string> ListTcpRoles => new List<string> { "Client", "Server" };

        public bool TcpFast { get; set; }

        public bool TcpKeepAlive { get; set; }

        public ushort TcpKeepAliveInterval { get; set; }

        #endregion

        #region Link

        public ushort DeviceAddress { get; set; }

        public virtual string DeviceAddressString
        {
            get => DeviceAddress.ToString();
            set
            {
                DeviceAddress = PeldeZa.Encs.Common.InputValueValidator.ConvertToUint16Valid(value, DeviceAddress);
                OnPropertyChanged(nameof(DeviceAddressString));
            }
        }

        public virtual string DeviceAddressHexString
        {
            get => DeviceAddress.ToString("X");
            set { }
        }

        public ushort AsduAddress { get; set; }

        public bool LenChannelAddress { get; set; }
        public bool LenAsduAddress { get; set; }
        public bool LenCOT { get; set; }
        public bool LenElementAddress { get; set; }

        public ObservableCollection<byte> Password { get; set; }

        public bool EnableSynch { get; set; }
        public virtual Visibility EnableSynchVisibility => Visibility.Collapsed;
        public virtual string EnableSynchToolTip => Localization.Device_SynchronizeTime_Description;

        public bool Enable101 { get; set; }
        public bool DisablePoll { get; set; }
        public bool FarDeviceMaskOr { get; set; }
        public byte TimeBeforePoll { get; set; }

        /// <summary>
        /// Таймаут после приема в коде конфигурации
        /// </summary>
        public byte TimeoutAfterReceiveModel { get; set; }

        public string TimeoutAfterReceiveString => TimeoutAfterReceiveModel.ToString();

        private bool _disableTsOprosa;
        public bool DisableTsOprosa
        {
            get => _disableTsOprosa;
            set
            {
                _disableTsOprosa = value;
                UpdateDisableTsOprosa();
            }
        }

        public string DisableTsOprosaDescription => Localization.TsState;

        public virtual void UpdateDisableTsOprosa()
        {
            OnPropertyChanged(nameof(DisableTsOprosa));
        }

        #endregion

        #region Reserve

        public Device ReserveDevice { get; set; }

        /// <summary>
        /// Устройство - резерв другого
        /// </summary>
        public bool IsReserving { get; set; }

        #endregion

        #region Parameters

        public ObservableCollection<ParameterAddress> Parameters { get; set; }

        public ushort StartAdrTi { get; set; }
        public ushort StartAdrTs { get; set; }
        public ushort StartAdrTsOprosa { get; set; }
        public ushort StartAdrTu { get; set; }

        public virtual ushort NumTi
        {
            get => _numTI;
            set
            {
                SetNumTiWithoutUpdate(value);
                UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
                OnPropertyChanged(nameof(NumTi));
                OnPropertyChanged(nameof(NumTiString));
            }
        }

        public virtual ushort NumTs
        {
            get => _numTC;
            set
            {
                SetNumTsWithoutUpdate(value);
                UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
                OnPropertyChanged(nameof(NumTs));
                OnPropertyChanged(nameof(NumTsString));
            }
        }

        public virtual ushort NumTu
        {
            get => _numTU;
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
            get => _numSp;
            set
            {
                SetNumSpWithoutUpdate(value);
                UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
                OnPropertyChanged(nameof(NumSp));
            }
        }

        public virtual ushort NumTsOprosa
        {
            get => _numTCoprosa;
            set
            {
                SetNumTsOprosaWithoutUpdate(value);
                UpdateDynamicParameters(_numTCoprosa, ParameterTypeEnum.TsOprosa);
                OnPropertyChanged(nameof(NumTsOprosa));
            }
        }

        public string NumTiString => NumTi.ToString();
        public string NumTsString => NumTs.ToString();
        public string NumTuString => NumTu.ToString();

        public void SetNumTiWithoutUpdate(ushort value) { _numTI = value; }
        public void SetNumTsWithoutUpdate(ushort value) { _numTC = value; }
        public void SetNumTuWithoutUpdate(ushort value) { _numTU = value; }
        public void SetNumSpWithoutUpdate(ushort value) { _numSp = value; }
        public void SetNumTsOprosaWithoutUpdate(ushort value) { _numTCoprosa = value; }

        public virtual void SetNumTiWithoutUpdateAndCheck(ushort numTi) { SetNumTiWithoutUpdate(numTi); }
        public virtual void SetNumTsWithoutUpdateAndCheck(ushort numTs) { SetNumTsWithoutUpdate(numTs); }

        public bool HasTs => Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Ts);
        public bool HasTi => Parameters.Any(p => p.ParameterType == ParameterTypeEnum.Ti);
        public Visibility TsVisibility => HasTs ? Visibility.Visible : Visibility.Collapsed;
        public Visibility TiVisibility => HasTi ? Visibility.Visible : Visibility.Collapsed;

        public virtual bool IsNumericDevice => false;
        public virtual bool IsUnLimitedParameters => false;
        public virtual bool CanSetTuAddress => false;
        public virtual string SpDescription => Localization.SetPoint;

        /// <summary>
        /// Привести число параметров заданного типа к count: лишние удаляются с конца, новые добавляются
        /// </summary>
        public void UpdateDynamicParameters(int count, ParameterTypeEnum type)
        {
            var current = Parameters.Where(p => p.ParameterType == type).ToList();
            for (int i = current.Count - 1; i >= count; i--)
                Parameters.Remove(current[i]);

            string prefix = type == ParameterTypeEnum.Ti ? Localization.Ti
                : type == ParameterTypeEnum.Tu ? Localization.Tu
                : type == ParameterTypeEnum.Sp ? Localization.SetPoint
                : type == ParameterTypeEnum.TsOprosa ? Localization.TsState
                : Localization.Ts;
            for (int i = current.Count; i < count; i++)
            {
                var parameter = new ParameterAddress($"{prefix} {(i + 1).ToString().PadLeft(2, '0')}", type, this, _viewModel);
                ParameterInit(parameter);
                Parameters.Add(parameter);
            }
            NotifyUpdateParameters();
        }

        /// <summary>
        /// Начальные настройки нового параметра: группа по умолчанию своего типа
        /// </summary>
        public void ParameterInit(ParameterAddress parameter)
        {
            var groups = _viewModel?.GroupsSettings?.Groups;
            if (groups == null) return;
            Group group = null;
            if (parameter.ParameterType == ParameterTypeEnum.Ti)
                group = groups.FirstOrDefault(g => g.IsTi);
            else if (parameter.ParameterType == ParameterTypeEnum.Ts)
                group = groups.FirstOrDefault(g => !g.IsTi && !g.IsTsOprosa);
            else if (parameter.ParameterType == ParameterTypeEnum.TsOprosa)
                group = groups.FirstOrDefault(g => g.IsTsOprosa);
            if (group != null)
                parameter.SetGroupWithoutUpdate(group);
        }

        /// <summary>
        /// Создать параметры по числам
        /// </summary>
        public void Init()
        {
            Parameters.Clear();
            UpdateDynamicParameters(_numTCoprosa, ParameterTypeEnum.TsOprosa);
            UpdateDynamicParameters(_numTC, ParameterTypeEnum.Ts);
            UpdateDynamicParameters(_numTI, ParameterTypeEnum.Ti);
            UpdateDynamicParameters(_numTU, ParameterTypeEnum.Tu);
            UpdateDynamicParameters(_numSp, ParameterTypeEnum.Sp);
        }

        public virtual void UpdateParameters()
        {
            foreach (var parameter in Parameters)
                parameter.UpdateName();
            NotifyUpdateParameters();
        }

        public virtual void NotifyUpdateParameters()
        {
            OnPropertyChanged(nameof(Parameters));
            OnPropertyChanged(nameof(TsVisibility));
            OnPropertyChanged(nameof(TiVisibility));
            _viewModel?.ChannelsAdressing?.UpdateParameters();
        }

        public void UpdateGroups()
        {
            foreach (var parameter in Parameters)
                parameter.UpdateName();
        }

        #endregion

        #region Version / Copy

        public virtual void UpdateVersion()
        {
            OnPropertyChanged(nameof(PortNames));
        }

        /// <summary>
        /// Привести настройки к последней версии прошивки
        /// </summary>
        public virtual void SetLastVersion()
        {
        }

        public virtual void CopyNumParameters(Device device)
        {
            SetNumTiWithoutUpdate(device.NumTi);
            SetNumTsWithoutUpdate(device.NumTs);
            SetNumTuWithoutUpdate(device.NumTu);
            SetNumSpWithoutUpdate(device.NumSp);
            SetNumTsOprosaWithoutUpdate(device.NumTsOprosa);
        }

        public virtual void CopySpecific(Device device)
        {
        }

        /// <summary>
        /// Скопировать настройки устройства того же типа
        /// </summary>
        public virtual void Copy(Device device)
        {
            Description = device.Description;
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
            Password = new ObservableCollection<byte>(device.Password);
            EnableSynch = device.EnableSynch;
            Enable101 = device.Enable101;
            DisablePoll = device.DisablePoll;
            FarDeviceMaskOr = device.FarDeviceMaskOr;
            TimeBeforePoll = device.TimeBeforePoll;
            TimeoutAfterReceiveModel = device.TimeoutAfterReceiveModel;
            DisableTsOprosa = device.DisableTsOprosa;
            CopyNumParameters(device);
            Init();
            CopySpecific(device);
            for (int i = 0; i < Parameters.Count && i < device.Parameters.Count; i++)
                Parameters[i].Copy(device.Parameters[i]);
        }

        #endregion

        #region Screen parts each device type shows

        public virtual Visibility A1800SynchModeVisibility => Visibility.Collapsed;
        public virtual Visibility AbbEkipVisibility => Visibility.Collapsed;
        public virtual Visibility AetVisibility => Visibility.Collapsed;
        public virtual Visibility AsduLenVisibility => Visibility.Collapsed;
        public virtual Visibility AsduVisibility => Visibility.Collapsed;
        public virtual Visibility AvrVisibility => Visibility.Collapsed;
        public virtual bool BitsAvailability => false;
        public virtual bool BmrzSettingsAvailably => false;
        public virtual bool CanSetSpAddress => false;
        public virtual Visibility CommonSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility DisableTsOprosaCommentVisibility => Visibility.Collapsed;
        public virtual Visibility DisableTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility Enable101Visibility => Visibility.Collapsed;
        public virtual bool EnableGiIsAvailable => false;
        public virtual Visibility FilterAmpVoltVisibility => Visibility.Collapsed;
        public virtual Visibility FilterFreqVisibility => Visibility.Collapsed;
        public virtual Visibility FreqTwoSignAfterDotVisibility => Visibility.Collapsed;
        public virtual Visibility GooseSubscriberVisibility => Visibility.Collapsed;
        public virtual bool Iec101NewViewSettingsAvailable => false;
        public virtual Visibility Iec101SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility Iec103SettingsVisibility => Visibility.Collapsed;
        public virtual Visibility Iec61850ClientVisibility => Visibility.Collapsed;
        public virtual Visibility InternalDIVisibility => Visibility.Collapsed;
        public virtual bool InternalPdAvailable => false;
        public virtual Visibility InternalSettingsVisibility => Visibility.Collapsed;
        public virtual bool IsHasAddress => false;
        public virtual bool IsHasGroups => false;
        public virtual bool IsSpodesSettingsAvailable => false;
        public virtual Visibility LogicVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDODeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDOTuTsSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusDoubleRegisterTiVisibility => Visibility.Collapsed;
        public virtual bool ModbusNewSettingsAvailable => false;
        public virtual bool ModbusProtocolTypeAvailable => false;
        public virtual Visibility ModbusRegisterOrderTiVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusSendCommandTsVisibility => Visibility.Collapsed;
        public virtual Visibility ModbusVisibility => Visibility.Collapsed;
        public virtual bool ModeAvailable => false;
        public virtual bool NumDoubleTsAvailable => false;
        public virtual Visibility NumSpVisibility => Visibility.Collapsed;
        public virtual Visibility NumTiVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility NumTsVisibility => Visibility.Collapsed;
        public virtual Visibility NumTuVisibility => Visibility.Collapsed;
        public virtual bool OsdpSettingAvailable => false;
        public virtual Visibility PasswordDigitVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordEncodingVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordStringVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordUShortVisibility => Visibility.Collapsed;
        public virtual Visibility PasswordVisibility => Visibility.Collapsed;
        public virtual Visibility ReservingVisibility => Visibility.Collapsed;
        public virtual Visibility SiriusSettingsVisibility => Visibility.Collapsed;
        public virtual bool SiriusSynchAddressIsAvailable => false;
        public virtual Visibility SnmpSettingVisibility => Visibility.Collapsed;
        public virtual Visibility SpaBusSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTiVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsOprosaVisibility => Visibility.Collapsed;
        public virtual Visibility StartAdrTsVisibility => Visibility.Collapsed;
        public virtual Visibility SumInternalDeviceParameterVisibility => Visibility.Collapsed;
        public virtual Visibility TcpRoleVisibility => Visibility.Collapsed;
        public virtual Visibility TimeoutAfterReceiveVisibility => Visibility.Collapsed;
        public virtual bool TuAddressCommentAvailable => false;
        public virtual bool UserProcessResetAvailable => false;
        public virtual Visibility addressASCIIVisibility => Visibility.Collapsed;
        public virtual Visibility noteFieldVisibility => Visibility.Collapsed;
        public virtual Visibility requestTypeVisibility => Visibility.Collapsed;

        #endregion
    }
}
