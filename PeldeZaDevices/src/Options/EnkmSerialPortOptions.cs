/*
 * Describes the serial-port connection entry for an EncmController. It builds a
 * SerialPortConnectionPanel bound to the device, and GetPanel returns it with its concrete type;
 * unlike the Ethernet entries, this panel is not given the option itself.
 */
using PeldeZa.Devices.Encs;
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class EnkmSerialPortOptions : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public EnkmSerialPortOptions(ConfiguratorModel configModel, PeldeZa.Devices.Encs.EncmController device)
            : base(configModel, device, "Serial port", "")
        {
            _device = device;
            Panel = new SerialPortConnectionPanel();
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        public SerialPortConnectionPanel GetPanel()
        {
            return (SerialPortConnectionPanel)Panel;
        }
        #endregion
    }
}
