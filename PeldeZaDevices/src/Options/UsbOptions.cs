/*
 * Describes the USB connection entry. It builds a UsbConnectionPanel listing devices of the given
 * HID models and reports access while a non-empty device path is chosen. SetConnection passes that
 * path to the device as a USB connection.
 */
using PeldeZa.Devices.WpfUserControls.Flasher;
using Es.IO.Usb;

namespace PeldeZa.Devices.Options
{
    public class UsbOptions : DeviceMainOption
    {
        #region Fields

        UsbConnectionPanel _usbPanel;

        #endregion


        #region Properties

        #endregion


        #region Constructors

        public UsbOptions(ConfiguratorModel configModel, DeviceConnection device, UsbDeviceType[] hidModels)
            : base(configModel, device, "USB", "")
        {
            _usbPanel = new UsbConnectionPanel(this, hidModels);
            // No DataContext is set here, because the panel's InitPanel sets its own DataContext
            // to itself.
            Panel = _usbPanel;
        }

        #endregion


        #region Public methods

        public UsbConnectionPanel GetConnectionPanel()
        {
            return _usbPanel;
        }

        public override bool GetDeviceAccess()
        {
            if (_usbPanel == null)
            {
                return false;
            }
            return _usbPanel.GetDeviceAccess();
        }

        /// <summary>
        /// The controller talks to the USB device chosen in the panel.
        /// </summary>
        public override void SetConnection()
        {
            _device.SetConnectionSettings(new Connection.Connection.UsbConnection { Path = _usbPanel.DevicePath });
        }
        #endregion
    }
}
