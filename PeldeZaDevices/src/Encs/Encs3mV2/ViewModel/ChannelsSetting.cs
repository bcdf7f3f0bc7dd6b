using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Encs3mV2.ViewModel
{
    /// <summary>
    /// The device's communication channels. Adding a channel gives every group a set choice and
    /// every addressed parameter an address on it.
    /// </summary>
    public class ChannelsSetting : NotifyPropertyChanged
    {
        protected Encs3mV2ViewModel _viewModel;

        public ChannelsSetting(Encs3mV2ViewModel viewModel)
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
        /// Adds the channel and its set choices in the groups; the addressing follows in
        /// UpdateNewChannels.
        /// </summary>
        public void AddChannelWithoutUpdate(Channel channel)
        {
            Channels.Add(channel);
            if (_viewModel.GroupsSettings != null)
            {
                foreach (var group in _viewModel.GroupsSettings.Groups)
                {
                    group.AddChannel(channel);
                }
            }
        }

        public void RemoveChannel(Channel channel)
        {
            int index = Channels.IndexOf(channel);
            if (index < 0) return;
            Channels.RemoveAt(index);
            if (_viewModel.GroupsSettings != null)
            {
                foreach (var group in _viewModel.GroupsSettings.Groups)
                {
                    group.RemoveChannel(channel);
                }
            }
            if (_viewModel.ChannelsAdressing != null)
            {
                foreach (var parameter in _viewModel.ChannelsAdressing.ParametersAdressing)
                {
                    if (index < parameter.ChannelAddresses.Count)
                    {
                        parameter.ChannelAddresses.RemoveAt(index);
                    }
                }
            }
            UpdateChannels();
        }

        /// <summary>
        /// Gives every addressed parameter an address on the channels added since the last call.
        /// </summary>
        public void UpdateNewChannels()
        {
            _viewModel.ChannelsAdressing?.InitChannels();
        }

        public void UpdateChannels()
        {
            foreach (var channel in Channels)
            {
                channel.UpdateChannelVisibility();
            }
            UpdateChannelsVisibility();
        }

        public Visibility CutTimeVisibility
        {
            get { return Encs3mV2Features.ChannelCutTimeVisibilityHeader(_viewModel) ? Visibility.Visible : Visibility.Collapsed; }
        }

        public void UpdateChannelsVisibility()
        {
            OnPropertyChanged(string.Empty);
        }

        public void UpdateVersion()
        {
            foreach (var channel in Channels)
            {
                channel.UpdateVersion();
            }
            UpdateChannelsVisibility();
        }
    }
}
