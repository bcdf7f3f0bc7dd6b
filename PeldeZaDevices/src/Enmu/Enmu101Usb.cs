using Connection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.FT12;
using Connection.Protocols.IEC101;
using System.IO.Ports;

namespace PeldeZa.Devices
{
    /// <summary>
    /// ENMU-D over IEC 101 by cable, sending over USB instead of a serial port.
    /// </summary>
    public class Enmu101Usb : EnmuController
    {
        private IEC101 _iec101;

        public IEC101 Iec101
        {
            get { return _iec101; }
            set { _iec101 = value; }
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

        public Enmu101Usb(IEC101 iec101) : base(iec101)
        {
            _iec101 = iec101;
            /** Связь по кабелю \ Cable connection*/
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
            // Limit of unanswered receives before the link counts as lost.
            _iec101.maxNotAnswerReceive = 3;
            // Subscribed once per instance from the constructor; lambdas cannot be unsubscribed
            // later.
            _iec101.Received += (o, m) => Received(m);
        }

        protected override void ProtocolGetUserData()
        {
            _iec101.GetUserData();
        }
    }
}
