/*
 * Hosts the channel settings panels, hands all of them the same EnmuViewModel, and stops polling
 * when a tab unloads.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu.View
{
    public partial class ChannelsSettingsView : UserControl
    {
        private EnmuViewModel _viewModel;

        public ChannelsSettingsView(EnmuViewModel viewModel)          
        {
            this.InitializeComponent();

            this._viewModel = viewModel;

            // Two areas bind to ChannelsSetting, while each panel's Init sets its own DataContext.
            this.ChannelsPanel.DataContext      = viewModel.ChannelsSetting;
            this.GroupKadrTypeSetTabItem.DataContext = viewModel.ChannelsSetting;
            this.InitChannels();
        }

        /// <summary>
        /// Public so the panels can be rebuilt later; each Init replaces its previous setup.
        /// </summary>
        public void InitChannels()
        {
            this.DeviceAdressingPanel.Init(this._viewModel);
            this.ChannelAlgoritmsPanel.Init(this._viewModel);
            this.ChannelKadrTypePanel.Init(this._viewModel);
            this.ChannelPolling.Init(this._viewModel);
        }

        public void EndPolling()
        {
            this.ChannelPolling.EndPolling();
        }

        /// <summary>
        /// Leaving the tab ends polling through ChannelPolling.EndPolling.
        /// </summary>
        private void TabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            this.EndPolling();
        }
    }
}
