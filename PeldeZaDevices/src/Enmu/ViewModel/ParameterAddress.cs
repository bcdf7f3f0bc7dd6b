using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// A parameter of a polled device (TS, TI, TU, set point, TS of polling): its group, its
    /// addresses in the controller's tables (AddressesRtu: main and reserve table, 0xFFFF when it
    /// has none) and its address in each upstream channel (ChannelAddresses). The monitor values
    /// are filled while a channel is polled.
    /// </summary>
    public class ParameterAddress : NotifyPropertyChanged
    {
        /// <summary>
        /// No address in a table.
        /// </summary>
        public const ushort NoAddress = 0xFFFF;

        protected EnmuViewModel _viewModel;
        protected string _addressName;
        private readonly ParameterTypeEnum _parameterType;

        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, EnmuViewModel viewModel)
        {
            _addressName = name;
            _parameterType = parameterType;
            _viewModel = viewModel;
            ParentDevice = device;
            // A new parameter has no place in the output tables until it is addressed.
            AddressesRtu = new List<ushort> { NoAddress, NoAddress };
            ChannelAddresses = new List<ChannelAddress>();
            IsUse = true;
            Coeff = 1;
        }

        #region Type

        public virtual ParameterTypeEnum ParameterType => _parameterType;

        public bool IsTs => ParameterType == ParameterTypeEnum.Ts;
        public bool IsTi => ParameterType == ParameterTypeEnum.Ti;
        public virtual bool IsTu => ParameterType == ParameterTypeEnum.Tu;
        public bool IsSp => ParameterType == ParameterTypeEnum.Sp;
        public bool IsTsOprosa => ParameterType == ParameterTypeEnum.TsOprosa;

        /// <summary>
        /// Place of the parameter among the parameters of its type in its device.
        /// </summary>
        public virtual int ParameterTypeIndex => ParentDevice == null ? 0 : ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList().IndexOf(this);

        public virtual Visibility LogicalDOTuTsSettingsVisibility => Visibility.Collapsed;

        #endregion

        #region Device

        public Device ParentDevice { get; set; }

        public string DeviceName => ParentDevice?.Name;

        /// <summary>
        /// The device of the row is an even one in the list (rows change colour per device).
        /// </summary>
        public bool IedEven { get; set; }

        #endregion

        #region Name

        public virtual string AddressName
        {
            get { return _addressName; }
            set
            {
                _addressName = value;
                UpdateAddressName();
            }
        }

        public string Name => AddressName;

        public string FullName => ParentDevice == null ? AddressName : $"{ParentDevice.Name}: {AddressName}";

        public void UpdateAddressName()
        {
            OnPropertyChanged(nameof(AddressName));
            UpdateName();
        }

        public virtual void UpdateName()
        {
            OnPropertyChanged(nameof(Name));
            OnPropertyChanged(nameof(DeviceName));
            OnPropertyChanged(nameof(FullName));
            OnPropertyChanged(nameof(Address));
        }

        #endregion

        #region Group

        public List<Group> Groups => _viewModel?.GroupsSettings?.Groups?.Where(g => g.IsTsOprosa == IsTsOprosa).ToList();

        private Group _group;
        public Group Group
        {
            get { return _group; }
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(Enable));
                OnPropertyChanged(nameof(TypeKadrString));
            }
        }

        public void SetGroupWithoutUpdate(Group group)
        {
            _group = group;
        }

        /// <summary>
        /// Offers the groups again; a group that no longer fits is replaced by the first that
        /// does.
        /// </summary>
        public void UpdateGroups()
        {
            var groups = Groups;
            if (groups != null && (_group == null || !groups.Contains(_group)))
                _group = groups.FirstOrDefault();
            OnPropertyChanged(nameof(Groups));
            OnPropertyChanged(nameof(Group));
        }

        public float Coeff { get; set; }

        #endregion

        #region Addressing

        public List<ushort> AddressesRtu { get; set; }

        /// <summary>
        /// The address in the main table.
        /// </summary>
        public ushort AddressRtu
        {
            get { return AddressesRtu[0]; }
            set
            {
                AddressesRtu[0] = value;
                UpdateRtuAddress();
            }
        }

        private ushort? _address;
        /// <summary>
        /// The address of the parameter at its device. Until one is set (devices whose TU
        /// addresses can be set, the parser) it follows its place among the parameters of its
        /// type, counted from 1 after the device's start address of the type.
        /// </summary>
        public virtual ushort Address
        {
            get
            {
                if (_address.HasValue)
                    return _address.Value;
                int start = 0;
                switch (ParameterType)
                {
                    case ParameterTypeEnum.Ts: start = ParentDevice?.StartAdrTs ?? 0; break;
                    case ParameterTypeEnum.Ti: start = ParentDevice?.StartAdrTi ?? 0; break;
                    case ParameterTypeEnum.Tu: start = ParentDevice?.StartAdrTu ?? 0; break;
                    case ParameterTypeEnum.TsOprosa: start = ParentDevice?.StartAdrTsOprosa ?? 0; break;
                }
                return (ushort)(start + ParameterTypeIndex + 1);
            }
            set
            {
                _address = value;
                OnPropertyChanged(nameof(Address));
            }
        }

        /// <summary>
        /// Sets the address in the current output table without checking the addressing again;
        /// the caller checks once after setting many.
        /// </summary>
        public void SetAddressWithoutCheck(ushort address)
        {
            int table = _viewModel?.ChannelsAdressing?.CurrentAddressTable ?? 0;
            AddressesRtu[table < AddressesRtu.Count ? table : 0] = address;
            UpdateRtuAddress();
        }

        public List<ChannelAddress> ChannelAddresses { get; set; }

        /// <summary>
        /// The address in the channel that the monitor polls.
        /// </summary>
        public ChannelAddress MonitorPollingChannelAddress { get; set; }

        private bool _isUse;
        public bool IsUse
        {
            get { return _isUse; }
            set
            {
                _isUse = value;
                OnPropertyChanged(nameof(IsUse));
                OnPropertyChanged(nameof(Enable));
            }
        }

        /// <summary>
        /// The parameter is sent upstream: used and with a table address.
        /// </summary>
        public bool Enable => IsUse && AddressesRtu[0] != NoAddress;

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

        public void UpdateSelect() => OnPropertyChanged(nameof(Select));
        public void UpdateEnable() => OnPropertyChanged(nameof(Enable));
        public void UpdateUncorrectingAddress() => OnPropertyChanged("UncorrectingAddress");
        public void UpdateMonitoringAddresString() => OnPropertyChanged("MonitoringAddresString");

        public void UpdateRtuAddress()
        {
            OnPropertyChanged(nameof(AddressRtu));
            OnPropertyChanged(nameof(AddressesRtu));
            OnPropertyChanged(nameof(Enable));
            foreach (var channelAddress in ChannelAddresses)
                channelAddress.UpdateAddressing();
        }

        /// <summary>
        /// Checks the addresses of all parameters again after an address changed.
        /// </summary>
        public void CheckAllAddressing()
        {
            _viewModel?.ChannelsAdressing?.CheckAllAddressing();
            UpdateRtuAddress();
        }

        public virtual void UpdateVersion()
        {
            UpdateName();
        }

        #endregion

        #region Monitor values

        public string TypeKadrString { get; set; }
        public uint SporadicCount { get; set; }
        public uint NotSporadicCount { get; set; }

        private bool _valuePrint;
        public bool ValuePrint { get { return _valuePrint; } set { _valuePrint = value; OnPropertyChanged(nameof(ValuePrint)); } }

        private Brush _valueColor;
        public Brush ValueColor { get { return _valueColor; } set { _valueColor = value; OnPropertyChanged(nameof(ValueColor)); } }

        private string _valueString;
        public string ValueString { get { return _valueString; } set { _valueString = value; OnPropertyChanged(nameof(ValueString)); } }

        private bool _isBitStringParameter;
        public bool IsBitStringParameter { get { return _isBitStringParameter; } set { _isBitStringParameter = value; OnPropertyChanged(nameof(IsBitStringParameter)); } }

        private string _valueBitsString;
        public string ValueBitsString { get { return _valueBitsString; } set { _valueBitsString = value; OnPropertyChanged(nameof(ValueBitsString)); } }

        public ObservableCollection<bool> ValueBits { get; set; }

        private bool _validPrint;
        public bool ValidPrint { get { return _validPrint; } set { _validPrint = value; OnPropertyChanged(nameof(ValidPrint)); } }

        private Brush _validColor;
        public Brush ValidColor { get { return _validColor; } set { _validColor = value; OnPropertyChanged(nameof(ValidColor)); } }

        private string _valueValidString;
        public string ValueValidString { get { return _valueValidString; } set { _valueValidString = value; OnPropertyChanged(nameof(ValueValidString)); } }

        private string _valueTimeString;
        public string ValueTimeString { get { return _valueTimeString; } set { _valueTimeString = value; OnPropertyChanged(nameof(ValueTimeString)); } }

        private bool _timeValidPrint;
        public bool TimeValidPrint { get { return _timeValidPrint; } set { _timeValidPrint = value; OnPropertyChanged(nameof(TimeValidPrint)); } }

        private Brush _timeValidColor;
        public Brush TimeValidColor { get { return _timeValidColor; } set { _timeValidColor = value; OnPropertyChanged(nameof(TimeValidColor)); } }

        private string _valueCotString;
        public string ValueCotString { get { return _valueCotString; } set { _valueCotString = value; OnPropertyChanged(nameof(ValueCotString)); } }

        #endregion

        #region Copy

        public virtual void CopySpecific(ParameterAddress parameter)
        {
        }

        /// <summary>
        /// Takes the settings of another parameter: name, group, coefficient, use and channel
        /// enables.
        /// </summary>
        public virtual void Copy(ParameterAddress parameter)
        {
            _addressName = parameter.AddressName;
            if (parameter._address.HasValue)
                _address = parameter._address;
            _group = parameter.Group;
            Coeff = parameter.Coeff;
            IsUse = parameter.IsUse;
            for (int i = 0; i < ChannelAddresses.Count && i < parameter.ChannelAddresses.Count; i++)
                ChannelAddresses[i].Enable = parameter.ChannelAddresses[i].Enable;
            CopySpecific(parameter);
            UpdateAddressName();
        }

        #endregion
    }
}
