using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using Connection.Protocols.Encs;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using PeldeZa.Devices;
using PeldeZa.Devices.Enmu;
using PeldeZa.Devices.Enmu.Model;
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class EnmuTests
    {
        private static byte[] DefaultBytes(EnmuDriver driver)
        {
            var hexFile = new HexFile(driver.CreateDefaultSetting().GetDefaultSetting());
            Assert.Equal(string.Empty, hexFile.Error);
            return hexFile.GetBytes();
        }

        // The full device id and the short code 8 both lead to the driver of the version;
        // InitDriver takes id 8 from microprogram 1 on.
        [Theory]
        [InlineData(EnmuVersion.V01, typeof(EnmuV01Driver))]
        [InlineData(EnmuVersion.V02, typeof(EnmuV02Driver))]
        [InlineData(EnmuVersion.V03, typeof(EnmuV03Driver))]
        [InlineData(EnmuVersion.V04, typeof(EnmuV04Driver))]
        [InlineData(EnmuVersion.V05, typeof(EnmuV05Driver))]
        [InlineData(EnmuVersion.V06, typeof(EnmuV06Driver))]
        public void Driver_is_picked_by_version(EnmuVersion version, Type driverType)
        {
            var byId = DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(8, 1, 0, (uint)version), DevicesHelper.DeviceID_EnmuD));
            Assert.IsType(driverType, byId);
            Assert.Same(byId, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(8, 1, 0, (uint)version), 0)));
            Assert.Equal(version, ((EnmuDriver)byId).Version);
            Assert.IsType(driverType, ((EnmuDriver)byId).InitDriver(new DeviceVersion(8, 1, 0, (uint)version)));
            Assert.Null(((EnmuDriver)byId).InitDriver(new DeviceVersion(8, 0, 0, (uint)version)));
            Assert.Null(EnmuDriver.GetDriver((EnmuVersion)7));
        }

        // The V01 default records read into the model the program starts from.
        [Fact]
        public void V01_default_settings_give_the_initial_model()
        {
            var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
            var model = (EnmuModel)driver.GetDeviceModel(DefaultBytes(driver));
            Assert.Equal(1u, model.deviceInfo.version.ver_proshivka);
            Assert.Equal(8u, model.deviceInfo.version.id_device);
            var initial = driver.CreateSettingsInitializer().Init();
            Assert.Equal(Json(model), Json(initial));
        }

        private static string Json(EnmuModel model)
        {
            var stream = new MemoryStream();
            new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(EnmuModel)).WriteObject(stream, model);
            return System.Text.Encoding.UTF8.GetString(stream.ToArray());
        }

        // The model saved as JSON (as the view model's GetJsonStream writes it) opens as
        // DevicesConfigPanel.AddDeviceJson opens it: the stored device info picks the driver.
        [Fact]
        public void Json_save_and_open_keep_the_model()
        {
            var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
            var model = (EnmuModel)driver.GetDeviceModel(DefaultBytes(driver));
            var saved = System.Text.Encoding.UTF8.GetBytes(Json(model));
            var info = (DeviceModel)new System.Runtime.Serialization.Json.DataContractJsonSerializer(typeof(DeviceModel)).ReadObject(new MemoryStream(saved));
            var opener = DevicesHelper.InitDriver(info.deviceInfo);
            Assert.Same(driver, opener);
            Assert.Equal(Json(model), Json((EnmuModel)opener.GetDeviceModel(new MemoryStream(saved))));
        }

        // The V01 image keeps its 256-byte info field when the description is longer, so
        // the sections after it stay in place. The heap packers name WPF's MessageBox, which Mono
        // cannot load, so this image leaves them out.
        [Fact]
        public void V01_image_cuts_a_long_info_string_to_its_field()
        {
            var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
            var model = (EnmuModel)driver.GetDeviceModel(DefaultBytes(driver));
            model.info_string = "";
            var image = ImageWithoutHeaps(model);
            model.info_string = new string('a', 300);
            var longImage = ImageWithoutHeaps(model);
            Assert.Equal(image.Length, longImage.Length);
            var infoAt = Enumerable.Range(0, image.Length).First(i => image[i] != longImage[i]);
            Assert.Equal(Enumerable.Repeat((byte)'a', 256), longImage.Skip(infoAt).Take(256));
            Assert.Equal(image.Skip(infoAt + 256), longImage.Skip(infoAt + 256));
        }

        private static byte[] ImageWithoutHeaps(EnmuModel model)
        {
            using (var writer = new PeldeZa.ByteWriter())
            {
                new V01SerializerWithoutHeaps().Serialize(writer, model);
                return writer.GetBuffer();
            }
        }

        private class V01SerializerWithoutHeaps : EnmuV01Serializer
        {
            public override void PackHeap() { }
            public override void PackIec61850() { }
        }

        // The per-version limits: LogicDO (type 28) from V05, 256 logical nodes of a type
        // from V02 (16 before), and the limits built on that count.
        [Theory]
        [InlineData(EnmuVersion.V01, 27, 16)]
        [InlineData(EnmuVersion.V02, 27, 256)]
        [InlineData(EnmuVersion.V04, 27, 256)]
        [InlineData(EnmuVersion.V05, 28, 256)]
        [InlineData(EnmuVersion.V06, 28, 256)]
        public void Feature_limits_follow_the_version(EnmuVersion version, int maxType, int lnCount)
        {
            Assert.Equal(maxType, EnmuConstants.max_support_type(version));
            Assert.Equal(lnCount, EnmuConstants.IEC61850_MAX_LN_COUNT(version));
            Assert.Equal(240, EnmuConstants.max_support_device(version));
        }

        // The IEC 61850 name rules that the model editors apply to what is typed.
        [Fact]
        public void Iec61850_names_keep_only_what_the_standard_allows()
        {
            Assert.Equal("ab", EnmuFeatures.Iec61850_Validation_LdName(" 12ab"));
            Assert.Equal("Ld1a", EnmuFeatures.Iec61850_Validation_DataSetName("Ld 1-a"));
            Assert.Equal("Val", EnmuFeatures.Iec61850_Validation_DataObjectClassName("_stVal"));
            Assert.Equal("LD/X$MX", EnmuFeatures.Iec61850_Validation_ObjectRefference("0LD/X$MX"));
            Assert.Equal("1,36", EnmuFeatures.Iec61850_Validation_ApTitle("1, 3.6"));
            Assert.Equal("12", EnmuFeatures.Iec61850_Validation_DataInstanceID(null + "a1-2"));
            Assert.Equal(string.Empty, EnmuFeatures.Iec61850_Validation_CBName(null));
        }

        private static readonly AsduSettings Asdu104 = new AsduSettings(1, 2, 2, 3);

        private static Asdu Done(Asdu request, byte[] data = null)
        {
            return new Asdu(Asdu104, Asdu.TypeIdentification.BrameNiaCommand,
                new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationTerminate), request.ObjectAddress, data);
        }

        // The serial-number answer: serial, firmware, settings version and time.
        private static byte[] SerialAnswer(uint serial, DeviceVersion firmware)
        {
            return BitConverter.GetBytes(serial).Concat(firmware.GetBytes()).Concat(firmware.GetBytes())
                .Concat(BitConverter.GetBytes(0u)).ToArray();
        }

        // As EnmuIec104Options hands it on, pointed at the peer by its connection settings.
        private static Enmu104 Controller(Bkv104Unit unit)
        {
            return Controller(unit, new IEC104(Asdu104, new Connection.Protocols.IEC104.Iec104Settings()));
        }

        private static Enmu104 Controller(Bkv104Unit unit, IEC104 iec104)
        {
            var controller = new Enmu104(iec104);
            controller.asduSettings = Asdu104;
            controller.tcpIPConnection.IPAddress = "127.0.0.1";
            controller.tcpIPConnection.Port = unit.Port;
            return controller;
        }

        // Identify: the serial-number answer becomes the unit's information, whose
        // configuration length is that of its firmware's driver.
        [Fact]
        public void Identify_over_iec104_reports_the_unit_the_peer_describes()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                var firmware = new DeviceVersion(8, 1, 2, 5);
                unit.Answer = request => new[] { Done(request, SerialAnswer(2026, firmware)) };
                var controller = Controller(unit);
                var identified = new BlockingCollection<DeviceInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((DeviceInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal((uint)EncsStatic.EncsCommand.ReadSerialNumber, unit.Requests.Take().ObjectAddress);
                Assert.Equal(2026u, information.serialNumber);
                Assert.Equal(firmware.ToString(), information.firmwareVersion.ToString());
                Assert.Equal(EnmuDriver.GetDriver(EnmuVersion.V05).ConfigurationLength, information.GetConfigurationLength());
                controller.Disconnect();
            }
        }

        // Production: after identification and the password, the quartz frequency and
        // the MAC addresses go to the unit as their bytes, and a MAC read comes back as text.
        [Fact]
        public void Production_writes_quartz_frequency_and_mac_addresses_after_the_password()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                unit.Answer = request =>
                {
                    switch ((EncsStatic.EncsCommand)request.ObjectAddress)
                    {
                        case EncsStatic.EncsCommand.ReadSerialNumber:
                            return new[] { Done(request, SerialAnswer(2026, new DeviceVersion(8, 1, 2, 5))) };
                        case EncsStatic.EncsCommand.ReadMacAddress:
                            return new[] { Done(request, new byte[] { 0x00, 0x1A, 0x2B, 0x3C, 0x4D, 0x5E }) };
                    }
                    return new[] { Done(request) };
                };
                var iec104 = new IEC104(Asdu104, new Connection.Protocols.IEC104.Iec104Settings());
                var controller = Controller(unit, iec104);
                // The flasher view goes on once the unit is identified.
                controller.ReadSerialNumberEvent += (o, e) => controller.Continue();
                var finished = new BlockingCollection<bool>();
                controller.PropertyChanged += (o, e) => { if (e.PropertyName == "MacAddress1") finished.Add(true); };
                controller.frequencyQuartz = 12000000;
                controller.MacAddress2 = "02-00-00-00-00-07";

                // Each exchange ends and its link is closed before the panel starts the next one.
                var stopped = new System.Threading.AutoResetEvent(false);
                controller.RefreshProgressBarEvent += (o, e) => stopped.Set();
                Func<bool> ended = () => stopped.WaitOne(5000) && System.Threading.SpinWait.SpinUntil(() => !iec104.connectionService.IsOpen, 5000);
                controller.WriteFrequencyQuartz();
                Assert.True(ended());
                controller.WriteMacAddress2();
                Assert.True(ended());
                var sent = Enumerable.Range(0, 6).Select(i => unit.Requests.TryTake(out var r, 5000) ? r : null).ToArray();
                controller.ReadMacAddress1();

                Assert.True(finished.TryTake(out _, 5000));
                Assert.Equal(new[] { 7u, 17u, 18u, 7u, 17u, 11u }, sent.Select(r => r?.ObjectAddress ?? 0));
                Assert.Equal(new byte[] { 5 }.Concat(System.Text.Encoding.ASCII.GetBytes("admin")), sent[1].Data);
                Assert.Equal(BitConverter.GetBytes(12000000u), sent[2].Data);
                Assert.Equal(new byte[] { 2, 0, 0, 0, 0, 7 }, sent[5].Data);
                Assert.Equal("00-1A-2B-3C-4D-5E", controller.MacAddress1);
                controller.Disconnect();
            }
        }

        // Reading settings: the unit's hex records come back as the image that the
        // driver of the unit's version reads into the model.
        [Fact]
        public void Read_settings_over_iec104_gives_the_image_the_driver_reads()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                var driver = EnmuDriver.GetDriver(EnmuVersion.V01);
                var records = driver.CreateDefaultSetting().GetDefaultSetting();
                unit.Answer = request =>
                {
                    switch ((EncsStatic.EncsCommand)request.ObjectAddress)
                    {
                        case EncsStatic.EncsCommand.ReadSerialNumber:
                            return new[] { Done(request, SerialAnswer(2026, new DeviceVersion(8, 1, 0, 1))) };
                        case EncsStatic.EncsCommand.ReadSettings:
                            return records.Select(r => new Asdu(Asdu104, Asdu.TypeIdentification.BrameNiaCommand,
                                    new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm), request.ObjectAddress,
                                    new[] { (byte)r.Length }.Concat(System.Text.Encoding.ASCII.GetBytes(r)).ToArray()))
                                .Concat(new[] { Done(request) });
                    }
                    return new[] { Done(request) };
                };
                var controller = Controller(unit);
                // The flasher view goes on once the unit is identified.
                controller.ReadSerialNumberEvent += (o, e) => controller.Continue();
                var read = new BlockingCollection<byte[]>();
                controller.ReadSettingsEvent += (o, e) => read.Add((byte[])e.Object);

                controller.ReadSettings();

                Assert.True(read.TryTake(out var bytes, 20000));
                Assert.Equal(DefaultBytes(driver), bytes);
                Assert.Equal(1u, ((EnmuModel)driver.GetDeviceModel(bytes)).deviceInfo.version.ver_proshivka);
                controller.Disconnect();
            }
        }
    
        // The channel polling view over IEC 104 (DeviceMonitor104): general interrogation gets
        // the station's points as measured values; a TU select (bit 0x80) and then operate go
        // to the object with the command's state, and their confirmations come back.
        [Fact]
        public void Monitor_interrogates_and_sends_tu_select_then_operate()
        {
            using (var unit = new Bkv104Unit(Asdu104))
            {
                unit.Answer = request =>
                {
                    var cot = new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm);
                    if (request.TypeId != Asdu.TypeIdentification.InterrogationCommand)
                    {
                        var command = (ObjectInformation045)request.Information[0];
                        return new[] { new Asdu(Asdu104, request.TypeId, cot, request.ObjectAddress, new[] { (byte)((command.SE ? 0x80 : 0) | (command.State ? 1 : 0)) }) };
                    }
                    return new[] { new Asdu(Asdu104, request.TypeId, cot, request.ObjectAddress, request.Data), new Asdu(Asdu104, Asdu.TypeIdentification.SingleIndication,
                        new CaseOfTransmition((Asdu.CaseOfTransmitionEnum)20), 1001, new byte[] { 1 }) };
                };
                var monitor = new DeviceMonitor104(new IEC104(Asdu104, new Connection.Protocols.IEC104.Iec104Settings()));
                monitor.tcpIPConnection.IPAddress = "127.0.0.1";
                monitor.tcpIPConnection.Port = unit.Port;
                var measured = new BlockingCollection<Asdu>();
                var tu = new BlockingCollection<Asdu>();
                monitor.MeasuredReceived += (o, e) => measured.Add((Asdu)e.Object);
                monitor.TuCommandReceived += (o, e) => tu.Add((Asdu)e.Object);

                monitor.StartGIPolling();
                Assert.True(unit.Requests.TryTake(out var gi, 5000));
                Assert.Equal(Asdu.TypeIdentification.InterrogationCommand, gi.TypeId);
                Assert.Equal(new byte[] { 20 }, gi.Data);
                Assert.True(measured.TryTake(out _, 5000));
                Assert.True(measured.TryTake(out var point, 5000));
                Assert.Equal(Asdu.TypeIdentification.SingleIndication, point.TypeId);
                Assert.Equal(1001u, point.ObjectAddress);

                monitor.TuCommand(Asdu.TypeIdentification.TuCommand, 2001, 0x81);
                Assert.True(tu.TryTake(out var selected, 5000));
                monitor.TuCommand(Asdu.TypeIdentification.TuCommand, 2001, 0x01);
                Assert.True(tu.TryTake(out var operated, 5000));
                var commands = unit.Requests.Take(2).ToArray();
                Assert.Equal(new[] { 2001u, 2001u }, commands.Select(c => c.ObjectAddress));
                Assert.Equal(new[] { "ON (S)", "ON (E)" }, commands.Select(c => c.Information[0].ValueString));
                Assert.Equal(new[] { "ON (S)", "ON (E)" }, new[] { selected, operated }.Select(c => c.Information[0].ValueString));
                monitor.EndPolling();
            }
        }
    }
}
