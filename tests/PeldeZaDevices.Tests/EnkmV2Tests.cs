using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading;
using Connection.Connection;
using Connection.ConnectionServices;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.ProtocolEventArgs;
using Connection.Protocols.Terminal;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs;
using PeldeZa.Devices.Enkm.EnkmV2.Model;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class EnkmV2Tests
    {
        // The default settings as GetDefaultDeviceViewModel reads them: HEX lines -> bytes -> model.
        private static EnkmV2Model DefaultModel(EnkmV2Driver driver, out byte[] image)
        {
            var hexFile = new HexFile();
            Assert.Equal(string.Empty, HexParser.Parse(ref hexFile.hexLines, driver.CreateDefaultSetting().GetDefaultSetting()));
            image = hexFile.GetBytes();
            return (EnkmV2Model)driver.GetDeviceModel(image);
        }

        // A configuration with one of each table entry, filled in on the default model.
        private static EnkmV2Model FilledModel(EnkmV2Driver driver)
        {
            var model = DefaultModel(driver, out _);
            model.string_of_location = "Подстанция 7";
            model.shift_from_UTC = -180;
            model.Ping.enable_PING = 1;
            model.Ping.ping_time = 10;
            model.Ping.reset_time = 100;
            model.Answers.Add(new TAnswer { answer_rec = "OK" });
            model.Commands.Add(new TCommand
            {
                command_send = "AT+CSQ",
                count_to_reset = 3,
                command_timeout = 500,
                select_next_state = new List<Tselect_state_sokets>
                {
                    new Tselect_state_sokets { num_answer = 1, time_to_next_command = 20, new_status = 2 },
                    new Tselect_state_sokets(),
                },
            });
            model.Messages.Add(new TMessage { Mess = new TAnswer { answer_rec = "RING" }, new_status = 4, message_timeout = 60 });
            model.amount_devices = 1;
            model.port_devices.Add(new Theading_device
            {
                port = new TDevice { port = 2, TUmodbAdr = 1, TUmodbInverse = 1, disable_synh = 1 },
                type_device = 5,
                address_device = 17,
                password = Enumerable.Range(1, 8).Select(b => (byte)b).ToList(),
                convert_table = Enumerable.Range(0, 60).Select(i => new Tadress { parameters = (ushort)i, group = 1 }).ToList(),
            });
            model.amount_of_group = 1;
            model.group_descriptors.Add(new Tgroup_descriptor
            {
                common_descriptor = new Tgroup_common_descriptor { amount_parameters = 60, type = 2, sign = 1 },
                channel_descriptor = Enumerable.Range(0, 4).Select(i => new Tchanel_descriptor { periodic_algoritm = 1, background_algoritm = (byte)(i % 2) }).ToList(),
                GroupName = "Feeders",
            });
            model.groups.Add(new Tgroup { delta_absolut = 5, delta_relative = 2, upper_bound = 900, lower_bound = 100, time_transmit = new Ttime_transmit { minute = 15, shift = 1 }, TI = new List<byte> { 1, 2, 3, 4, 5 } });
            model.head_chanels[0].enable.disable_socket = 0;
            model.head_chanels[0].enable.select_protocol = 3;
            model.head_chanels[0].port = 2404;
            model.head_chanels[0].chanel_address = 9;
            model.transmit_elements[0].adaptive_composition.amount = 1;
            model.transmit_elements[0].adaptive_composition.member[0] = 1;
            model.transmit_elements[0].amount_100_group = 2;
            model.transmit_elements[0].group_100.Add(new Tstandart_group_composition { amount = 1, member = new List<byte> { 1 } });
            model.transmit_elements[0].amount_101_group = 1;
            model.transmit_elements[0].group_101.Add(new Tstandart_group_composition { amount = 1, member = new List<byte> { 1 } });
            return model;
        }

        // Device 25 takes the EnkmV2 driver of its firmware number, from the device list
        // (DevicesHelper) and from the driver itself (what EncmController asks after identifying).
        [Theory]
        [InlineData(EnkmV2Version.V02)]
        [InlineData(EnkmV2Version.V03)]
        public void InitDriver_picks_the_EnkmV2_driver_of_the_firmware_version(EnkmV2Version version)
        {
            var deviceVersion = new DeviceVersion(25, 2, 0, (uint)version);
            var driver = DevicesHelper.InitDriver(new DeviceInfo(deviceVersion, 0));
            Assert.Same(EnkmV2Driver.GetDriver(version), driver);
            Assert.Equal(version, ((EnkmV2Driver)driver).Version);
            Assert.Equal(version, ((EnkmV2Driver)EnkmV2Driver.GetDriver(EnkmV2Version.V02).InitDriver(deviceVersion)).Version);
        }

        [Fact]
        public void InitDriver_has_no_EnkmV2_driver_for_an_unknown_firmware_or_an_old_program()
        {
            Assert.Null(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(25, 2, 0, 9), 0)));
            Assert.Null(EnkmV2Driver.GetDriver(EnkmV2Version.V02).InitDriver(new DeviceVersion(25, 1, 0, 2)));
        }

        // The default settings read as an empty configuration of the version, at its length.
        [Theory]
        [InlineData(EnkmV2Version.V02)]
        [InlineData(EnkmV2Version.V03)]
        public void Default_settings_read_as_an_empty_configuration_of_the_version(EnkmV2Version version)
        {
            var driver = EnkmV2Driver.GetDriver(version);
            var model = DefaultModel(driver, out var image);

            Assert.Equal(driver.ConfigurationLength, image.Length);
            Assert.Equal(25u, model.deviceInfo.version.id_device);
            Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
            Assert.Empty(model.port_devices);
            Assert.Empty(model.groups);
            Assert.Equal(4, model.head_chanels.Count);
            Assert.All(model.head_chanels, c => Assert.Equal(1, c.enable.disable_socket));
            Assert.Equal(4, model.transmit_elements.Count);
        }

        // Bytes -> model -> bytes, with every table holding an entry, at the version's length.
        [Theory]
        [InlineData(EnkmV2Version.V02)]
        [InlineData(EnkmV2Version.V03)]
        public void Settings_image_survives_bytes_model_bytes(EnkmV2Version version)
        {
            var driver = EnkmV2Driver.GetDriver(version);
            var serializer = driver.CreateSettingsSerializer();
            var image = serializer.Serialize(FilledModel(driver));

            Assert.Equal(driver.ConfigurationLength, image.Length);
            var model = (EnkmV2Model)driver.GetDeviceModel(image);
            Assert.Equal(image, serializer.Serialize(model));

            Assert.Equal("Подстанция 7", model.string_of_location);
            Assert.Equal(-180, model.shift_from_UTC);
            Assert.Equal("AT+CSQ", model.Commands.Single().command_send);
            Assert.Equal(2, model.Commands.Single().select_next_state.Count);
            Assert.Equal("RING", model.Messages.Single().Mess.answer_rec);
            var device = model.port_devices.Single();
            Assert.Equal(2, device.port.port);
            Assert.Equal(1, device.port.disable_synh);
            // Only V03 keeps the Modbus remote-control flags in the port byte.
            Assert.Equal(version == EnkmV2Version.V03 ? 1 : 0, device.port.TUmodbAdr);
            Assert.Equal(59, device.convert_table[59].parameters);
            Assert.Equal("Feeders", model.group_descriptors.Single().GroupName);
            Assert.Equal(900, model.groups.Single().upper_bound);
            Assert.Equal(3, model.head_chanels[0].enable.select_protocol);
            Assert.Single(model.transmit_elements[0].group_100);
        }

        // An answer, command or group name longer than its field is cut to the field, and the
        // fields after it keep their places.
        [Fact]
        public void Long_texts_are_cut_to_their_fields()
        {
            var driver = EnkmV2Driver.GetDriver(EnkmV2Version.V02);
            var model = FilledModel(driver);
            model.Answers[0].answer_rec = new string('r', 60);
            model.Commands[0].command_send = new string('c', 70);
            model.group_descriptors[0].GroupName = new string('g', 40);

            var image = driver.CreateSettingsSerializer().Serialize(model);

            Assert.Equal(driver.ConfigurationLength, image.Length);
            var read = (EnkmV2Model)driver.GetDeviceModel(image);
            Assert.Equal(new string('r', 50), read.Answers.Single().answer_rec);
            Assert.Equal(new string('c', 57), read.Commands.Single().command_send);
            Assert.Equal(3, read.Commands.Single().count_to_reset);
            Assert.Equal("RING", read.Messages.Single().Mess.answer_rec);
            Assert.Equal(new string('g', 32), read.group_descriptors.Single().GroupName);
        }

        // JSON as the device is saved (EnkmV2ViewModel.GetJsonStream) and opened again
        // (DevicesConfigPanel.AddDeviceJson: device info first, then the driver it names).
        [Theory]
        [InlineData(EnkmV2Version.V02)]
        [InlineData(EnkmV2Version.V03)]
        public void Json_file_opens_with_the_driver_of_its_version_and_the_same_settings(EnkmV2Version version)
        {
            var driver = EnkmV2Driver.GetDriver(version);
            var model = FilledModel(driver);
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(EnkmV2Model)).WriteObject(stream, model);
            var bytes = stream.ToArray();

            DeviceModel header;
            using (var s = new MemoryStream(bytes))
                header = (DeviceModel)new DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(s);
            var loadDriver = DevicesHelper.InitDriver(header.deviceInfo);
            Assert.Same(driver, loadDriver);
            DeviceModel loaded;
            using (var s = new MemoryStream(bytes))
                loaded = loadDriver.GetDeviceModel(s);

            var serializer = driver.CreateSettingsSerializer();
            Assert.Equal(serializer.Serialize(model), serializer.Serialize((EnkmV2Model)loaded));
        }

        // An Enkm unit on 127.0.0.1: takes each request frame and answers it with Reply (no reply
        // when Reply gives null); every connection is served, since the controller closes its link
        // after each request sequence.
        internal sealed class EnkmPeer : IDisposable
        {
            private readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
            public readonly ConcurrentQueue<byte[]> Requests = new ConcurrentQueue<byte[]>();
            public Func<byte[], byte[]> Reply;
            public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

            public EnkmPeer(Func<byte[], byte[]> reply)
            {
                Reply = reply;
                _listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var client = _listener.AcceptTcpClient();
                            new Thread(() => Serve(client)) { IsBackground = true }.Start();
                        }
                    }
                    catch (SocketException) { }
                    catch (ObjectDisposedException) { }
                    catch (InvalidOperationException) { } // stopped between two clients
                }) { IsBackground = true }.Start();
            }

            private void Serve(TcpClient client)
            {
                using (client)
                    Serve(client.GetStream(), frame => { Requests.Enqueue(frame); return Reply(frame); });
            }

            // Answers each request frame read from the stream with reply, until the stream ends.
            internal static void Serve(Stream stream, Func<byte[], byte[]> reply)
            {
                var buffer = new List<byte>();
                var chunk = new byte[4096];
                try
                {
                    int count;
                    while ((count = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        buffer.AddRange(chunk.Take(count));
                        while (buffer.Count >= 3 && buffer.Count >= buffer[2] + 4)
                        {
                            var frame = buffer.Take(buffer[2] + 4).ToArray();
                            buffer.RemoveRange(0, frame.Length);
                            var answer = reply(frame);
                            if (answer != null)
                            {
                                stream.Write(answer, 0, answer.Length);
                                stream.Flush();
                            }
                        }
                    }
                }
                catch (IOException) { }
            }

            public void Dispose() => _listener.Stop();
        }

        // A unit's answer: header, length, version, direction, the function (top bit for an
        // error), the data and the frame checksum, as EnkmPacket frames it.
        private static byte[] Answer(byte function, byte[] data, bool error = false)
        {
            var frame = new byte[9 + data.Length];
            frame[0] = 0x05;
            frame[1] = 0x64;
            frame[2] = (byte)(frame.Length - 4);
            frame[4] = 0xFF;
            frame[5] = 0x01;
            frame[6] = (byte)(function | (error ? 0x80 : 0));
            data.CopyTo(frame, 7);
            var crc = EnkmStatic.CRC(frame, 2, frame.Length - 2);
            frame[frame.Length - 2] = crc[1];
            frame[frame.Length - 1] = crc[0];
            return frame;
        }

        private const uint Serial = 1234567;

        // Identification: serial number, firmware, settings version and time.
        private static byte[] InformationAnswer(uint firmware) =>
            Answer(1, BitConverter.GetBytes(Serial).Concat(BitConverter.GetBytes(firmware)).Concat(BitConverter.GetBytes(firmware)).Concat(BitConverter.GetBytes(77u)).ToArray());

        private static uint Firmware(EnkmV2Version version) => new DeviceVersion(25, 2, 0, (uint)version).GetVersion();

        // The Ethernet controller as DevicesFlasherView builds it, pointed at the peer; it goes on
        // after identification, as the flasher's ReadSerialNumberHandler does. The flasher calls
        // Continue, which names the settings view model (its base holds a WPF Visibility, which
        // Mono cannot load); without a view model Continue only sends the next command, as
        // NextCommand does.
        private static EnkmEthernetController Controller(EnkmPeer peer, List<LogEventArgs> log)
        {
            var controller = new EnkmEthernetController(new EnkmProtocol(new TcpIPClientConnectionService()));
            controller.tcpIPConnection = new TcpIPConnection { IPAddress = "127.0.0.1", Port = peer.Port };
            controller.LogEvent += (o, e) => { lock (log) log.Add(e); };
            controller.ReadSerialNumberEvent += (o, e) => controller.NextCommand();
            return controller;
        }

        private static bool WaitFor(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(10));
        }

        // Identification reads the unit's serial number and firmware and sizes the
        // settings by the driver of that firmware; an unknown firmware stops the exchange.
        [Fact]
        public void Identification_reads_the_unit_and_takes_the_length_of_its_driver()
        {
            using (var peer = new EnkmPeer(f => InformationAnswer(Firmware(EnkmV2Version.V03))))
            {
                var controller = Controller(peer, new List<LogEventArgs>());
                DeviceInformation info = null;
                controller.ReadSerialNumberEvent += (o, e) => info = (DeviceInformation)e.Object;
                controller.ReadSerialNumber();

                Assert.True(WaitFor(() => info != null));
                Assert.Equal(Serial, info.serialNumber);
                Assert.Equal(3u, info.firmwareVersion.ver_proshivka);
                Assert.Equal(0u, info.settingsTime);
                Assert.Equal((uint)EnkmV2Driver.GetDriver(EnkmV2Version.V03).ConfigurationLength, controller.deviceLength);
            }

            using (var peer = new EnkmPeer(f => InformationAnswer(new DeviceVersion(25, 2, 0, 9).GetVersion())))
            {
                var log = new List<LogEventArgs>();
                var controller = Controller(peer, log);
                var identified = false;
                controller.ReadSerialNumberEvent += (o, e) => identified = true;
                controller.ReadSerialNumber();

                Assert.True(WaitFor(() => { lock (log) return log.Any(l => l.Type == LogMessageType.Error && l.Message.Contains("Unknown")); }));
                Assert.False(identified);
            }
        }

        // A unit of the given firmware and its flash: written blocks are kept, read blocks
        // answered from it (serial number, address, 128 bytes), every other command answered with
        // an empty reply.
        internal static Func<byte[], byte[]> FlashUnit(byte[] flash, uint firmware)
        {
            return frame =>
            {
                var function = frame[6];
                var address = frame.Length >= 15 ? BitConverter.ToInt32(frame, 11) : 0;
                switch (function)
                {
                    case 1:
                        return InformationAnswer(firmware);
                    case 3:
                        Array.Copy(frame, 15, flash, address, 128);
                        return Answer(3, new byte[0]);
                    case 4:
                        return Answer(4, BitConverter.GetBytes(Serial).Concat(BitConverter.GetBytes(address)).Concat(flash.Skip(address).Take(128)).ToArray());
                    default:
                        return Answer(function, new byte[0]);
                }
            };
        }

        // Settings go to the unit in 128-byte blocks with the 4-byte flash checksum after
        // them, and come back whole when the checksum holds; a unit whose checksum does not
        // match gives no settings, a blank unit's marker passes.
        [Fact]
        public void Settings_write_and_read_back_in_blocks_with_the_flash_checksum()
        {
            var driver = EnkmV2Driver.GetDriver(EnkmV2Version.V02);
            var image = driver.CreateSettingsSerializer().Serialize(FilledModel(driver));
            var flash = new byte[driver.ConfigurationLength + 128];
            using (var peer = new EnkmPeer(FlashUnit(flash, Firmware(EnkmV2Version.V02))))
            {
                var writer = Controller(peer, new List<LogEventArgs>());
                writer.WriteSettings(image);
                // Programming and reset (5) follows the last block.
                Assert.True(WaitFor(() => peer.Requests.Any(r => r[6] == 5)));
                Assert.Equal(image, flash.Take(image.Length));
                Assert.Equal(EnkmStatic.flash_CRC(image.ToList()), BitConverter.ToUInt32(flash, image.Length));
                Assert.Equal(EnkmStatic.XOR_seriinik(Serial), BitConverter.ToUInt32(peer.Requests.First(r => r[6] == 3), 7));

                byte[] read = null;
                var reader = Controller(peer, new List<LogEventArgs>());
                reader.ReadSettingsEvent += (o, e) => read = (byte[])e.Object;
                reader.ReadSettings();
                Assert.True(WaitFor(() => read != null));
                Assert.Equal(image, read.Take(image.Length));
                Assert.Equal(image, driver.CreateSettingsSerializer().Serialize((EnkmV2Model)driver.GetDeviceModel(read.Take(image.Length).ToArray())));

                flash[100] ^= 0xFF;
                read = null;
                var log = new List<LogEventArgs>();
                var badReader = Controller(peer, log);
                badReader.ReadSettingsEvent += (o, e) => read = (byte[])e.Object;
                badReader.ReadSettings();
                Assert.True(WaitFor(() => { lock (log) return log.Any(l => l.Status == LogMessageStatus.Request && l.Type == LogMessageType.Error); }));
                Assert.Null(read);

                // A unit never written holds a marker in place of the checksum; its flash is read.
                BitConverter.GetBytes(0xDEADBEECu).CopyTo(flash, image.Length);
                var blankReader = Controller(peer, new List<LogEventArgs>());
                blankReader.ReadSettingsEvent += (o, e) => read = (byte[])e.Object;
                blankReader.ReadSettings();
                Assert.True(WaitFor(() => read != null));
                Assert.Equal(flash.Take(image.Length + 4), read);
            }
        }

        // Through mode on, fixed on and off, modem and controller reset: each is sent after
        // identification under its own code with the unit's scrambled serial number.
        [Theory]
        [InlineData(nameof(EncmController.EnableThroughMode), 7)]
        [InlineData(nameof(EncmController.EnableFixedThroughMode), 8)]
        [InlineData(nameof(EncmController.DisableThroughMode), 9)]
        [InlineData(nameof(EncmController.ResetModem), 10)]
        [InlineData(nameof(EncmController.ResetController), 11)]
        public void Through_mode_and_resets_go_to_the_identified_unit(string operation, byte function)
        {
            using (var peer = new EnkmPeer(FlashUnit(new byte[16], Firmware(EnkmV2Version.V02))))
            {
                var controller = Controller(peer, new List<LogEventArgs>());
                typeof(EncmController).GetMethod(operation).Invoke(controller, null);

                WaitFor(() => controller.StackCommands.Count == 0 && peer.Requests.Count == 2);
                Assert.Equal(new byte[] { 1, function }, peer.Requests.Select(r => r[6]));
                Assert.Empty(controller.StackCommands);
                Assert.Equal(EnkmStatic.XOR_seriinik(Serial), BitConverter.ToUInt32(peer.Requests.Last(), 7));
            }
        }

        // A unit that refuses a command (error flag in its reply) ends the request with an
        // error in the log.
        [Fact]
        public void Refused_command_ends_the_request_with_an_error()
        {
            using (var peer = new EnkmPeer(f => f[6] == 1 ? InformationAnswer(Firmware(EnkmV2Version.V02)) : Answer(f[6], new byte[0], error: true)))
            {
                var log = new List<LogEventArgs>();
                var controller = Controller(peer, log);
                controller.EnableThroughMode();

                Assert.True(WaitFor(() => { lock (log) return log.Any(l => l.Status == LogMessageStatus.Error && l.Type == LogMessageType.Error); }));
                Assert.True(WaitFor(() => controller.StackCommands.Count == 0));
                Assert.Equal(new byte[] { 1, 7 }, peer.Requests.Select(r => r[6]));
            }
        }

        // The journal is asked for with 0 (init), then with 1 while the unit sends data,
        // and is cut into 20-byte records once the unit says it is ready.
        [Fact]
        public void Journal_download_collects_the_data_replies_into_records()
        {
            var replies = new Queue<byte[]>(new[]
            {
                new byte[] { 0 },
                new byte[] { 1 }.Concat(Enumerable.Range(0, 20).Select(i => (byte)i)).ToArray(),
                new byte[] { 1 }.Concat(Enumerable.Range(20, 20).Select(i => (byte)i)).ToArray(),
                new byte[] { 2 },
            });
            using (var peer = new EnkmPeer(f => Answer(f[6], replies.Dequeue())))
            {
                var controller = Controller(peer, new List<LogEventArgs>());
                controller.GetLogData();

                Assert.True(WaitFor(() => controller.StackCommands.Count == 0 && peer.Requests.Count == 4));
                Assert.Equal(new byte[] { 0, 1, 1, 1 }, peer.Requests.Select(r => r[7]));
                var packets = controller.Diagnostic.LogData.Packets;
                Assert.Equal(2, packets.Count);
                Assert.Equal(BitConverter.ToUInt32(new byte[] { 20, 21, 22, 23 }, 0), packets[1].StartConstant);
                Assert.Equal(BitConverter.ToUInt16(new byte[] { 38, 39 }, 0), packets[1].len_in_kadr);
            }
        }

        // The diagnostic panel's read asks for the diagnostic data, then the test data,
        // and keeps each reply as received.
        [Fact]
        public void Diagnostic_read_takes_the_diagnostic_then_the_test_data()
        {
            using (var peer = new EnkmPeer(f => Answer(f[6], new byte[] { f[6], 0xA5 })))
            {
                var controller = Controller(peer, new List<LogEventArgs>());
                controller.GetDiagnosticAndTest();

                WaitFor(() => controller.StackCommands.Count == 0 && peer.Requests.Count == 2);
                Assert.Equal(new byte[] { 0x0E, 0x10 }, peer.Requests.Select(r => r[6]));
                Assert.Empty(controller.StackCommands);
                Assert.Equal(new byte[] { 0x0E, 0xA5 }, controller.Diagnostic.DiagnosticData.Data);
                Assert.Equal(new byte[] { 0x10, 0xA5 }, controller.Diagnostic.TestData.Data);
            }
        }

        // The raw terminal sends bytes as they are and hands on what comes back.
        [Fact]
        public void Terminal_sends_raw_bytes_and_passes_on_the_reply()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                var received = new byte[3];
                var peer = new Thread(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        for (int n = 0; n < 3;)
                            n += stream.Read(received, n, 3 - n);
                        var reply = Encoding.ASCII.GetBytes("OK\r\n");
                        stream.Write(reply, 0, reply.Length);
                        Thread.Sleep(200);
                    }
                }) { IsBackground = true };
                peer.Start();

                var terminal = new EnkmTerminalController(new TerminalProtocol(new TcpIPClientConnectionService()));
                terminal.SetConnectionSettings(new TcpIPConnection { IPAddress = "127.0.0.1", Port = ((IPEndPoint)listener.LocalEndpoint).Port });
                byte[] answer = null;
                terminal.ReadPacket += (o, e) => answer = (byte[])e.Object;
                terminal.SendCommand(Encoding.ASCII.GetBytes("AT\r"));

                Assert.True(WaitFor(() => answer != null));
                Assert.Equal("AT\r", Encoding.ASCII.GetString(received));
                Assert.Equal("OK\r\n", Encoding.ASCII.GetString(answer));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
