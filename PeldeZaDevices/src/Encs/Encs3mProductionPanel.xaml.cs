/*
 * WPF panel that passes each button click straight to an Encs3mController, which reads or writes
 * the serial number, the two MAC addresses and the quartz frequency. SetDevice must run before any
 * click, because every handler calls _device without a null check.
 */
using System.Windows.Controls;

namespace PeldeZa.Devices.Encs
{
    /// <summary>
    /// Interaction logic for Encs3mProductionPanel.xaml
    /// </summary>
    public partial class Encs3mProductionPanel : UserControl
    {
        private Encs3mController _device;

        public Encs3mProductionPanel()
        {
            InitializeComponent();
        }

        public void SetDevice(Encs3mController device)
        {
            _device = device;
            // Makes the controller the binding source for this control and, through WPF
            // inheritance, for its child elements.
            DataContext = _device;
        }

        private void ReadSerialNumberClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.ReadSerialNumber();
        }

        private void WriteSerialNumberClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.WriteSerialNumber();
        }

        /// <summary>
        /// The unnumbered MAC handlers act on the first address, and the "2" handlers act on the
        /// second.
        /// </summary>
        private void ReadMacAddresClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.ReadMacAddress1();
        }

        private void WriteMacAddresClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.WriteMacAddress1();
        }

        private void ReadMacAddres2Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.ReadMacAddress2();
        }

        private void WriteMacAddres2Click(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.WriteMacAddress2();
        }

        private void ReadFrequencyQuartzClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.ReadFrequencyQuartz();
        }

        private void WriteFrequencyQuartzClick(object sender, System.Windows.RoutedEventArgs e)
        {
            _device.WriteFrequencyQuartz();
        }
    }
}
