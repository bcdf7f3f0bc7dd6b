using System.Collections.Generic;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Параметр устройства (ТС, ТИ, ТУ, уставка, ТС опроса): группа, адреса в таблицах RTU и адреса
    /// по каналам. AddressesRtu holds one address per output table; 0xFFFF means no address.
    /// </summary>
    public class ParameterAddress : NotifyPropertyChanged
    {
        protected Encm3V5ViewModel _viewModel;
        protected string _addressName;
        private string _name;
        private readonly ParameterTypeEnum _parameterType;

        public ParameterAddress(string name, ParameterTypeEnum parameterType, Device device, Encm3V5ViewModel viewModel)
        {
            _name = name;
            _parameterType = parameterType;
            _viewModel = viewModel;
            ParentDevice = device;
            AddressesRtu = new List<ushort> { 0 };
            ChannelAddresses = new List<ChannelAddress>();
            IsUse = true;
        }

        #region Type

        public virtual ParameterTypeEnum ParameterType => _parameterType;

        public bool IsTs => ParameterType == ParameterTypeEnum.Ts;
        public bool IsTi => ParameterType == ParameterTypeEnum.Ti;
        public virtual bool IsTu => ParameterType == ParameterTypeEnum.Tu;
        public bool IsSp => ParameterType == ParameterTypeEnum.Sp;
        public bool IsTsOprosa => ParameterType == ParameterTypeEnum.TsOprosa;

        /// <summary>
        /// Параметр показывается в списках адресации
        /// </summary>
        public virtual bool ParameterVis => ParameterType != ParameterTypeEnum.Tu;

        public virtual Visibility TuSettingsVisibility => IsTu ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// Настройки ТУ/ТС логического устройства ДО (показывают его параметры)
        /// </summary>
        public virtual Visibility LogicalDOTuTsSettingsVisibility => Visibility.Collapsed;

        /// <summary>
        /// Номер параметра среди параметров того же типа в устройстве
        /// </summary>
        public int ParameterTypeIndex => ParentDevice == null ? 0 : ParentDevice.Parameters.Where(p => p.ParameterType == ParameterType).ToList().IndexOf(this);

        #endregion

        #region Device

        public Device ParentDevice { get; set; }

        /// <summary>
        /// Устройство четное в списке (чередование цвета строк)
        /// </summary>
        public bool IedEven { get; set; }

        #endregion

        #region Name

        /// <summary>
        /// Имя параметра, данное устройством
        /// </summary>
        public virtual string Name
        {
            get => _name;
            set
            {
                _name = value;
                UpdateAddressName();
            }
        }

        /// <summary>
        /// Имя, заданное пользователем; пока его нет - имя параметра
        /// </summary>
        public virtual string AddressName
        {
            get => !string.IsNullOrEmpty(_addressName) ? _addressName : Name;
            set
            {
                _addressName = value;
                UpdateAddressName();
            }
        }

        public void SetAddressName(string name)
        {
            _addressName = name;
        }

        public string FullName => ParentDevice == null ? AddressName : $"{ParentDevice.Name}: {AddressName}";

        public void UpdateAddressName()
        {
            OnPropertyChanged(nameof(AddressName));
            UpdateName();
        }

        public void UpdateName()
        {
            OnPropertyChanged(nameof(FullName));
        }

        #endregion

        #region Group

        public List<Group> Groups => _viewModel?.GroupsSettings?.Groups?.ToList();

        private Group _group;
        public Group Group
        {
            get => _group;
            set
            {
                _group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(TypeKadrString));
                _viewModel?.ChannelsAdressing?.UpdateParameters();
            }
        }

        public void SetGroupWithoutUpdate(Group group)
        {
            _group = group;
        }

        /// <summary>
        /// Тип кадра группы (для монитора)
        /// </summary>
        public string TypeKadrString { get; set; }

        public float Coeff { get; set; }

        public string CoeffString => Coeff.ToString();

        /// <summary>
        /// Номер группы параметра в списке групп (с 1, 0 - без группы)
        /// </summary>
        public int GroupIndex => Group == null || _viewModel?.GroupsSettings == null ? 0 : _viewModel.GroupsSettings.Groups.IndexOf(Group) + 1;

        #endregion

        #region Addressing

        public List<ushort> AddressesRtu { get; set; }

        /// <summary>
        /// Адрес в основной таблице RTU
        /// </summary>
        public ushort AddressRtu
        {
            get => AddressesRtu.Count > 0 ? AddressesRtu[0] : (ushort)0;
            set => SetAddressWithoutCheck(value);
        }

        public virtual ushort Address
        {
            get => AddressesRtu.Count > 0 ? AddressesRtu[0] : (ushort)0;
            set
            {
                if (AddressesRtu.Count == 0) AddressesRtu.Add(value);
                else AddressesRtu[0] = value;
                UpdateRtuAddress();
            }
        }

        public void SetAddressWithoutCheck(ushort address)
        {
            if (AddressesRtu.Count == 0) AddressesRtu.Add(address);
            else AddressesRtu[0] = address;
        }

        public List<ChannelAddress> ChannelAddresses { get; set; }

        /// <summary>
        /// Адрес в канале, который опрашивает монитор
        /// </summary>
        public ChannelAddress MonitorPollingChannelAddress { get; set; }

        private bool _isUse;
        public bool IsUse
        {
            get => _isUse;
            set
            {
                _isUse = value;
                OnPropertyChanged(nameof(IsUse));
            }
        }

        private bool _select;
        public bool Select
        {
            get => _select;
            set
            {
                _select = value;
                UpdateSelect();
            }
        }

        public bool Enable => IsUse && Group != null;

        public void UpdateSelect() => OnPropertyChanged(nameof(Select));
        public void UpdateEnable() => OnPropertyChanged(nameof(Enable));
        public void UpdateUncorrectingAddress() => OnPropertyChanged("UncorrectingAddress");
        public void UpdateMonitoringAddresString() => OnPropertyChanged("MonitoringAddresString");

        public void UpdateRtuAddress()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressesRtu));
            foreach (var channelAddress in ChannelAddresses)
                channelAddress.UpdateAddressing();
        }

        /// <summary>
        /// Пересчитать адресацию всех параметров после изменения адреса
        /// </summary>
        public void CheckAllAddressing()
        {
            _viewModel?.ChannelsAdressing?.UpdateParameters();
            UpdateRtuAddress();
        }

        public virtual void UpdateVersion()
        {
            OnPropertyChanged(nameof(ParameterVis));
        }

        #endregion

        #region Monitor values

        public uint SporadicCount { get; set; }
        public uint NotSporadicCount { get; set; }
        public string ValueString { get; set; }
        public string ValueTimeString { get; set; }
        public string ValueValidString { get; set; }
        public string ValueCotString { get; set; }
        /// <summary>
        /// Значение, достоверность и время получены от опрашиваемого канала
        /// </summary>
        public bool ValuePrint { get; set; }
        public bool ValidPrint { get; set; }
        public bool TimeValidPrint { get; set; }

        #endregion

        #region Copy

        public virtual void CopySpecific(ParameterAddress parameter)
        {
        }

        /// <summary>
        /// Скопировать настройки параметра (группа, коэффициент, использование)
        /// </summary>
        public virtual void Copy(ParameterAddress parameter)
        {
            _addressName = parameter._addressName;
            _group = parameter.Group;
            Coeff = parameter.Coeff;
            IsUse = parameter.IsUse;
            CopySpecific(parameter);
        }

        #endregion
    }
}
