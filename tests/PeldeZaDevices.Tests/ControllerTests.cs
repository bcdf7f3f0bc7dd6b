using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices;
using Xunit;

namespace PeldeZaDevices.Tests
{
    /// <summary>
    /// An IEC 104 unit on 127.0.0.1: it starts data transfer and answers each service command
    /// (ASDU type 160, the command in the object address) with the ASDUs Answer gives.
    /// </summary>
    public sealed class Iec104Unit : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly AsduSettings _settings;
        private ushort _ns;
        public Func<Asdu, IEnumerable<Asdu>> Answer;
        public readonly BlockingCollection<uint> Commands = new BlockingCollection<uint>();

        public Iec104Unit(AsduSettings settings)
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
                using (var client = _listener.AcceptSocket())
                {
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
                            var reply = Reply(frame);
                            if (reply != null)
                                client.Send(reply);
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

        private byte[] Reply(byte[] frame)
        {
            if (frame[2] == 0x07)
                return new ApciPacket(ApciUFormatType.STARTDTcon).GetBytes();
            if ((frame[2] & 0x01) != 0)
                return null;

            var request = new Asdu(_settings, new ApciIPacket(frame).Data);
            Commands.Add(request.ObjectAddress);
            var answer = Answer?.Invoke(request) ?? Enumerable.Empty<Asdu>();
            var frames = answer.SelectMany(a => new ApciPacket(_ns++, 1, a.GetBytes()).GetBytes()).ToArray();
            return frames.Length == 0 ? null : frames;
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    public class ControllerTests
    {
        // Identifying a unit over Ethernet: the ENCS-3M controller sends the serial-number
        // command, reads the unit's answer (serial, firmware, settings version and time, hardware)
        // and hands the identified unit to the flasher view.
        [Fact]
        public void Identify_over_iec104_reports_the_unit_the_peer_describes()
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                var firmware = new DeviceVersion(3, 9, 1, 1);
                unit.Answer = request =>
                {
                    var data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes(123456u));
                    data.AddRange(firmware.GetBytes());
                    data.AddRange(new DeviceVersion(3, 9, 1, 1).GetBytes());
                    data.AddRange(BitConverter.GetBytes(18112014u));
                    data.AddRange(new byte[8]);
                    return new[] { Reply(settings, request, data.ToArray()) };
                };

                var controller = new Encs104(new IEC104(settings, new Iec104Settings()));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = unit.Port;
                var identified = new BlockingCollection<DeviceInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((DeviceInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(unit.Commands.TryTake(out var command, 5000));
                Assert.Equal(7u, command);
                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(123456u, information.serialNumber);
                Assert.Equal(firmware.ToString(), information.firmwareVersion.ToString());
                Assert.Equal(DevicesHelper.DeviceID_Encs3m, information.deviceId);
                controller.Disconnect();
            }
        }

        // A reply is taken only for the command in flight; the unit may set the top bit of
        // the code, and a reply for another command is passed over.
        [Fact]
        public void Only_the_reply_to_the_command_in_flight_is_taken_top_bit_or_not()
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                unit.Answer = request => new[]
                {
                    Answer(settings, 9, 111u),          // another command's reply
                    Answer(settings, 0x87, 222u)        // the serial number, top bit set
                };

                var controller = new Encs104(new IEC104(settings, new Iec104Settings()));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = unit.Port;
                var identified = new BlockingCollection<DeviceInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((DeviceInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(222u, information.serialNumber);
                Assert.False(identified.TryTake(out _, 500));
                controller.Disconnect();
            }
        }

        // Production panel: the second MAC address write goes after identification and
        // the password, and its confirmation ends the request with the second address's success.
        [Fact]
        public void Second_mac_address_write_is_confirmed_and_finishes()
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                unit.Answer = request => new[]
                {
                    request.ObjectAddress == 7 ? Answer(settings, 7, 123456u) : Reply(settings, request, new byte[0])
                };

                var controller = new Encs104(new IEC104(settings, new Iec104Settings()));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = unit.Port;
                controller.MacAddress2 = "02-00-00-00-00-01";
                controller.ReadSerialNumberEvent += (o, e) => controller.Continue();
                var finished = new ManualResetEventSlim();
                controller.RefreshProgressBarEvent += (o, e) => finished.Set();

                controller.WriteMacAddress2();

                // The request ends, and with every command done (a refused one stays queued).
                Assert.True(finished.Wait(5000));
                Assert.Empty(controller.StackCommands);
                Assert.Equal(new uint[] { 7, 17, 11 }, unit.Commands.ToArray());
                controller.Disconnect();
            }
        }

        // A unit whose settings fill whole 128-byte blocks (here 256 bytes): the checksum comes in
        // the block after them, and the read ends with it.
        [Fact]
        public void Settings_of_whole_blocks_are_read_with_the_checksum_after_them()
        {
            var image = Enumerable.Range(0, 256).Select(i => (byte)i).ToArray();
            var flash = image.Concat(BitConverter.GetBytes(EnkmStatic.flash_CRC(image.ToList()))).Concat(new byte[128]).ToArray();
            using (var peer = new EnkmV2Tests.EnkmPeer(EnkmV2Tests.FlashUnit(flash, new DeviceVersion(25, 2, 0, 2).GetVersion())))
            {
                var controller = new EnkmEthernetController(new EnkmProtocol(new TcpIPClientConnectionService()));
                controller.tcpIPConnection = new TcpIPConnection { IPAddress = "127.0.0.1", Port = peer.Port };
                controller.ReadSerialNumberEvent += (o, e) => { controller.deviceLength = 256; controller.NextCommand(); };
                byte[] read = null;
                controller.ReadSettingsEvent += (o, e) => read = (byte[])e.Object;
                controller.ReadSettings();

                Assert.True(SpinWait.SpinUntil(() => read != null, TimeSpan.FromSeconds(10)));
                Assert.Equal(flash.Take(260), read);
            }
        }

        private static Asdu Answer(AsduSettings settings, uint command, uint serial)
        {
            var data = BitConverter.GetBytes(serial).Concat(new byte[16]).ToArray();
            return new Asdu(settings, Asdu.TypeIdentification.BrameNiaCommand,
                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationTerminate), command, data);
        }

        private static Asdu Reply(AsduSettings settings, Asdu request, byte[] data,
            Asdu.CaseOfTransmitionEnum cot = Asdu.CaseOfTransmitionEnum.ActivationTerminate)
        {
            return new Asdu(settings, Asdu.TypeIdentification.BrameNiaCommand, new CaseOfTransmition(cot), request.ObjectAddress, data);
        }
    }
}
