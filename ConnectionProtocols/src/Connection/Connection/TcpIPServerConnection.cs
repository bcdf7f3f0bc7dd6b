/*
 * TCP/IP settings that report the server connection type.
 */
namespace Connection.Connection
{
    public class TcpIPServerConnection : TcpIPConnection
    {
        public override ConnectionType ConnectionType => ConnectionType.TcpIPServer;
    }
}
