/*
 * Keeps a view model's channel list and adds channels to it, up to four. A new channel is built
 * and initialised, appended to the view model's Channels list and its groups, and then the
 * addressing is re-initialised. After that, each channel refreshes its remove command and
 * visibility, and finally the add command and the channel view are refreshed.
 */
using System.Collections.ObjectModel;
using EnsCommon;

namespace PeldeZa.Devices.Enkm.EnkmV2.ViewModel
{
    public class ChannelsSettings : NotifyPropertyChanged
    {
        private EnkmV2ViewModel _viewModel { get; set; }
        public ObservableCollection<Channel> ListChannels { get; set; }
        public ChannelsSettings(EnkmV2ViewModel viewModel):base()
        {
            _viewModel = viewModel;
            AddChannelCommand = new DelegateCommand(a => AddNewChannel(), p => CanAddNewChannel());
            ListChannels = new ObservableCollection<Channel>();
        }

        public void UpdateChannelsVisibility()
        {
        }

        public Channel CreateNewChannel()
        {

            Channel newChannel = new Channel(_viewModel);
            newChannel.Init();
            return newChannel;
        }
        /// <summary>
        /// Kept apart from the refresh so that several channels can be added before a single
        /// UpdateNewChannels pass.
        /// </summary>
        public void AddChannelWithoutUpdate(Channel newChannel)
        {
            _viewModel.Channels?.ListChannels.Add(newChannel);
            _viewModel.Groups?.AddChannel(newChannel);
        }
        public void UpdateNewChannels()
        {
            _viewModel.ChannelsAdressing?.InitChannels();
            foreach (Channel c in _viewModel.Channels?.ListChannels)
            {
                // The list has changed, so each channel's remove command must check again whether
                // it can run.
                c.RemoveChannel.RaiseCanExecuteChanged();
                c.UpdateChannelVisibility();
            }
            UpdateChannels();
        }

        public void AddChannel(Channel newChannel)
        {
            AddChannelWithoutUpdate(newChannel);
            UpdateNewChannels();
        }

        public DelegateCommand AddChannelCommand { get; set; }
        
        private bool CanAddNewChannel()
        {
            // Counts 0 to 3 allow an add; at 4 the command is disabled.
            return _viewModel.Channels.ListChannels.Count < 4;
        }

        private void AddNewChannel()
        {
            Channel newChannel = CreateNewChannel();
            AddChannel(newChannel);
        }
        

        public void UpdateChannels()
        {
            // Without this, bound controls would not query CanAddNewChannel again after the count
            // changes.
            AddChannelCommand.RaiseCanExecuteChanged();
            _viewModel.ChannelsView?.InitChannels();
        }

        public void UpdateVersion()
        {
            UpdateChannelsVisibility();
            foreach (var channel in ListChannels)
            {
                channel.UpdateVersion();
            }
        }
    }
}
