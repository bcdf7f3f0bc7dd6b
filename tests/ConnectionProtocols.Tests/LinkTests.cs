using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.ProtocolEventArgs;
using Xunit;

namespace ConnectionProtocols.Tests
{
    public class LinkTests
    {
        // Link settings and their IsValid rules.
        [Fact]
        public void Settings_are_valid_only_with_what_each_link_needs()
        {
            Assert.True(new SerialConnection { PortName = "com3", BaudRate = 9600 }.IsValid());
            Assert.False(new SerialConnection { PortName = "/dev/ttyS0", BaudRate = 9600 }.IsValid());
            Assert.False(new SerialConnection { PortName = "COM1", BaudRate = 0 }.IsValid());

            var tcp = new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = 2404 };
            Assert.True(tcp.IsValid());
            Assert.Equal(ConnectionType.TcpIPClient, tcp.ConnectionType);
            Assert.Equal("127.0.0.1:2404", tcp.ToString());
            Assert.False(new TcpIPClientConnection { IPAddress = null, Port = 2404 }.IsValid());
            Assert.False(new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = 0 }.IsValid());
            Assert.Equal(ConnectionType.None, new TcpIPConnection().ConnectionType);

            Assert.True(new UsbConnection { Path = "/dev/hidraw0" }.IsValid());
            Assert.False(new UsbConnection { Path = "" }.IsValid());
        }

        // The TCP client link against a peer on 127.0.0.1.
        [Fact]
        public void Tcp_link_connects_writes_receives_and_sees_the_peer_close()
        {
            using (var peer = new TcpPeer())
            {
                var service = new TcpIPClientConnectionService();
                var events = new BlockingCollection<string>();
                var data = new BlockingCollection<byte[]>();
                service.EventConnected += (o, e) => events.Add("connected");
                service.EventDisconnected += (o, e) => events.Add("disconnected");
                service.EventDataReceived += (o, e) => data.Add(e.Data);

                service.SetConnectionSettings(peer.Settings);
                service.Write(new byte[] { 1, 2, 3 });   // a write on a closed link opens it first

                Assert.Equal("connected", Wait.For(events));
                Assert.Equal(new byte[] { 1, 2, 3 }, peer.Next());
                Wait.Until(() => peer.Client != null);
                peer.Send(9, 8);
                Assert.Equal(new byte[] { 9, 8 }, Wait.For(data));

                peer.Client.Shutdown(SocketShutdown.Both);
                peer.Client.Close();
                Assert.Equal("disconnected", Wait.For(events));
            }
        }

        // The UDP client link against a responder on 127.0.0.1; bad settings are logged and ignored.
        [Fact]
        public void Udp_link_sends_a_datagram_and_raises_the_answer()
        {
            using (var responder = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                var port = ((IPEndPoint)responder.Client.LocalEndPoint).Port;
                var service = new UdpIPClientConnectionService();
                var logs = new BlockingCollection<LogEventArgs>();
                var data = new BlockingCollection<byte[]>();
                service.Log += (o, e) => logs.Add(e);
                service.EventDataReceived += (o, e) => data.Add(e.Data);

                service.SetConnectionSettings(new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = 0 });
                var rejected = Wait.For(logs);
                Assert.Equal(LogMessageType.Error, rejected.Type);
                Assert.False(service.IsReady);

                service.SetConnectionSettings(new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = port });
                service.Write(new byte[] { 0x23 });
                IPEndPoint from = null;
                responder.Client.ReceiveTimeout = 5000;
                Assert.Equal(new byte[] { 0x23 }, responder.Receive(ref from));
                responder.Send(new byte[] { 7, 7 }, 2, from);
                Assert.Equal(new byte[] { 7, 7 }, Wait.For(data));
                Assert.Empty(new SerialConnectionService().Read());   // a closed port reads nothing
            }
        }

        // A connect that cannot start (port out of range) is reported as a failed connection.
        [Fact]
        public void Tcp_and_udp_links_report_a_connect_that_cannot_start()
        {
            foreach (var service in new ConnectionService[] { new TcpIPClientConnectionService(), new UdpIPClientConnectionService() })
            {
                var failed = new BlockingCollection<MessageEventArgs>();
                service.EventConnectionFailed += (o, e) => failed.Add(e);
                service.SetConnectionSettings(new TcpIPClientConnection { IPAddress = "127.0.0.1", Port = 70000 });
                service.Open();
                Assert.NotNull(Wait.For(failed));
            }
        }

        // Closing the USB link (here on /dev/null) raises one disconnect, with its message.
        [Fact]
        public void Usb_link_close_raises_one_disconnect()
        {
            var service = new UsbConnectionService();
            var events = new BlockingCollection<MessageEventArgs>();
            service.EventDisconnected += (o, e) => events.Add(e);
            service.SetConnectionSettings(new UsbConnection { Path = "/dev/null" });
            service.Open();
            Assert.True(service.IsOpen);
            service.Close();
            Assert.NotNull(Wait.For(events));
            Assert.False(events.TryTake(out _, 500));
        }

        // Frame cutting in Protocol (here under the Enkm frames), Send, ReSend, Read and LogEvent.
        [Fact]
        public void Protocol_cuts_frames_out_of_the_stream()
        {
            var link = new ScriptedLink();
            var protocol = new EnkmProtocol(link);
            var frames = new BlockingCollection<EnkmPacket>();
            protocol.Received += (o, e) => frames.Add(e.pack);
            var a = new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, 12345, 0, null).GetBytes();
            var b = new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSettings, 12345, 0x100, null).GetBytes();

            link.Push(a.Take(4).ToArray());                        // part of a frame waits
            Assert.Empty(frames);
            link.Push(a.Skip(4).ToArray());                        // the rest completes it
            Assert.Equal((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, Wait.For(frames).function);
            link.Push(new byte[] { 0xAA, 0x00 }.Concat(b).Concat(a).ToArray());   // garbage, then two frames
            Assert.Equal((byte)EnkmStatic.EnkmCommand.ReadSettings, Wait.For(frames).function);
            Assert.Equal((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, Wait.For(frames).function);
            Assert.Empty(frames);

            var logs = new BlockingCollection<LogEventArgs>();
            link.Log += (o, e) => logs.Add(e);
            protocol.SendPacket(new EnkmPacket((byte)EnkmStatic.EnkmCommand.ReadSerialNumber, 1, 0, null));
            var sent = link.Next();
            protocol.ReSend();
            Assert.Equal(sent, link.Next());
            Assert.Empty(protocol.ReadPacket());
            protocol.LogEvent(LogMessageStatus.OnlyLog, LogMessageType.Notify, "hello");
            Assert.Equal("hello", Wait.For(logs).Message);
        }

        // Log plumbing; the Localization strings are found at run time.
        [Fact]
        public void Log_types_read_their_text_from_the_embedded_resources()
        {
            string Text(LogMessageType t) => typeof(LogMessageType).GetField(t.ToString())
                .GetCustomAttribute<DescriptionAttribute>().Description;
            Assert.Equal("Ошибка", Text(LogMessageType.Error));
            Assert.Equal("Информационное сообщение", Text(LogMessageType.Notify));

            var service = new TcpIPClientConnectionService();
            LogEventArgs seen = null;
            service.Log += (o, e) => seen = e;
            Assert.Empty(service.Read());
            Assert.Equal(LogMessageStatus.BothLogAndStatus, seen.Status);
            Assert.Equal("Нельзя читать из закрытого порта", seen.Message);
        }
    }
}
