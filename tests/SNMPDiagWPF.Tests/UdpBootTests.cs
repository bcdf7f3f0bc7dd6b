using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using SNMPDiagWPF;
using UDPDeviceReset;
using Xunit;

public class UdpBootTests
{
    /// <summary>
    /// A device in boot mode on 127.0.0.1:4553: accepts the boot start, sets a hash challenge before
    /// telling its serial, and answers the reset. It records the commands it got.
    /// </summary>
    private sealed class BootPeer : IDisposable
    {
        private readonly UdpClient _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 4553));
        private readonly uint _id;
        public readonly List<string> Got = new List<string>();
        public string Password;
        public uint ChallengeAnswer;

        public BootPeer(uint id)
        {
            _id = id;
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private byte[] Frame(ushort cmd, byte[] data)
        {
            var frame = UdpBootCmd.Create(_id, cmd, data);
            BitConverter.GetBytes(BootDeviceEth.CrcFt3(frame, frame.Length - 2)).CopyTo(frame, frame.Length - 2);
            return frame;
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var rx = _udp.Receive(ref from);
                    byte[] reply;
                    if (BitConverter.ToUInt32(rx, 0) == 0x746F6F62)
                    {
                        Password = Encoding.ASCII.GetString(rx, 16, 32).TrimEnd('\0');
                        Got.Add("boot");
                        reply = Frame(0x0B, new byte[0]);
                    }
                    else
                    {
                        var cmd = rx.ToUdpBootCmd();
                        if (cmd.work != BootDeviceEth.WorkId || cmd.ID != _id || BootDeviceEth.CrcFt3(rx, rx.Length) != 0)
                            continue;
                        Got.Add(cmd.cmd.ToString());
                        if (cmd.cmd == 9)
                            reply = Frame(10, BitConverter.GetBytes(0x12345678u));
                        else if (cmd.cmd == 10)
                        {
                            ChallengeAnswer = BitConverter.ToUInt32(rx, 12);
                            reply = Frame(9, BitConverter.GetBytes(4711u));
                        }
                        else
                            reply = Frame(cmd.cmd, new byte[0]);
                    }
                    _udp.Send(reply, reply.Length, from);
                }
            }
            catch (ObjectDisposedException) { }
            catch (SocketException) { }
        }

        public void Dispose()
        {
            _udp.Close();
        }
    }

    [Fact]
    public void ConnectBootsAnswersTheChallengeReadsTheSerialAndResets()
    {
        using (var peer = new BootPeer(0xF427EC35))
        {
            var device = new Enkm3 { Host = "127.0.0.1", Password = "secret", ConnectionFromSN = false };

            device.Connect();

            Assert.Equal(new[] { "boot", "9", "10", "8" }, peer.Got);
            Assert.Equal("secret", peer.Password);
            Assert.Equal(4711u, device.SerialNumber);
            Assert.NotEqual(0u, peer.ChallengeAnswer);
        }
    }

    [Fact]
    public void ResetFromTheDiagnosticsDrivesTheBkvBootProtocol()
    {
        using (var peer = new BootPeer(0x32F4E2BC))
        {
            ResetDeviceClass.BKVReset(null, "127.0.0.1", "admin");

            Assert.Equal(new[] { "boot", "9", "10", "8" }, peer.Got);
            Assert.Equal("admin", peer.Password);
        }
    }
}
