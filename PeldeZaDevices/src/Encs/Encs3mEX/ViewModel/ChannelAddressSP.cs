/*
 * Supplies the per-channel address of an Sp parameter: the channel's Sp start address plus the
 * parameter's current address, cut to 24 bits, and it counts as enabled exactly when the channel's
 * EnableTU flag is set.
 */
namespace PeldeZa.Devices.Encs.Encs3mEX.ViewModel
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

        public override uint BaseAddress
        {
            get
            {
                // The mask keeps the low 24 bits, so a sum past 0xFFFFFF wraps: a start of
                // 0xFFFFF0 plus 0x20 gives 0x1000010, which becomes 0x000010.
                return (_channel.StartAdressSp + CurrentAddress) & 0xFFFFFF;
            }
        }

        public override uint Address
        {
            get
            {
                return BaseAddress;
            }
        }

        public override bool Enable
        {
            get
            {
                return _channel.EnableTU ? true : false;
            }
        }

        public ChannelAddressSP(ParameterAddress parameter, Channel channel)
            : base(parameter, channel, ParameterTypeEnum.Sp, true)
        {
            _parentParameter = parameter;
            _channel = channel;
        }
    }
}
