/*
 * Hosts the channel settings panels. The constructor binds two areas to ChannelsSetting and calls
 * InitChannels, which passes the same view model to four child panels' Init. Unloading the tab
 * item ends polling through the polling view.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs.Encs3mEX.View
{
    /// <summary>Логика взаимодействия для ChannelsSettingsView.xaml</summary>
    public partial class ChannelsSettingsView : UserControl
    {
        /// <summary>Ссылка на ViewModel</summary>
        private Encs3mEXViewModel _viewModel;


        #region Конструкторы

        /// <summary>Конструктор класса инициализирует параметры</summary>
        public ChannelsSettingsView(Encs3mEXViewModel viewModel)
        {
            // Named elements are null until InitializeComponent runs, so it must come before the
            // DataContext assignments and InitChannels.
            InitializeComponent();

            _viewModel = viewModel;

            ChannelsPanel.DataContext     = viewModel.ChannelsSetting;
            GroupKadrTypeSetTabItem.DataContext  = viewModel.ChannelsSetting;
            
            InitChannels();
        }

        /// <summary>
        /// Public so the panels can be rebuilt from the stored view model after construction.
        /// </summary>
        public void InitChannels()
        {
            EncsDeviceAdressingPanel.Init(_viewModel);
            EncsChannelAlgoritmsPanel.Init(_viewModel);
            
            EncsChannelKadrTypePanel.Init(_viewModel);

            ChannelPollingView.Init(_viewModel);
        }


        public void EndPolling()
        {
            ChannelPollingView.EndPolling();
        }


        #endregion

        private void TabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            EndPolling();
        }
    }
}
