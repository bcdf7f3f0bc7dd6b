using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encs.Encs3m.ViewModel
{
    /// <summary>
    /// One parameter's address on one channel: whether the channel sends it (bit of the conversion
    /// table's channel mask) and the address it goes out under, the channel's start address for the
    /// type plus the parameter's RTU address.
    /// </summary>
    public class ChannelAddress : NotifyPropertyChanged
    {
        private readonly ParameterAddress _parentParameter;
        private readonly Channel _channel;
        private bool _enable;
        private bool _uncorrectingAddress;

        /// <summary>
        /// The enable flag is set through the field, so building the table triggers no updates on
        /// the parent.
        /// </summary>
        public ChannelAddress(ParameterAddress parameter, Channel channel, ParameterTypeEnum parameterType, bool enable)
        {
            _parentParameter = parameter;
            _channel = channel;
            ParameterType = parameterType;
            _enable = enable;
        }

        public ParameterTypeEnum ParameterType { get; }

        public Channel ParentChannel => _channel;

        public bool IedEven => _parentParameter.IedEven;

        public ObservableCollection<ContextMenuItem> ChannelContextMenuItems => _channel.ChannelContextMenuItems;

        /// <summary>
        /// Ts rows start at the channel's TC start address, Ti rows at its TI start address; TU
        /// rows go out under their RTU address (device and TU number), which no channel shifts.
        /// </summary>
        public uint Address
        {
            get
            {
                if (ParameterType == ParameterTypeEnum.Ts)
                    return _channel.StartAdressTC + _parentParameter.AddressRtu;
                if (ParameterType == ParameterTypeEnum.Ti)
                    return _channel.StartAdressTI + _parentParameter.AddressRtu;
                return _parentParameter.AddressRtu;
            }
        }

        /// <summary>
        /// An RTU address of 0xFFFF is unassigned and shows as a dash.
        /// </summary>
        public bool IsAddressDisable => _parentParameter.AddressRtu == 0xffff;

        public string AddressString => IsAddressDisable ? "-" : Address.ToString();

        public bool Enable
        {
            get => _enable;
            set
            {
                _enable = value;
                OnPropertyChanged();
                _parentParameter.UpdateEnable();
            }
        }

        public bool UncorrectingAddress
        {
            get => _uncorrectingAddress;
            set
            {
                if (_uncorrectingAddress == value)
                    return;
                _uncorrectingAddress = value;
                OnPropertyChanged();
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
    }
}
