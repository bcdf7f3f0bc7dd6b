using System.Windows.Controls;
using PeldeZa.Devices.Options;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Encs.Options
{
    /// <summary>
    /// The ENCS-3m V2/V3 Ethernet entry: the IEC 104 connection panel, with the production panel
    /// (serial number, MAC 1/2, quartz frequency) and the diagnostic panel.
    /// </summary>
    public class Encs3mV2Iec104Options : DeviceMainOption
    {
        private readonly Encs3mProductionPanel _productionPanel;
        private readonly UserControl _diagnosticPanel;

        public Encs3mV2Iec104Options(ConfiguratorModel configModel, Encs3mV2104 device, string name, Encs3mProductionPanel productionPanel, UserControl diagnosticPanel)
            : base(configModel, device, name, "")
        {
            _device = device;
            _productionPanel = productionPanel;
            _diagnosticPanel = diagnosticPanel;
            Panel = new Iec104ConnectionPanel(this);
            Panel.DataContext = device;
        }

        public override UserControl GetProductionPanel => _productionPanel;

        public override UserControl GetDiagnosticPanel => _diagnosticPanel;

        public override void UpdateProductionPanel()
        {
            _productionPanel?.SetDevice((Encs3mController)_device);
        }
    }
}
