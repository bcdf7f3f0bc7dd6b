/*
 * Maps an Sp channel address as the channel's Sp start plus the current offset, cut to its low 24
 * bits, and never marks the address as disabled.
 */
using System;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    public class ChannelAddressSP : ChannelAddress
    {
        public override ParameterTypeEnum ParameterType
        {
            get
            {
                return ParameterTypeEnum.Sp;
            }
        }
        public override bool IsAddressDisable
        {
            get
            {
                return false;
            }
        }
        public override UInt32 BaseAddress
        {
            get
            {
                return (_channel.StartAdressSp + CurrentAddress) & 0x0FFFFFF;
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
        /// Read-only in this class: it follows the channel's EnableTU flag and has no setter of its
        /// own, so the stored flag plays no part.
        /// </summary>
        public override bool Enable => _channel.EnableTU ? true : false;

        public ChannelAddressSP(ParameterAddress parameter, Channel channel) : base(parameter, channel, ParameterTypeEnum.Sp, true)
        {
            _parentParameter = parameter;
            _channel = channel;
        }
    }
}
