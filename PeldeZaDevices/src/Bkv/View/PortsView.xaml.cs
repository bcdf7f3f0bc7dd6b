using System;
using System.Windows.Controls;

namespace PeldeZa.Devices.Bkv.View
{
    /// <summary>
    /// One serial port: UART settings, time synchronisation outputs and the polled devices.
    /// </summary>
    public partial class PortsView : UserControl
    {
        public PortsView()
        {
            InitializeComponent();
            ParityComboBox.ItemsSource = Enum.GetValues(typeof(ViewModel.DeviceParityEnum));
        }
    }
}
