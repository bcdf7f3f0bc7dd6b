using System.Windows.Controls;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Encs.Options
{
    /// <summary>
    /// The ENCS-3m V2/V3 serial entry: the IEC 101 connection of EncsIec101Options under the name
    /// the family gives it, with the production panel it shares with the Ethernet entry.
    /// </summary>
    public class Encs3mV2Iec101Options : EncsIec101Options
    {
        private readonly Encs3mProductionPanel _productionPanel;

        public Encs3mV2Iec101Options(ConfiguratorModel configModel, Encs3mV2101 device, string name, Encs3mProductionPanel productionPanel)
            : base(configModel, device)
        {
            Name = name;
            _productionPanel = productionPanel;
        }

        public override UserControl GetProductionPanel => _productionPanel;

        public override void UpdateProductionPanel()
        {
            _productionPanel?.SetDevice((Encs3mController)_device);
        }
    }
}
