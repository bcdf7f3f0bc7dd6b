using System.Windows.Controls;
using PeldeZa.Devices.Enmu.Diagnostic.View;
using PeldeZa.Devices.Options;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// ENMU-D over Ethernet (IEC 104), with the production and diagnostic panels.
    /// </summary>
    public class EnmuIec104Options : DeviceMainOption
    {
        private readonly ProductionPanel _productionPanel;
        private readonly DiagnosticPanel _diagnosticPanel;

        public EnmuIec104Options(ConfiguratorModel configModel, Enmu104 device, string name, ProductionPanel productionPanel, DiagnosticPanel diagnosticPanel)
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
            _productionPanel?.SetDevice((EnmuController)_device);
        }

        public override void UpdateDiagnosticPanel()
        {
            _diagnosticPanel?.SetDevice((EnmuController)_device);
        }
    }
}
