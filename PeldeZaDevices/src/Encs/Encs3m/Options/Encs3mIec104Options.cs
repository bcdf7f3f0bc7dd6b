using System.Windows.Controls;
using PeldeZa.Devices.Options;

namespace PeldeZa.Devices.Encs.Options
{
    /// <summary>
    /// The ENCS-3M Ethernet entry: the IEC 104 connection of EncsIec104Options under the name the
    /// family gives it, with the production panel (serial number, MAC 1/2, quartz frequency).
    /// </summary>
    public class Encs3mIec104Options : EncsIec104Options
    {
        private readonly Encs3mProductionPanel _productionPanel;

        public Encs3mIec104Options(ConfiguratorModel configModel, Encs104 device, string name, Encs3mProductionPanel productionPanel)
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
