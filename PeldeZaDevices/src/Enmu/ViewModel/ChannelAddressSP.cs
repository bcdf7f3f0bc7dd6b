/*
 * Supplies the Sp-typed address of a channel from the channel's Sp start address plus the current
 * offset; it is never address-disabled and is enabled whenever the channel's EnableTU flag is set.
 */
namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ChannelAddressSP : ChannelAddress
    {
        public override ParameterTypeEnum ParameterType
        {
            get { return ParameterTypeEnum.Sp; }
        }
        public override bool IsAddressDisable
        {
            get { return false; }
        }

        public override uint BaseAddress
        {
            // Masking keeps only the low 24 bits of the sum, so a sum of 0x01000005 yields
            // 0x000005.
            get { return (_channel.StartAdressSp + CurrentAddress) & 0x00FFFFFF; }

        }

        public override uint Address
        {
            get { return BaseAddress; }
        }

        public override bool Enable
        {
            get
            {
                return _channel.EnableTU? true : false;
            }
        }

        public ChannelAddressSP(ParameterAddress  parameter, Channel channel):
            base(parameter, channel, ParameterTypeEnum.Sp, true)
        {
            _parentParameter = parameter;
            _channel = channel;

        }
    }
}
