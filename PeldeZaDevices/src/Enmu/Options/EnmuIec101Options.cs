using System.Windows.Controls;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Enmu
{
    /// <summary>
    /// ENMU-D over a serial port (IEC 101), with the production panel.
    /// </summary>
    public class EnmuIec101Options : EncsIec101Options
    {
        private readonly ProductionPanel _productionPanel;

        public EnmuIec101Options(ConfiguratorModel configModel, Enmu101 device, string name, ProductionPanel productionPanel)
            : base(configModel, device)
        {
            Name = name;
            _productionPanel = productionPanel;
        }

        public override UserControl GetProductionPanel => _productionPanel;

        public override void UpdateProductionPanel()
        {
            _productionPanel?.SetDevice((EnmuController)_device);
        }
    }
}
