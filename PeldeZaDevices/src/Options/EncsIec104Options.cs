/*
 * Describes the Ethernet connection entry for an Encs104 device. It builds an
 * Iec104ConnectionPanel that gets this option and has the device as its data context, and GetPanel
 * returns that panel with its concrete type.
 */
using PeldeZa.Devices;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class EncsIec104Options : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public EncsIec104Options(ConfiguratorModel configModel, Encs104 device)
            : base(configModel, device, "Ethernet", "")
        {
            _device = device;
            Panel = new Iec104ConnectionPanel(this);
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        public Iec104ConnectionPanel GetPanel()
        {
            return (Iec104ConnectionPanel)Panel;
        }
        #endregion
    }
}
