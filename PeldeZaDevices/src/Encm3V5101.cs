/*
 * Adapts an IEC101 protocol object to the Encm3V5Controller device model over a serial line, and
 * lists the port settings a user can pick from. The constructor stores the protocol, then
 * InitProtocol loads a default SerialConnection and forwards the protocol's Received event to the
 * base handler. After that, InitDevice fills the port, baud rate and parity lists. The settings
 * properties pass straight through to the protocol object.
 */
using System;
using System.IO.Ports;
using System.Linq;
using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;

namespace PeldeZa.Devices
{
    public class Encm3V5101 : Encm3V5Controller
    {
        private IEC101 _iec101;

        /// <summary>
        /// Replacing the instance does not rerun InitProtocol, so a new protocol gets no defaults
        /// or Received forwarding from this class.
        /// </summary>
        public IEC101 Iec101
        {
            get { return _iec101; }
            set { _iec101 = value; }
        }


        public SerialConnection serialConnection
        {
            // Casts the connection service, so this throws InvalidCastException unless the
            // protocol holds a SerialConnectionService.
            get { return ((SerialConnectionService) _iec101.connectionService).serialConnection; }
            set { ((SerialConnectionService) _iec101.connectionService).serialConnection = value; }
        }

        public virtual FT12Settings ft12Settings
        {
            get { return _iec101.ft12Settings; }
            set { _iec101.ft12Settings = value; }
        }

        public override AsduSettings asduSettings
        {
            get { return _iec101.asduSettings; }
            set { _iec101.asduSettings = value; }
        }

        public string[] PortNames { get; set; }
        public int[] BaudRates { get; set; }
        public Parity[] Parities { get; set; }

        public Encm3V5101(IEC101 iec101) : base(iec101)
        {
            _iec101 = iec101;
            InitProtocol();
            InitDevice();
            Password = "admin";
        }

        public void SetConnection(SerialConnection serCon)
        {
            _iec101.connectionService.SetConnectionSettings(serCon);
        }

        protected void InitProtocol()
        {
            _iec101.connectionService.SetConnectionSettings(new SerialConnection());
            _iec101.maxNotAnswerReceive = 3;

            _iec101.Received += (o, m) => { Received(m); };
        }

        protected void InitDevice()
        {
            try
            {
                // Sorts by the number after COM, so COM2 comes before COM10. ToArray runs the sort
                // inside the try, so any name that is not COM plus digits throws FormatException
                // here.
                PortNames = SerialPort.GetPortNames().OrderBy(port => Convert.ToInt32(port.Replace("COM", string.Empty)))
                    .ToArray();
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                // Falls back to the order the system returns, unsorted.
                PortNames = SerialPort.GetPortNames();
            }

            BaudRates = new []{100, 110, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200};
            Parities = new[] {Parity.Even, Parity.None, Parity.Odd};
        }

        protected override void ProtocolGetUserData()
        {
            _iec101.GetUserData();
        }
    }
}
