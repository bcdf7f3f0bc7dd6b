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
    /// One signal (TS, TI, TU, SP or state) of a polled device: its address in the device, its
    /// addresses in the RTU tables (AddressesRtu, one per table), its group and its address on each
    /// channel (ChannelAddresses).
    /// </summary>
    public class ParameterAddress : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;
        protected ushort _address;
        protected string _addressName;
        private string _name;
        private readonly ParameterTypeEnum _parameterType;
        private Group _group;
        private bool _enable = true;

        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device parentDevice, Encs3mV2ViewModel viewModel)
        {
            _name = name;
            _parameterType = parameterType;
            ParentDevice = parentDevice;
            _viewModel = viewModel;
            // 0xFFFF marks an address table entry as unused.
            AddressesRtu = new ObservableCollection<ushort>(Enumerable.Repeat((ushort)0xFFFF, AddressTableCount));
            ChannelAddresses = new List<ChannelAddress>();
        }

        /// <summary>
        /// Number of RTU address tables (the convert tables of the model).
        /// </summary>
        public const int AddressTableCount = 2;

        #region Type and name

        public virtual ParameterTypeEnum ParameterType
        {
            get { return _parameterType; }
        }

        public virtual bool IsTs { get { return ParameterType == ParameterTypeEnum.Ts; } }
        public virtual bool IsTi { get { return ParameterType == ParameterTypeEnum.Ti; } }
        public virtual bool IsTu { get { return ParameterType == ParameterTypeEnum.Tu; } }
        public virtual bool IsSp { get { return ParameterType == ParameterTypeEnum.Sp; } }
        public virtual bool IsTsOprosa { get { return ParameterType == ParameterTypeEnum.TsOprosa; } }

        /// <summary>
        /// Whether the parameter's own settings are shown in the table.
        /// </summary>
        public virtual bool ParameterVis { get { return false; } }

        public Device ParentDevice { get; set; }

        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateName();
            }
        }

        public virtual string DeviceName
        {
            get { return ParentDevice?.Name; }
        }

        /// <summary>
        /// Device and signal, e.g. "IED1 TS 01".
        /// </summary>
        public string FullName
        {
            get { return $"{ParentDevice?.Name} {AddressName}"; }
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DeviceName));
            OnPropertyChanged(nameof(AddressName));
            OnPropertyChanged(nameof(FullName));
        }

        #endregion

        #region Address in the device

        /// <summary>
        /// Position of this parameter among the device's parameters of its type.
        /// </summary>
        public virtual int ParameterTypeIndex
        {
            get { return ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList().IndexOf(this); }
        }

        /// <summary>
        /// The device's start address for this parameter type.
        /// </summary>
        protected virtual ushort StartAddress
        {
            get
            {
                switch (ParameterType)
                {
                    case ParameterTypeEnum.Ts: return ParentDevice.StartAdrTs;
                    case ParameterTypeEnum.Ti: return ParentDevice.StartAdrTi;
                    case ParameterTypeEnum.Tu: return ParentDevice.StartAdrTu;
                    case ParameterTypeEnum.TsOprosa: return ParentDevice.StartAdrTsOprosa;
                    default: return 0;
                }
            }
        }

        /// <summary>
        /// Address in the device relative to the start address; a device that has no own
        /// addresses numbers its parameters in list order.
        /// </summary>
        public virtual ushort Address
        {
            get { return ParentDevice.IsHasAddress ? _address : (ushort)Math.Max(ParameterTypeIndex, 0); }
            set
            {
                _address = value;
                UpdateAddress();
            }
        }

        public virtual string AddressString
        {
            get { return (Address + StartAddress).ToString(); }
            set
            {
                var address = InputValueValidator.ConvertToUint16Valid(value, (ushort)(Address + StartAddress));
                Address = address < StartAddress ? (ushort)0 : (ushort)(address - StartAddress);
                UpdateAddressName();
            }
        }

        public string AddressHexString
        {
            get { return $"0x{(Address + StartAddress):X4}"; }
        }

        public void UpdateAddress()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressString));
            OnPropertyChanged(nameof(AddressHexString));
            UpdateAddressName();
        }

        public virtual bool AddressNameIsReadOnly { get { return true; } }

        public virtual string AddressName
        {
            get { return string.IsNullOrEmpty(_addressName) ? $"{Name}" : _addressName; }
        }

        public void SetAddressName(string addressName)
        {
            _addressName = addressName;
            UpdateAddressName();
        }

        public void UpdateAddressName()
        {
            OnPropertyChanged(nameof(AddressName));
            OnPropertyChanged(nameof(FullName));
        }

        #endregion

        #region RTU addresses

        /// <summary>
        /// The parameter's address in each RTU address table.
        /// </summary>
        public ObservableCollection<ushort> AddressesRtu { get; set; }

        /// <summary>
        /// The address in the table the addressing view shows.
        /// </summary>
        public ushort AddressRtu
        {
            get { return AddressesRtu[CurrentAddressTable]; }
            set { AddressesRtu[CurrentAddressTable] = value; }
        }

        private int CurrentAddressTable
        {
            get { return _viewModel?.ChannelsAdressing?.CurrentAddressTable ?? 0; }
        }

        public virtual string AddressRtuString
        {
            get { return AddressRtu == 0xFFFF ? "-" : AddressRtu.ToString(); }
            set
            {
                AddressRtu = InputValueValidator.ConvertToUint16Valid(value, AddressRtu);
                UpdateRtuAddress();
            }
        }

        public virtual void SetAddressWithoutCheck(ushort address)
        {
            AddressesRtu[CurrentAddressTable] = address;
            UpdateRtuAddress();
        }

        public void UpdateRtuAddress()
        {
            OnPropertyChanged(nameof(AddressRtu));
            OnPropertyChanged(nameof(AddressRtuString));
            foreach (var channelAddress in ChannelAddresses)
            {
                channelAddress.UpdateAddressing();
            }
            CheckAllAddressing();
        }

        /// <summary>
        /// The parameter's address on each channel, in channel order.
        /// </summary>
        public List<ChannelAddress> ChannelAddresses { get; set; }

        public void CheckAllAddressing()
        {
            _viewModel?.ChannelsAdressing?.CheckAllAddressing();
        }

        /// <summary>
        /// Used in the addressing list: the parameter is offered there when it is enabled.
        /// </summary>
        public bool IsUse
        {
            get { return Enable; }
        }

        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                UpdateEnable();
            }
        }

        public void UpdateEnable()
        {
            OnPropertyChanged(nameof(Enable));
            OnPropertyChanged(nameof(IsUse));
        }

        /// <summary>
        /// Alternates between neighbouring devices in the addressing list (row shading).
        /// </summary>
        public virtual bool IedEven { get; set; }

        private bool _select;
        public bool Select
        {
            get { return _select; }
            set
            {
                _select = value;
                UpdateSelect();
            }
        }

        public void UpdateSelect()
        {
            OnPropertyChanged(nameof(Select));
        }

        /// <summary>
        /// True when the parameter's address clashes with another one on some channel.
        /// </summary>
        public bool UncorrectingAddress
        {
            get { return ChannelAddresses.Any(c => c.UncorrectingAddress); }
        }

        public void UpdateUncorrectingAddress()
        {
            OnPropertyChanged(nameof(UncorrectingAddress));
        }

        #endregion

        #region Group and coefficient

        public Group Group
        {
            get { return _group; }
            set
            {
                SetGroupWithoutUpdate(value);
                OnPropertyChanged(nameof(Group));
            }
        }

        /// <summary>
        /// One-based position of the group among the device's groups, 0 without a group.
        /// </summary>
        public int GroupIndex
        {
            get { return Group == null ? 0 : (_viewModel?.GroupsSettings?.Groups.IndexOf(Group) ?? -1) + 1; }
        }

        public void SetGroupWithoutUpdate(Group group)
        {
            _group = group;
        }

        public void UpdateGroupList()
        {
            OnPropertyChanged(nameof(Group));
        }

        private float _coeff;
        public float Coeff
        {
            get { return _coeff; }
            set
            {
                _coeff = value;
                OnPropertyChanged(nameof(Coeff));
                OnPropertyChanged(nameof(CoeffString));
            }
        }

        public string CoeffString
        {
            get { return Coeff.ToString(System.Globalization.CultureInfo.InvariantCulture); }
            set
            {
                float coeff;
                if (float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out coeff))
                {
                    Coeff = coeff;
                }
            }
        }

        public string TypeKadrString { get; set; }

        #endregion

        #region Settings shown by the parameter types

        public virtual Visibility TuSettingsVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility SpSettingsVisibility { get { return Visibility.Collapsed; } }
        public virtual Visibility LogicalDOTuTsSettingsVisibility { get { return Visibility.Collapsed; } }

        #endregion

        #region Monitoring

        private ChannelAddress _monitorPollingChannelAddress;

        /// <summary>
        /// The parameter's address on the channel that is being polled for monitoring.
        /// </summary>
        public ChannelAddress MonitorPollingChannelAddress
        {
            get { return _monitorPollingChannelAddress; }
            set
            {
                _monitorPollingChannelAddress = value;
                UpdateMonitorPollingChannel();
            }
        }

        protected bool MonitoringAddresEnable
        {
            get { return MonitorPollingChannelAddress != null && MonitorPollingChannelAddress.Enable; }
        }

        public virtual bool MonitoringTuEnable { get { return false; } }
        public virtual Visibility MonitoringTuVisibility { get { return Visibility.Collapsed; } }
        public virtual bool MonitoringSpEnable { get { return false; } }
        public virtual Visibility MonitoringSpVisibility { get { return Visibility.Collapsed; } }

        public virtual void UpdateMonitorPollingChannel()
        {
            OnPropertyChanged(nameof(MonitorPollingChannelAddress));
            UpdateMonitoringAddresString();
        }

        public void UpdateMonitoringAddresString()
        {
            OnPropertyChanged(nameof(ValueString));
        }

        public string ValueString { get; set; }
        public string ValueTimeString { get; set; }
        public string ValueValidString { get; set; }
        public string ValueCotString { get; set; }
        public bool ValuePrint { get; set; }
        public bool ValidPrint { get; set; }
        public bool TimeValidPrint { get; set; }
        public int SporadicCount { get; set; }
        public int NotSporadicCount { get; set; }

        #endregion

        #region Version and copy

        public void UpdateVersion()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Copies the settings of another parameter of the same place into this one.
        /// </summary>
        public virtual void Copy(ParameterAddress parameter)
        {
            _address = parameter._address;
            _addressName = parameter._addressName;
            Coeff = parameter.Coeff;
            Enable = parameter.Enable;
            Group = parameter.Group;
            for (int i = 0; i < AddressesRtu.Count && i < parameter.AddressesRtu.Count; i++)
            {
                AddressesRtu[i] = parameter.AddressesRtu[i];
            }
            CopySpecific(parameter);
        }

        public virtual void CopySpecific(ParameterAddress parameter)
        {
        }

        #endregion
    }
}
