using System.Collections.ObjectModel;
using System.Linq;

namespace PeldeZa.Devices.Enmu.ViewModel
{
    /// <summary>
    /// The upstream channels of the controller. A new channel gets its sets in every group and
    /// its address for every parameter once the channels are updated.
    /// </summary>
    public class ChannelsSetting : NotifyPropertyChanged
    {
        /// <summary>
        /// The configuration holds 16 channel slots.
        /// </summary>
        public const int MaxChannels = 16;

        private readonly EnmuViewModel _viewModel;

        public ChannelsSetting(EnmuViewModel viewModel)
        {
            _viewModel = viewModel;
            Channels = new ObservableCollection<Channel>();
        }

        public ObservableCollection<Channel> Channels { get; set; }

        public Channel CreateNewChannel()
        {
            return new Channel(_viewModel);
        }

        /// <summary>
        /// Adds a channel without refreshing what depends on the channel list; UpdateNewChannels
        /// and UpdateChannels do that once for all.
        /// </summary>
        public bool AddChannelWithoutUpdate(Channel channel)
        {
            if (Channels.Count >= MaxChannels)
                return false;
            Channels.Add(channel);
            // The groups take their sets for the channel at once: the channel's own settings
            // are read into them next.
            if (_viewModel.GroupsSettings?.Groups != null)
            {
                foreach (var group in _viewModel.GroupsSettings.Groups)
                    group.UpdateChannels();
            }
            return true;
        }

        /// <summary>
        /// Gives the channels added since their sets in every group.
        /// </summary>
        public void UpdateNewChannels()
        {
            if (_viewModel.GroupsSettings?.Groups == null)
                return;
            foreach (var group in _viewModel.GroupsSettings.Groups)
                group.UpdateChannels();
        }

        /// <summary>
        /// Refreshes the addressing, names and visibility after the channel list changed.
        /// </summary>
        public void UpdateChannels()
        {
            _viewModel.ChannelsAdressing?.InitChannels();
            _viewModel.ChannelsAdressing?.CheckAllAddressing();
            _viewModel.ChannelsAdressing?.UpdatePollingChannels();
            foreach (var channel in Channels)
                channel.UpdateChannelVisibility();
            UpdateChannelsVisibility();
        }

        public void UpdateChannelsVisibility()
        {
            OnPropertyChanged(nameof(Channels));
        }

        public void UpdateVersion()
        {
            foreach (var channel in Channels)
                channel.UpdateVersion();
        }
    }
}
