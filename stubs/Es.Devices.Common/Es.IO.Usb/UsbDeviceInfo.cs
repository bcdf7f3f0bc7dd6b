// Stand-in for the device entries that Es.IO.Usb.UsbDeviceDetector of the maker's shared library
// (not shipped) lists: the model of a connected USB device and the path that UsbDevice opens.
namespace Es.IO.Usb
{
    public class UsbDeviceInfo
    {
        public UsbDeviceInfo(UsbDeviceType type, string path)
        {
            Type = type;
            Path = path;
        }

        public UsbDeviceType Type { get; }

        public string Path { get; }
    }
}
