// Stand-in for Es.Devices.Common.Usb.UsbDeviceSelectorItem of the maker's shared library (not
// shipped): one entry of a USB device list box, showing a detected device and giving its path;
// Empty stands for "no device" and has an empty path.
using Es.IO.Usb;

namespace Es.Devices.Common.Usb
{
    public class UsbDeviceSelectorItem
    {
        public static readonly UsbDeviceSelectorItem Empty = new UsbDeviceSelectorItem();

        private readonly string _text;

        private UsbDeviceSelectorItem()
        {
            Path = string.Empty;
            _text = "-";
        }

        public UsbDeviceSelectorItem(UsbDeviceInfo device)
        {
            Path = device.Path;
            _text = $"{device.Type} ({device.Path})";
        }

        public string Path { get; }

        public override string ToString()
        {
            return _text;
        }
    }
}
