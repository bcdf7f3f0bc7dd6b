/*
 * Holds a TCP/IP address and port. IPAddress reads and writes the string of the wrapped Ip object,
 * and the defaults are a fixed address with port 2404.
 */
using RalsaLix;

namespace Connection.Connection
{
    public class TcpIPConnection : IConnectionSettings
    {
        /// <summary>
        /// Never assigned here, so this base class reports the enum default, None; the client and
        /// server subclasses override it.
        /// </summary>
        public virtual ConnectionType ConnectionType { get; private set; }
        public IpAddress Ip = new IpAddress();
        public string IPAddress { get => Ip.IPstring; set => Ip.IPstring = value; }
        public int Port { get; set; }

        /// <summary>
        /// Checks only that an address string is present and the port is positive; the address
        /// format is not examined.
        /// </summary>
        public bool IsValid()
        {
            bool isValid = true;
            isValid &= IPAddress != null;
            isValid &= Port > 0;
            return isValid;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", IPAddress, Port);
        }

        public TcpIPConnection()
        {
            IPAddress = "192.168.0.10";
            Port = 2404;
        }

        /// <summary>
        /// Copies the address string and port from another instance; the connection type is not
        /// copied.
        /// </summary>
        public void SetValue(TcpIPConnection connection)
        {
            Ip.IPstring = connection.Ip.IPstring;
            Port = connection.Port;
        }
    }
}
