/*
 * Describes the serial-port connection entry for an IEC 101 device, showing an
 * Iec101ConnectionPanel bound to the device.
 */
using PeldeZa.Devices.WpfUserControls.Flasher;

namespace PeldeZa.Devices.Options
{
    public class EncsIec101Options : DeviceMainOption
    {
        #region Fields

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public EncsIec101Options(ConfiguratorModel configModel, DeviceConnection device)
            : base(configModel, device, "Serial Port", "")
        {
            Panel = new Iec101ConnectionPanel();
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        /// <summary>
        /// Virtual so the USB variant can return its own panel; here the cast throws if Panel holds
        /// another control type.
        /// </summary>
        public virtual System.Windows.Controls.UserControl GetPanel()
        {
            return (Iec101ConnectionPanel)Panel;
        }

        #endregion
    }
}
