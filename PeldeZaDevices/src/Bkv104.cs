/*
 * Adapts an IEC104 protocol object to the BkvController device model over a TCP client connection.
 * The constructor stores the protocol, then Init loads a default TcpIPConnection, sets the K and W
 * window sizes and routes two incoming-command events into the base Received handler. The settings
 * properties read and write straight through to the protocol object. Disconnect closes both the
 * protocol and its connection service, while Disconnected closes only the protocol.
 */
using System.IO.Ports;
using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.IEC104;
using Connection.Protocols.IEC101;

namespace PeldeZa.Devices
{
    public class Bkv104 : BkvController, IDeviceTcp
    {
        private IEC104 _iec104;

        public override AsduSettings asduSettings
        {
            get { return _iec104.asduSettings; }
            set { _iec104.asduSettings = value; }
        }

        public Iec104Settings iec104Settings
        {
            get { return _iec104.iec104Settings; }
            set { _iec104.iec104Settings = value; }
        }

        public TcpIPConnection tcpIPConnection
        {
            // Casts the connection service, so both accessors throw InvalidCastException if the
            // protocol holds any service other than TcpIPClientConnectionService.
            get { return ((TcpIPClientConnectionService) _iec104.connectionService).tcpIPConnection; }
            set { ((TcpIPClientConnectionService) _iec104.connectionService).tcpIPConnection = value; }
        }

        public Bkv104(IEC104 iec104) : base(iec104)
        {
            // Must be assigned before Init, which dereferences _iec104 throughout.
            _iec104 = iec104;
            Init();
            Password = "admin";
        }

        public void SetConnection(TcpIPConnection tcpIPConnection)
        {
            _iec104.connectionService.SetConnectionSettings(tcpIPConnection);
        }

        protected void Init()
        {
            _iec104.connectionService.SetConnectionSettings(new TcpIPConnection());

            // K and W follow IEC 60870-5-104: at most 12 unacknowledged I-frames are sent, and an
            // acknowledgement is due after 8 are received.
            _iec104.iec104Settings.K = 12;
            _iec104.iec104Settings.W = 8;

            _iec104.maxNotAnswerReceive = 3;

            _iec104.BrameNiaCommandReceivedEvent +=
                (o, m) => { Received(m); };
            _iec104.SynchronizationCommandReceivedEvent +=
                (o, m) => { Received(m); };
        }

        public override void Disconnect()
        {
            _iec104.Close();
            _iec104.connectionService.Close();
        }

        protected void Disconnected()
        {
            _iec104.Close();
        }
    }
}
