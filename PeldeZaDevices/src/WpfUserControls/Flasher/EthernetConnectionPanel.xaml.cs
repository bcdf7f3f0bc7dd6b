/*
 * Connects and disconnects the device held by the given DeviceMainOption when the panel's TCP
 * buttons are clicked, without adding any logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// Interaction logic for EthernetConnectionPanel.xaml
    /// </summary>
    public partial class EthernetConnectionPanel : UserControl
    {
        private DeviceMainOption _deviceMainOption;

        public EthernetConnectionPanel(DeviceMainOption deviceMainOption)
        {
            _deviceMainOption = deviceMainOption;
            InitializeComponent();
        }

        private void ConnectTcpButtonClick(object sender, RoutedEventArgs e)
        {
            _deviceMainOption.Connect();
        }

        private void DisconnectTcpButtonClick(object sender, RoutedEventArgs e)
        {
            _deviceMainOption.Disconnect();
        }
    }
}
