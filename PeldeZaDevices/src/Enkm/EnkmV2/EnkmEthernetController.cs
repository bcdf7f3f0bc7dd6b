using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;

namespace PeldeZa.Devices
{
    /// <summary>
    /// The EnkmV2 controller (EncmController) over a TCP link: the Enkm protocol on a TCP client
    /// connection, whose address the Ethernet option sets.
    /// </summary>
    public class EnkmEthernetController : Encs.EncmController, IDeviceTcp
    {
        private readonly EnkmProtocol _enkm;

        public EnkmEthernetController(EnkmProtocol protocol) : base(protocol)
        {
            _enkm = protocol;
        }

        /// <summary>
        /// The address and port of the unit; the protocol must run on a TcpIPClientConnectionService.
        /// </summary>
        public TcpIPConnection tcpIPConnection
        {
            get { return ((TcpIPClientConnectionService)_enkm.connectionService).tcpIPConnection; }
            set { ((TcpIPClientConnectionService)_enkm.connectionService).tcpIPConnection = value; }
        }

        public void SetConnection(TcpIPConnection connection)
        {
            _enkm.connectionService.SetConnectionSettings(connection);
        }
    }
}
