/*
 * Runs an NTP client over a UDP connection service. SendRequest builds and sends a client-mode
 * packet for the configured Version. The base Protocol uses AnalyzePacket and FindStartPacket on
 * incoming bytes, and PacketReceived then reads the version from the packet and raises Received.
 * Only version 4 is acted on, whether sending or receiving.
 */
using Connection.ConnectionServices;
using System;
using System.Linq;
using System.Text;

namespace Connection.Protocols.NTP
{
    public class Ntp : Protocol
    {
        public event EventHandler<NtpEventArgs> Received;

        public NtpVersion Version { get; set; }

        /// <summary>
        /// The connection service is always a new UdpIPClientConnectionService, and Version decides
        /// what SendRequest builds.
        /// </summary>
        public Ntp(NtpVersion version) : base(new UdpIPClientConnectionService()) 
        { 
            Version = version;
        }

        public override PacketResult AnalyzePacket(byte[] data)
        {
            return NtpPacket.AnalyzePacket(data);
        }

        public override int FindStartPacket(byte[] data, int index)
        {
            return NtpPacket.AnalyzeStartPacket(data, index);
        }

        public override void Stop()
        {
            connectionService.Close();
        }

        protected override void Disconnected()
        {

        }

        /// <summary>
        /// Only version 4 packets are parsed and reported; versions 1 to 3 and unknown data are
        /// dropped without raising any event, and the event is raised with a null sender.
        /// </summary>
        protected override void PacketReceived(byte[] data)
        {
            var v = NtpPacket.AnalyzePacketType(data);

            switch (v)
            {
                case NtpVersion.Unknown:
                    break;

                case NtpVersion.V1:
                case NtpVersion.V2:
                case NtpVersion.V3:
                    break;

                case NtpVersion.V4:
                    NtpV4Packet response = new NtpV4Packet();
                    response.Parse(data.ToList());
                    Received?.Invoke(null, new NtpEventArgs(response));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Does nothing unless Version is V4, in which case it sends one client-mode request with
        /// no leap warning.
        /// </summary>
        public void SendRequest()
        {
            switch (Version)
            {
                case NtpVersion.V1:
                case NtpVersion.V2:
                case NtpVersion.V3:
                    break;

                case NtpVersion.V4:
                    NtpV4Packet request = new NtpV4Packet(NtpV4Packet.LeapIndicator.NoWarning, NtpV4Packet.NtpMode.Client);
                    Send(request.GetBytes().ToArray());
                    break;

                default:
                    break;

            }
        }
    }
}
