using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;
using Belvovex.Common;
using System;
using System.IO.Ports;
using System.Linq;

namespace PeldeZa.Devices
{
    /// <summary>
    /// ENMU-D over IEC 101 on a serial port; also fills the port, baud rate and parity choices.
    /// </summary>
    public class Enmu101 : EnmuController
    {
        private IEC101 _iec101;

        public IEC101 Iec101
        {
            get { return _iec101; }
            set { _iec101 = value; }
        }

        public SerialConnection serialConnection
        {
            get
            {
                // The cast throws InvalidCastException unless the protocol's connection service is
                // a SerialConnectionService.
                return ((SerialConnectionService)(object)_iec101.connectionService).serialConnection;
            }
            set
            {
                ((SerialConnectionService)(object)_iec101.connectionService).serialConnection = value;
            }
        }

        public virtual FT12Settings ft12Settings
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

        public Enmu101(IEC101 iec101) : base(iec101)
        {
            _iec101 = iec101;
            // Protocol setup comes first so the serial settings exist before the device lists are
            // built.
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
            // Subscribed once per instance from the constructor; lambdas cannot be unsubscribed
            // later.
            _iec101.Received += (o, m) => Received(m);
        }

        protected void InitDevice()
        {
            try
            {
                // Sorts by number, so COM2 comes before COM10, unlike a plain string sort. A name
                // not of the form "COMn" makes Convert.ToInt32 throw.
                PortNames = SerialPort.GetPortNames().OrderBy(port => Convert.ToInt32(port.Replace("COM", string.Empty))).ToArray();
            }
            catch (Exception ex)
            {
                AppServices.Log.Write(ex);
                // After a parse failure, the list is shown unsorted in the order the system
                // reports it.
                PortNames = SerialPort.GetPortNames();
            }
            // Ascending list of rates offered to the user.
            BaudRates = new int[]
            {
                100,
                110,
                300,
                600,
                1200,
                2400,
                4800,
                9600,
                19200,
                38400,
                57600,
                115200,
            };
            // Parity choices offered to the user; the order here is the display order.
            Parities = new Parity[]
            {
                Parity.Even,
                Parity.None,
                Parity.Odd,
            };
        }

        protected override void ProtocolGetUserData()
        {
            _iec101.GetUserData();
        }
    }
}
