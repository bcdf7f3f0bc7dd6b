using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Encm.Encm3V5.View
{
    /// <summary>
    /// Инициализация и обновление параметров каналов.
    /// </summary>
	public partial class Encm3V5ChannelsSettings
    {
        #region Fields

        /// <summary>
        /// Модель данных ENCM-3 V5.
        /// </summary>
        ViewModel.Encm3V5ViewModel _encsViewModel;

        #endregion Fields

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="encsViewModel">Модель представления ENCM-3 V5.</param>
        public Encm3V5ChannelsSettings(ViewModel.Encm3V5ViewModel encsViewModel)
        {
            InitializeComponent(); 

			_encsViewModel = encsViewModel;                        
            DataContext = encsViewModel;
			this.ChannelsPanel.DataContext = encsViewModel.ChannelsSetting;	
            // The frame-type tab gets the channel settings as its context, so its bindings resolve
            // against the channel settings and not the whole device model.
            this.GroupKadrTypeSetTabItem.DataContext = encsViewModel.ChannelsSetting;
            InitChannels();
        }

        /// <summary>
        /// Инициализация каналов.
        /// </summary>
        public void InitChannels() 
        {
			// Every panel gets the full device model through Init rather than through bindings;
			// calling InitChannels again re-initialises all of them, polling included.
			EncsDeviceAdressingPanel.Init(_encsViewModel);
			Encm3V5ChannelAlgoritmsPanel.Init(_encsViewModel);
			Encm3V5ChannelKadrTypePanel.Init(_encsViewModel);
            SnmpTrapsPanel.Init(_encsViewModel);
            Encm3V5ChannelPooling.Init(_encsViewModel);
        }

        /// <summary>
        /// Закончить опрос.
        /// </summary>
        public void EndPooling()
        {
            Encm3V5ChannelPooling.EndPooling();
        }

        /// <summary>
        /// Обработчик события "закрыть страницу".
        /// </summary>
        private void TabItem_Unloaded(object sender, RoutedEventArgs e)
        {
            // Runs each time the polling tab leaves the visual tree, for example when the whole
            // page is closed, so polling does not keep running once its tab is gone.
            EndPooling();
        }
    }
}
