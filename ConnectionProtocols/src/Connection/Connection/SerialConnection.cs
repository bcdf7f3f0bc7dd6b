/*
 * Holds serial-port settings that default to COM1, 19200 baud and even parity. IsValid accepts any
 * non-empty port name that starts with COM, in any case, plus a positive baud rate; parity is not
 * checked.
 */
using System.IO.Ports;

namespace Connection.Connection
{
    public class SerialConnection : IConnectionSettings
    {
        public ConnectionType ConnectionType => ConnectionType.Serial;
        public string PortName { get; set; }
        public int BaudRate { get; set; }
        public Parity Parity { get; set; }

        public bool IsValid()
        {
            bool isValid = true;
            isValid &= !string.IsNullOrEmpty(PortName) && PortName.StartsWith("COM", System.StringComparison.InvariantCultureIgnoreCase);
            isValid &= BaudRate > 0;
            return isValid;
        }

        public override string ToString()
        {
            // Produces text such as COM1:19200,Even.
            return string.Format("{0}:{1},{2}", PortName, BaudRate, Parity);
        }

        public SerialConnection()
        {
            PortName = "COM1";
            BaudRate = 19200;
            Parity = Parity.Even;
        }
    }
}
