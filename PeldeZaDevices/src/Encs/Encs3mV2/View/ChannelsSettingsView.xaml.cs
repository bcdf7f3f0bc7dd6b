using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.View
{
    /// <summary>
    /// Channels panel of the device: the channel list and the addressing of the parameters on the
    /// channels, where a channel can be polled to watch the values.
    /// </summary>
    public partial class ChannelsSettingsView : UserControl
    {
        private readonly Encs3mV2ViewModel _viewModel;

        public ChannelsSettingsView(Encs3mV2ViewModel viewModel)
        {
            InitializeComponent();
            _viewModel = viewModel;
            DataContext = viewModel.ChannelsSetting;
            InitChannels();
        }

        /// <summary>
        /// Rebuilds the addressing after the channels changed.
        /// </summary>
        public void InitChannels()
        {
            DeviceAdressingPanel.Init(_viewModel);
        }

        /// <summary>
        /// Stops watching the polled channel and clears the values shown.
        /// </summary>
        public void EndPolling()
        {
            if (_viewModel.ChannelsAdressing == null) return;
            _viewModel.ChannelsAdressing.IsPolling = false;
            _viewModel.ChannelsAdressing.ClearPollingChannel();
        }

        private void AddressingTabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            EndPolling();
        }
    }
}
