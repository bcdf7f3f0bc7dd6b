using System.Windows.Controls;
using Connection.Connection;
using Es.IO.Usb;
using PeldeZa.Devices.Encs.Diagnostic.WpfUserControls;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Encs.Options
{
    /// <summary>
    /// The USB entry of the ENCS-3M families: the GT module on its own USB link (EncmController),
    /// listing only GT modules, with the GT diagnostic panel (test data, modem terminal).
    /// </summary>
    public class Encs3mUsbOptions : UsbOptions
    {
        private readonly EncsGtDiagnosticPanel _diagnosticPanel;

        public Encs3mUsbOptions(ConfiguratorModel configModel, EncmController device, string name, EncsGtDiagnosticPanel diagnosticPanel)
            : base(configModel, device, new[] { UsbDeviceType.EncsGt })
        {
            Name = name;
            _diagnosticPanel = diagnosticPanel;
            // The modem terminal connects through this option too.
            device.Terminal.Controller.deviceMainOption = this;
        }

        /// <summary>
        /// The module's service protocol and its modem terminal both go to the chosen device.
        /// </summary>
        public override void SetConnection()
        {
            ((EncmController)_device).SetConnection(new UsbConnection { Path = GetConnectionPanel().DevicePath });
        }

        public override UserControl GetDiagnosticPanel => _diagnosticPanel;

        public override void UpdateDiagnosticPanel()
        {
            _diagnosticPanel?.SetDevice((EncmController)_device);
        }
    }
}
