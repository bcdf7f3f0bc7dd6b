using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Threading;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.NTP;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.Devices;
using PeldeZa.Devices.Bkv;
using PeldeZa.Devices.Bkv.Model;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class BkvTests
    {
        // The default image of a version as BkvDriver.GetDefaultDeviceViewModel makes it.
        private static byte[] DefaultImage(BkvDriver driver)
        {
            var hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, driver.CreateDefaultSetting().GetDefaultSetting());
            return hexFile.GetBytes();
        }

        // The ENCS-2 driver comes from the full device id or the short code 28, with the
        // firmware number as the settings version and its image length; an unknown number has none.
        [Theory]
        [InlineData(0, 780)]
        [InlineData(1, 684)]
        [InlineData(2, 756)]
        [InlineData(3, 756)]
        [InlineData(4, 760)]
        public void Driver_per_version_with_its_configuration_length(int version, int length)
        {
            var driver = (BkvDriver)DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(28, 1, 8, (uint)version), 0));
            Assert.Equal((BkvVersion)version, driver.Version);
            Assert.Equal(length, driver.ConfigurationLength);
            Assert.Same(driver, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(28, 1, 8, (uint)version), DevicesHelper.DeviceID_Encs2)));
            Assert.Equal(length, new BkvInformation(new DeviceVersion(28, 1, 8, (uint)version)).GetConfigurationLength());
            Assert.Null(BkvDriver.GetDriver((BkvVersion)5));
        }

        // Each version's default configuration reads into a model of that version.
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        [InlineData(4)]
        public void Default_setting_reads_into_a_model_of_the_version(int version)
        {
            var driver = BkvDriver.GetDriver((BkvVersion)version);
            var model = (BkvModel)driver.GetDeviceModel(DefaultImage(driver));
            Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
            Assert.Equal(BkvConstants.MyIP_count((BkvVersion)version), model.MyIP.Count);
            Assert.Equal("admin", model.password);
        }

        // An image of each version reads into a model and its own serializer writes it
        // back byte for byte. The unit's image (ConfigurationLength; the factory records where a
        // version has them) ends in the unit's 4-byte closing word, which the layout leaves out.
        [Theory]
        [InlineData(0, false)]
        [InlineData(1, true)]
        [InlineData(2, true)]
        [InlineData(3, true)]
        [InlineData(4, false)]
        public void Image_round_trips_through_the_model_at_the_configuration_length(int version, bool factoryRecords)
        {
            var driver = BkvDriver.GetDriver((BkvVersion)version);
            var image = DefaultImage(driver);
            var bytes = driver.CreateSettingsSerializer().Serialize((BkvModel)driver.GetDeviceModel(image));
            Assert.Equal(driver.ConfigurationLength - 4, bytes.Length);
            Assert.Equal(factoryRecords ? driver.ConfigurationLength : bytes.Length, image.Length);
            Assert.Equal(image.Take(bytes.Length), bytes);
        }

        // An info text longer than its 256-byte field is cut to the field, so the image
        // keeps its length, and a channel's 3-bit protocol number is written back as it was read.
        [Fact]
        public void Long_info_text_and_channel_protocol_keep_the_image_layout()
        {
            var driver = BkvDriver.GetDriver(BkvVersion.V04);
            var model = (BkvModel)driver.GetDeviceModel(DefaultImage(driver));
            model.info_string = new string('i', 300);
            model.head_chanels[0].enable.select_protocol = 2;

            var bytes = driver.CreateSettingsSerializer().Serialize(model);

            Assert.Equal(driver.ConfigurationLength - 4, bytes.Length);
            var read = (BkvModel)driver.GetDeviceModel(bytes);
            Assert.Equal(new string('i', 256), read.info_string);
            Assert.Equal(2, read.head_chanels[0].enable.select_protocol);
        }

        // A project is saved as the model's JSON (BkvViewModel.GetJsonStream) and opened
        // through the driver the saved device info names (DevicesConfigPanel.AddDeviceJson).
        [Fact]
        public void Json_save_and_open_keep_the_model()
        {
            var driver = BkvDriver.GetDriver(BkvVersion.V04);
            var model = (BkvModel)driver.GetDeviceModel(DefaultImage(driver));
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(BkvModel)).WriteObject(stream, model);
            var bytes = stream.ToArray();

            var saved = (DeviceModel)new DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(new MemoryStream(bytes));
            var opener = DevicesHelper.InitDriver(saved.deviceInfo);
            var opened = (BkvModel)opener.GetDeviceModel(new MemoryStream(bytes));
            Assert.Same(driver, opener);
            Assert.Equal(driver.CreateSettingsSerializer().Serialize(model), driver.CreateSettingsSerializer().Serialize(opened));
        }

        private static readonly AsduSettings Asdu104 = new AsduSettings(1, 2, 2, 3);

        private static Asdu Reply(Asdu request, Asdu.CaseOfTransmitionEnum cot, byte[] data)
        {
            return new Asdu(Asdu104, Asdu.TypeIdentification.C_WS_NA_2, new CaseOfTransmition(cot), request.ObjectAddress, data);
        }

        // The serial-number answer: serial, firmware, settings version and time, hardware word.
        private static byte[] SerialAnswer(uint serial, DeviceVersion firmware, uint hardware)
        {
            return BitConverter.GetBytes(serial).Concat(firmware.GetBytes()).Concat(firmware.GetBytes())
                .Concat(BitConverter.GetBytes(0u)).Concat(BitConverter.GetBytes(hardware)).ToArray();
        }

        private static Bkv104 Controller(Bkv104Unit unit)
        {
            // As DevicesFlasherView makes it, pointed at the peer by its connection settings.
            var controller = new Bkv104(new IEC104(Asdu104, new Iec104Settings()));
            controller.tcpIPConnection.IPAddress = "127.0.0.1";
            controller.tcpIPConnection.Port = unit.Port;
            return controller;
        }

        // Identify: the unit's identity answer (device id, firmware, serial, hardware,
        // activation options) becomes the controller's device information.
        [Fact]
        public void Identify_over_iec104_reports_the_unit_the_peer_describes()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                var firmware = new DeviceVersion(28, 1, 14, 3);
                unit.Answer = request => new[]
                {
                    Reply(request, Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION,
                        BitConverter.GetBytes(DevicesHelper.DeviceID_Encs2).Concat(firmware.GetBytes())
                            .Concat(BitConverter.GetBytes(2024u)).Concat(BitConverter.GetBytes(3u))
                            .Concat(new byte[8]).Concat(new byte[] { 1 }).Concat(new byte[23]).ToArray())
                };
                var controller = Controller(unit);
                var identified = new BlockingCollection<BkvInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((BkvInformation)e.Object);

                controller.Identify();

                Assert.True(unit.Requests.TryTake(out var request, 5000));
                Assert.Equal((uint)BkvCommand.CMD_IDENTIFY, request.ObjectAddress);
                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(DevicesHelper.DeviceID_Encs2, information.deviceId);
                Assert.Equal(firmware.ToString(), information.firmwareVersion.ToString());
                Assert.Equal(2024u, information.serialNumber);
                Assert.Equal(3u, information.hardwareVersion);
                Assert.Equal(1, information.activateOptions);
                controller.Disconnect();
            }
        }

        // Error path: an identity answer shorter than the 16 bytes of the identity block
        // ends the exchange with an error; the unit's identity stays unset.
        [Fact]
        public void Short_identify_answer_stops_the_exchange()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                unit.Answer = request => new[] { Reply(request, Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION, new byte[8]) };
                var controller = Controller(unit);
                var errors = new BlockingCollection<LogEventArgs>();
                controller.LogEvent += (o, e) => { if (e.Type == LogMessageType.ERROR) errors.Add(e); };
                var identified = false;
                controller.ReadSerialNumberEvent += (o, e) => identified = true;

                controller.Identify();

                Assert.True(errors.TryTake(out _, 5000));
                Assert.False(identified);
                Assert.Equal(0u, controller.deviceInformation.deviceId);
            }
        }

        // A serial-number read of firmware older than 1.8.2 (no identify command) gives the
        // serial, firmware and hardware word the unit sends and the ENCS-2 identity the code fixes
        // for it, without asking for identify. The hardware word (quartz 26 MHz, 110 V, aerial
        // 3.3 V, TCXO) is the one the production write sends back.
        [Fact]
        public void Serial_read_of_old_firmware_gives_the_fixed_identity()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                var firmware = new DeviceVersion(28, 1, 8, 1);
                unit.Answer = request => new[] { Reply(request, Asdu.CaseOfTransmitionEnum.ACTIVATION_TERMINATION, SerialAnswer(2024, firmware, 0x59)) };
                var controller = Controller(unit);
                var identified = new BlockingCollection<BkvInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((BkvInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(2024u, information.serialNumber);
                Assert.Equal(firmware.ToString(), information.firmwareVersion.ToString());
                Assert.Equal(DevicesHelper.DeviceID_Encs2, information.deviceId);
                var hardware = (BkvHardware)information.hardware;
                Assert.Equal(new byte[] { 1, 2, 1, 1 }, new[] { hardware.Quarz, hardware.PowerSupply, hardware.AerialPower, hardware.QuarzType });
                Assert.Equal(BitConverter.GetBytes(0x59u), hardware.GetValue());
                Assert.Equal("T", information.GetModificationName());
                Assert.Equal(new uint[] { (uint)BkvCommand.READ_SERIAL_NUMBER }, unit.Requests.Select(r => r.ObjectAddress).ToArray());
                controller.Disconnect();
            }
        }

        // Time sync: the unit's clock is set with the local time (ms of the minute,
        // minute, hour, day with weekday, month, year) and its confirmation ends the exchange.
        [Fact]
        public void Time_sync_sends_the_local_time_and_takes_the_confirmation()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                unit.Answer = request => new[] { new Asdu(Asdu104, Asdu.TypeIdentification.M_SYN_TA_1,
                    new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirmation), 0, unit.RequestBytes.Last().Skip(9).ToArray()) };
                var controller = Controller(unit);
                var confirmed = new BlockingCollection<Asdu>();
                controller.SynchTimeReceived += (o, e) => confirmed.Add((Asdu)e.Object);
                // The end of an exchange is the INFO-status entry that StopProtocol logs.
                var finished = new ManualResetEventSlim();
                controller.LogEvent += (o, e) => { if (e.Status == LogMessageStatus.INFO) finished.Set(); };

                var before = DateTime.Now;
                controller.SynchTime();

                Assert.True(confirmed.TryTake(out _, 5000));
                var sent = unit.RequestBytes.Single();
                Assert.Equal((byte)Asdu.TypeIdentification.M_SYN_TA_1, sent[0]);
                var time = sent.Skip(9).ToArray();
                Assert.Equal(7, time.Length);
                Assert.Equal(before.Hour, time[3]);
                Assert.Equal(before.Day + ((int)before.DayOfWeek << 5), time[4]);
                Assert.Equal(before.Month, time[5]);
                Assert.Equal(before.Year % 100, time[6]);
                Assert.True(finished.Wait(5000));
            }
        }

        // Error parsing: a unit's 4-byte error code is shown in hex, and codes 1, 2 and 4
        // (authorization, CRC, version mismatch) have their own text; any other is unknown.
        [Fact]
        public void Error_codes_of_the_unit_are_named()
        {
            var controller = new Bkv104(new IEC104(Asdu104, new Iec104Settings()));
            Assert.Equal("1f", controller.ParseError(0x1F));
            var known = new[] { 1u, 2u, 4u }.Select(controller.AnalyzeError).ToList();
            var unknown = controller.AnalyzeError(3);
            Assert.Equal(3, known.Distinct().Count());
            Assert.DoesNotContain(unknown, known);
            Assert.Equal(unknown, controller.AnalyzeError(0x0104));
        }

        // The NTP diagnostic panel's request: a version 4 client request to the address
        // and port of the SNTP connection settings, and the server's reply raised as NtpEvent.
        [Fact]
        public void Sntp_request_gets_the_servers_reply()
        {
            using (var server = new SntpResponder())
            {
                var controller = new NtpController(new Ntp(NtpVersion.V4));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = server.Port;
                var replies = new BlockingCollection<NtpPacket>();
                controller.NtpEvent += (o, e) => replies.Add(e.ntpPacket);

                controller.SendRequest();

                Assert.True(server.Requests.TryTake(out var request, 5000));
                Assert.Equal(0x23, request[0]);
                Assert.True(replies.TryTake(out var reply, 5000));
                var packet = Assert.IsType<NtpV4Packet>(reply);
                Assert.Equal(NtpV4Packet.NtpMode.Server, packet.Mode);
                Assert.Equal(1, packet.Stratum);
                Assert.InRange(packet.TransmitTimestamp, DateTime.UtcNow.AddMinutes(-1), DateTime.UtcNow.AddMinutes(1));
                controller.Disconnect();
            }
        }
    }
}
