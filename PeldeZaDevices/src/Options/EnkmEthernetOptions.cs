/*
 * Describes the Ethernet connection entry for an EnkmEthernetController. It builds an
 * EthernetConnectionPanel that receives this option, binds the panel to the device, and GetPanel
 * hands the panel back with its concrete type.
 */
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class EnkmEthernetOptions : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public EnkmEthernetOptions(ConfiguratorModel configModel, EnkmEthernetController device)
            : base(configModel, device, "Ethernet", "")
        {
            _device = device;
            Panel = new EthernetConnectionPanel(this);
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        public EthernetConnectionPanel GetPanel()
        {
            return (EthernetConnectionPanel)Panel;
        }
        #endregion


        #region Private methods
        #endregion
    }
}
