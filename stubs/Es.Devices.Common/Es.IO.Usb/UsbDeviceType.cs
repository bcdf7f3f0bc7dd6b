// Stand-in for Es.IO.Usb.UsbDeviceType of the maker's shared library (not shipped): the models of
// USB (HID) devices that the connection panels filter on, one per family that has a USB option
// (the GT module of the Encs3m families, Encs3mEX and Encm3V5).
namespace Es.IO.Usb
{
    public enum UsbDeviceType
    {
        EncsGt,
        Encs3mEX,
        Encm3V5
    }
}
