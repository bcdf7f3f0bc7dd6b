/*
 * A WPF control that points its channel panel and kadr-type tab at the view model's channel
 * settings, passes the same view model to four child panels, and stops the polling panel when a
 * tab unloads.
 */
using System.Windows;
using System.Windows.Controls;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    public partial class EncsChannelsSettings : UserControl
    {
        private Encs3mEXViewModel _encsViewModel;

        public EncsChannelsSettings(Encs3mEXViewModel encsViewModel)
        {
            InitializeComponent();

            _encsViewModel = encsViewModel;

            ChannelsPanel.DataContext = encsViewModel.ChannelsSetting;
            GroupKadrTypeSetTabItem.DataContext = encsViewModel.ChannelsSetting;
            // The child panels exist only after InitializeComponent, so their initialization has
            // to come after it.
            InitChannels();
        }

        public void InitChannels()
        {
            EncsDeviceAdressingPanel.Init(_encsViewModel);
            EncsChannelAlgoritmsPanel.Init(_encsViewModel);
            EncsChannelKadrTypePanel.Init(_encsViewModel);
            EncsChannelPooling.Init(_encsViewModel);
        }

        public void EndPooling() => EncsChannelPooling.EndPooling();

        /// <summary>
        /// When the tab unloads, polling ends so that it does not keep running while hidden.
        /// </summary>
        private void TabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            EndPooling();
        }
    }
}
