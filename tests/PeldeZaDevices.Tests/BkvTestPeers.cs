using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;

namespace PeldeZaDevices.Tests
{
    /// <summary>
    /// An ENCS-2 unit on IEC 104 at 127.0.0.1: it confirms the start of data transfer and answers
    /// each service command (ASDU type 160, the command in the object address) with the ASDUs that
    /// Answer gives, in order (a unit sends a settings read as several frames).
    /// </summary>
    public sealed class Bkv104Unit : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly AsduSettings _settings;
        private ushort _ns;
        public Func<Asdu, IEnumerable<Asdu>> Answer = request => Enumerable.Empty<Asdu>();
        public readonly BlockingCollection<Asdu> Requests = new BlockingCollection<Asdu>();
        public readonly BlockingCollection<byte[]> RequestBytes = new BlockingCollection<byte[]>();

        public Bkv104Unit(AsduSettings settings)
        {
            _settings = settings;
            _listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        private void Run()
        {
            try
            {
                // A unit takes a new connection after the controller closes the last one.
                while (true)
                using (var client = _listener.AcceptSocket())
                {
                    _ns = 0;
                    var buffer = new List<byte>();
                    var chunk = new byte[1024];
                    int read;
                    while ((read = client.Receive(chunk)) > 0)
                    {
                        buffer.AddRange(chunk.Take(read));
                        while (buffer.Count >= 2 && buffer.Count >= buffer[1] + 2)
                        {
                            var frame = buffer.Take(buffer[1] + 2).ToArray();
                            buffer.RemoveRange(0, frame.Length);
                            if (frame[2] == 0x07)
                                client.Send(new ApciPacket(ApciUFormatType.STARTDTcon).GetBytes());
                            else if ((frame[2] & 0x01) == 0)
                            {
                                var bytes = new ApciIPacket(frame).Data;
                                var request = new Asdu(_settings, bytes);
                                RequestBytes.Add(bytes);
                                Requests.Add(request);
                                foreach (var answer in Answer(request))
                                    client.Send(new ApciPacket(_ns++, 1, answer.GetBytes()).GetBytes());
                            }
                        }
                    }
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    /// <summary>
    /// An SNTP server on 127.0.0.1: answers each client request with a version 4 server reply
    /// (stratum 1, GPS reference) whose originate timestamp is the request's transmit timestamp.
    /// </summary>
    public sealed class SntpResponder : IDisposable
    {
        private readonly UdpClient _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        public readonly BlockingCollection<byte[]> Requests = new BlockingCollection<byte[]>();

        public SntpResponder()
        {
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_udp.Client.LocalEndPoint).Port;

        private void Run()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var request = _udp.Receive(ref from);
                    Requests.Add(request);
                    var reply = new byte[48];
                    reply[0] = 0x24; // LI 0, version 4, mode 4 (server)
                    reply[1] = 1;
                    System.Text.Encoding.ASCII.GetBytes("GPS").CopyTo(reply, 12);
                    var seconds = (uint)(DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
                    var now = BitConverter.GetBytes(seconds).Reverse().ToArray();
                    now.CopyTo(reply, 16);
                    Array.Copy(request, 40, reply, 24, 8);
                    now.CopyTo(reply, 32);
                    now.CopyTo(reply, 40);
                    _udp.Send(reply, reply.Length, from);
                }
            }
            catch (SocketException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            _udp.Close();
        }
    }
}
