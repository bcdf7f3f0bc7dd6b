using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ChannelsSetting : NotifyPropertyChanged
    {
        public ChannelsSetting(EnmuViewModel viewModel) { }
    }
}
