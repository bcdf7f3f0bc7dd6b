/*
 * Hosts the channel settings panels for one device view model. The constructor sets the data
 * contexts first and then initializes every child panel from that same view model. When the tab
 * item unloads, EndPolling stops the polling panel.
 */
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Логика взаимодействия для ChannelsSettingsView.xaml
    /// </summary>
    public partial class ChannelsSettingsView : UserControl
    {
        private Encm3V5ViewModel _viewModel;
        

        public ChannelsSettingsView(Encm3V5ViewModel viewModel)
        {
            InitializeComponent();

            _viewModel = viewModel;
            this.DataContext = _viewModel;
            
            ChannelsPanel.DataContext = _viewModel.ChannelsSetting;
            
            GroupKadrTypeSetTabItem.DataContext = _viewModel.ChannelsSetting;

            InitChannels();
        }

        /// <summary>
        /// Public, so callers can rebuild the panels later. Each Init reads the view model as it is
        /// at the time of the call.
        /// </summary>
        public void InitChannels()
        {
            EncsDeviceAdressingPanel.Init(_viewModel);

            Encm3V5ChannelAlgoritmsPanel.Init(_viewModel);

            Encm3V5ChannelKadrTypePanel.Init(_viewModel);

            SnmpTrapsPanel.Init(_viewModel);

            SmsPanel.Init(_viewModel);

            ChannelPollingView.Init(_viewModel);
        }

        public void EndPolling()
        {
            ChannelPollingView.EndPolling();
        }

        private void TabItem_Unloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            EndPolling();
        }
    }
}
