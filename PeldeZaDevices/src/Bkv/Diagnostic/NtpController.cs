using System;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.NTP;

namespace PeldeZa.Devices
{
    /// <summary>
    /// Asks the unit's SNTP server for the time over 001's Ntp (UDP, port 123 of the address the
    /// NTP connection panel sets) and raises each version 4 reply.
    /// </summary>
    public class NtpController : DeviceConnection, IDeviceTcp
    {
        private readonly Ntp _ntp;

        public event EventHandler<NtpEventArgs> NtpEvent;

        public TcpIPConnection tcpIPConnection
        {
            get { return ((UdpIPClientConnectionService)_ntp.connectionService).tcpIPConnection; }
            set { ((UdpIPClientConnectionService)_ntp.connectionService).tcpIPConnection = value; }
        }

        public NtpController(Ntp ntp) : base(ntp)
        {
            _ntp = ntp;
            tcpIPConnection.Port = 123;
            _ntp.Received += (o, e) => NtpEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Sends one client request; the link opens on the first write.
        /// </summary>
        public void SendRequest()
        {
            _ntp.SendRequest();
        }
    }
}
