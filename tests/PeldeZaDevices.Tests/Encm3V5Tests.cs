using System;
using System.Collections.Generic;
using System.Linq;
using Connection.Protocols.EnkmProtocol;
using PeldeZa;
using PeldeZa.Devices;
using PeldeZa.Devices.Encm.Encm3V5;
using PeldeZa.Devices.Encm.Encm3V5.Model;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850;
using PeldeZa.HexFormat;
using Vm = PeldeZa.Devices.Encm.Encm3V5.ViewModel;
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

        // The stored V15 default image (Intel HEX of a hardware 6 device) is read section by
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

        // Every version's default settings (built from its initializer and serializer on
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

        // A V16 hardware 6 configuration with a GOOSE subscriber, an IEC 103 device, a
        // summation device, a logic DO device and an IEC 61850 logical device (LLN0, GGIO) is
        // written and read back: the heap structures the device records point at, the
        // descriptions and the model section.
        [Fact]
        public void Heap_devices_and_Iec61850_model_round_trip()
        {
            var driver = Encm3V5Driver.GetDriver(Encm3V5Version.V16);
            var model = driver.CreateSettingsInitializer().Init();
            model.deviceInfo = new DeviceInfo(model.deviceInfo.version, DevicesHelper.DeviceID_Encm3V6);
            model.Iec61850.Standart = new TIec61850SettingsStandart { Edition = Iec61850EditionEnum.Edition_2_0 };
            model.heading_devices.Add(new Theading_device { type_device = 16, Description = "GOOSE 1", GooseSubscriber = new TGooseSubscriber
            {
                Ied = "IED1", Ld = "LD0", Name = "gcb01", DataSet = "DS1", GoID = "GO1", ConfRev = 3, SrcAddr = new MAC_adr(new byte[] { 0, 1, 2, 3, 4, 5 }),
                DstAddress = new TDstAddress { MAC = new MAC_adr(new byte[] { 1, 0x0C, 0xCD, 1, 0, 7 }), VLAN = 0xA064, APPID = 0x3001 },
                ExternalDI = new List<TExternalParameter> { new TExternalParameter { Id = 0, StVal_DataSetParameterIndex = 1, q_DataSetParameterIndex = 2, t_DataSetParameterIndex = 255 } },
                ExternalAI = new List<TExternalParameter> { new TExternalParameter { Id = 3, StVal_DataSetParameterIndex = 4, q_DataSetParameterIndex = 5, t_DataSetParameterIndex = 6 } },
            } });
            model.heading_devices.Add(new Theading_device { type_device = 21, Iec103Device = new TIec103Device
            {
                asduTsSettings = new TASDU_103TC { num_ASDU12 = 2, ASDU103_1_2 = new List<TASDU_103_1_2> { new TASDU_103_1_2 { ASDU = 1, Adr_element = 10 }, new TASDU_103_1_2 { ASDU = 2, Adr_element = 11 } } },
                asduTiSettings = new TASDU_103TI { num_ASDU39 = 1, ASDU103_3_9 = new List<TASDU_103_3_9> { new TASDU_103_3_9 { ASDU = 9, num_TI = 2, Adr_element = 20, mask = Enumerable.Range(0, 32).Select(i => (byte)(i == 0 || i == 5 ? 1 : 0)).ToList() } } },
            } });
            var sum = new TSumInternalDevice { summ_TC = new Tsumm_TC { num_summ_TC = 1 }, summ_parameters = new Tsumm_parameters { num_summ_parameters = 1 } };
            sum.summ_TC.index_Sequence_internal_TC.Add(new TSequence_internal_TC { num_internal_TC = 2, deistvie = 2, invert_output_TC = 1, Adr_element = { 3, 4 } });
            sum.summ_parameters.index_Sequence_internal_parameters.Add(new TSequence_internal_parameters { num_internal_parameters = 2, float_group = 1, float_koeff = 0.5f, Adr_element = new List<ushort> { 5, 6 } });
            model.heading_devices.Add(new Theading_device { type_device = 26, SumDevice = sum });
            model.heading_devices.Add(new Theading_device { type_device = 30, num_TI = 5, LogicDODeviceIntrnlTsFromTU = new Tintrnl_TC_fromTU { num_TU_TC = 1, time_of_set_ts = new List<ushort> { 100 } } });

            // Diag of LLN0 with its ctlModel as a value, Ind1 of GGIO with its stVal as a reference
            TIec61850ModelCDC_NodeDA Map(TIec61850ModelCDC_Node node, string name, MappingValueTypeEnum source)
            {
                var da = (TIec61850ModelCDC_NodeDA)node.Nodes.First(n => n.Name == name);
                node.ParametersList = new List<uint> { 1u << node.Nodes.IndexOf(da) };
                da.Settings.Source = (byte)source;
                return da;
            }
            var lln0 = new TIec61850ModelLN_LLN0_Settings(model) { LN_Type = (byte)LogicalNodeType.LLN0 };
            var ggio = new TIec61850ModelLN_GGIO_Settings(model) { LN_Type = (byte)LogicalNodeType.GGIO, LN_Index = 1, Prefix = "Bay", IndParameters = 1 };
            foreach (var ln in new TIec61850ModelCDC_NodeLN[] { lln0, ggio })
            {
                ln.Common.ParametersList = new List<uint>(new uint[ln.Common.ParametersCount]);
                ln.ParametersList = new List<uint>(new uint[ln.ParametersCount]);
            }
            lln0.ParametersList[0] = 1u << lln0.Nodes.Where(n => n.Index == 0).ToList().IndexOf(lln0.Diag);
            Map(lln0.Diag, "ctlModel", MappingValueTypeEnum.Value).Value.Value = new List<byte> { 1, 0, 0, 0 };
            Map(ggio.Ind[0], "stVal", MappingValueTypeEnum.ValueRef).Value.Index = 7;
            model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice> { new TIec61850Model_LogicalDevice { Name = "LD0", ListLn = new List<TIec61850ModelCDC_NodeLN> { lln0, ggio } } };

            var read = (Encm3V5Model)driver.GetDeviceModel(driver.CreateSettingsSerializer().Serialize(model));

            var devices = read.heading_devices.Skip(read.heading_devices.Count - 4).ToList();
            var goose = devices[0].GooseSubscriber;
            Assert.Equal("GOOSE 1", devices[0].Description);
            Assert.Equal(new[] { "IED1", "LD0", "gcb01", "DS1", "GO1" }, new[] { goose.Ied, goose.Ld, goose.Name, goose.DataSet, goose.GoID });
            Assert.Equal(("01:0C:CD:01:00:07", 0xA064, 0x3001, "00:01:02:03:04:05", 3u),
                (goose.DstAddress.MAC.MACstring, (int)goose.DstAddress.VLAN, (int)goose.DstAddress.APPID, goose.SrcAddr.MACstring, goose.ConfRev));
            Assert.Equal(new[] { 0, 1, 2, 255, 3, 4, 5, 6 }, goose.ExternalDI.Concat(goose.ExternalAI)
                .SelectMany(p => new[] { p.Id, p.StVal_DataSetParameterIndex, p.q_DataSetParameterIndex, p.t_DataSetParameterIndex }.Select(b => (int)b)));
            var iec103 = devices[1].Iec103Device;
            Assert.Equal(new[] { 1, 10, 2, 11 }, iec103.asduTsSettings.ASDU103_1_2.SelectMany(a => new[] { a.ASDU, a.Adr_element }.Select(v => (int)v)));
            var asduTi = Assert.Single(iec103.asduTiSettings.ASDU103_3_9);
            Assert.Equal(new[] { 9, 2, 20 }, new[] { asduTi.ASDU, asduTi.num_TI, asduTi.Adr_element }.Select(v => (int)v));
            Assert.Equal(new[] { 0, 5 }, Enumerable.Range(0, asduTi.mask.Count).Where(i => asduTi.mask[i] == 1));
            var ts = Assert.Single(devices[2].SumDevice.summ_TC.index_Sequence_internal_TC);
            Assert.Equal(new[] { 2, 1, 3, 4 }, new[] { ts.deistvie, ts.invert_output_TC }.Select(v => (int)v).Concat(ts.Adr_element.Select(v => (int)v)));
            var ti = Assert.Single(devices[2].SumDevice.summ_parameters.index_Sequence_internal_parameters);
            Assert.Equal((1, 0.5f), ((int)ti.float_group, ti.float_koeff));
            Assert.Equal(new ushort[] { 5, 6 }, ti.Adr_element);
            // A logic DO record keeps one heap address in its TS polling field; its counts follow.
            Assert.Equal((100, 5), (devices[3].LogicDODeviceIntrnlTsFromTU.time_of_set_ts.Single(), (int)devices[3].num_TI));

            var ld = Assert.Single(read.Iec61850.Model.Ld_Settings);
            Assert.Equal("LD0", ld.Name);
            var readLln0 = Assert.IsType<TIec61850ModelLN_LLN0_Settings>(ld.ListLn[0]);
            var readGgio = Assert.IsType<TIec61850ModelLN_GGIO_Settings>(ld.ListLn[1]);
            Assert.Equal((1, "Bay", 1u), ((int)readGgio.LN_Index, readGgio.Prefix, readGgio.IndParameters));
            Assert.Equal(new byte[] { 1, 0, 0, 0 }, ((TIec61850ModelCDC_NodeDA)readLln0.Diag.Nodes.First(n => n.Name == "ctlModel")).Value.Value);
            var stVal = (TIec61850ModelCDC_NodeDA)readGgio.Ind[0].Nodes.First(n => n.Name == "stVal");
            Assert.Equal(((int)MappingValueTypeEnum.ValueRef, 7), ((int)stVal.Settings.Source, (int)stVal.Value.Index));
        }

        // A V17 ModbusNew device with more than 128 requests and an IEC101New
        // device with 256 address pools are written: the header counts agree with the records
        // written (128 and 255), so the read gives those records and no more.
        [Fact]
        public void Heap_counts_of_ModbusNew_and_Iec101New_match_their_records()
        {
            var driver = Encm3V5Driver.GetDriver(Encm3V5Version.V17);
            var model = driver.CreateSettingsInitializer().Init();
            model.deviceInfo = new DeviceInfo(model.deviceInfo.version, DevicesHelper.DeviceID_Encm3V6);
            model.heading_devices.Add(new Theading_device { type_device = 35, ModbusNewDevice = new TModbComp_zapros
            {
                modbComp_zapros = Enumerable.Range(0, 130).Select(i => new Tmodbus_composit { num_TCTI_in_zapros = 1, starting_address = (ushort)i }).ToList(),
            } });
            var iec101 = new Theading_device { type_device = 0, Iec101NewDevice = new TIec101NewDevice
            {
                DI = new T101_adressing { address_pools = Enumerable.Range(0, 256).Select(i => new T101_address_pool { num_TCTI = 1, starting_address = (ushort)i }).ToList() },
            } };
            iec101.password = new System.Collections.ObjectModel.ObservableCollection<byte>(new byte[] { 0x74, 0xB2 });
            model.heading_devices.Add(iec101);

            var read = (Encm3V5Model)driver.GetDeviceModel(driver.CreateSettingsSerializer().Serialize(model));

            var requests = read.heading_devices.Single(d => d.type_device == 35).ModbusNewDevice.modbComp_zapros;
            Assert.Equal(Enumerable.Range(0, 128), requests.Select(r => (int)r.starting_address));
            var pools = read.heading_devices.Single(d => d.Iec101NewDevice?.DI?.address_pools.Count > 0).Iec101NewDevice.DI.address_pools;
            Assert.Equal(Enumerable.Range(0, 255), pools.Select(p => (int)p.starting_address));
        }

        // The histogram's value array is published under its attribute name, hstVal.
        [Fact]
        public void Hst_value_array_is_named_hstVal()
        {
            var hst = new TIec61850ModelCDC_HST_Settings(new Encm3V5Model());
            Assert.Same(hst.hstVal, hst.Nodes.Single(n => n.Name == "hstVal"));
        }

        private class V13SumTi : Encm3V5v13Serializer
        {
            public List<byte> Repack(params byte[] heap)
            {
                _model = new Encm3V5Model { heap = heap.ToList() };
                var sum = new Tsumm_parameters();
                UnPackDeviceSumInternalTiSettings(sum, 0);
                return PackDeviceSumInternalTiSetting(sum.index_Sequence_internal_parameters.Single());
            }
        }

        // A V13 summed TI record of a type other than 7 or 16 (here 5) is read as type 7, its
        // coefficient and two addresses, and written back with them.
        [Fact]
        public void V13_sum_ti_of_another_type_repacks_its_coefficient_and_addresses()
        {
            var bytes = new V13SumTi().Repack(0x05, 0x64, 2, 5, 3, 0, 0, 0, 10, 0, 11, 0);
            Assert.Equal(new byte[] { 0x05, 0x64, 2, 7, 3, 0, 0, 0, 10, 0, 11, 0 }, bytes);
        }

        // GPRS start-up commands. With new settings (no answers) adding a socket rule adds
        // nothing; removing an answer moves the rules of every command, also of one that no state
        // uses, to the replacement answer, so the answer number written stays valid.
        [Fact]
        public void Gprs_answer_edits_keep_socket_rules_on_listed_answers()
        {
            var gprs = new Vm.Gprs { modem = new Vm.GprsModem(null) };
            gprs.commands = new Vm.GprsCommands(gprs) { States = new Vm.GprsStates() };
            var command = new Vm.GprsCommand(gprs);
            gprs.commands.Commands.Add(command);
            command.AddStateSocket.Execute(null);
            Assert.Empty(command.SocketNextStates);

            var ok = new Vm.GprsAnswer("OK");
            var error = new Vm.GprsAnswer("ERROR");
            gprs.commands.Answers.Add(ok);
            gprs.commands.Answers.Add(error);
            command.AddStateSocket.Execute(null);
            command.SocketNextStates[0].Answer = error;
            gprs.commands.RemoveAnswer.Execute(error);
            Assert.Same(ok, command.SocketNextStates.Single().Answer);
        }
    }
}
