using System;
using System.IO.Ports;
using System.Linq;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;

namespace PeldeZa.Devices
{
    /// <summary>
    /// The EnkmV2 controller (EncmController) over a serial line: the Enkm protocol on a serial
    /// connection, with the port, baud rate and parity lists the serial port panel offers.
    /// </summary>
    public class EnkmSerialPortController : Encs.EncmController
    {
        private readonly EnkmProtocol _enkm;

        public string[] PortNames { get; set; }

        public int[] BaudRates { get; set; }

        public Parity[] Parities { get; set; }

        public EnkmSerialPortController(EnkmProtocol protocol) : base(protocol)
        {
            _enkm = protocol;
            _enkm.connectionService.SetConnectionSettings(new SerialConnection());
            try
            {
                // Numeric order, so COM10 follows COM9.
                PortNames = SerialPort.GetPortNames().OrderBy(port => Convert.ToInt32(port.Replace("COM", string.Empty))).ToArray();
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                PortNames = SerialPort.GetPortNames();
            }
            BaudRates = new int[] { 100, 110, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
            Parities = new Parity[] { Parity.Even, Parity.None, Parity.Odd };
        }

        /// <summary>
        /// The port settings; the protocol must run on a SerialConnectionService.
        /// </summary>
        public SerialConnection serialConnection
        {
            get { return ((SerialConnectionService)_enkm.connectionService).serialConnection; }
            set { ((SerialConnectionService)_enkm.connectionService).serialConnection = value; }
        }

        public void SetConnection(SerialConnection connection)
        {
            _enkm.connectionService.SetConnectionSettings(connection);
        }
    }
}
