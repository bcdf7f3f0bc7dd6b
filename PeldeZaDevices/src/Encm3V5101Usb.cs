/*
 * Adapts an IEC101 protocol object to the Encm3V5Controller device model over a USB link instead
 * of a serial port. The constructor swaps in a UsbConnectionService before InitProtocol, so the
 * default UsbConnection settings and the Received forwarding apply to the USB service.
 */
using Connection;
using Connection.ConnectionServices;
using Connection.Connection;
using Connection.Protocols;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;
using System.IO.Ports;

namespace PeldeZa.Devices
{
    public class Encm3V5101Usb : Encm3V5Controller
    {
        private IEC101 _iec101;

        public IEC101 Iec101
        {
            get
            {
                return _iec101;
            }

            set
            {
                _iec101 = value;
            }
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

        /// <summary>
        /// No code here fills these lists, so they stay null unless assigned from outside.
        /// </summary>
        public string[] PortNames { get; set; }
        public int[] BaudRates { get; set; }
        public Parity[] Parities { get; set; }

        public Encm3V5101Usb(IEC101 iec101) : base(iec101)
        {
            _iec101 = iec101;
            // Must precede InitProtocol. Otherwise the UsbConnection defaults would go to whatever
            // service the protocol held before.
            _iec101.SetConnectionService(new UsbConnectionService());
            InitProtocol();
            Password = "admin";
        }

        public void SetConnection(UsbConnection usbConnection)
        {
            _iec101.connectionService.SetConnectionSettings(usbConnection);
        }

        protected void InitProtocol()
        {
            _iec101.connectionService.SetConnectionSettings(new UsbConnection());
            _iec101.maxNotAnswerReceive = 3;

            _iec101.Received += (o, m) => { Received(m); };
        }

        protected override void ProtocolGetUserData()
        {
            // Forwards the base class request for user data straight to the protocol.
            _iec101.GetUserData();
        }
    }
}
