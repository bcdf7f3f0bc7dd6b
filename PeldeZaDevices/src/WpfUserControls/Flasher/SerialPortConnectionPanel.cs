namespace PeldeZa.Devices.WpfUserControls.Flasher
{
    /// <summary>
    /// The serial port choice of a controller on a serial line: the same port, baud rate and
    /// parity lists as the IEC 101 panel, bound to the controller it shows.
    /// </summary>
    public class SerialPortConnectionPanel : Iec101ConnectionPanel
    {
    }
}
