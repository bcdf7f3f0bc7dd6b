using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.EnkmProtocol;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.HexFormat;
using Xunit;

namespace PeldeZaDevices.Tests
{
    public class Encm3V5Tests
    {
        private const int V15HeapOffset = 176444;

        private static byte[] DefaultImage(Encm3V5Driver driver)
        {
            var hex = new HexFile();
            Assert.Equal(string.Empty, HexParser.Parse(ref hex.hexLines, driver.CreateDefaultSetting().GetDefaultSetting()));
            return hex.GetBytes();
        }

        // Reads the fixed sections of an image one by one with the V15 serializer's own steps, in
        // the order its DeserializeList takes them, and writes them back the same way.
        private class V15Sections : Encm3V5v15Serializer
        {
            public Encm3V5Model Read(byte[] image)
            {
                _reader = new ByteReader(image);
                _model = new Encm3V5Model();
                _heapClass = new PeldeZa.Devices.Common.HeapClass();
                UnPackHeap();
                UnPackDeviceInfo(); UnPackMyIp(); UnPackGlobalEnableDisable(); UnPackPassword(); UnPackGprsSettings();
                UnPackInfoString(); UnPackEthernetDefine(); UnPackRoutingTable(); UnPackNatTable(); UnPackGlobal104();
                UnPackTuWaitRingModem(); UnPackEphemeralPort(); UnPackChannels(); UnPackUarts(); UnPackUdp(); UnPackUdpSnmpPorts();
                UnPackCommonAskTime(); UnPackDevices(); UnPackTsOprosDescripter(); UnPackNtp(); UnPackAvr(); UnPackSnmpTraps();
                UnPackParametersTi(); UnPackParametersTs(); UnPackParametersTsOprosa(); UnPackParametersTu(); UnPackParametersSp();
                UnPackGroupTiParameters(); UnPackGroupTsParameters(); UnPackGroups(); UnPackReserveParametersAdressing(); UnPackCoeff();
                Assert.Equal(V15HeapOffset, _reader.BaseStream.Position);
                return _model;
            }

            public byte[] Write(Encm3V5Model model)
            {
                _model = model;
                _bytes = new List<byte>();
                _heapClass = new PeldeZa.Devices.Common.HeapClass();
                PackDeviceInfo(); PackMyIp(); PackGlobalEnableDisable(); PackPassword(); PackGprsSettings();
                PackInfoString(); PackEthernetDefine(); PackRoutingTable(); PackNatTable(); PackGlobal104();
                PackTuWaitRingModem(); PackEphemeralPort(); PackChannels(); PackUarts(); PackUdp(); PackUdpSnmpPorts();
                PackCommonAskTime(); PackDevices(); PackTsOprosDescripter(); PackNtp(); PackAvr(); PackSnmpTraps();
                PackParametersTi(); PackParametersTs(); PackParametersTsOprosa(); PackParametersTu(); PackParametersSp();
                PackGroupTiParameters(); PackGroupTsParameters(); PackGroups(); PackReserveParametersAdressing(); PackCoeff();
                return _bytes.ToArray();
            }
        }

        // Job 2/3: the stored V15 default image (Intel HEX of a hardware 6 device) is read section by
        // section at the firmware's offsets: the values it holds come out, the heap stands at
        // HeapOffset, and the sections written back give the image's bytes.
        [Fact]
        public void Stored_V15_image_reads_at_the_firmware_offsets_and_writes_back()
        {
            var image = DefaultImage(Encm3V5Driver.GetDriver(Encm3V5Version.V15));
            var model = new V15Sections().Read(image);

            Assert.Equal("6.1.11.15", model.deviceInfo.version.ToString());
            Assert.Equal(0xF427EC36u, model.deviceInfo.DeviceID);
            Assert.Equal("192.168.0.10", model.MyIP[0].IPstring);
            Assert.Equal("admin", model.password);
            Assert.Equal("DEFAULT", model.info_string);
            Assert.Equal(2, model.gprs_settings_list.Count);
            var gprs = model.gprs_settings_list[0];
            Assert.Equal("Factory settings", gprs.string_of_location);
            Assert.Equal(115200u, gprs.BaudRateGSM);
            Assert.Equal(new[] { "OK", "CONNECT", "NO CARRIER", "ERROR" }, gprs.Answers.Select(a => a.answer_rec));
            Assert.Equal(14, gprs.Commands.Count);
            Assert.Equal("ATE0V1&S1&D1&C1", gprs.Commands[0].command_send);
            Assert.Equal(3, gprs.NO_CARRIER_answer);
            Assert.Equal(new[] { "NO CARRIER", "RING", "*PSSTK:", "^SYSLOADING", "^SYSSTART", "+PBREADY" }, gprs.Messages.Select(m => m.Mess.answer_rec));
            Assert.Equal(120, model.common_ask_time);
            Assert.Single(model.heading_devices);
            Assert.Equal("192.168.0.10", model.heading_devices[0].IP.IPstring);
            Assert.Equal(123, model.NTPs_adj[0].Overwrite_NTP_port);
            Assert.Equal(new[] { "TC", "Voltage", "Power", "Energy" }, model.Group_descriptor.Select(g => g.string_group_descriptor));
            // The heap: the last 8 bytes of its area hold the used length twice.
            Assert.Equal(168u, BitConverter.ToUInt32(image, V15HeapOffset + 32768 - 8));
            Assert.Equal(168u, BitConverter.ToUInt32(image, V15HeapOffset + 32768 - 4));

            var bytes = new V15Sections().Write(model);
            Assert.Equal(V15HeapOffset, bytes.Length);
            // Device head to the ephemeral ports (GPRS of both SIMs included), the TI table, and the
            // polled TS table up to the coefficients come back byte for byte.
            foreach (var (start, end) in new[] { (0, 0x2D0C), (0x3F3C, 0xBF3C), (0x11F3C, V15HeapOffset) })
                Assert.True(image.Skip(start).Take(end - start).SequenceEqual(bytes.Skip(start).Take(end - start)), $"bytes {start:X}-{end:X}");
        }

        // Job 2/3: every version's default settings (built from its initializer and serializer on
        // hardware 5; V15's stored image, of hardware 6, with its IEC 61850 part, which comes back
        // whole) read into a model and write back the same bytes; the hardware 5 image ends with the heap at the version's
        // HeapOffset, which is the length the identity gives hardware 5. On hardware 6 the
        // initializer's empty IEC 61850 settings fill the version's configuration length.
        [Fact]
        public void Default_settings_round_trip_per_version()
        {
            foreach (Encm3V5Version version in Enumerable.Range(1, 21).Select(v => (Encm3V5Version)v))
            {
                var driver = Encm3V5Driver.GetDriver(version);
                var image = DefaultImage(driver);
                var model = (Encm3V5Model)driver.GetDeviceModel(image);
                Assert.Equal((uint)version, model.deviceInfo.version.ver_proshivka);
                var bytes = driver.CreateSettingsSerializer().Serialize(model);
                if (version == Encm3V5Version.V15)
                {
                    // The stored image closes with the flash_CRC of its settings, which a write
                    // appends; the IEC 61850 part after the heap comes back byte for byte.
                    Assert.Equal(EnkmStatic.flash_CRC(image.Take(bytes.Length).ToList()), BitConverter.ToUInt32(image, bytes.Length));
                    Assert.Equal(image.Skip(V15HeapOffset + 32768).Take(bytes.Length - V15HeapOffset - 32768), bytes.Skip(V15HeapOffset + 32768));
                    Assert.Equal(new[] { "ENCM3", "A1", "1,1,999,1,1" }, new[] { model.Iec61850.Common.IedName, model.Iec61850.Common.ApName, model.Iec61850.Mms.AP_Title });
                    Assert.Equal(5000u, model.Iec61850.GoosePublishers.TimerT0);
                }
                else
                    Assert.Equal(image, bytes);
                if (version >= Encm3V5Version.V17 && version <= Encm3V5Version.V18)
                {
                    var info = new Encm3V5Information(new DeviceVersion(6, 1, 0, (uint)version)) { deviceId = 0xF427EC35 };
                    Assert.Equal(info.GetConfigurationLength(), image.Length);
                }
                if (version <= Encm3V5Version.V06 || version >= Encm3V5Version.V16 && version <= Encm3V5Version.V18)
                {
                    // Before V07 (no IEC 61850) hardware 6 writes as much as hardware 5.
                    var length = version <= Encm3V5Version.V06 ? image.Length : driver.ConfigurationLength;
                    model = driver.CreateSettingsInitializer().Init();
                    model.deviceInfo = new DeviceInfo(model.deviceInfo.version, DevicesHelper.DeviceID_Encm3V6);
                    image = driver.CreateSettingsSerializer().Serialize(model);
                    Assert.Equal(length, image.Length);
                    Assert.Equal(image, driver.CreateSettingsSerializer().Serialize((Encm3V5Model)driver.GetDeviceModel(image)));
                }
            }
        }
    }
}
