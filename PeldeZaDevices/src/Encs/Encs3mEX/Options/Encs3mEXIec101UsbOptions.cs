using System.Windows.Controls;
using Es.IO.Usb;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Encs
{
    /// <summary>
    /// The ENCS-3m EX USB entry: IEC 101 over the device's USB port, with the diagnostic and
    /// production panels.
    /// </summary>
    public class Encs3mEXIec101UsbOptions : EncsIec101UsbOptions
    {
        private readonly UserControl _diagnosticPanel;
        private readonly UserControl _productionPanel;

        public Encs3mEXIec101UsbOptions(ConfiguratorModel configModel, Encs3mEX101Usb device, string name, UserControl diagnosticPanel, UserControl productionPanel)
            : base(configModel, device, new[] { UsbDeviceType.Encs3mEX })
        {
            Name = name;
            _diagnosticPanel = diagnosticPanel;
            _productionPanel = productionPanel;
        }

        public override UserControl GetProductionPanel => _productionPanel;

        public override UserControl GetDiagnosticPanel => _diagnosticPanel;
    }
}
