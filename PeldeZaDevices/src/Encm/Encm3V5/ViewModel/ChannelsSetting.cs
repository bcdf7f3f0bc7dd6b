using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Encm.Encm3V5.ViewModel
{
    /// <summary>
    /// Список каналов. A new channel gets its own entry in every group's algorithm and frame-type
    /// sets and an address in every parameter, so the parser adds channels without updates and
    /// refreshes once at the end.
    /// </summary>
    public class ChannelsSetting : NotifyPropertyChanged
    {
        private readonly Encm3V5ViewModel _viewModel;

        public ObservableCollection<Channel> Channels { get; set; }

        public ChannelsSetting(Encm3V5ViewModel viewModel)
        {
            _viewModel = viewModel;
            Channels = new ObservableCollection<Channel>();
        }

        public Channel CreateNewChannel()
        {
            return new Channel(_viewModel);
        }

        /// <summary>
        /// Добавить канал; зависимые настройки обновит UpdateNewChannels
        /// </summary>
        public void AddChannelWithoutUpdate(Channel channel)
        {
            Channels.Add(channel);
        }

        /// <summary>
        /// Завести настройки новых каналов в группах и адресации
        /// </summary>
        public void UpdateNewChannels()
        {
            _viewModel.GroupsSettings?.UpdateChannels();
            _viewModel.ChannelsAdressing?.UpdateParameters();
        }

        public void UpdateChannels()
        {
            OnPropertyChanged(nameof(Channels));
            foreach (var channel in Channels)
                channel.UpdateChannelVisibility();
        }

        public void UpdateChannelsVisibility()
        {
            foreach (var channel in Channels)
                channel.UpdateChannelVisibility();
        }
    }
}
