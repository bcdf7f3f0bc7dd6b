using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Text;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class Encs3mEXTests
    {
        // One cached driver per version, chosen by DevicesHelper from the device id or the
        // short code 7; InitDriver takes the firmware number and gives a fresh driver.
        [Fact]
        public void Driver_is_chosen_per_version()
        {
            for (uint v = 1; v <= 17; v++)
            {
                var driver = Encs3mEXDriver.GetDriver((Encs3mEXVersion)v);
                Assert.Equal((Encs3mEXVersion)v, driver.Version);
                Assert.Same(driver, Encs3mEXDriver.GetDriver((Encs3mEXVersion)v));
                Assert.Same(driver, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(7, 1, 0, v), DevicesHelper.DeviceID_Encs3mEX)));
                Assert.Same(driver, DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(7, 1, 0, v), 0)));
                var fresh = driver.InitDriver(new DeviceVersion(7, 1, 0, v));
                Assert.NotSame(driver, fresh);
                Assert.Equal(driver.GetType(), fresh.GetType());
            }
            Assert.Null(Encs3mEXDriver.GetDriver((Encs3mEXVersion)18));
            Assert.Null(Encs3mEXDriver.GetDriver(Encs3mEXVersion.V01).InitDriver(new DeviceVersion(7, 0, 0, 1)));
            Assert.Equal(new[] { 692444, 697668, 738668, 729532, 761488 },
                new[] { 4, 5, 6, 7, 15 }.Select(v => Encs3mEXDriver.GetDriver((Encs3mEXVersion)v).ConfigurationLength));
        }

        // JSON as the view model saves it (DataContractJsonSerializer of the model) and as the
        // driver opens it: the short wire names of files saved before the renames stay, and the
        // IEC 61850 tree keeps its logical-node types.
        [Fact]
        public void Json_save_and_load_keep_wire_names_and_node_types()
        {
            var model = new Encs3mEXModel
            {
                deviceInfo = new DeviceInfo(new DeviceVersion(7, 1, 0, 16), new DeviceDate(new DateTime(2020, 1, 2))),
                global_104eth = new Iec104Settings2 { KFactor = 12, WindowSize = 8, Timeout1 = 15, Timeout2 = 10, Timeout3 = 20 },
                heap = new List<byte> { 1, 2, 3 },
            };
            model.Iec61850 = new TIec61850Settings { Model = new TIec61850SettingsModel { Ld_Settings = new List<TIec61850Model_LogicalDevice>() } };
            model.Iec61850.Model.Ld_Settings.Add(new TIec61850Model_LogicalDevice { Name = "LD0", ListLn = new List<TIec61850ModelCDC_NodeLN> { new TIec61850ModelLN_GGIO_Settings(model) } });
            using (var ms = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(Encs3mEXModel)).WriteObject(ms, model);
                var text = Encoding.UTF8.GetString(ms.ToArray());
                Assert.Contains("\"k\":12", text);
                Assert.Contains("\"T3\":20", text);
                ms.Position = 0;
                var loaded = (Encs3mEXModel)Encs3mEXDriver.GetDriver(Encs3mEXVersion.V16).GetDeviceModel(ms);
                Assert.Equal(8, loaded.global_104eth.WindowSize);
                Assert.Equal(new byte[] { 1, 2, 3 }, loaded.heap);
                Assert.Equal(16u, loaded.deviceInfo.version.ver_proshivka);
                Assert.IsType<TIec61850ModelLN_GGIO_Settings>(loaded.Iec61850.Model.Ld_Settings.Single().ListLn.Single());
            }
        }

        // An HST data object keeps its cell under hstRangeC, and hstVal only its value; it names
        // its value child hstVal, as the view model's HST does.
        [Fact]
        public void Hst_model_keeps_the_cell_under_hstRangeC()
        {
            var hst = new TIec61850ModelCDC_HST_Settings(new Encs3mEXModel());
            Assert.Equal("hstRangeC", hst.hstRangeC.Name);
            Assert.IsType<TIec61850ModelCDC_Cell_Settings>(Assert.Single(hst.hstRangeC.Nodes));
            Assert.Single(hst.hstVal.Nodes);
            Assert.Equal(new[] { "hstVal", "hstRangeC" }, hst.Nodes.Select(n => n.Name).Where(n => n.StartsWith("hst")));
        }

        // A unit's image of the driver's ConfigurationLength is read by the driver into a
        // model of its version, to the image's end. Left out: V01-V06 (their serializers read
        // 696664, 712024 and 752984 bytes, 4220 to 19580 past it), V07 (ends 4 bytes before it).
        [Theory]
        [InlineData(Encs3mEXVersion.V08)]
        [InlineData(Encs3mEXVersion.V09)]
        [InlineData(Encs3mEXVersion.V10)]
        [InlineData(Encs3mEXVersion.V11)]
        [InlineData(Encs3mEXVersion.V12)]
        [InlineData(Encs3mEXVersion.V13)]
        [InlineData(Encs3mEXVersion.V14)]
        [InlineData(Encs3mEXVersion.V15)]
        [InlineData(Encs3mEXVersion.V16)]
        [InlineData(Encs3mEXVersion.V17)]
        public void Unit_image_of_configuration_length_reads_to_its_end(Encs3mEXVersion version)
        {
            var driver = Encs3mEXDriver.GetDriver(version);
            var image = new byte[driver.ConfigurationLength];
            BitConverter.GetBytes(new DeviceVersion(7, 1, 0, (uint)version).GetVersion()).CopyTo(image, 0);
            var model = (Encs3mEXModel)driver.GetDeviceModel(image);
            Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
            using (var reader = new ByteReader(image))
            {
                driver.CreateSettingsSerializer().Deserialize(reader);
                Assert.Equal(image.Length, reader.BaseStream.Position);
            }
        }

        // The IEC 61850 section alone (the whole image's write stops at a WPF MessageBox under Mono).
        private class V15Iec61850 : Encs3mEXV15Serializer
        {
            public byte[] Write(Encs3mEXModel model)
            {
                _model = model;
                _bytes = new List<byte>();
                PackIec61850();
                return _bytes.ToArray();
            }

            public Encs3mEXModel Read(byte[] section)
            {
                _model = new Encs3mEXModel { deviceInfo = new DeviceInfo(new DeviceVersion(7, 1, 0, 15), new DeviceDate(DateTime.Now)) };
                _reader = new ByteReader(section);
                UnPackIec61850();
                Assert.Equal(section.Length, _reader.BaseStream.Position);
                return _model;
            }
        }

        // From V07 the model section holds the LD count and the heap index of the LD records
        // (name, LN count, LN offsets), then the model heap: the V15 section fills the image from
        // the device heap's end (0x2B538 + 32K) to 761488, and reads back to the same bytes.
        [Fact]
        public void Iec61850_section_keeps_its_logical_devices_and_length()
        {
            var model = Encs3mEXDriver.GetDriver(Encs3mEXVersion.V15).CreateDefaultSetting().GetDefaultModel();
            model.Iec61850.Common.IedName = "IED1";
            model.Iec61850.Model.Ld_Settings.Add(new TIec61850Model_LogicalDevice { Name = "LD0", ListLn = new List<TIec61850ModelCDC_NodeLN>() });
            model.Iec61850.Model.Ld_Settings.Add(new TIec61850Model_LogicalDevice { Name = "LD1", ListLn = new List<TIec61850ModelCDC_NodeLN>() });

            var bytes = new V15Iec61850().Write(model);
            Assert.Equal(761488 - 0x2B538 - 32768, bytes.Length);
            var read = new V15Iec61850().Read(bytes);
            Assert.Equal("IED1", read.Iec61850.Common.IedName);
            Assert.Equal(new[] { "LD0", "LD1" }, read.Iec61850.Model.Ld_Settings.Select(ld => ld.Name));
            Assert.Equal(bytes, new V15Iec61850().Write(read));
        }

        // The limit tables switch at the firmware builds the enum names, in version order.
        [Fact]
        public void Limit_tables_follow_the_version()
        {
            Assert.Equal(new[] { 10, 10, 14, 14 }, new[] { 1, 10, 11, 17 }.Select(v => Encs3mEXConstants.port_number((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 2, 2, 3, 3 }, new[] { 1, 2, 3, 17 }.Select(v => Encs3mEXConstants.Num_Ethernet((Encs3mEXVersion)v)));
            // serial ports, then two places per LAN, then the internal port
            Assert.Equal(new[] { 15, 17, 21 }, new[] { 2, 3, 11 }.Select(v => Encs3mEXConstants.deviceInternalPort((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 10240, 32768 }, new[] { 7, 8 }.Select(v => (int)Encs3mEXConstants.max_heap_length((Encs3mEXVersion)v)));
            // the IEC 61850 heap: 50K where the image grows by 41000 (V06); V15-V17 (761488, 761568)
            // keep V07's, they grow by the device heap alone
            Assert.Equal(new[] { 10240, 10240, 51200, 51200 }, new[] { 1, 5, 6, 17 }.Select(v => Encs3mEXConstants.IEC61850_MAX_HEAP((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 32, 32, 128 }, new[] { 1, 7, 8 }.Select(v => Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 108, 116 }, new[] { 9, 10 }.Select(v => Encs3mEXConstants.TGroup_descriptor_length((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 13, 14, 18 }, new[] { 6, 7, 11 }.Select(v => (int)Encs3mEXConstants.DeviceTcpPortStartIndex((Encs3mEXVersion)v)));
            Assert.Equal(new[] { 24, 27, 28, 29, 33, 34, 35, 36 },
                new[] { 1, 2, 6, 7, 9, 12, 13, 14 }.Select(v => Encs3mEXConstants.max_support_type((Encs3mEXVersion)v)));
        }

        // The EX controller on IEC 104 (Encs3mEX104) identifies the unit that a peer on
        // 127.0.0.1 describes, as an EX whose driver is the one of its settings version.
        [Fact]
        public void Controller_over_iec104_identifies_an_ex_unit()
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                unit.Answer = request =>
                {
                    var data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes(4242u));
                    data.AddRange(new DeviceVersion(7, 1, 2, 16).GetBytes());
                    data.AddRange(new DeviceVersion(7, 1, 2, 16).GetBytes());
                    data.AddRange(BitConverter.GetBytes(18112020u));
                    data.AddRange(new byte[8]);
                    return new[] { new Asdu(settings, Asdu.TypeIdentification.BrameNiaCommand, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationTerminate), request.ObjectAddress, data.ToArray()) };
                };
                var controller = new Encs3mEX104(new IEC104(settings, new Iec104Settings()));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = unit.Port;
                var identified = new BlockingCollection<DeviceInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((DeviceInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(identified.TryTake(out var information, 5000));
                controller.Disconnect();
                Assert.IsType<Encs3mEXInformation>(information);
                Assert.Equal(4242u, information.serialNumber);
                Assert.Equal(DevicesHelper.DeviceID_Encs3mEX, information.deviceId);
                Assert.Same(Encs3mEXDriver.GetDriver(Encs3mEXVersion.V16), DevicesHelper.InitDriver(new DeviceInfo(information.firmwareVersion, information.deviceId)));
            }
        }

        // Channel polling as the IEC 104 polling view runs it on DeviceMonitor104: a station
        // interrogation, then a single command selected and executed; the replies come back as
        // measured values and command confirmations.
        [Fact]
        public void Monitor_interrogates_and_selects_then_operates_a_command()
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                var requests = new BlockingCollection<Asdu>();
                unit.Answer = request =>
                {
                    requests.Add(request);
                    var command = request.Information.OfType<ObjectInformation045>().Select(i => (byte)((i.SE ? 0x80 : 0) | (i.State ? 1 : 0)));
                    return new[] { new Asdu(settings, request.TypeId, new CaseOfTransmition(Asdu.CaseOfTransmitionEnum.ActivationConfirm), request.ObjectAddress, request.Data.Concat(command).ToArray()) };
                };
                var monitor = new DeviceMonitor104(new IEC104(settings, new Iec104Settings()));
                monitor.asduSettings = settings;
                monitor.tcpIPConnection.IPAddress = "127.0.0.1";
                monitor.tcpIPConnection.Port = unit.Port;
                var measured = new BlockingCollection<object>();
                var commands = new BlockingCollection<object>();
                monitor.MeasuredReceived += (o, e) => measured.Add(e.Object);
                monitor.TuCommandReceived += (o, e) => commands.Add(e.Object);

                monitor.StartGIPolling();
                Assert.True(requests.TryTake(out var gi, 5000));
                Assert.Equal(Asdu.TypeIdentification.InterrogationCommand, gi.TypeId);
                Assert.Equal(Asdu.CaseOfTransmitionEnum.Activation, gi.COT.COT);
                Assert.Equal(new byte[] { 20 }, gi.Data);
                Assert.True(measured.TryTake(out _, 5000));

                monitor.TuCommand(Asdu.TypeIdentification.SingleCommand, 4001, 0x81);
                monitor.TuCommand(Asdu.TypeIdentification.SingleCommand, 4001, 0x01);
                Assert.True(requests.TryTake(out var select, 5000));
                Assert.True(requests.TryTake(out var execute, 5000));
                Assert.Equal(new[] { 4001u, 4001u }, new[] { select.ObjectAddress, execute.ObjectAddress });
                Assert.Equal(new[] { true, false }, new[] { select, execute }.Select(a => ((ObjectInformation045)a.Information.Single()).SE));
                Assert.True(((ObjectInformation045)execute.Information.Single()).State);
                Assert.True(commands.TryTake(out var confirm, 5000));
                Assert.Equal(Asdu.CaseOfTransmitionEnum.ActivationConfirm, ((Asdu)confirm).COT.COT);
                monitor.EndPolling();
            }
        }
    }
}
