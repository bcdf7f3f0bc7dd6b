using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.Encs;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.NTP;
using Connection.Protocols.Terminal;
using Xunit;

namespace ConnectionProtocols.Tests
{
    public class ServiceProtocolTests
    {
        // Enkm frames (build, CRC, parse, analyse) and EnkmProtocol over TCP on 127.0.0.1.
        [Fact]
        public void Enkm_frames_go_out_and_replies_come_back()
        {
            var readSerial = new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, 12345, 0, null).GetBytes();
            Assert.Equal(new byte[] { 0x05, 0x64, 0x05, 0x00, 0xFF, 0x00, 0x01, 0xAC, 0x7B }, readSerial);
            Assert.Equal(new byte[] { 0x05, 0x64, 0x0D, 0x00, 0xFF, 0x00, 0x04, 0x56, 0x36, 0x38, 0xCB, 0x00, 0x01, 0x00, 0x00, 0xA0, 0xBC },
                new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSettings, 12345, 0x100, null).GetBytes());

            var over = EnkmPacket.AnalyzePacket(readSerial.Concat(readSerial).ToArray());
            Assert.Equal(Connection.Protocols.AnalyzePacketResult.Over, over.result);
            Assert.Equal(9, over.count);                           // the frame's own size
            Assert.Equal(9, EnkmPacket.AnalyzePacket(readSerial).count);

            using (var peer = new TcpPeer())
            {
                // The device answers with an error flag and two data bytes.
                peer.Reply = request =>
                {
                    var reply = new byte[] { 0x05, 0x64, 0x07, 0x00, 0xFF, 0x01, (byte)(request[6] | 0x80), 0x12, 0x34, 0, 0 };
                    var crc = EnkmStatic.CRC(reply, 2, reply.Length - 2);
                    reply[9] = crc[1];
                    reply[10] = crc[0];
                    return reply;
                };
                var protocol = new EnkmProtocol(new TcpIPClientConnectionService());
                var replies = new BlockingCollection<EnkmPacket>();
                protocol.Received += (o, e) => replies.Add(e.pack);
                protocol.connectionService.SetConnectionSettings(peer.Settings);

                protocol.SendPacket(new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, 12345, 0, null));
                Assert.Equal(readSerial, peer.Next());
                var reply0 = Wait.For(replies);
                Assert.True(reply0.error);
                Assert.Equal((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, reply0.function);
                Assert.Equal(new byte[] { 0x12, 0x34 }, reply0.data);
            }
        }

        // The raw terminal: bytes go out as given and each chunk the link delivers comes back whole.
        [Fact]
        public void Terminal_sends_raw_bytes_and_hands_on_each_chunk()
        {
            using (var peer = new TcpPeer())
            {
                peer.Reply = request => Encoding.ASCII.GetBytes("OK\r\n");
                var terminal = new TerminalProtocol(new TcpIPClientConnectionService());
                var packs = new BlockingCollection<byte[]>();
                terminal.Received += (o, e) => packs.Add(e.pack);
                terminal.connectionService.SetConnectionSettings(peer.Settings);

                terminal.SendPacket(Encoding.ASCII.GetBytes("AT\r\n"));
                Assert.Equal("AT\r\n", Encoding.ASCII.GetString(peer.Next()));
                Assert.Equal("OK\r\n", Encoding.ASCII.GetString(Wait.For(packs)));
            }
        }

        // SNTP v4 request and reply against a UDP responder on 127.0.0.1.
        [Fact]
        public void Ntp_asks_a_responder_and_reads_its_transmit_time()
        {
            using (var responder = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var ntp = new Ntp(NtpVersion.V4);
                var replies = new BlockingCollection<NtpV4Packet>();
                ntp.Received += (o, e) => replies.Add((NtpV4Packet)e.ntpPacket);
                ntp.connectionService.SetConnectionSettings(new TcpIPClientConnection
                    { IPAddress = "127.0.0.1", Port = ((IPEndPoint)responder.Client.LocalEndPoint).Port });

                ntp.SendRequest();
                IPEndPoint client = null;
                responder.Client.ReceiveTimeout = 5000;
                var request = responder.Receive(ref client);
                Assert.Equal(48, request.Length);
                Assert.Equal(0x23, request[0]);                       // LI 0, version 4, client

                var reply = (byte[])request.Clone();
                reply[0] = 0x24;                                      // server
                var seconds = (uint)(new DateTime(2024, 2, 3, 4, 5, 6, DateTimeKind.Utc) - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                BitConverter.GetBytes(seconds).Reverse().ToArray().CopyTo(reply, 40);
                new byte[] { 0x80, 0, 0, 0 }.CopyTo(reply, 44);      // half a second
                responder.Send(reply, reply.Length, client);

                var answer = Wait.For(replies);
                Assert.Equal(NtpV4Packet.NtpMode.Server, answer.Mode);
                Assert.Equal(new DateTime(2024, 2, 3, 4, 5, 6, 500, DateTimeKind.Utc), answer.TransmitTimestamp);
                ntp.Stop();
            }
        }

        // Root delay and root dispersion are big-endian 16.16 fixed point (1.5 s, 0.25 s).
        [Fact]
        public void Ntp_reply_reads_root_delay_and_dispersion_as_fixed_point()
        {
            var reply = new byte[48];
            reply[0] = 0x24;
            new byte[] { 0x00, 0x01, 0x80, 0x00, 0x00, 0x00, 0x40, 0x00 }.CopyTo(reply, 4);
            var packet = new NtpV4Packet();
            packet.Parse(reply.ToList());
            Assert.Equal(1.5f, packet.RootDelay);
            Assert.Equal(0.25f, packet.RootDispersion);
        }

        // The command-code tables carry their descriptions from the Localization resources.
        [Fact]
        public void Command_codes_describe_themselves()
        {
            string Text(Enum value) => value.GetType().GetField(value.ToString())
                .GetCustomAttribute<DescriptionAttribute>().Description;
            Assert.Equal(1, (int)EncsStatic.EncsCommand.ReadSettings);
            Assert.Equal("Чтение уставок", Text(EncsStatic.EncsCommand.ReadSettings));
            Assert.Equal("Идентификация устройства", Text(EnkmStatic.EnkmCommand.ReadSerialNumber));
            Assert.All(Enum.GetValues(typeof(Encm3V5Static.Encm3V5Command)).Cast<Enum>()
                .Concat(Enum.GetValues(typeof(EncsStatic.BkvCommand)).Cast<Enum>()),
                v => Assert.False(string.IsNullOrEmpty(Text(v))));
        }
    }
}
