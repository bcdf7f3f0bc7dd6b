/*
 * TCP/IP settings that report the client connection type.
 */
namespace Connection.Connection
{
    public class TcpIPClientConnection : TcpIPConnection
    {
        public override ConnectionType ConnectionType => ConnectionType.TcpIPClient;
    }
}
