/*
 * Presents one parameter's address as seen on one channel, for data binding. Each instance holds a
 * ParameterAddress and a Channel and reads parity, names and addresses straight from them, so
 * nothing is cached. Those reads raise no change events of their own, so the owner must call the
 * Update methods after it changes the parent parameter's indices or parity.
 */
using PeldeZa.Properties;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ChannelAddress : NotifyPropertyChanged
    {
        private ParameterAddress _parentParameter;
        private Channel _channel;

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

        public ParameterTypeEnum ParameterType { get; set; }

        public bool IedEven
        {
            get { return _parentParameter.IedEven; }
        }

        public string ChannelName
        {
            get { return _channel.Name; }
        }
        public string ChannelInterfaceName
        {
            get { return _channel.InterfaceName; }
        }

        public uint CurrentAddress
        {
            get { return _parentParameter.AddressRtu; }
        }

        /// <summary>
        /// Tu parameters use the stored RTU address. Channels with through addressing number
        /// parameters from 1 across all groups. Otherwise the group index fills the bits above
        /// ParameterAddressBitsCount and the 1-based position in the group fills the low bits.
        /// Because &amp; binds looser than +, the 24-bit mask applies to the whole sum: group 2
        /// with 4 bits and index 3 gives (2&lt;&lt;4)+3+1 = 36.
        /// </summary>
        public uint BaseAddress
        {
            get
            {
                if (ParameterType == ParameterTypeEnum.Tu)
                    return CurrentAddress & 0xFFFFFF;

                if (_channel.ThroughAddressing)
                    return (uint)(_parentParameter.ParameterThroughIndex + 1);

                return ((uint)_parentParameter.GroupIndex << _channel.ParameterAddressBitsCount) +
                       (uint)_parentParameter.ParameterIndexInGroup + 1 & 0xFFFFFF;
            }
        }

        public string AddressToolTip => string.Format(Localization.IedParameterAddressPropertyFullDescription, OEM.Encm3_v2);

        public string AddressString => BaseAddress.ToString();

        public void UpdateAddressString()
        {
            OnPropertyChanged(nameof(AddressString));
        }

        public ChannelAddress(ParameterAddress parentEncsParameterAddress, Channel channel, ParameterTypeEnum parameterType, bool enable)
        {
            _parentParameter = parentEncsParameterAddress;
            _channel = channel;
            ParameterType = parameterType;
        }

        public void UpdateIedEven()
        {
            OnPropertyChanged(nameof(IedEven));
        }

        /// <summary>
        /// Refreshes both the number and its text, since both are computed from indices that
        /// UpdateParameters reassigns.
        /// </summary>
        public void UpdateAddressing()
        {
            OnPropertyChanged(nameof(BaseAddress));
            OnPropertyChanged(nameof(AddressString));
        }
    }
}
