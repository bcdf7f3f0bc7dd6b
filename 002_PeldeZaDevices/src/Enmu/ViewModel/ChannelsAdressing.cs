using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    public class ChannelsAdressing : NotifyPropertyChanged
    {
        public ChannelsAdressing(EnmuViewModel viewModel) { }
    }
}
