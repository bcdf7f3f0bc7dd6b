/*
 * Runs an Encs3m controller over IEC 60870-5-104 over TCP, handing most state to the IEC104 object
 * it wraps. Its settings properties read and write the protocol's own settings objects, so changes
 * go straight to the protocol. The TCP connection properties require the protocol's connection
 * service to be a TcpIPClientConnectionService; any other type fails the cast.
 */
using System.Timers;
using Connection.Connection;
using System.Net.Sockets;
using Connection.Protocols;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;

namespace PeldeZa.Devices
{
    public class Encs104 : Encs3mController, IDeviceTcp
    {
        private IEC104 _iec104;

        public override AsduSettings asduSettings { get => _iec104.asduSettings; set => _iec104.asduSettings = value; }
        public Iec104Settings iec104Settings { get => _iec104.iec104Settings; set => _iec104.iec104Settings = value; }
        public TcpIPConnection tcpIPConnection { get => ((Connection.ConnectionServices.TcpIPClientConnectionService)_iec104.connectionService).tcpIPConnection; set => ((Connection.ConnectionServices.TcpIPClientConnectionService)_iec104.connectionService).tcpIPConnection = value; }

        public void SetConnection(TcpIPConnection tcpIPConnection)
        {
            _iec104.connectionService.SetConnectionSettings(tcpIPConnection);
        }

        /// <summary>
        /// The base constructor gets the same protocol object, and Init sets the defaults before
        /// the password is assigned.
        /// </summary>
        public Encs104(IEC104 iec104) : base(iec104)
        {
            _iec104 = iec104;
            Init();
            Password = "admin";
        }

        protected void Init()
        {
            _iec104.connectionService.SetConnectionSettings(new TcpIPConnection());
            // K and W are the standard IEC 104 window sizes. K is how many I-frames may be sent
            // without acknowledgement, and W is how many are received before acknowledging.
            _iec104.iec104Settings.K = 12;
            _iec104.iec104Settings.W = 8;
            _iec104.maxNotAnswerReceive = 3;
            // Each command the protocol reports is passed to the inherited Received handler.
            _iec104.BrameNiaCommandReceivedEvent += (o, m) => Received(m);
        }

        public override void Disconnect()
        {
            // Closes the protocol first, then the transport. Disconnected below closes only the
            // protocol.
            _iec104.Close();
            _iec104.connectionService.Close();
        }
        protected void Disconnected()
        {
            _iec104.Close();
        }
    }
}
