using Connection.Connection;

namespace PeldeZa.Devices
{
    /// <summary>
    /// A controller reached over TCP; the Ethernet panels set the address of its connection.
    /// </summary>
    public interface IDeviceTcp
    {
        TcpIPConnection tcpIPConnection { get; set; }
    }
}
