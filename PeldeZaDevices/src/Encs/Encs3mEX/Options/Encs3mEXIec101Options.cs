using System.Windows.Controls;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Encs
{
    /// <summary>
    /// The ENCS-3m EX serial port entry: the IEC 101 connection panel and the production panel.
    /// </summary>
    public class Encs3mEXIec101Options : EncsIec101Options
    {
        private readonly UserControl _productionPanel;

        public Encs3mEXIec101Options(ConfiguratorModel configModel, Encs3mEX101 device, string name, UserControl productionPanel)
            : base(configModel, device)
        {
            Name = name;
            _productionPanel = productionPanel;
        }

        public override UserControl GetProductionPanel => _productionPanel;
    }
}
