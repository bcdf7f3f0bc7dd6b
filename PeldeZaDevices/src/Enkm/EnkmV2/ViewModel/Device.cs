/*
 * Models one polled device for the EnkmV2 view model and supplies everything a device editor binds
 * to: labels, a name, a port, an address, filter flags and a list of parameters. The device takes
 * its place, its ports, channels and groups from the shared EnkmV2ViewModel it holds, so several
 * of its values change when the shared lists change. Subclasses set Type, Protocol, visibilities
 * and the Parameters list. After any change to Parameters, Init must run so each parameter gets
 * one channel address per channel. Copy runs CopySpecific first, then copies parameters by
 * position, then copies the Password bytes.
 */
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using PeldeZa.Properties;
using EnsCommon;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using static PeldeZa.Devices.Enkm.EnkmV2.ViewModel.EnkmV2Features;
namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class Device : NotifyPropertyChanged
    {
        protected EnkmV2ViewModel _viewModel;
        private PortSettings _port;
        private Group EmptyGroup { get; set; }
        public Device(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;
            // Placeholder group named "-" that GroupsTs and GroupsTi put first in every list they
            // build, so a "no group" entry is always offered.
            EmptyGroup = new Group(_viewModel, true);
            EmptyGroup.Name = "-";
            // Default list of one state parameter; subclasses replace it after this constructor
            // has run.
            Parameters = new ObservableCollection<ParameterAddress>()
                {
                        new ParameterAddress(Localization.TsState ,ParameterTypeEnum.Ts, this, viewModel)
                    };
            // Eight zero bytes; indices 0 and 1 also hold the FilterAmpVolt and FilterFreq flags.
            Password = new ObservableCollection<byte>()
                { 0,0,0, 0, 0, 0, 0, 0 };

            DisableOprosChangeCommand = new DelegateCommand((a) => DisableOprosChange());
            // Init runs here on the default list; a subclass that replaces Parameters has to call
            // it again.
            Init();
        }

        /// <summary>
        /// The position in the shared device list, or -1 while the device is not in it.
        /// </summary>
        public int DeviceIndex => _viewModel.Devices.ListDevices.IndexOf(this);
        #region Name
        public string NameDescription => string.Format(Localization.Name);
        public string NameToolTip => string.Format(Localization.IedName);
        /// <summary>
        /// Index plus one, padded to two digits: index 0 gives "IED01" and index 11 gives "IED12".
        /// Index 99 gives "IED100", and a device not in the list gives "IED00".
        /// </summary>
        private string _commonName => string.Format("IED{0}", (DeviceIndex + 1).ToString().PadLeft(2, '0'));
        public string Name => string.Format("{0} ({1})", _commonName, GetPollingDeviceDescription(Type));
        /// <summary>
        /// Call this after a device moves in the list, because the name comes from the list
        /// position. The call is skipped when ChannelsAdressing or its list is null.
        /// </summary>
        public void UpdateName()
        {
            OnPropertyChanged("Name");
            _viewModel.ChannelsAdressing?.ParametersAdressing?.ForEach(p => p.UpdateDeviceName());
        }
        #endregion
        #region Type
        public string TypeDescription => string.Format(Localization.Type);
        public string TypeToolTip => string.Format(Localization.IedType);

        public virtual TypePollingDeviceEnum Type => TypePollingDeviceEnum.Enip;

        /// <summary>
        /// Описание выбранного типа устройства
        /// </summary>
        public string TypeString => GetPollingDeviceDescription(Type);
        #endregion
        public virtual TypePollingProtocolEnum Protocol => TypePollingProtocolEnum.FT3;
        #region Port
        public string PortDescription => string.Format(Localization.Port);
        public string PortToolTip => PortDescription;
        public ObservableCollection<PortSettings> Ports => _viewModel?.Ports?.ListPorts;
        /// <summary>
        /// The getter does not write its fallback back into the field.
        /// </summary>
        public PortSettings Port
        {
            get
            {
                // A stored port that is missing from Ports is replaced by the first port. When
                // Ports itself is null, the comparison gives false and the stored port is
                // returned.
                if (_port == null || Ports?.Contains(_port) == false)
                {
                    // Returns null when there are no ports or Ports is null.
                    return Ports?.Count > 0 ? Ports?.First() : null;
                }
                else
                {
                    return _port;
                }
            }
            set
            {
                _port = value;
                OnPropertyChanged("Port");
            }
        }
        #endregion

        #region Параметры устройства
        #region Синхронизация времени
        public virtual Visibility EnableSynchVisibility => Visibility.Collapsed;
        public string EnableSynchDescription => Localization.Device_SynchronizeTime;
        public virtual string EnableSynchToolTip => Localization.Device_SynchronizeTime_Description;
        private bool _enableSynch;
        public bool EnableSynch
        {
            get => _enableSynch;
            set
            {
                _enableSynch = value;
                OnPropertyChanged("EnableSynch");
            }
        }
        #endregion
        #region Опрашивать устройство
        public string DisablePollDescription => String.Format(Localization.PollIed);
        public string DisablePollToolTip => DisablePollDescription;
        private bool _disable_opros;
        public bool DisablePoll
        {
            get => _disable_opros;
            set
            {
                _disable_opros = value;
                OnPropertyChanged("DisablePoll");
            }
        }
        #endregion
        #region Адрес устройства
        public string DeviceAddressDescription => String.Format(Localization.Address);
        public string DeviceAddressToolTip => String.Format(Localization.IedAddress);
        private UInt16 _address_device = 1;

        public UInt16 DeviceAddress
        {
            get => _address_device;
            // For an unsigned value, "<= 0" only matches 0, so address 0 becomes 1. All three
            // address views raise change notifications.
            set { _address_device = value <= 0 ? (UInt16)1 : value; UpdateDeviceAddress(); }
        }
        public virtual string DeviceAddressString
        {
            get => DeviceAddress.ToString();
            // The converted value goes through the DeviceAddress setter, so 0 still becomes 1.
            set { DeviceAddress = InputValueValidator.ConvertToUint16Valid(value, DeviceAddress); OnPropertyChanged("DeviceAddressString"); }
        }

        public virtual string DeviceAddressHexString
        {
            // Address 10 formats as "A", padded to "0A", which gives "0x0Ah". Address 300 gives
            // "0x12Ch".
            get => $"0x{string.Format("{0:X}", DeviceAddress).PadLeft(2, '0')}h";
            set { DeviceAddress = InputValueValidator.ConvertToUint16HexValid(value, DeviceAddress); OnPropertyChanged("DeviceAddressHexString"); }
        }
        private void UpdateDeviceAddress()
        {
            OnPropertyChanged("DeviceAddress");
            OnPropertyChanged("DeviceAddressString");
            OnPropertyChanged("DeviceAddressHexString");
        }
        #endregion
        #region Пароль устройства

        public virtual Visibility PasswordVisibility => Visibility.Collapsed;

        public virtual ObservableCollection<byte> Password { get; set; }

        #endregion
        #region Фильтр АВ

        public virtual Visibility FilterAmpVoltVisibility => Visibility.Collapsed;


        public string FilterAmpVoltDescription => String.Format(Localization.FilteringSmallCurrentsAndVoltages);
        public string FilterAmpVoltToolTip => String.Format(Localization.FilteringSmallCurrents10MaAndVoltages10Mv);
        public bool FilterAmpVolt
        {
            // Any nonzero byte reads as true; the setter stores 1 or 0. Since this shares storage
            // with Password, copying the password also carries this flag.
            get => Convert.ToBoolean(Password[0]);
            set { Password[0] = Convert.ToByte(value); OnPropertyChanged("FilterAmpVolt"); }
        }

        #endregion
        #region Фильтр Частот

        public virtual Visibility FilterFreqVisibility => Visibility.Collapsed;


        public string FilterFreqDescription => String.Format(Localization.FrequencyFiltering);
        public string FilterFreqToolTip => String.Format(Localization.FrequencyFiltering);
        public bool FilterFreq
        {
            get => Convert.ToBoolean(Password[1]);
            // Writes password byte 1, using the same 1 or 0 encoding as FilterAmpVolt.
            set { Password[1] = Convert.ToByte(value); OnPropertyChanged("FilterFreq"); }
        }

        #endregion
        #region Дополнительные параметры
        public virtual Visibility AdditionalParametersVisibility => Visibility.Collapsed;
        #endregion
        #region Modbus

        public virtual Visibility ModbusVisibility => Visibility.Collapsed;

        public virtual Visibility ModbusStartAdrTsVisibility => Visibility.Collapsed;

        public virtual Visibility ModbusStartAdrTiVisibility => Visibility.Collapsed;

        public virtual Visibility PasswordEncodingVisibility => Visibility.Collapsed;

        public virtual Visibility PasswordStringVisibility => Visibility.Collapsed;

        public virtual Visibility PasswordDigitVisibility => Visibility.Collapsed;

        public virtual Visibility PasswordUShortVisibility => Visibility.Collapsed;
        public virtual Visibility AetVisibility => Visibility.Collapsed;
        public virtual Visibility A1800SynchModeVisibility => Visibility.Collapsed;
        #endregion
        #region ТС/ТИ/ТУ
        /// <summary>
        /// Checks all Parameters on every read, so it follows changes to the list.
        /// </summary>
        public bool HasTs => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ts).ToList().Count > 0;

        public Visibility TsVisibility => HasTs ? Visibility.Visible : Visibility.Collapsed;

        public bool HasTi => Parameters.Where(p => p.ParameterType == ParameterTypeEnum.Ti).ToList().Count > 0;

        public Visibility TiVisibility => HasTi ? Visibility.Visible : Visibility.Collapsed;

        public Visibility ParametersVisibility => (HasTs || HasTi) ? Visibility.Visible : Visibility.Collapsed;

        public virtual ObservableCollection<ParameterAddress> Parameters { get; set; }

        public ObservableCollection<Group> GroupsTs
        {
            // Returns a new collection on each read: the simple groups from the shared list, with
            // EmptyGroup first.
            get { ObservableCollection<Group> result = new ObservableCollection<Group>(_viewModel.Groups.ListGroups); result = new ObservableCollection<Group>(_viewModel.Groups.ListGroups.Where(g => g.IsSimpleGroup)); result.Insert(0, EmptyGroup); return result; }
        }

        public ObservableCollection<Group> GroupsTi
        {
            // Same as GroupsTs, but with the adaptive groups.
            get { ObservableCollection<Group> result = new ObservableCollection<Group>(_viewModel.Groups.ListGroups); result = new ObservableCollection<Group>(_viewModel.Groups.ListGroups.Where(g => g.IsAdaptiveGroup)); result.Insert(0, EmptyGroup); return result; }
        }

        /// <summary>
        /// Call this after the shared group list changes, so bindings read the freshly built lists.
        /// </summary>
        public void UpdateGroups()
        {
            OnPropertyChanged("GroupsTs");
            OnPropertyChanged("GroupsTi");
        }


        #endregion
        #endregion
        #region Commands
        #region DisableOprosChangeCommand
        public DelegateCommand DisableOprosChangeCommand { get; set; }
        private void DisableOprosChange()
        {
            DisablePoll = !DisablePoll;
        }
        #endregion
        #endregion
        #region Process
        public virtual void UpdateVersion()
        {
        }

        public void Init()
        {
            // Rebuilds each parameter's channel addresses, in the same order as the shared channel
            // list. If Channels is null, the comparison is false and the lists stay empty.
            foreach (var parameter in Parameters)
                {
                parameter.ChannelsAddresses.Clear();
                for (int i = 0; i < _viewModel.Channels?.ListChannels.Count; i++)
                {
                    parameter.ChannelsAddresses.Add(new ChannelAddress(parameter, _viewModel.Channels?.ListChannels[i], parameter.ParameterType, true));
                }
            }
        }
        public virtual void UpdateParameters()
        {
        }
        /// <summary>
        /// Refreshes each parameter's name, then asks the shared channel addressing to update its
        /// parameters.
        /// </summary>
        public virtual void NotifyUpdateParameters()
        {
            foreach (var parameter in Parameters)
            {
                parameter.UpdateName();
            }
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }
        #endregion

        #region Copy
        public virtual void CopySpecific(Device device)
        {

        }
        public virtual void Copy(Device device)
        {
            CopySpecific(device);
            // Pairs the parameters by index, so the source must have at least as many parameters
            // as this device, in the same order.
            for (int i = 0; i < Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }
            // The password is rebuilt from the source, so its length follows the source.
            Password.Clear();
            for (int i = 0; i < device.Password.Count; i++)
            {
                Password.Add(device.Password[i]);
            }
        }
        #endregion
        /// <summary>
        /// Unlike UpdateName, this refreshes this device's own parameter names instead of the
        /// shared channel addressing.
        /// </summary>
        public void RefreshName()
        {
            OnPropertyChanged("Name");
            Parameters.ForEach(p => p.UpdateName());
        }
    }
}
