/*
 * Wraps an IEC101 protocol object as a device controller. The constructor hands the protocol to
 * the base, sets a default serial connection, forwards its Received events, and fills the port,
 * baud rate and parity choices. The connection, ft12Settings and asduSettings properties read and
 * write straight through to the wrapped protocol, so they need that object to be non-null.
 */
using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.IEC101;
using System;
using System.IO.Ports;
using System.Linq;

namespace PeldeZa.Devices
{
    public class Encs101 : Encs3mController
    {
        private IEC101 _iec101;

        public IEC101 Iec101
        {
            get => _iec101;
            set => _iec101 = value;
        }

        public SerialConnection serialConnection
        {
            get
            {
                // The cast throws InvalidCastException if the protocol's connectionService is not
                // a SerialConnectionService.
                return ((SerialConnectionService)_iec101.connectionService).serialConnection;
            }
            set
            {
                ((SerialConnectionService)_iec101.connectionService).serialConnection = value;
            }
        }

        public virtual Connection.Protocols.FT12.FT12Settings ft12Settings
        {
            get
            {
                return _iec101.ft12Settings;
            }
            set
            {
                _iec101.ft12Settings = value;
            }
        }

        public override AsduSettings asduSettings
        {
            get => _iec101.asduSettings;
            set => _iec101.asduSettings = value;
        }

        public string[] PortNames { get; set; }

        public int[] BaudRates { get; set; }

        public Parity[] Parities { get; set; }

        /// <summary>
        /// The protocol is stored before InitProtocol runs, because InitProtocol dereferences
        /// _iec101.
        /// </summary>
        public Encs101(IEC101 iec101) : base(iec101)
        {
            this._iec101 = iec101;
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
            // Drops the sender and passes only the message on to this controller's Received.
            _iec101.Received += (o, m) => Received(m);
        }
        protected void InitDevice()
        {
            try
            {
                // Sorts numerically by the number after "COM", so COM2 comes before COM10 rather
                // than after it as plain string order would put it. A name that is not "COM" plus
                // digits makes Convert.ToInt32 throw, and the catch falls back to the unsorted
                // list.
                PortNames = SerialPort.GetPortNames()
                .OrderBy(port => Convert.ToInt32(port.Replace("COM", string.Empty)))
                .ToArray();
            }
            catch (Exception e)
            {
                AppServices.Log.Write(e);
                PortNames = SerialPort.GetPortNames();
            }
            BaudRates = new int[] { 100, 110, 300, 600, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
            Parities = new Parity[] { Parity.Even, Parity.None, Parity.Odd };
        }

        protected override void ProtocolGetUserData() => _iec101.GetUserData();
    }
}
