/*
 * Hosts the channel panels for one view model. The channels panel is bound to the channel list,
 * and the addressing and algorithm sub-views are initialized from the same view model.
 */
using System.Windows.Controls;
using PeldeZa.Devices.Enkm.EnkmV2.ViewModel;

namespace PeldeZa.Devices.Enkm.EnkmV2.View
{
    public partial class ChannelsView : UserControl
    {
        private EnkmV2ViewModel _viewModel;

        public ChannelsView(EnkmV2ViewModel viewModel)
        {
            InitializeComponent();
            this._viewModel = viewModel;
            this.ChannelsPanel.DataContext = this._viewModel.Channels;
            this.InitChannels();
        }

        /// <summary>
        /// Both sub-views rebuild their channel columns from the current channel count, so calling
        /// this again brings them in line with a changed channel list.
        /// </summary>
        public void InitChannels()
        {
            this.DeviceAdressingViewPanel.Init(this._viewModel);
            this.EnkmV2ChannelAlgoritmsPanel.Init(this._viewModel);
        }
    }
}
