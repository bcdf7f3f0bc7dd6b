using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Threading;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.Encs3m.Model;
using PeldeZa.Devices.Encs.EncsGT.Model;
using Xunit;

namespace PeldeZaDevices.Tests
{
    /// <summary>
    /// An ENCS-3M unit on 127.0.0.1 over IEC 104: it starts data transfer, acknowledges the
    /// client's frames and answers each service command (ASDU type 160, the command in the object
    /// address) with the ASDUs that Answer gives.
    /// </summary>
    public sealed class Encs3mUnit : IDisposable
    {
        private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
        private readonly AsduSettings _settings;
        private ushort _ns, _nr;
        public Func<Asdu, IEnumerable<Asdu>> Answer;
        public readonly BlockingCollection<Asdu> Requests = new BlockingCollection<Asdu>();

        public Encs3mUnit(AsduSettings settings)
        {
            _settings = settings;
            _listener.Start();
            new Thread(Run) { IsBackground = true }.Start();
        }

        public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

        public Asdu Reply(Asdu request, Asdu.CaseOfTransmitionEnum cot, byte[] data = null, bool negative = false)
        {
            return new Asdu(_settings, Asdu.TypeIdentification.BrameNiaCommand, new CaseOfTransmition(cot, negative), request.ObjectAddress, data);
        }

        // A finished command sequence closes the link, so each sequence comes on a new connection.
        private void Run()
        {
            try
            {
                while (true)
                using (var client = _listener.AcceptSocket())
                {
                    var buffer = new List<byte>();
                    var chunk = new byte[4096];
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
                                _nr++;
                                var request = new Asdu(_settings, new ApciIPacket(frame).Data);
                                Requests.Add(request);
                                foreach (var answer in Answer(request))
                                {
                                    var asdu = answer.GetBytes();
                                    // 001's Asdu.GetBytes leaves the negative bit out of a two-byte cause.
                                    if (answer.COT.Negative)
                                        asdu[2] |= 0x40;
                                    client.Send(new ApciPacket(_ns++, _nr, asdu).GetBytes());
                                }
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
            catch (InvalidOperationException)
            {
                // Stopped between two clients.
            }
        }

        public void Dispose()
        {
            _listener.Stop();
        }
    }

    public class Encs3mTests
    {
        private static readonly AsduSettings Settings = new AsduSettings(1, 2, 2, 3);

        // The unit's identification: serial number, firmware (3.9.0.1: ENCS-3M V1), settings
        // version and time, then the hardware block (quartz frequency, board, memory).
        private static byte[] Identity(uint quartz)
        {
            var firmware = new DeviceVersion(3, 9, 0, 1);
            return BitConverter.GetBytes(4242u).Concat(firmware.GetBytes()).Concat(firmware.GetBytes())
                .Concat(BitConverter.GetBytes(0u)).Concat(BitConverter.GetBytes(quartz))
                .Concat(BitConverter.GetBytes(31u)).Concat(BitConverter.GetBytes(2048u)).ToArray();
        }

        private static Encs104 Controller(Encs3mUnit unit)
        {
            var controller = new Encs104(new IEC104(Settings, new Iec104Settings()));
            controller.tcpIPConnection.IPAddress = "127.0.0.1";
            controller.tcpIPConnection.Port = unit.Port;
            return controller;
        }

        // The program's own message text (its Localization class is internal).
        private static string Text(string name)
        {
            return (string)typeof(DevicesHelper).Assembly.GetType("PeldeZa.Properties.Localization").GetProperty(name).GetValue(null);
        }

        private static BlockingCollection<LogEventArgs> Logged(Encs104 controller)
        {
            var log = new BlockingCollection<LogEventArgs>();
            controller.LogEvent += (o, e) => log.Add(e);
            return log;
        }

        // The controller's messages up to the one that ends its command sequence.
        private static List<LogEventArgs> Until(BlockingCollection<LogEventArgs> log, Func<LogEventArgs, bool> end)
        {
            var seen = new List<LogEventArgs>();
            while (log.TryTake(out var entry, 5000))
            {
                seen.Add(entry);
                if (end(entry))
                    return seen;
            }
            throw new TimeoutException(string.Join("; ", seen.Select(e => e.Message)));
        }

        private static byte[] Take(Encs3mUnit unit, int command)
        {
            Assert.True(unit.Requests.TryTake(out var request, 5000));
            Assert.Equal((uint)command, request.ObjectAddress);
            return request.Data;
        }

        // The default model as DevicesConfigPanel.AddEncs3m builds it: the version's initializer,
        // with a default V1 GT module attached.
        private static Encs3mModel DefaultModel(Encs3mVersion version)
        {
            var model = Encs3mDriver.GetDriver(version).CreateSettingsInitializer().Init();
            model.EncsGTModel = EncsGTDriver.GetDriver(EncsGTVersion.V1).CreateSettingsInitializer().Init();
            return model;
        }

        // An ENCS-3M unit (full id or short code 3 with firmware below 2) gets the driver of
        // its firmware version, and its GT module (id 26) the GT driver of its own version.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void InitDriver_picks_the_Encs3m_and_GT_driver_of_the_version(int version)
        {
            var encs3m = version == 0 ? typeof(Encs3mV0Driver) : typeof(Encs3mV1Driver);
            var gt = version == 0 ? typeof(EncsGTV0Driver) : typeof(EncsGTV1Driver);
            Assert.IsType(encs3m, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 9, 0, (uint)version), DevicesHelper.DeviceID_Encs3m)));
            Assert.IsType(encs3m, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 9, 0, (uint)version), 0)));
            Assert.IsType(gt, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(26, 1, 0, (uint)version), 0)));
            Assert.IsType(encs3m, Encs3mDriver.GetDriver(Encs3mVersion.V0).InitDriver(new DeviceVersion(3, 9, 0, (uint)version)));
            Assert.Null(Encs3mDriver.GetDriver(Encs3mVersion.V0).InitDriver(new DeviceVersion(3, 8, 0, (uint)version)));
        }

        // Each version's default model packs to the version's configuration length, and the
        // image reads back into a model that packs to the same bytes.
        [Theory]
        [InlineData(Encs3mVersion.V0)]
        [InlineData(Encs3mVersion.V1)]
        public void Default_model_round_trips_through_bytes_at_the_configuration_length(Encs3mVersion version)
        {
            var driver = Encs3mDriver.GetDriver(version);
            var serializer = driver.CreateSettingsSerializer();
            var bytes = serializer.Serialize(DefaultModel(version));

            Assert.Equal(driver.ConfigurationLength, bytes.Length);
            var model = (Encs3mModel)driver.GetDeviceModel(bytes);
            Assert.Equal(version, (Encs3mVersion)model.deviceInfo.version.ver_proshivka);
            Assert.Equal(bytes, serializer.Serialize(model));
        }

        // A configuration saved as JSON (GetJsonStream's form) opens as AddDeviceJson opens
        // it: the device info picks the driver, which reads the whole model, GT module included.
        [Fact]
        public void Json_file_opens_with_the_driver_its_device_info_names()
        {
            var saved = DefaultModel(Encs3mVersion.V1);
            saved.password = "pass";
            byte[] json;
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(Encs3mModel)).WriteObject(stream, saved);
                json = stream.ToArray();
            }

            var info = (DeviceModel)new DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(new MemoryStream(json));
            var driver = DevicesHelper.InitDriver(info.deviceInfo);
            var opened = (Encs3mModel)driver.GetDeviceModel(new MemoryStream(json));

            Assert.IsType<Encs3mV1Driver>(driver);
            var serializer = ((Encs3mDriver)driver).CreateSettingsSerializer();
            Assert.Equal(serializer.Serialize(saved), serializer.Serialize(opened));
            Assert.Equal(
                EncsGTDriver.CreateSerializer(EncsGTVersion.V1).Serialize(saved.EncsGTModel),
                EncsGTDriver.CreateSerializer(EncsGTVersion.V1).Serialize(opened.EncsGTModel));
        }

        // The version's checker passes the defaults and names the first broken rule: the
        // baud rate in the version's unit (hundreds in V0, bit/s in V1), a device naming another
        // that is no main device, a TI address used twice.
        [Fact]
        public void Checker_passes_the_defaults_and_reports_the_first_broken_rule()
        {
            foreach (var version in new[] { Encs3mVersion.V0, Encs3mVersion.V1 })
            {
                var checker = Encs3mDriver.GetDriver(version).CreateSettingsChecker();
                Assert.Equal("", checker.CheckModel(DefaultModel(version)));
            }

            var v0 = DefaultModel(Encs3mVersion.V0);
            v0.uart_roms[0].baudrate = 19200;
            Assert.StartsWith("RS-485-1: 1920000 - ", Encs3mDriver.GetDriver(Encs3mVersion.V0).CreateSettingsChecker().CheckModel(v0));

            var v1 = DefaultModel(Encs3mVersion.V1);
            v1.heading_devices[2].name_device = 2;
            Assert.StartsWith("IED3: 0 - ", Encs3mDriver.GetDriver(Encs3mVersion.V1).CreateSettingsChecker().CheckModel(v1));

            v1 = DefaultModel(Encs3mVersion.V1);
            v1.convert_table_TI.convert_adress_mask[9].adress = 3;
            var duplicate = Encs3mDriver.GetDriver(Encs3mVersion.V1).CreateSettingsChecker().CheckModel(v1);
            Assert.StartsWith("IED02  ", duplicate);
            Assert.Contains("09: 3 - ", duplicate);
        }

        // Over Ethernet the unit's identification brings its quartz frequency, board and
        // memory (the hardware block after the first 16 bytes) to the production panel.
        [Fact]
        public void Identification_over_iec104_reads_the_quartz_frequency_and_hardware()
        {
            using (var unit = new Encs3mUnit(Settings))
            {
                unit.Answer = request => new[] { unit.Reply(request, Asdu.CaseOfTransmitionEnum.ActivationTerminate, Identity(16000000)) };
                var controller = Controller(unit);
                var identified = new BlockingCollection<object>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add(e.Object);

                controller.ReadFrequencyQuartz();

                Take(unit, 7);
                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(16000000u, controller.frequencyQuartz);
                Assert.Equal(DevicesHelper.DeviceID_Encs3m, ((Encs3mInformation)information).deviceId);
                Assert.Equal($"{Text("Board")} 3.1, {Text("Memory")} 2 {Text("kB")}", ((Encs3mInformation)information).GetAdditionInformation());
                controller.Disconnect();
            }
        }

        // The user-access reset asks the unit for its key (no programming mode), then sends
        // the key back; a refused reset stops with an error.
        [Fact]
        public void User_access_reset_asks_for_the_key_and_sends_it_back()
        {
            using (var unit = new Encs3mUnit(Settings))
            {
                var key = new byte[] { 0x11, 0x22, 0x33, 0x44 };
                unit.Answer = request => new[]
                {
                    request.Data == null || request.Data.Length == 0
                        ? unit.Reply(request, Asdu.CaseOfTransmitionEnum.ActivationTerminate, key)
                        : unit.Reply(request, Asdu.CaseOfTransmitionEnum.ActivationTerminate, null, !request.Data.SequenceEqual(key))
                };
                var controller = Controller(unit);
                var log = Logged(controller);
                controller.UserAccessResetKeyRequestCommand();
                Assert.Empty(Take(unit, 0x51) ?? new byte[0]);
                Assert.Contains(Until(log, e => e.Message == Text("FinishProtocol")), e => e.Message.EndsWith(" - " + Text("Success")));
                Assert.Equal(key, controller.UserAccessResetKey);
                controller.Disconnect();

                // Each sequence ends by closing the link; the next goes out on a new one.
                foreach (var (sent, accepted) in new[] { (key, true), (new byte[] { 0 }, false) })
                {
                    controller = Controller(unit);
                    log = Logged(controller);
                    controller.UserAccessResetCommand(sent.ToList());
                    Assert.Equal(sent, Take(unit, 0x51));
                    var seen = Until(log, e => e.Message == Text("FinishProtocol") || e.Message.Contains(" - " + Text("Error") + " - "));
                    Assert.Contains(seen, e => e.Message.Contains(" - " + Text(accepted ? "Success" : "Error")) && (e.Type == LogMessageType.Error) != accepted);
                    controller.Disconnect();
                }
            }
        }
    }
}
