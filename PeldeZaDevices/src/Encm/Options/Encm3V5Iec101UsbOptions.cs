using System.Windows.Controls;
using Es.IO.Usb;
using PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View;

namespace PeldeZa.Devices.Options
{
    /// <summary>
    /// ЭНКМ-3 v5 по МЭК 101 через USB с панелями диагностики и производства
    /// </summary>
    public class Encm3V5Iec101UsbOptions : EncsIec101UsbOptions
    {
        private readonly Encm3V5DiagnosticPanel _diagnosticPanel;
        private readonly Encm3V5ProductionPanel _productionPanel;

        public Encm3V5Iec101UsbOptions(ConfiguratorModel configModel, Encm3V5101Usb device, string name, Encm3V5DiagnosticPanel diagnosticPanel, Encm3V5ProductionPanel productionPanel)
            : base(configModel, device, new[] { UsbDeviceType.Encm3V5 })
        {
            Name = name;
            _diagnosticPanel = diagnosticPanel;
            _productionPanel = productionPanel;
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
