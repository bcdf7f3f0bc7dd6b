using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Encs.Common;

namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// One signal of a device (TS, TI, TU, SP or status TS): its address in the device, its
    /// places in the RTU tables (main and reserve), its group and its addresses on the channels.
    /// The polling view also shows its last value.
    /// </summary>
    public class ParameterAddress : NotifyPropertyChanged
    {
        protected Encs3mEXViewModel _viewModel;
        protected ushort _address;
        protected string _addressName;
        private readonly ParameterTypeEnum _parameterType;

        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encs3mEXViewModel viewModel)
        {
            _name = name;
            _parameterType = parameterType;
            ParentDevice = device;
            _viewModel = viewModel;
            // Index 0 is the main table, index 1 the reserve table; 0xFFFF is "not in the table".
            AddressesRtu = new List<ushort> { 0xFFFF, 0xFFFF };
            ChannelAddresses = new ObservableCollection<ChannelAddress>();
            IsUse = true;
        }

        public Device ParentDevice { get; set; }

        public virtual ParameterTypeEnum ParameterType => _parameterType;

        private string _name;
        public virtual string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                UpdateName();
            }
        }

        public string FullName => $"{ParentDevice?.Name} {AddressName}";

        public virtual string DeviceName => ParentDevice?.Name;

        public virtual bool IsTs => ParameterType == ParameterTypeEnum.Ts;
        public virtual bool IsTi => ParameterType == ParameterTypeEnum.Ti;
        public virtual bool IsTu => ParameterType == ParameterTypeEnum.Tu;
        public virtual bool IsSp => ParameterType == ParameterTypeEnum.Sp;
        public virtual bool IsTsOprosa => ParameterType == ParameterTypeEnum.TsOprosa;

        /// <summary>
        /// Position of the parameter among the device's parameters of its type.
        /// </summary>
        public virtual int ParameterTypeIndex => ParentDevice == null ? 0 : ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList().IndexOf(this);

        #region Address

        protected virtual ushort StartAddress
        {
            get
            {
                if (ParentDevice == null)
                    return 0;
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
        /// Address of the signal in the device: set for devices with free addressing, else its
        /// position.
        /// </summary>
        public virtual ushort Address
        {
            get { return (ushort)(ParentDevice != null && ParentDevice.IsHasAddress ? _address : ParameterTypeIndex); }
            set
            {
                _address = value;
                UpdateAddress();
            }
        }

        public virtual void SetAddressWithoutCheck(ushort address)
        {
            _address = address;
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

        public string AddressHexString => string.Format("0x{0}", Convert.ToString(Address + StartAddress, 16).PadLeft(2, '0').ToUpper());

        public virtual bool AddressNameIsReadOnly => true;

        public virtual string AddressName
        {
            get { return string.IsNullOrEmpty(_addressName) ? $"{Name} {AddressString}" : _addressName; }
            set
            {
                _addressName = value;
                UpdateAddressName();
            }
        }

        public void SetAddressName(string addressName)
        {
            _addressName = addressName;
        }

        /// <summary>
        /// Places of the signal in the RTU tables: 0 main, 1 reserve.
        /// </summary>
        public List<ushort> AddressesRtu { get; set; }

        public ushort AddressRtu
        {
            get { return AddressesRtu[0]; }
            set { AddressesRtu[0] = value; }
        }

        public virtual string AddressRtuString
        {
            get { return AddressRtu.ToString(); }
            set
            {
                AddressRtu = InputValueValidator.ConvertToUint16Valid(value, AddressRtu);
                UpdateRtuAddress();
            }
        }

        public void UpdateAddress()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressString));
            OnPropertyChanged(nameof(AddressHexString));
            UpdateAddressName();
        }

        public void UpdateAddressName()
        {
            OnPropertyChanged(nameof(AddressName));
            OnPropertyChanged(nameof(FullName));
        }

        public void UpdateRtuAddress()
        {
            OnPropertyChanged(nameof(AddressRtu));
            OnPropertyChanged(nameof(AddressRtuString));
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DeviceName));
            UpdateAddressName();
        }

        #endregion

        #region Settings

        private bool _isUse;
        public bool IsUse
        {
            get { return _isUse; }
            set
            {
                _isUse = value;
                OnPropertyChanged(nameof(IsUse));
            }
        }

        private bool _enable;
        public bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                OnPropertyChanged(nameof(Enable));
            }
        }

        private bool _select;
        public bool Select
        {
            get { return _select; }
            set
            {
                _select = value;
                OnPropertyChanged(nameof(Select));
            }
        }

        /// <summary>
        /// The signal is polled from the reserve (even) device too.
        /// </summary>
        private bool _iedEven;
        public virtual bool IedEven
        {
            get { return _iedEven; }
            set
            {
                _iedEven = value;
                OnPropertyChanged(nameof(IedEven));
            }
        }

        /// <summary>
        /// Index of the TI coefficient.
        /// </summary>
        public float Coeff { get; set; }

        /// <summary>
        /// Groups the signal can be put in: those of its type.
        /// </summary>
        public List<Group> Groups => _viewModel?.GroupsSettings?.Groups.Where(g => (IsTs && g.IsTs) || (IsTi && g.IsTi) || (IsTsOprosa && g.IsTsOprosa)).ToList() ?? new List<Group>();

        private Group _group;
        public Group Group
        {
            get { return _group; }
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
            }
        }

        public void SetGroupWithoutUpdate(Group group)
        {
            _group = group;
        }

        public void UpdateGroups()
        {
            if (_group != null && !Groups.Contains(_group))
                _group = null;
            OnPropertyChanged(nameof(Groups));
            OnPropertyChanged(nameof(Group));
        }

        /// <summary>
        /// Addresses of the signal on each channel.
        /// </summary>
        public ObservableCollection<ChannelAddress> ChannelAddresses { get; set; }

        public virtual bool ParameterVis => false;

        public virtual Visibility TuSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility SpSettingsVisibility => Visibility.Collapsed;
        public virtual Visibility LogicalDOTuTsSettingsVisibility => Visibility.Collapsed;

        public virtual void Init()
        {
            _group = Groups.FirstOrDefault();
        }

        public virtual void UpdateVersion()
        {
            UpdateGroups();
        }

        #endregion

        #region Copy

        public virtual void Copy(ParameterAddress parameter)
        {
            _address = parameter._address;
            _addressName = parameter._addressName;
            IsUse = parameter.IsUse;
            Enable = parameter.Enable;
            IedEven = parameter.IedEven;
            Coeff = parameter.Coeff;
            Group = parameter.Group;
            for (int i = 0; i < ChannelAddresses.Count && i < parameter.ChannelAddresses.Count; i++)
            {
                ChannelAddresses[i].Enable = parameter.ChannelAddresses[i].Enable;
            }
            CopySpecific(parameter);
        }

        public virtual void CopySpecific(ParameterAddress parameter)
        {
        }

        #endregion

        #region Monitoring

        /// <summary>
        /// The channel address on the channel being polled (view of the polling window).
        /// </summary>
        public ChannelAddress MonitorPollingChannelAddress { get; set; }

        public bool MonitoringAddresEnable => MonitorPollingChannelAddress != null && MonitorPollingChannelAddress.Enable;

        public virtual bool MonitoringSpEnable => false;
        public virtual Visibility MonitoringSpVisibility => Visibility.Collapsed;

        public virtual void UpdateMonitorPollingChannel()
        {
            OnPropertyChanged(nameof(MonitorPollingChannelAddress));
            OnPropertyChanged(nameof(MonitoringAddresEnable));
        }

        /// <summary>
        /// What the polling view shows of the signal's last value: the value, its validity, the
        /// time and whether the time is valid.
        /// </summary>
        private bool _valuePrint;
        public bool ValuePrint
        {
            get { return _valuePrint; }
            set
            {
                _valuePrint = value;
                OnPropertyChanged(nameof(ValuePrint));
            }
        }

        private string _valueString;
        public string ValueString
        {
            get { return _valueString; }
            set
            {
                _valueString = value;
                OnPropertyChanged(nameof(ValueString));
            }
        }

        private bool _validPrint;
        public bool ValidPrint
        {
            get { return _validPrint; }
            set
            {
                _validPrint = value;
                OnPropertyChanged(nameof(ValidPrint));
            }
        }

        private string _valueValidString;
        public string ValueValidString
        {
            get { return _valueValidString; }
            set
            {
                _valueValidString = value;
                OnPropertyChanged(nameof(ValueValidString));
            }
        }

        private string _valueTimeString;
        public string ValueTimeString
        {
            get { return _valueTimeString; }
            set
            {
                _valueTimeString = value;
                OnPropertyChanged(nameof(ValueTimeString));
            }
        }

        private bool _timeValidPrint;
        public bool TimeValidPrint
        {
            get { return _timeValidPrint; }
            set
            {
                _timeValidPrint = value;
                OnPropertyChanged(nameof(TimeValidPrint));
            }
        }

        private string _cot;
        public string ValueCotString
        {
            get { return _cot; }
            set
            {
                _cot = value;
                OnPropertyChanged(nameof(ValueCotString));
            }
        }

        private string _typeKadr;
        public string TypeKadrString
        {
            get { return _typeKadr; }
            set
            {
                _typeKadr = value;
                OnPropertyChanged(nameof(TypeKadrString));
            }
        }

        private int _sporadicCount;
        public int SporadicCount
        {
            get { return _sporadicCount; }
            set
            {
                _sporadicCount = value;
                OnPropertyChanged(nameof(SporadicCount));
            }
        }

        private int _notSporadicCount;
        public int NotSporadicCount
        {
            get { return _notSporadicCount; }
            set
            {
                _notSporadicCount = value;
                OnPropertyChanged(nameof(NotSporadicCount));
            }
        }

        private System.Windows.Media.Brush _valueColor;
        public System.Windows.Media.Brush ValueColor { get { return _valueColor; } set { _valueColor = value; OnPropertyChanged(nameof(ValueColor)); } }

        private System.Windows.Media.Brush _validColor;
        public System.Windows.Media.Brush ValidColor { get { return _validColor; } set { _validColor = value; OnPropertyChanged(nameof(ValidColor)); } }

        private System.Windows.Media.Brush _timeValidColor;
        public System.Windows.Media.Brush TimeValidColor { get { return _timeValidColor; } set { _timeValidColor = value; OnPropertyChanged(nameof(TimeValidColor)); } }

        /// <summary>
        /// A 32-bit string value (M_BO_*): its text and its bits, least significant first.
        /// </summary>
        private bool _isBitStringParameter;
        public bool IsBitStringParameter { get { return _isBitStringParameter; } set { _isBitStringParameter = value; OnPropertyChanged(nameof(IsBitStringParameter)); } }

        private string _valueBitsString;
        public string ValueBitsString { get { return _valueBitsString; } set { _valueBitsString = value; OnPropertyChanged(nameof(ValueBitsString)); } }

        public System.Collections.ObjectModel.ObservableCollection<bool> ValueBits { get; set; }

        #endregion
    }
}
