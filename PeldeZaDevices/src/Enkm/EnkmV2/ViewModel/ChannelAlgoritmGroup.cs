using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    /// <summary>
    /// One numbered group of a control command (100 or 101): a set per channel.
    /// </summary>
    public class ChannelAlgoritmGroup : NotifyPropertyChanged
    {
        public ObservableCollection<ChannelSet> ListSetAlgoritm { get; set; } = new ObservableCollection<ChannelSet>();
    }
}
