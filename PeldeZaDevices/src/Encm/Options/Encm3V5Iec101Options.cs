using System.Windows.Controls;
using PeldeZa.Devices.Encm.Encm3V5.Diagnostic.View;

namespace PeldeZa.Devices.Options
{
    /// <summary>
    /// ЭНКМ-3 v5 по МЭК 101 (последовательный порт) с панелями диагностики и производства
    /// </summary>
    public class Encm3V5Iec101Options : EncsIec101Options
    {
        private readonly Encm3V5DiagnosticPanel _diagnosticPanel;
        private readonly Encm3V5ProductionPanel _productionPanel;

        public Encm3V5Iec101Options(ConfiguratorModel configModel, Encm3V5101 device, string name, Encm3V5DiagnosticPanel diagnosticPanel, Encm3V5ProductionPanel productionPanel)
            : base(configModel, device)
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
