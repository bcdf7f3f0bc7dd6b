/*
 * View model for one polled device in the device list. It exposes localized labels, tooltips and
 * visibility flags for the editor, plus editable settings such as port, address, poll and sync
 * switches and filter flags. Its index and display name come from its position in the owning view
 * model's device list, so after list changes RefreshName or UpdateName must be called.
 * Construction creates one Ts parameter and an eight-byte Password buffer, then Init gives each
 * parameter one channel address per channel. Derived device types override the virtual Type,
 * Protocol, visibility and copy hooks; the base reports Enip over FT3 and collapses every optional
 * section.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Bradalia.Common;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class EnkmV2Device : NotifyPropertyChanged
    {
        /// <summary>
        /// Owning view model; it supplies the device, port, group and channel lists this object
        /// reads.
        /// </summary>
        protected EnkmV2ViewModel _viewModel;

        /// <summary>
        /// Placeholder group named "-", offered as the first entry of GroupsTs and GroupsTi.
        /// </summary>
        private EnkmV2Group _emptyGroup { get; set; }

        public int DeviceIndex
        {
            get
            {
                // Looked up on every read; -1 while the device is not in the list, for example
                // after removal.
                return _viewModel.Devices.ListDevices.IndexOf(this);
            }
        }

        #region Name

        public string NameDescription
        {
            get { return $"{Properties.Localization.Name}"; }
        }

        public string NameToolTip
        {
            get { return $"{Properties.Localization.IedName}"; }
        }

        private string _commonName
        {
            // One-based, zero-padded label from the list position: index 0 gives IED01 and index
            // 11 gives IED12; a device not in the list gives IED00.
            get { return $"IED{(DeviceIndex + 1).ToString().PadLeft(2, '0')}"; }
        }

        public string Name
        {
            // Combines the position label with the type description, so it changes whenever the
            // device moves in the list.
            get => $"{_commonName} ({EnkmV2Features.GetPoolingDeviceDescription(Type)})";
        }

        /// <summary>
        /// Raises Name and asks each parameter of the channel addressing view to refresh the device
        /// name it shows; if that view or its list is null, only Name is raised.
        /// </summary>
        public void UpdateName()
        {
            this.OnPropertyChanged(nameof(Name));
            _viewModel.ChannelsAdressing?.ParametersAdressing?.ForEach(p => p.UpdateDeviceName());
        }

        #endregion

        #region Type

        public string TypeDescription
        {
            get { return $"{Properties.Localization.Type}"; }
        }

        public string TypeToolTip
        {
            get { return $"{Properties.Localization.IedType}"; }
        }

        /// <summary>
        /// Base device type; derived classes override it, and Name, TypeString and pasting all read
        /// it.
        /// </summary>
        public virtual EnkmV2TypePoolingDevice Type
        {
            get { return EnkmV2TypePoolingDevice.Enip; }
        }

        public string TypeString
        {
            get { return EnkmV2Features.GetPoolingDeviceDescription(Type); }
        }

        public virtual EnkmV2TypePoolingProtocol Protocol
        {
            get { return EnkmV2TypePoolingProtocol.FT3; }
        }

        #endregion

        #region Port

        public string PortDescription
        {
            get { return $"{Properties.Localization.Port}"; }
        }

        public string PortToolTip
        {
            get { return PortDescription; }
        }

        public ObservableCollection<EnkmV2PortSettings> Ports
        {
            get { return _viewModel?.Ports?.ListPorts; }
        }
        private EnkmV2PortSettings _port;
        /// <summary>
        /// Returns the stored port while it is still in the port list, or when there is no port
        /// list; otherwise falls back to the first port, or null when there are none. Example: if
        /// the selected port is deleted from Ports, the getter returns Ports[0] but leaves _port
        /// unchanged.
        /// </summary>
        public EnkmV2PortSettings Port
        {
            get
            {
                if (_port != null)
                {
                    // The comparison with false is passed by both true and null, so a missing port
                    // list keeps the stored port.
                    if (Ports?.Contains(_port) != false)
                    {
                        return _port;
                    }

                }

                if (Ports?.Count > 0)
                    return Ports.First();

                return null;
            }
            set { _port = value; this.OnPropertyChanged(nameof(Port)); }
        }

        #endregion

        #region DisableSynch

        public virtual Visibility DisableSynchVisibility { get { return Visibility.Collapsed; } }

        public string DisableSynchDescription
        {
            get { return $"{Properties.Localization.NotSynchronizeIed}"; }
        }

        public string DisableSynchToolTip { get { return DisableSynchDescription; } }

        private bool _disableSynch;

        public bool DisableSynch
        {
            get { return _disableSynch; }
            set { _disableSynch = value; this.OnPropertyChanged(nameof(DisableSynch)); }
        }

        #endregion

        #region DisablePool

        public string DisablePoolDescription
        {
            get { return $"{Properties.Localization.PollIed}"; }
        }

        public string DisablePoolToolTip { get { return DisablePoolDescription; } }

        private bool _disable_opros;

        public bool DisablePool
        {
            get { return _disable_opros; }
            set { _disable_opros = value; this.OnPropertyChanged(nameof(DisablePool)); }
        }

        #endregion

        #region DeviceAddress

        public string DeviceAddressDescription
        {
            get { return $"{Properties.Localization.Address}"; }
        }

        public string DeviceAddressToolTip
        {
            get { return $"{Properties.Localization.IedAddress}"; }
        }

        private ushort _address_device = 1;
        public ushort DeviceAddress
        {
            get => _address_device;
            // The address is a ushort, so only 0 is clamped, and it is stored as 1; all three
            // address views are then notified.
            set { _address_device = (ushort) (value <= 0 ? 1 : value); this.UpdateDeviceAddress(); }
        }

        public virtual string DeviceAddressString
        {
            get { return DeviceAddress.ToString(); }
            // The text is converted with the current address as the second argument, and the
            // result goes through the DeviceAddress setter with its zero-to-one rule.
            set { DeviceAddress = value.ConvertToUint16Valid(DeviceAddress); this.OnPropertyChanged(nameof(DeviceAddressString)); }

        }

        public virtual string DeviceAddressHexString
        {
            // Upper-case hex, padded to at least two digits, with a 0x prefix and an h suffix: 10
            // gives 0x0Ah and 300 gives 0x12Ch.
            get { return $"0x{$"{DeviceAddress:X}".PadLeft(2, '0')}h"; }
            set { DeviceAddress = value.ConvertToUint16HexValid(DeviceAddress); this.OnPropertyChanged(nameof(DeviceAddressHexString)); }

        }

        /// <summary>
        /// All three are raised together because they are views of the same stored value.
        /// </summary>
        private void UpdateDeviceAddress()
        {
            this.OnPropertyChanged(nameof(DeviceAddress));
            this.OnPropertyChanged(nameof(DeviceAddressString));
            this.OnPropertyChanged(nameof(DeviceAddressHexString));
        }

        #endregion

        #region Password

        public virtual Visibility PasswordVisibility { get { return Visibility.Collapsed; } }

        /// <summary>
        /// Holds eight bytes after construction. Bytes 0 and 1 also serve as the FilterAmpVolt and
        /// FilterFreq flags, and Copy replaces the contents with the source device's bytes.
        /// </summary>
        public virtual ObservableCollection<byte> Password { get; set; }

        #endregion

        #region FilterAmpVolt

        public virtual Visibility FilterAmpVoltVisibility { get { return Visibility.Collapsed; } }

        public string FilterAmpVoltDescription
        {
            get { return $"{Properties.Localization.FilteringSmallCurrentsAndVoltages}"; }
        }
        public string FilterAmpVoltToolTip
        {
            get { return $"{Properties.Localization.FilteringSmallCurrents10MaAndVoltages10Mv}"; }
        }

        public bool FilterAmpVolt
        {
            // Reads byte 0 of Password as a flag, where any nonzero byte is true; setting writes 1
            // or 0. Password must hold at least one entry.
            get { return System.Convert.ToBoolean(Password[0]); }
            set { Password[0] = System.Convert.ToByte(value); this.OnPropertyChanged(nameof(FilterAmpVolt)); }
        }

        #endregion

        #region FilterFreq

        public virtual Visibility FilterFreqVisibility { get { return Visibility.Collapsed; } }

        public string FilterFreqDescription
        {
            get { return $"{Properties.Localization.FrequencyFiltering}"; }
        }
        public string FilterFreqToolTip
        {
            get { return $"{Properties.Localization.FrequencyFiltering}"; }
        }

        public bool FilterFreq
        {
            // Same scheme as FilterAmpVolt, using byte 1 of Password.
            get { return System.Convert.ToBoolean(Password[1]); }
            set { Password[1] = System.Convert.ToByte(value); this.OnPropertyChanged(nameof(FilterFreq)); }

        }

        #endregion

        #region AdditionalParameters

        public virtual Visibility AdditionalParametersVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility ModbusVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility ModbusStartAdrTsVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility ModbusStartAdrTiVisibility { get { return Visibility.Collapsed; } }


        public virtual Visibility PasswordEncodingVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility PasswordStringVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility PasswordDigitVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility PasswordUShortVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility AetVisibility { get { return Visibility.Collapsed; } }

        public virtual Visibility A1800SynchModeVisibility { get { return Visibility.Collapsed; } }

        #endregion

        #region Parameters

        public bool HasTs
        {
            // True when at least one parameter is of type Ts; the three visibility properties
            // below are derived from this check and HasTi.
            get { return Parameters.Where(p => p.ParameterType == EnkmV2ParameterType.Ts).ToList().Count > 0; }
        }

        public Visibility TsVisibility
        {
            get
            {
                if (!HasTs)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        public bool HasTi
        {
            get { return Parameters.Where(p => p.ParameterType == EnkmV2ParameterType.Ti).ToList().Count > 0; }
        }

        public Visibility TiVisibility
        {
            get
            {
                if (!HasTi)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }
        public Visibility ParametersVisibility
        {
            get
            {
                // Collapsed only when the device has neither Ts nor Ti parameters.
                if (!HasTs && !HasTi)
                    return Visibility.Collapsed;

                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Starts with a single Ts parameter; Copy pairs these entries by index with the source
        /// device's list.
        /// </summary>
        public virtual ObservableCollection<EnkmV2ParameterAddress> Parameters { get; set; }

        #endregion

        #region Groups

        public ObservableCollection<EnkmV2Group> GroupsTs
        {
            get
            {
                // A new collection is built on each read: the view model's Ts groups, with the "-"
                // placeholder inserted at index 0. UpdateGroups raises the change so that bound
                // lists read it again.
                var groups = new ObservableCollection<EnkmV2Group>(_viewModel.Groups.ListGroups);
                groups = new ObservableCollection<EnkmV2Group>(_viewModel.Groups.ListGroups.Where(g => g.IsTs));
                groups.Insert(0, _emptyGroup);
                return groups;
            }
        }

        public ObservableCollection<EnkmV2Group> GroupsTi
        {
            get
            {
                // Same as GroupsTs, filtered to Ti groups.
                var groups = new ObservableCollection<EnkmV2Group>(_viewModel.Groups.ListGroups);
                groups = new ObservableCollection<EnkmV2Group>(_viewModel.Groups.ListGroups.Where(g => g.IsTi));
                groups.Insert(0, _emptyGroup);
                return groups;
            }
        }

        public void UpdateGroups()
        {
            this.OnPropertyChanged(nameof(GroupsTs));
            this.OnPropertyChanged(nameof(GroupsTi));
        }
        #endregion

        #region Commands

        public DelegateCommand DisableOprosChangeCommand { get; set; }

        /// <summary>
        /// Command body: flips DisablePool, which raises its own change notice.
        /// </summary>
        private void DisableOprosChange()
        {
            DisablePool = !DisablePool;
        }

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public EnkmV2Device(EnkmV2ViewModel viewModel)
        {
            _viewModel = viewModel;

            // The placeholder has to exist before any group list is read.
            _emptyGroup = new EnkmV2Group(_viewModel, true);
            _emptyGroup.Name = "-";
            Parameters = new ObservableCollection<EnkmV2ParameterAddress>
            {
                new EnkmV2ParameterAddress(Properties.Localization.TsState, EnkmV2ParameterType.Ts, this,viewModel)
            };

            // Eight zero bytes, so FilterAmpVolt and FilterFreq can use indices 0 and 1 at once.
            Password = new ObservableCollection<byte>() { 0, 0, 0, 0, 0, 0, 0, 0 };

            DisableOprosChangeCommand = new DelegateCommand(a => DisableOprosChange());

            // Init runs last because it walks Parameters.
            this.Init();
        }

        public virtual void UpdateVersion()
        {
        }

        /// <summary>
        /// Rebuilds each parameter's channel addresses: it clears them, then adds one per channel
        /// of the view model's channel list, in channel order. With no channel list, the loop
        /// condition compares against null and is false, so the parameter is left empty. Calling it
        /// again discards the previous addresses.
        /// </summary>
        public void Init()
        {
            foreach (var param in Parameters)
            {
                param.ChannelsAddresses.Clear();

                for (int i = 0; i < _viewModel.Channels?.ListChannels.Count; i++)
                {
                    param.ChannelsAddresses.Add(new EnkmV2ChannelAddress(param, _viewModel.Channels?.ListChannels[i], param.ParameterType, true));
                }
            }
        }

        public virtual void UpdateParameters()
        {
        }
        public virtual void CopySpecific(EnkmV2Device device)
        {
        }
        /// <summary>
        /// Copies settings from another device into this one: first the type-specific hook, then
        /// each parameter by index, then the Password bytes, whose count is taken from the source.
        /// The source must have at least as many parameters as this device, or the indexed read
        /// throws.
        /// </summary>
        public virtual void Copy(EnkmV2Device device)
        {
            CopySpecific(device);

            for (var i = 0; i < Parameters.Count; i++)
            {
                Parameters[i].Copy(device.Parameters[i]);
            }

            Password.Clear();
            for (var i = 0; i < device.Password.Count; i++)
            {
                Password.Add(device.Password[i]);
            }
        }

        /// <summary>
        /// Unlike UpdateName, this notifies the device's own parameters rather than the addressing
        /// view. The device list calls it for every device after adding, removing or restoring
        /// entries, because indices shift.
        /// </summary>
        public void RefreshName()
        {
            this.OnPropertyChanged(nameof(Name));
            Parameters.ForEach(p => p.UpdateName());
        }
    }
}
