using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    /// <summary>
    /// ЭНКМ-3 v5 по МЭК 104 (Ethernet) с панелями диагностики и производства; панели получают
    /// контроллер этого подключения при обновлении.
    /// </summary>
    public class Encm3V5Iec104Options : DeviceMainOption
    {
        private readonly Encm3V5DiagnosticPanel _diagnosticPanel;
        private readonly Encm3V5ProductionPanel _productionPanel;

        public Encm3V5Iec104Options(ConfiguratorModel configModel, Encm3V5104 device, string name, Encm3V5DiagnosticPanel diagnosticPanel, Encm3V5ProductionPanel productionPanel)
            : base(configModel, device, name, "")
        {
            _device = device;
            _diagnosticPanel = diagnosticPanel;
            _productionPanel = productionPanel;
            Panel = new Iec104ConnectionPanel(this);
            Panel.DataContext = device;
        }

        public override UserControl GetProductionPanel => _productionPanel;

        public override UserControl GetDiagnosticPanel => _diagnosticPanel;

        public override void UpdateProductionPanel()
        {
            _productionPanel.SetDevice((Encm3V5Controller)_device);
        }

        public override void UpdateDiagnosticPanel()
        {
            _diagnosticPanel.SetDevice((Encm3V5Controller)_device);
        }
    }
}
