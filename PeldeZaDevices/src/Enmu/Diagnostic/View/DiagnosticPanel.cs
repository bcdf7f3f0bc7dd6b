using System.Windows;
using System.Windows.Controls;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Enmu.Diagnostic.View
{
    /// <summary>
    /// The diagnostic page of ENMU-D: the identification of the connected device (id, serial
    /// number, firmware and settings versions), read again on demand.
    /// </summary>
    public class DiagnosticPanel : UserControl
    {
        private EnmuController _device;
        private readonly TextBlock _information;

        public DiagnosticPanel()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            var readButton = new Button { Content = "Read", Margin = new Thickness(2), HorizontalAlignment = HorizontalAlignment.Left };
            readButton.Click += (s, e) => _device?.ReadSerialNumber();
            _information = new TextBlock { Margin = new Thickness(2) };
            panel.Children.Add(readButton);
            panel.Children.Add(_information);
            Content = panel;
        }

        public void SetDevice(EnmuController device)
        {
            if (_device != null)
                _device.ReadSerialNumberEvent -= OnReadSerialNumber;
            _device = device;
            DataContext = device;
            if (_device != null)
                _device.ReadSerialNumberEvent += OnReadSerialNumber;
            ShowInformation();
        }

        private void OnReadSerialNumber(object sender, ObjectEventArgs e)
        {
            Dispatcher.Invoke(ShowInformation);
        }

        private void ShowInformation()
        {
            var info = _device?.deviceInformation;
            _information.Text = info == null ? string.Empty :
                $"{Localization.SerialNumber}: {info.serialNumberString}\n{Localization.FirmwareVersion}: {info.firmwareVersion}\nID: 0x{info.deviceId:X8}";
        }
    }
}
