using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Properties;

namespace PeldeZa.Devices.Encs.Diagnostic.WpfUserControls
{
    /// <summary>
    /// Diagnostic page of an ENCS-3m controller on a service link: the identification of the
    /// connected unit (id, serial number, firmware and settings versions, hardware and activated
    /// options), read again on demand.
    /// </summary>
    public class EncsIdentificationPanel : UserControl
    {
        private DeviceConnection _device;
        private readonly TextBlock _information;

        public EncsIdentificationPanel()
        {
            var panel = new StackPanel { Margin = new Thickness(4) };
            var readButton = new Button { Content = "Read", Margin = new Thickness(2), HorizontalAlignment = HorizontalAlignment.Left };
            readButton.Click += (s, e) =>
            {
                _device?.deviceMainOption?.SetConnection();
                _device?.ReadSerialNumber();
            };
            _information = new TextBlock { Margin = new Thickness(2) };
            panel.Children.Add(readButton);
            panel.Children.Add(_information);
            Content = panel;
        }

        public void SetDevice(DeviceConnection device)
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
            if (info == null)
            {
                _information.Text = string.Empty;
                return;
            }

            var lines = new[]
            {
                $"ID: 0x{info.deviceId:X8}",
                $"{Localization.SerialNumber}: {info.serialNumberString}",
                $"{Localization.FirmwareVersion}: {info.firmwareVersion}",
                $"{Localization.Settings}: {info.settingsVersion}",
            }.Concat(info.GetAdditionalProperties().Select(p => $"{p.name}: {p.value}"));
            _information.Text = string.Join("\n", lines);
        }
    }
}
