namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// The USB device choice of an IEC 101 controller that talks over USB: the USB panel, whose
    /// selected path the option hands to the controller.
    /// </summary>
    public class Iec101UsbConnectionPanel : UsbConnectionPanel
    {
    }
}
