using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using PeldeZa.Extensions;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The address of a parameter in one upstream channel: the channel's start address of the
    /// parameter type plus the parameter's address in the channel's output table.
    /// </summary>
    public class ChannelAddress : NotifyPropertyChanged
    {
        protected ParameterAddress _parentParameter;
        protected Channel _channel;
        protected bool _select;
        protected bool _enable;
        protected bool _uncorrectingAddress;

        public ChannelAddress(ParameterAddress parameter, Channel channel, ParameterTypeEnum parameterType, bool enable)
        {
            _parentParameter = parameter;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public ParameterAddress ParentParameter
        {
            get { return _parentParameter; }
            set
            {
                _parentParameter = value;
                OnPropertyChanged(nameof(ParentParameter));
            }
        }

        public Channel ParentChannel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                OnPropertyChanged(nameof(ParentChannel));
            }
        }

        public Brush Color => Brushes.Green;

        public virtual ParameterTypeEnum ParameterType { get; set; }

        public bool IedEven => _parentParameter.IedEven;

        public string ChannelName => _channel.Name;

        /// <summary>
        /// The channel sends anything at all.
        /// </summary>
        public bool ChannelEnabled => _channel.Protocol != null;

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems => _channel.ChannelContextMenuItems;

        private bool IsModbusAddressType => ParameterType == ParameterTypeEnum.Ti && _channel.SelectAdrOutTable == 0 && _channel.SelectAdrType;

        /// <summary>
        /// The parameter's address in the output table the channel uses.
        /// </summary>
        public uint CurrentAddress => _parentParameter.AddressesRtu[_channel.SelectAdrOutTable < _parentParameter.AddressesRtu.Count ? _channel.SelectAdrOutTable : 0];

        public uint CurrentModbusAddress => (CurrentAddress * 2 + 0x2000) & 0xFFFFFF;

        public virtual bool IsAddressDisable => _parentParameter.AddressesRtu[0] == ParameterAddress.NoAddress;

        public virtual uint BaseAddress
        {
            get
            {
                if (ParameterType == ParameterTypeEnum.Ts) return (_channel.StartAdressTs + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == ParameterTypeEnum.TsOprosa) return (_channel.StartAdressTsOprosa + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == ParameterTypeEnum.Ti) return (_channel.StartAdressTi + CurrentAddress) & 0xFFFFFF;
                if (ParameterType == ParameterTypeEnum.Tu) return (_channel.StartAdressTu + CurrentAddress) & 0xFFFFFF;
                return 0;
            }
        }

        public virtual uint Address
        {
            get
            {
                if (IsModbusAddressType)
                    return (_channel.StartAdressTi + CurrentModbusAddress) & 0xFFFF;
                return BaseAddress;
            }
        }

        public string AddressString => !IsAddressDisable ? Address.ToString() : "-";

        public void UpdateAddressString()
        {
            OnPropertyChanged(nameof(AddressString));
            _parentParameter.UpdateMonitoringAddresString();
        }

        public bool Select
        {
            get { return _select; }
            set
            {
                _select = value;
                OnPropertyChanged(nameof(Select));
                _parentParameter.UpdateSelect();
            }
        }

        /// <summary>
        /// The parameter is sent in this channel. A reserve device only sends its TS of polling.
        /// </summary>
        public virtual bool Enable
        {
            get { return _enable; }
            set
            {
                if (_parentParameter.ParentDevice != null && _parentParameter.ParentDevice.IsReserving && ParameterType != ParameterTypeEnum.TsOprosa)
                    return;

                _enable = value;
                OnPropertyChanged(nameof(Enable));
                _parentParameter.UpdateEnable();
            }
        }

        public bool UncorrectingAddress
        {
            get { return _uncorrectingAddress; }
            set
            {
                _uncorrectingAddress = value;
                OnPropertyChanged(nameof(UncorrectingAddress));
                _parentParameter.UpdateUncorrectingAddress();
            }
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged(nameof(IedEven));
        }

        public void UpdateAddressing()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressString));
            OnPropertyChanged(nameof(Enable));
        }

        public void UpdateEnabling()
        {
            OnPropertyChanged(nameof(Enable));
        }
    }
}
