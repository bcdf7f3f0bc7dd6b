using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Runtime.Serialization.Json;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Devices.Encs.Encs3mV2.Driver;
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using Connection.Protocols.EnkmProtocol;
using Connection.Protocols.IEC101;
using Connection.Protocols.IEC104;
using Connection.Protocols.ProtocolEventArgs;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class Encs3mV2Tests
    {
        private static DeviceDriver Driver(bool v3, int version)
        {
            return v3 ? (DeviceDriver)Encs3mV3Driver.GetDriver((Encs3mV2Version)version) : Encs3mV2Driver.GetDriver((Encs3mV2Version)version);
        }

        private static Encs3mV2BinarySerializer Serializer(DeviceDriver driver)
        {
            return driver is Encs3mV3Driver v3 ? v3.CreateSettingsSerializer() : ((Encs3mV2Driver)driver).CreateSettingsSerializer();
        }

        // The default image of a version as the driver's GetDefaultDeviceViewModel makes it.
        private static byte[] DefaultImage(DeviceDriver driver)
        {
            var setting = driver is Encs3mV3Driver v3 ? v3.CreateDefaultSetting() : ((Encs3mV2Driver)driver).CreateDefaultSetting();
            var hexFile = new HexFile();
            HexParser.Parse(ref hexFile.hexLines, setting.GetDefaultSetting());
            return hexFile.GetBytes();
        }

        // An image of the version: V2 and V3 their defaults; a later version (whose default passes
        // through the version-4 heap, which names WPF) the empty image of its length under its
        // version head (zeros), once through its serializer.
        private static byte[] Image(bool v3, int version)
        {
            var driver = Driver(v3, version);
            if (version <= 3) return DefaultImage(driver);
            var empty = new byte[driver.ConfigurationLength];
            new DeviceInfo(new DeviceVersion(3, 30, 6, (uint)version), new DeviceDate()).GetBytes().CopyTo(empty, 0);
            return Serializer(driver).Serialize((Encs3mV2Model)driver.GetDeviceModel(empty));
        }

        // The family's driver comes from the device id, or from the short code with the
        // microprogram version and subversion (below 30.6 V2, from 30.6 on V3).
        [Fact]
        public void InitDriver_picks_V2_or_V3_by_device_id_or_microprogram_version()
        {
            Assert.IsType<Encs3mV2V10Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 20, 9, 10), 0)));
            Assert.IsType<Encs3mV2V16Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 0x1E, 5, 16), 0)));
            Assert.IsType<Encs3mV3V16Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 0x1E, 6, 16), 0)));
            Assert.IsType<Encs3mV3V32Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 0x1F, 6, 32), 0)));
            Assert.IsType<Encs3mV2V17Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 40, 9, 17), DevicesHelper.DeviceID_Encs3mV2)));
            Assert.IsType<Encs3mV3V27Driver>(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 20, 0, 27), DevicesHelper.DeviceID_Encs3mV3)));
            Assert.Null(DevicesHelper.InitDriver(new DeviceInfo(new DeviceVersion(3, 20, 0, 20), DevicesHelper.DeviceID_Encs3mV2)));
        }

        // The flasher re-picks the driver from the identified firmware through the current
        // driver: the V2 drivers from microprogram version 10, the V3 drivers from 30.
        [Fact]
        public void Driver_InitDriver_follows_the_identified_firmware()
        {
            var v2 = Encs3mV2Driver.GetDriver(Encs3mV2Version.V02);
            var v3 = Encs3mV3Driver.GetDriver(Encs3mV2Version.V32);
            Assert.IsType<Encs3mV2V12Driver>(v2.InitDriver(new DeviceVersion(3, 10, 0, 12)));
            Assert.Null(v2.InitDriver(new DeviceVersion(3, 9, 0, 12)));
            Assert.IsType<Encs3mV3V29Driver>(v3.InitDriver(new DeviceVersion(3, 0x1E, 6, 29)));
            Assert.Null(v3.InitDriver(new DeviceVersion(3, 29, 6, 29)));
            Assert.Null(v3.InitDriver(new DeviceVersion(4, 0x1E, 6, 29)));
        }

        // The default configuration, an image of the version's ConfigurationLength, reads
        // into a model of the version (V2 ships its image, V3 writes its initializer's model; the
        // later defaults are written through the version-4 heap, which names WPF).
        [Theory]
        [InlineData(2)]
        [InlineData(3)]
        public void Default_setting_reads_into_a_model_of_the_version(int version)
        {
            var driver = Driver(false, version);
            var image = DefaultImage(driver);
            Assert.Equal(driver.ConfigurationLength, image.Length);
            var model = (Encs3mV2Model)driver.GetDeviceModel(image);
            Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
        }

        // The image of each version reads into a model and writes back to the same bytes,
        // at the version's ConfigurationLength (the chain from V4 to V3's V26 packs its heap
        // through a WPF message box, so only V2, V3 and V3's V27 on run here). The stored V2 image closes with the
        // flash_CRC that the unit keeps after the settings it was written.
        [Theory]
        [InlineData(false, 2)]
        [InlineData(false, 3)]
        [InlineData(true, 27)]
        [InlineData(true, 29)]
        [InlineData(true, 30)]
        [InlineData(true, 31)]
        [InlineData(true, 32)]
        public void Image_round_trips_through_the_model_at_the_configuration_length(bool v3, int version)
        {
            var driver = Driver(v3, version);
            var image = Image(v3, version);
            var model = (Encs3mV2Model)driver.GetDeviceModel(image);
            var bytes = Serializer(driver).Serialize(model);
            if (!v3 && version == 2)
            {
                Assert.Equal(EnkmStatic.flash_CRC(bytes.ToList()), BitConverter.ToUInt32(image, bytes.Length));
                bytes = bytes.Concat(image.Skip(bytes.Length)).ToArray();
            }
            Assert.Equal(driver.ConfigurationLength, bytes.Length);
            Assert.Equal(image, bytes);
            // From version 15 on the parsers read the TU table as ON and OFF tables.
            if (version >= 15)
            {
                Assert.Equal(2048, model.convert_table_TU_ON.convert_adress_TU.Count);
                Assert.Equal(2048, model.convert_adress_table.reserv_convert_adress_TU_OFF.convert_adress_TU.Count);
            }
        }

        // A V28 image holds its IEC 61850 part after the 32768-byte heap at V27's
        // HeapOffset (177356): its string heap leads it, and a logical device with a GGIO node and
        // a data set read back into the model.
        [Fact]
        public void V28_image_reads_its_IEC_61850_logical_device_and_data_set()
        {
            var driver = Driver(true, 28);
            var model = (Encs3mV2Model)driver.GetDeviceModel(Image(true, 28));
            var ggio = new TIec61850ModelLN_GGIO_Settings(model) { LN_Type = (byte)Encs3mV2ModelCDC_LnType.GGIO, LN_Index = 1, Prefix = "", IndParameters = 1 };
            ggio.Common.ParametersList.AddRange(new uint[ggio.Common.ParametersCount]);
            ggio.Ind[0].ParametersList.AddRange(new uint[ggio.Ind[0].ParametersCount]);
            model.Iec61850.Model.Ld_Settings.Add(new TIec61850Model_LogicalDevice { Name = "LD0", ListLn = new List<TIec61850ModelCDC_NodeLN> { ggio } });
            var parameter = new TIec61850SettingsDataSetParameter { Path = "LD0/GGIO1$ST$Ind1$stVal" };
            model.Iec61850.DataSets.Add(new TIec61850SettingsDataSet { Enable = true, Name = "DS1", Parameters = new List<TIec61850SettingsDataSetParameter> { parameter } });

            var image = Serializer(driver).Serialize(model);
            Assert.Equal(driver.ConfigurationLength, image.Length);
            Assert.Contains("DS1", Encoding.ASCII.GetString(image, 177356 + 32768 + 4, BitConverter.ToInt32(image, 177356 + 32768)));
            var read = (Encs3mV2Model)driver.GetDeviceModel(image);
            var ld = Assert.Single(read.Iec61850.Model.Ld_Settings);
            Assert.Equal("LD0", ld.Name);
            var ln = Assert.IsType<TIec61850ModelLN_GGIO_Settings>(Assert.Single(ld.ListLn));
            Assert.Equal(1u, ln.IndParameters);
            var dataSet = Assert.Single(read.Iec61850.DataSets);
            Assert.Equal("DS1", dataSet.Name);
            Assert.Equal(parameter.Path, Assert.Single(dataSet.Parameters).Path);
        }

        // A unit's image of the version's ConfigurationLength reads through to the heap,
        // the 10240-byte block (erased here) that the layouts from V4 end with. V07's length
        // holds 4 bytes after its heap, which its serializer doesn't write (left out).
        [Theory]
        [InlineData(4)]
        [InlineData(5)]
        [InlineData(6)]
        [InlineData(8)]
        [InlineData(9)]
        [InlineData(10)]
        [InlineData(11)]
        [InlineData(12)]
        [InlineData(13)]
        [InlineData(14)]
        [InlineData(15)]
        public void Configuration_length_image_ends_with_the_heap(int version)
        {
            var driver = Driver(false, version);
            var image = new byte[driver.ConfigurationLength];
            for (int i = image.Length - 10240; i < image.Length; i++) image[i] = 0xFF;
            new DeviceInfo(new DeviceVersion(3, 20, 5, (uint)version), new DeviceDate()).GetBytes().CopyTo(image, 0);
            var model = (Encs3mV2Model)driver.GetDeviceModel(image);
            Assert.Equal(Enumerable.Repeat((byte)0xFF, 10240), model.heap);
        }

        // A project is saved as the model's JSON (Encs3mV2ViewModel.GetJsonStream) and
        // opened through the driver.
        [Fact]
        public void Json_save_and_open_keep_the_model()
        {
            var driver = Encs3mV3Driver.GetDriver(Encs3mV2Version.V32);
            var model = (Encs3mV2Model)driver.GetDeviceModel(Image(true, 32));
            var stream = new MemoryStream();
            new DataContractJsonSerializer(typeof(Encs3mV2Model)).WriteObject(stream, model);
            var opened = (Encs3mV2Model)driver.GetDeviceModel(new MemoryStream(stream.ToArray()));
            Assert.Equal(driver.CreateSettingsSerializer().Serialize(model), driver.CreateSettingsSerializer().Serialize(opened));
        }

        // A GOOSE subscriber slot as the V27 layout writes it (MACs and lists set, strings empty).
        private static Theading_device GooseSlot(ushort name, string description = null)
        {
            return new Theading_device
            {
                type_device = 16, name_device = name, Description = description, port = new TDevice(),
                GooseSubscriber = new TGooseSubscriber
                {
                    DstAddress = new TDstAddress { MAC = new MAC_adr() }, SrcAddr = new MAC_adr(),
                    ExternalDI = new List<TExternalParameter>(), ExternalAI = new List<TExternalParameter>(),
                },
            };
        }

        // A V27 image reads back what its heap holds: a description of more than 16
        // characters keeps its first 16 and leaves the next device's own, and an external AI entry
        // of another id skips its 3 filler bytes, so the fqt entry after it keeps its indexes.
        [Fact]
        public void V27_heap_reads_back_long_descriptions_and_goose_inputs_after_another_id()
        {
            var driver = Driver(true, 27);
            var model = (Encs3mV2Model)driver.GetDeviceModel(Image(true, 27));
            var goose = GooseSlot(0, "Feeder 1 bay GOOSE 20");
            goose.GooseSubscriber.ExternalAI.Add(new TExternalParameter { Id = (byte)IdExternalParameter.idExtDi_Sqt });
            goose.GooseSubscriber.ExternalAI.Add(new TExternalParameter { Id = (byte)IdExternalParameter.idExtAi_fqt, StVal_DataSetParameterIndex = 5, q_DataSetParameterIndex = 6, t_DataSetParameterIndex = 7 });
            model.heading_devices = new List<Theading_device> { goose, GooseSlot(0, "B") };

            var read = (Encs3mV2Model)driver.GetDeviceModel(Serializer(driver).Serialize(model));
            Assert.Equal(new[] { "Feeder 1 bay GOO", "B" }, read.heading_devices.Select(d => d.Description));
            var fqt = read.heading_devices[0].GooseSubscriber.ExternalAI[1];
            Assert.Equal(new byte[] { 3, 5, 6, 7 }, new[] { fqt.Id, fqt.StVal_DataSetParameterIndex, fqt.q_DataSetParameterIndex, fqt.t_DataSetParameterIndex });
        }

        // TU and SP entries of a device behind a reserve slot (name_device naming another
        // slot) are read as the device's place among the main devices and written back to the
        // same bytes.
        [Fact]
        public void Image_with_a_reserve_slot_ahead_round_trips_its_TU_and_SP_addresses()
        {
            var driver = Driver(true, 27);
            var model = (Encs3mV2Model)driver.GetDeviceModel(Image(true, 27));
            model.heading_devices = new List<Theading_device> { GooseSlot(1), GooseSlot(1), GooseSlot(0), GooseSlot(0) };
            model.convert_table_SP.convert_adress_SP[0].lokal_adr = 2;
            model.convert_table_SP.convert_adress_SP[0].adress_TU = 5;
            model.convert_table_TU_ON.convert_adress_TU[0].lokal_adr = 2;
            model.convert_table_TU_ON.convert_adress_TU[0].adress_TU = 6;

            var image = Serializer(driver).Serialize(model);
            var read = (Encs3mV2Model)driver.GetDeviceModel(image);
            Assert.Equal(2, read.convert_table_SP.convert_adress_SP[0].lokal_adr);
            Assert.Equal(2, read.convert_table_TU_ON.convert_adress_TU[0].lokal_adr);
            Assert.Equal(image, Serializer(driver).Serialize(read));
        }

        // Identifying a unit over Ethernet (Encs3mV2104 on the ENCS-3m controller): the
        // serial-number answer names no device id, so the firmware's microprogram version and
        // subversion tell a V3 unit (from 30.6 on) from a V2 one.
        [Theory]
        [InlineData(0x1E, 6, DevicesHelper.DeviceID_Encs3mV3)]
        [InlineData(0x1E, 5, DevicesHelper.DeviceID_Encs3mV2)]
        public void Identify_over_iec104_tells_V2_from_V3_by_the_firmware(uint microprogram, uint subversion, uint deviceId)
        {
            var settings = new AsduSettings(1, 2, 2, 3);
            using (var unit = new Iec104Unit(settings))
            {
                var firmware = new DeviceVersion(3, microprogram, subversion, 16);
                unit.Answer = request =>
                {
                    var data = new List<byte>();
                    data.AddRange(BitConverter.GetBytes(4321u));
                    data.AddRange(firmware.GetBytes());
                    data.AddRange(firmware.GetBytes());
                    data.AddRange(BitConverter.GetBytes(0u));
                    data.AddRange(BitConverter.GetBytes(25000000u));
                    data.AddRange(BitConverter.GetBytes(2u));
                    data.AddRange(BitConverter.GetBytes(8u));
                    return new[] { Reply(settings, request, data.ToArray()) };
                };

                var controller = new Encs3mV2104(new IEC104(settings, new Iec104Settings()));
                controller.tcpIPConnection.IPAddress = "127.0.0.1";
                controller.tcpIPConnection.Port = unit.Port;
                var identified = new BlockingCollection<DeviceInformation>();
                controller.ReadSerialNumberEvent += (o, e) => identified.Add((DeviceInformation)e.Object);

                controller.ReadSerialNumber();

                Assert.True(identified.TryTake(out var information, 5000));
                Assert.Equal(4321u, information.serialNumber);
                Assert.Equal(deviceId, information.deviceId);
                Assert.IsType(deviceId == DevicesHelper.DeviceID_Encs3mV3 ? typeof(Encs3mV3V16Driver) : typeof(Encs3mV2V16Driver),
                    DevicesHelper.InitDriver(new DeviceInfo(information.firmwareVersion, information.deviceId)));
                controller.Disconnect();
            }
        }

        // View model: text that is not a number leaves the shown holdover as it was.
        [Fact]
        public void Holdover_text_that_is_not_a_number_keeps_the_holdover()
        {
            var common = new PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Common(null) { HoldoverDurationIec101 = 1000, HoldoverDurationSntp = 1000 };
            common.HoldoverDurationIec101String = "abc";
            common.HoldoverDurationSntpString = "";
            Assert.Equal("9", common.HoldoverDurationIec101String);
            Assert.Equal("9", common.HoldoverDurationSntpString);
        }

        // An HST data object names its value child hstVal, as the view model's HST does.
        [Fact]
        public void Hst_model_names_its_value_hstVal()
        {
            var hst = new TIec61850ModelCDC_HST_Settings(new Encs3mV2Model());
            Assert.Equal(new[] { "hstVal", "hstRangeC" }, hst.Nodes.Select(n => n.Name).Where(n => n.StartsWith("hst")));
        }

        private static Asdu Reply(AsduSettings settings, Asdu request, byte[] data,
            Asdu.CaseOfTransmitionEnum cot = Asdu.CaseOfTransmitionEnum.ActivationTerminate)
        {
            return new Asdu(settings, Asdu.TypeIdentification.BrameNiaCommand, new CaseOfTransmition(cot), request.ObjectAddress, data);
        }
    }
}
