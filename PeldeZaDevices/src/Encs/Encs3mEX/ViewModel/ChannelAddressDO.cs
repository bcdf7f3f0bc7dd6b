namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
{
    /// <summary>
    /// The address of a TU command on a channel: the channel's TU start address plus the
    /// command's place in the table. The command is sent only on channels that allow TU.
    /// </summary>
    public class ChannelAddressDO : ChannelAddress
    {
        private readonly Encs3mEXViewModel _viewModel;

        public ChannelAddressDO(Encs3mEXViewModel viewModel, ParameterAddress parameter, Channel channel)
            : base(parameter, channel, ParameterTypeEnum.Tu, true)
        {
            _viewModel = viewModel;
        }

        public override ParameterTypeEnum ParameterType => ParameterTypeEnum.Tu;

        public override bool IsAddressDisable => false;

        public override uint BaseAddress => (_channel.StartAdressTu + CurrentAddress) & 0x0FFFFFF;

        public override uint Address => BaseAddress;

        /// <summary>
        /// Where the firmware lets each command be allowed per channel, the own flag counts too.
        /// </summary>
        public override bool Enable
        {
            get { return _channel.EnableTU && (!Encs3mEXFeatures.ChannelTuEnableAliveForDevice(_viewModel) || _enable); }
            set { base.Enable = value; }
        }
    }
}
