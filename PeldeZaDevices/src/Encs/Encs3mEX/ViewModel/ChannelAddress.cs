namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// The address of a signal on one channel: the channel's start address for the signal type
    /// plus the signal's place in the RTU table the channel sends from.
    /// </summary>
    public class ChannelAddress : NotifyPropertyChanged
    {
        protected ParameterAddress _parentParameter;
        protected Channel _channel;
        protected bool _enable;
        protected bool _select;
        private ParameterTypeEnum _parameterType;

        public ChannelAddress(ParameterAddress parameter, Channel channel, ParameterTypeEnum parameterType, bool enable)
        {
            _parentParameter = parameter;
            _channel = channel;
            _parameterType = parameterType;
            _enable = enable;
        }

        public ParameterAddress ParentParameter => _parentParameter;

        public Channel ParentChannel => _channel;

        public virtual ParameterTypeEnum ParameterType => _parameterType;

        public string ChannelName => _channel.Name;

        public bool IedEven => _parentParameter.IedEven;

        /// <summary>
        /// Place of the signal in the table the channel sends from (main or reserve).
        /// </summary>
        public uint CurrentAddress
        {
            get
            {
                var table = _channel.SelectAdrOutTable < _parentParameter.AddressesRtu.Count ? _channel.SelectAdrOutTable : 0;
                return _parentParameter.AddressesRtu[table];
            }
        }

        /// <summary>
        /// The signal has no place in the main table.
        /// </summary>
        public virtual bool IsAddressDisable => _parentParameter.AddressesRtu[0] == 0xFFFF;

        public virtual uint BaseAddress
        {
            get
            {
                switch (ParameterType)
                {
                    case ParameterTypeEnum.Ts: return (_channel.StartAdressTs + CurrentAddress) & 0xFFFFFF;
                    case ParameterTypeEnum.TsOprosa: return (_channel.StartAdressTsOprosa + CurrentAddress) & 0xFFFFFF;
                    case ParameterTypeEnum.Ti: return (_channel.StartAdressTi + CurrentAddress) & 0xFFFFFF;
                    case ParameterTypeEnum.Tu: return (_channel.StartAdressTu + CurrentAddress) & 0xFFFFFF;
                    default: return 0;
                }
            }
        }

        public virtual uint Address => BaseAddress;

        public string AddressString => IsAddressDisable ? "-" : Address.ToString();

        public void UpdateAddressString()
        {
            OnPropertyChanged(nameof(Address));
            OnPropertyChanged(nameof(AddressString));
        }

        /// <summary>
        /// The signal is sent on this channel.
        /// </summary>
        public virtual bool Enable
        {
            get { return _enable; }
            set
            {
                _enable = value;
                OnPropertyChanged(nameof(Enable));
            }
        }

        private bool _uncorrectingAddress;
        /// <summary>
        /// The address clashes with another signal's on the channel.
        /// </summary>
        public bool UncorrectingAddress
        {
            get { return _uncorrectingAddress; }
            set
            {
                _uncorrectingAddress = value;
                OnPropertyChanged(nameof(UncorrectingAddress));
            }
        }

        public bool Select
        {
            get { return _select; }
            set
            {
                _select = value;
                OnPropertyChanged(nameof(Select));
            }
        }
    }
}
