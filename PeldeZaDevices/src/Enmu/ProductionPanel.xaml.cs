/*
 * Forwards button clicks on a WPF panel to an EnmuController and makes that controller the panel's
 * data-binding source. SetDevice must run before any click, since each handler calls straight into
 * _device and would throw a NullReferenceException while it is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace PeldeZa.Devices.Enmu
{
    public partial class ProductionPanel : UserControl
    {
        /// <summary>
        /// Assigned only in SetDevice and null until then.
        /// </summary>
        private EnmuController _device;

        public ProductionPanel()
        {
            InitializeComponent();
        }

        public void SetDevice(EnmuController device)
        {
            _device = device;
            // From here on, the panel's XAML bindings resolve against the controller, so a later
            // SetDevice call rebinds the panel to the new device.
            DataContext = this._device;
        }

        private void ReadSerialNumberClick(object sender, RoutedEventArgs e)
        {
            _device.ReadSerialNumber();
        }

        private void WriteSerialNumberClick(object sender, RoutedEventArgs e)
        {
            _device.WriteSerialNumber();
        }

        /// <summary>
        /// This unnumbered pair acts on address 1, and the pair with 2 in its name acts on address
        /// 2.
        /// </summary>
        private void ReadMacAddresClick(object sender, RoutedEventArgs e)
        {
            _device.ReadMacAddress1();
        }

        private void WriteMacAddresClick(object sender, RoutedEventArgs e)
        {
            _device.WriteMacAddress1();
        }

        private void ReadMacAddres2Click(object sender, RoutedEventArgs e)
        {
            _device.ReadMacAddress2();
        }

        private void WriteMacAddres2Click(object sender, RoutedEventArgs e)
        {
            _device.WriteMacAddress2();
        }
        
        private void ReadFrequencyQuartzClick(object sender, RoutedEventArgs e)
        {
            _device.ReadFrequencyQuartz();
        }

        private void WriteFrequencyQuartzClick(object sender, RoutedEventArgs e)
        {
            _device.WriteFrequencyQuartz();
        }
    }
}
