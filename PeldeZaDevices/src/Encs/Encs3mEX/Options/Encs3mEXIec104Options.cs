using System.Windows.Controls;
using PeldeZa.Devices.Options;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Encs
{
    /// <summary>
    /// The ENCS-3m EX Ethernet entry: the IEC 104 connection panel, with the production and
    /// diagnostic panels of the family.
    /// </summary>
    public class Encs3mEXIec104Options : DeviceMainOption
    {
        private readonly UserControl _productionPanel;
        private readonly UserControl _diagnosticPanel;

        public Encs3mEXIec104Options(ConfiguratorModel configModel, Encs3mEX104 device, string name, UserControl productionPanel, UserControl diagnosticPanel)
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
    }
}
