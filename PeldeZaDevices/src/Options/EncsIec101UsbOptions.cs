/*
 * Describes the USB variant of the IEC 101 connection entry. The base constructor builds the
 * serial panel, and this constructor then replaces it with an Iec101UsbConnectionPanel that lists
 * the given HID models. Access and connection settings both come from the device path chosen in
 * that panel.
 */
using PeldeZa.Devices.WpfUserControls.Flasher;
using Es.IO.Usb;

namespace PeldeZa.Devices.Options
{
    public class EncsIec101UsbOptions : EncsIec101Options
    {
        #region Fields

        Iec101UsbConnectionPanel _usbPanel;

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public EncsIec101UsbOptions(ConfiguratorModel configModel, DeviceConnection device, UsbDeviceType[] hidModels)
            : base(configModel, device)
        {
            _usbPanel = new Iec101UsbConnectionPanel();
            // InitPanel lists devices, and while doing so it calls SetDeviceAccess on this option,
            // before Panel is switched to the USB panel.
            _usbPanel.InitPanel(this, hidModels);
            Panel = _usbPanel;
            Panel.DataContext = device;
        }

        #endregion


        #region Public methods

        public Iec101UsbConnectionPanel GetConnectionPanel()
        {
            return _usbPanel;
        }
        
        public override System.Windows.Controls.UserControl GetPanel()
        {
            return _usbPanel;
        }

        /// <summary>
        /// The controller talks to the USB device chosen in the panel.
        /// </summary>
        public override void SetConnection()
        {
            _device.SetConnectionSettings(new Connection.Connection.UsbConnection { Path = _usbPanel.DevicePath });
        }

        public override bool GetDeviceAccess()
        {
            // True only when the panel exists and reports a non-empty device path.
            return _usbPanel != null && _usbPanel.GetDeviceAccess();
        }
        #endregion
    }
}
