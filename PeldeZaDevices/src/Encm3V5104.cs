/*
 * Ties a device controller to an IEC 104 protocol object that runs over a TCP client connection.
 * The constructor passes the protocol object to the base controller and keeps it, then Init gives
 * the connection service an empty TcpIPConnection, sets K to 12 and W to 8, and sends the
 * protocol's command and measurement events to Received and MeasReceived. The ASDU, IEC 104 and
 * TCP properties hold no storage of their own; they read and write the protocol object, so the
 * device and the protocol share one copy.
 */
using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;

namespace PeldeZa.Devices
{
    public class Encm3V5104 : Encm3V5Controller, IDeviceTcp
    {
        private IEC104 _iec104;

        public override AsduSettings asduSettings
        {
            get => _iec104.asduSettings;
            set => _iec104.asduSettings = value;
        }
        public Iec104Settings iec104Settings
        {
            get => _iec104.iec104Settings;
            set => _iec104.iec104Settings = value;
        }
        public TcpIPConnection tcpIPConnection
        {
            get
            {
                // The cast throws InvalidCastException if the connection service is not a
                // TcpIPClientConnectionService.
                return ((TcpIPClientConnectionService)(object)_iec104.connectionService).tcpIPConnection;
            }
            set
            {
                ((TcpIPClientConnectionService)(object)_iec104.connectionService).tcpIPConnection = value;
            }
        }

        public Encm3V5104(IEC104 iec104) : base(iec104)
        {
            _iec104 = iec104;
            // Init uses _iec104, so it has to run after the field is assigned.
            Init();
            Password = "admin";
        }


        public void SetConnection(TcpIPConnection tcpIPConnection)
        {
            _iec104.connectionService.SetConnectionSettings(tcpIPConnection);
        }

        protected void Init()
        {
            _iec104.connectionService.SetConnectionSettings(new Connection.Connection.TcpIPConnection());
            _iec104.iec104Settings.K = 12;
            _iec104.iec104Settings.W = 8;
            _iec104.maxNotAnswerReceive = 3;
            _iec104.BrameNiaCommandReceivedEvent += (o, m) => Received(m);
            _iec104.MeasuredReceivedEvent += (o, m) => MeasReceived(m);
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
