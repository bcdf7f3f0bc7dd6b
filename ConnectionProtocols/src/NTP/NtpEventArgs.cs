/*
 * Event data that hands one parsed NTP packet, fixed at construction, to Received handlers.
 */
using System;

namespace Connection.Protocols.NTP
{
    public class NtpEventArgs : EventArgs
    {
        private NtpPacket _ntpPacket;

        public NtpPacket ntpPacket { get { return _ntpPacket; } }

        public NtpEventArgs(NtpPacket ntp)
        {
            _ntpPacket = ntp;
        }
    }
}
