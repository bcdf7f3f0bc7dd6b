/*
 * Maps a Tu channel address. The address is the channel's Tu start plus the current offset, cut to
 * 24 bits. Whether it is enabled depends on the channel's TU flag and on a per-device feature
 * check.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ChannelAddressDO : ChannelAddress
    {
        Encs3mV2ViewModel _viewModel;
        public override ParameterTypeEnum ParameterType
        {
            get
            {
                return ParameterTypeEnum.Tu;
            }
        }
        public override bool IsAddressDisable
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// The mask keeps the low 24 bits, so 0x00FFFFF0 plus 0x20 gives 0x01000010, which is
        /// reported as 0x000010.
        /// </summary>
        public override UInt32 BaseAddress
        {
            get
            {
                return (_channel.StartAdressTu + CurrentAddress) & 0x0FFFFFF;
            }
        }
        public override UInt32 Address
        {
            get
            {
                return BaseAddress;
            }
        }
        /// <summary>
        /// Off whenever the channel's TU flag is off. Otherwise the stored flag counts only when
        /// the feature check passes; when the check fails, the flag is ignored and the address
        /// counts as enabled.
        /// </summary>
        public override bool Enable
        {
            get
            {
                return _channel.EnableTU && (!Encs3mV2Features.ChannelTuEnableAliveForDevice(_viewModel) || _enable);
            }
            set
            {
                base.Enable = value;
            }
        }

        public ChannelAddressDO(Encs3mV2ViewModel viewModel, ParameterAddress parameter, Channel channel) : base(parameter, channel, ParameterTypeEnum.Tu, true)
        {
            _viewModel = viewModel;
            _parentParameter = parameter;
            _channel = channel;
        }
    }
}
