using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ChannelAddress : NotifyPropertyChanged
    {
        protected ParameterAddress _parentParameter;
        protected Channel _channel;
        public ChannelAddress(ParameterAddress parameter, Channel channel, ParameterTypeEnum parameterType, bool enable) { }
    }
}
