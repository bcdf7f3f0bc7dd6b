using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using TSnmpDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TSnmpDevice;
using TModbComp_zapros = PeldeZa.Devices.Encs.Encs3mV2.Model.TModbComp_zapros;
using Tmodbus_composit = PeldeZa.Devices.Encs.Encs3mV2.Model.Tmodbus_composit;
using TIec101NewDevice = PeldeZa.Devices.Encs.Encs3mV2.Model.TIec101NewDevice;
using T101_adressing = PeldeZa.Devices.Encs.Encs3mV2.Model.T101_adressing;
using T101_address_pool = PeldeZa.Devices.Encs.Encs3mV2.Model.T101_address_pool;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// The device settings V11 keeps in the settings heap: IEC 61850 clients (type 31), summation
    /// devices (type 25), logic devices (type 33), the new Modbus (type 39), IEC 101 with the new
    /// addressing (type 0 with the password 't', 0xB2), SNMP (type 38), and the device
    /// descriptions after them.
    ///
    /// A device entry keeps the heap address (4-byte units) of its structure in one of its
    /// start-address fields; UnPackDevice* only reads that field, the structures are parsed from
    /// _model.heap by UnPackHeap*. A structure starts with 0x6405, a count byte and its kind
    /// (EncsHeapStructHeaderType); the kinds are a chosen numbering (see that enum).
    /// </summary>
    public partial class Encs3mEXV11Serializer
    {
        private const ushort DeviceHeapSignature = 0x6405;

        #region Heap helpers

        /// <summary>
        /// A reader positioned after the header of the structure at a heap address, or null when
        /// there is no structure of that kind there.
        /// </summary>
        public virtual ByteReader GetHeapStructureReader(ushort heapAddress, EncsHeapStructHeaderType kind, out byte count, out int start)
        {
            count = 0;
            start = heapAddress * 4;
            if (_model.heap == null || start + 4 > _model.heap.Count) return null;
            var reader = new ByteReader(_model.heap.Skip(start).ToArray());
            if (reader.ReadUInt16() != DeviceHeapSignature) return null;
            count = reader.ReadByte();
            return reader.ReadByte() == (byte)kind ? reader : null;
        }

        /// <summary>
        /// Marks the end of a structure read with GetHeapStructureReader, so that the device
        /// descriptions after the structures are found.
        /// </summary>
        public virtual void EndHeapStructure(ByteReader reader, int start)
        {
            RefreshHeapOffsetFour(start + (int)reader.BaseStream.Position);
        }

        /// <summary>
        /// Adds a structure (signature, count, kind, data) and returns its heap address.
        /// </summary>
        public virtual ushort AddHeapStructure(EncsHeapStructHeaderType kind, byte count, List<byte> data)
        {
            var structure = new HeapStructureLite();
            structure.data.AddRange(BitConverter.GetBytes(DeviceHeapSignature));
            structure.data.Add(count);
            structure.data.Add((byte)kind);
            structure.data.AddRange(data);
            return _heapClass.AddHeap(structure);
        }

        /// <summary>
        /// A string of the device heap by its address in 4-byte units.
        /// </summary>
        public virtual string UnPackHeapString(ushort heapAddress)
        {
            return UnPackHeapGooseString((ushort)(heapAddress * 4));
        }

        /// <summary>
        /// The descriptions follow the last structure (the pack side appends them in
        /// PackHeapDeviceDescriptions).
        /// </summary>
        public virtual void UnPackHeapStringsDevicesDescription()
        {
            UnPackHeapDeviceDescriptions();
        }

        private List<Theading_device> DevicesOfType(ViewModel.TypePollingDeviceEnum type)
        {
            return _model.heading_devices.Where(d => d.type_device == (byte)type).ToList();
        }

        #endregion

        #region Device entry fields

        public virtual void UnPackDeviceIec61850Client(Theading_device device)
        {
            device.Iec61850Client ??= new TIec61850Settings_Client();
            device.TC_start_adr = _reader.ReadUInt16();
            device.Iec61850Client.heapIndex = device.TC_start_adr;
        }

        public virtual void UnPackDeviceSumInternalTs(Theading_device device)
        {
            device.SumDevice ??= new TSumInternalDevice();
            device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceSumInternalTi(Theading_device device)
        {
            device.SumDevice ??= new TSumInternalDevice();
            device.TI_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceLogicDOLogicTuTs(Theading_device device)
        {
            device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// The TS set by TU live at the TS-of-polling address, which the caller reads right after
        /// this; nothing is read here.
        /// </summary>
        public virtual void UnPackDeviceLogicDOTuTs(Theading_device device)
        {
            device.LogicDODeviceIntrnlTsFromTU ??= new Tintrnl_TC_fromTU { time_of_set_ts = new List<ushort>() };
        }

        public virtual void UnPackDeviceLogicDOTiTs(Theading_device device)
        {
            device.TI_start_adr = _reader.ReadUInt16();
        }

        #endregion

        #region Summation devices

        /// <summary>
        /// A summed TS (kind SumInternalTsSetting, count = inputs): init, input inversion, action,
        /// output inversion, TS-of-polling source, action time, then the input addresses.
        /// </summary>
        public virtual TSequence_internal_TC UnPackDeviceSumInternalTsSetting(ushort heapAddress)
        {
            var reader = GetHeapStructureReader(heapAddress, EncsHeapStructHeaderType.SumInternalTsSetting, out byte count, out int start);
            if (reader == null) return null;
            var ts = new TSequence_internal_TC();
            ts.num_internal_TC = count;
            ts.init_TC = reader.ReadByte();
            ts.invert_input_TC = reader.ReadByte();
            ts.deistvie = reader.ReadByte();
            ts.invert_output_TC = reader.ReadByte();
            ts.get_TC_from_TC_oprosa = reader.ReadByte();
            ts.time_deistvie = reader.ReadByte();
            ts.Adr_element = new List<ushort>();
            for (int i = 0; i < count; i++)
            {
                ts.Adr_element.Add(reader.ReadUInt16());
            }
            EndHeapStructure(reader, start);
            return ts;
        }

        public virtual ushort PackDeviceSumInternalTsSetting(TSequence_internal_TC ts)
        {
            var addresses = (ts.Adr_element ?? new List<ushort>()).Take(byte.MaxValue).ToList();
            var data = new List<byte> { ts.init_TC, ts.invert_input_TC, ts.deistvie, ts.invert_output_TC, ts.get_TC_from_TC_oprosa, ts.time_deistvie };
            foreach (var address in addresses)
            {
                data.AddRange(BitConverter.GetBytes(address));
            }
            return AddHeapStructure(EncsHeapStructHeaderType.SumInternalTsSetting, (byte)addresses.Count, data);
        }

        /// <summary>
        /// A table of heap addresses, one per summed TS (at the TS start address) or per summed TI
        /// (at the TI start address).
        /// </summary>
        public virtual List<ushort> UnPackDeviceSumInternalTable(ushort heapAddress, EncsHeapStructHeaderType kind)
        {
            var addresses = new List<ushort>();
            var reader = GetHeapStructureReader(heapAddress, kind, out byte count, out int start);
            if (reader == null) return addresses;
            for (int i = 0; i < count; i++)
            {
                addresses.Add(reader.ReadUInt16());
            }
            EndHeapStructure(reader, start);
            return addresses;
        }

        public virtual void UnPackHeapSumInternalDevices()
        {
            foreach (var device in DevicesOfType(ViewModel.TypePollingDeviceEnum.SumInternal))
            {
                device.SumDevice = new TSumInternalDevice { summ_TC = new Tsumm_TC(), summ_parameters = new Tsumm_parameters() };
                foreach (var address in UnPackDeviceSumInternalTable(device.TC_start_adr, EncsHeapStructHeaderType.SumInternalTsSettings))
                {
                    var ts = UnPackDeviceSumInternalTsSetting(address);
                    if (ts != null) device.SumDevice.summ_TC.index_Sequence_internal_TC.Add(ts);
                }
                device.SumDevice.summ_TC.num_summ_TC = (byte)device.SumDevice.summ_TC.index_Sequence_internal_TC.Count;
                foreach (var address in UnPackDeviceSumInternalTable(device.TI_start_adr, EncsHeapStructHeaderType.SumInternalTiSettings))
                {
                    UnPackDeviceSumInternalTiSettings(device.SumDevice.summ_parameters, address);
                }
                device.SumDevice.summ_parameters.num_summ_parameters = (byte)device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Count;
            }
        }

        public virtual void PackDeviceSumInternalTs(Theading_device device)
        {
            var list = device.SumDevice?.summ_TC?.index_Sequence_internal_TC;
            if (list != null)
            {
                var data = new List<byte>();
                foreach (var ts in list.Take(byte.MaxValue))
                {
                    data.AddRange(BitConverter.GetBytes(PackDeviceSumInternalTsSetting(ts)));
                }
                device.TC_start_adr = AddHeapStructure(EncsHeapStructHeaderType.SumInternalTsSettings, (byte)(data.Count / 2), data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual void PackDeviceSumInternalTi(Theading_device device)
        {
            var list = device.SumDevice?.summ_parameters?.index_Sequence_internal_parameters;
            if (list != null)
            {
                var data = new List<byte>();
                foreach (var parameter in list.Take(byte.MaxValue))
                {
                    // PackDeviceSumInternalTiSetting writes the whole structure, header included.
                    var structure = new HeapStructureLite();
                    structure.data.AddRange(PackDeviceSumInternalTiSetting(parameter));
                    data.AddRange(BitConverter.GetBytes(_heapClass.AddHeap(structure)));
                }
                device.TI_start_adr = AddHeapStructure(EncsHeapStructHeaderType.SumInternalTiSettings, (byte)(data.Count / 2), data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        #endregion

        #region Logic devices

        // The three structures carry their own header fields in the model (zagolovok = 0x6405,
        // count, identifikator = kind): the TU starters (TS start address), the TS set from TI
        // thresholds (TI start address), the TS set by TU with their times (TS-of-polling start
        // address).

        public virtual void UnPackHeapLogicalDODevices()
        {
            foreach (var device in DevicesOfType(ViewModel.TypePollingDeviceEnum.LogicDO))
            {
                var reader = GetHeapStructureReader(device.TC_start_adr, EncsHeapStructHeaderType.LogicDO_StarterTu, out byte count, out int start);
                if (reader != null)
                {
                    var starter = new Tintrnl_starterTU { zagolovok = DeviceHeapSignature, num_summ_TC = count, identifikator = (byte)EncsHeapStructHeaderType.LogicDO_StarterTu, starterTU = new List<TstarterTU>() };
                    for (int i = 0; i < count; i++)
                    {
                        var words = Enumerable.Range(0, 16).Select(x => reader.ReadUInt16()).ToArray();
                        starter.starterTU.Add(new TstarterTU
                        {
                            out_adr_TCdevice = words[0], invert_TCdevice = words[1], out_adr_TCmust_be = words[2], invert_TCmust_be = words[3],
                            adr_TU_on = words[4], ignore_TUon = words[5], use_reserv_table_TUon = words[6], use_table_TUon_TABLEoff = words[7],
                            invert_TUon = words[8], use_ustavka_when_TUon = words[9], adr_TU_off = words[10], ignore_TUoff = words[11],
                            use_reserv_table_TUoff = words[12], use_table_TUoff_TABLEon = words[13], invert_TUoff = words[14], use_ustavka_when_TUoff = words[15]
                        });
                    }
                    EndHeapStructure(reader, start);
                    device.LogicDODeviceIntrnlStarterTU = starter;
                }

                reader = GetHeapStructureReader(device.TI_start_adr, EncsHeapStructHeaderType.LogicDO_TiFromTu, out count, out start);
                if (reader != null)
                {
                    var fromTi = new Tintrnl_TI_fromTU { zagolovok = DeviceHeapSignature, num_TI_TC = count, identifikator = (byte)EncsHeapStructHeaderType.LogicDO_TiFromTu, SPConfig = new List<TSPConfig>() };
                    for (int i = 0; i < count; i++)
                    {
                        fromTi.SPConfig.Add(new TSPConfig
                        {
                            out_adr = reader.ReadUInt16(), module = reader.ReadByte(), float_group = reader.ReadByte(), sign = reader.ReadByte(), mode = reader.ReadByte(),
                            thershold_hi = reader.ReadSingle(), thershold = reader.ReadSingle(), histeresis = reader.ReadSingle()
                        });
                    }
                    EndHeapStructure(reader, start);
                    device.LogicDODeviceIntrnlTiFromTU = fromTi;
                }

                reader = GetHeapStructureReader(device.TCoprosa_start_adr, EncsHeapStructHeaderType.LogicDO_TsFromTu, out count, out start);
                if (reader != null)
                {
                    var fromTu = new Tintrnl_TC_fromTU { zagolovok = DeviceHeapSignature, num_TU_TC = count, identifikator = (byte)EncsHeapStructHeaderType.LogicDO_TsFromTu, time_of_set_ts = new List<ushort>() };
                    for (int i = 0; i < count; i++)
                    {
                        fromTu.time_of_set_ts.Add(reader.ReadUInt16());
                    }
                    EndHeapStructure(reader, start);
                    device.LogicDODeviceIntrnlTsFromTU = fromTu;
                }
            }
        }

        public virtual void PackDeviceLogicDOLogicTuTs(Theading_device device)
        {
            var starter = device.LogicDODeviceIntrnlStarterTU;
            if (starter?.starterTU != null)
            {
                var items = starter.starterTU.Take(byte.MaxValue).ToList();
                var data = new List<byte>();
                foreach (var s in items)
                {
                    foreach (var value in new[] { s.out_adr_TCdevice, s.invert_TCdevice, s.out_adr_TCmust_be, s.invert_TCmust_be, s.adr_TU_on, s.ignore_TUon, s.use_reserv_table_TUon, s.use_table_TUon_TABLEoff,
                        s.invert_TUon, s.use_ustavka_when_TUon, s.adr_TU_off, s.ignore_TUoff, s.use_reserv_table_TUoff, s.use_table_TUoff_TABLEon, s.invert_TUoff, s.use_ustavka_when_TUoff })
                    {
                        data.AddRange(BitConverter.GetBytes(value));
                    }
                }
                device.TC_start_adr = AddHeapStructure(EncsHeapStructHeaderType.LogicDO_StarterTu, (byte)items.Count, data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual void PackDeviceLogicDOTiTs(Theading_device device)
        {
            var fromTi = device.LogicDODeviceIntrnlTiFromTU;
            if (fromTi?.SPConfig != null)
            {
                var items = fromTi.SPConfig.Take(byte.MaxValue).ToList();
                var data = new List<byte>();
                foreach (var sp in items)
                {
                    data.AddRange(BitConverter.GetBytes(sp.out_adr));
                    data.AddRange(new[] { sp.module, sp.float_group, sp.sign, sp.mode });
                    data.AddRange(BitConverter.GetBytes(sp.thershold_hi));
                    data.AddRange(BitConverter.GetBytes(sp.thershold));
                    data.AddRange(BitConverter.GetBytes(sp.histeresis));
                }
                device.TI_start_adr = AddHeapStructure(EncsHeapStructHeaderType.LogicDO_TiFromTu, (byte)items.Count, data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        public virtual void PackDeviceLogicDOTuTs(Theading_device device)
        {
            var fromTu = device.LogicDODeviceIntrnlTsFromTU;
            if (fromTu?.time_of_set_ts != null)
            {
                var items = fromTu.time_of_set_ts.Take(byte.MaxValue).ToList();
                var data = new List<byte>();
                foreach (var time in items)
                {
                    data.AddRange(BitConverter.GetBytes(time));
                }
                device.TCoprosa_start_adr = AddHeapStructure(EncsHeapStructHeaderType.LogicDO_TsFromTu, (byte)items.Count, data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        #endregion

        #region SNMP, Modbus, IEC 101 with the new addressing

        /// <summary>
        /// The SNMP TI (TI start address): one 16-bit value each.
        /// </summary>
        public virtual void UnPackHeapSnmpDevices()
        {
            foreach (var device in DevicesOfType(ViewModel.TypePollingDeviceEnum.Snmp))
            {
                var reader = GetHeapStructureReader(device.TI_start_adr, EncsHeapStructHeaderType.SnmpTi, out byte count, out int start);
                if (reader == null) continue;
                device.SnmpDevice = new TSnmpDevice { num_TI = count, array = new List<ushort>() };
                for (int i = 0; i < count; i++)
                {
                    device.SnmpDevice.array.Add(reader.ReadUInt16());
                }
                EndHeapStructure(reader, start);
            }
        }

        public virtual void PackDeviceSnmpTi(Theading_device device)
        {
            if (device.SnmpDevice != null)
            {
                var data = new List<byte>();
                for (int i = 0; i < device.SnmpDevice.num_TI; i++)
                {
                    data.AddRange(BitConverter.GetBytes(i < device.SnmpDevice.array?.Count ? device.SnmpDevice.array[i] : (ushort)0));
                }
                device.TI_start_adr = AddHeapStructure(EncsHeapStructHeaderType.SnmpTi, device.SnmpDevice.num_TI, data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// The Modbus requests (TS-of-polling start address), 10 bytes each: parameters count, TI
        /// function, TS function, two registers per TI, register order, byte order, TS or TI
        /// request, a reserved byte, start address.
        /// </summary>
        public virtual void UnPackHeapModbusNewDevices()
        {
            foreach (var device in DevicesOfType(ViewModel.TypePollingDeviceEnum.ModbusNew))
            {
                var reader = GetHeapStructureReader(device.TCoprosa_start_adr, EncsHeapStructHeaderType.ModbusNew, out byte count, out int start);
                if (reader == null) continue;
                device.ModbusNewDevice = new TModbComp_zapros { modbComp_zapros = new List<Tmodbus_composit>() };
                for (int i = 0; i < count; i++)
                {
                    var request = new Tmodbus_composit
                    {
                        num_TCTI_in_zapros = reader.ReadByte(), funcTI_3_4 = reader.ReadByte(), funcTC_1234 = reader.ReadByte(), two_register_on_TI = reader.ReadByte(),
                        sequence_of_register = reader.ReadByte(), sequence_of_byte_in_reg = reader.ReadByte(), select_TC0_or_TI1_zapros = reader.ReadByte()
                    };
                    reader.ReadByte();
                    request.starting_address = reader.ReadUInt16();
                    device.ModbusNewDevice.modbComp_zapros.Add(request);
                }
                EndHeapStructure(reader, start);
            }
        }

        public virtual void PackDeviceModbusNew(Theading_device device)
        {
            if (device.ModbusNewDevice?.modbComp_zapros != null)
            {
                var requests = device.ModbusNewDevice.modbComp_zapros.Take(byte.MaxValue).ToList();
                var data = new List<byte>();
                foreach (var r in requests)
                {
                    data.AddRange(new[] { r.num_TCTI_in_zapros, r.funcTI_3_4, r.funcTC_1234, r.two_register_on_TI, r.sequence_of_register, r.sequence_of_byte_in_reg, r.select_TC0_or_TI1_zapros, (byte)0 });
                    data.AddRange(BitConverter.GetBytes(r.starting_address));
                }
                device.TCoprosa_start_adr = AddHeapStructure(EncsHeapStructHeaderType.ModbusNew, (byte)requests.Count, data);
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        /// <summary>
        /// An IEC 101 device with the new addressing: type 0 and a password starting with 116,
        /// 178 (the test PackDeviceParametersStartAndCountAddress uses).
        /// </summary>
        public virtual bool IsIec101New(Theading_device device)
        {
            return device.type_device == 0 && device.password?.Count >= 2 && device.password[0] == 116 && device.password[1] == 178;
        }

        /// <summary>
        /// Address pools: count and start address (16 bits each) per pool.
        /// </summary>
        public virtual T101_adressing UnPackHeapIec101NewAddressing(ushort heapAddress, EncsHeapStructHeaderType kind)
        {
            var reader = GetHeapStructureReader(heapAddress, kind, out byte count, out int start);
            if (reader == null) return null;
            var addressing = new T101_adressing { address_pools = new List<T101_address_pool>() };
            for (int i = 0; i < count; i++)
            {
                addressing.address_pools.Add(new T101_address_pool { num_TCTI = reader.ReadUInt16(), starting_address = reader.ReadUInt16() });
            }
            EndHeapStructure(reader, start);
            return addressing;
        }

        public virtual void UnPackHeapIec101NewDevices()
        {
            foreach (var device in _model.heading_devices.Where(IsIec101New))
            {
                device.Iec101NewDevice = new TIec101NewDevice
                {
                    DI = UnPackHeapIec101NewAddressing(device.TC_start_adr, EncsHeapStructHeaderType.Iec101New_DI),
                    DIstate = UnPackHeapIec101NewAddressing(device.TCoprosa_start_adr, EncsHeapStructHeaderType.Iec101New_DIpoll),
                    AI = UnPackHeapIec101NewAddressing(device.TI_start_adr, EncsHeapStructHeaderType.Iec101New_AI)
                };
            }
        }

        public virtual ushort PackIec101NewAddressing(T101_adressing addressing, EncsHeapStructHeaderType kind, ushort address)
        {
            if (addressing?.address_pools == null) return address;
            var pools = addressing.address_pools.Take(byte.MaxValue).ToList();
            var data = new List<byte>();
            foreach (var pool in pools)
            {
                data.AddRange(BitConverter.GetBytes(pool.num_TCTI));
                data.AddRange(BitConverter.GetBytes(pool.starting_address));
            }
            return AddHeapStructure(kind, (byte)pools.Count, data);
        }

        public virtual void PackDevice_Iec101New_DI(Theading_device device)
        {
            device.TC_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.DI, EncsHeapStructHeaderType.Iec101New_DI, device.TC_start_adr);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual void PackDevice_Iec101New_DIpoll(Theading_device device)
        {
            device.TCoprosa_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.DIstate, EncsHeapStructHeaderType.Iec101New_DIpoll, device.TCoprosa_start_adr);
            _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
        }

        public virtual void PackDevice_Iec101New_AI(Theading_device device)
        {
            device.TI_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.AI, EncsHeapStructHeaderType.Iec101New_AI, device.TI_start_adr);
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        #endregion

        #region IEC 61850 clients

        // The client structure (TS start address, count = controls): the MMS addressing
        // (P, S, T selectors, AP title as a heap string, AE qualifier), the report count and a
        // reserved byte, each report with its own mapping, the mapping shared by the reports
        // (V17 parsers), then the controls.

        public virtual void UnPackHeapIec61850Clients()
        {
            foreach (var device in DevicesOfType(ViewModel.TypePollingDeviceEnum.Iec61850))
            {
                var reader = GetHeapStructureReader(device.TC_start_adr, EncsHeapStructHeaderType.Iec61850Client, out byte controls, out int start);
                if (reader == null) continue;
                var client = new TIec61850Settings_Client { heapIndex = device.TC_start_adr };
                client.Mms = new TIec61850SettingsMms
                {
                    P_Selector = reader.ReadUInt32(),
                    S_Selector = reader.ReadUInt16(),
                    T_Selector = reader.ReadUInt16(),
                    AP_Title = UnPackHeapString(reader.ReadUInt16()),
                    AE_Qualifer = reader.ReadUInt16()
                };
                int reports = reader.ReadByte();
                reader.ReadByte();
                client.Reports = new List<TIec61850SettingsClient_Report>();
                for (int i = 0; i < reports; i++)
                {
                    client.Reports.Add(UnPackIec61850ClientReport(reader));
                }
                client.Report = client.Reports.FirstOrDefault() ?? new TIec61850SettingsClient_Report();
                client.ReportsMapping = new TIec61850SettingsClient_ReportMapping
                {
                    ParametersDI = UnPackIec61850ClientMapping(reader),
                    ParametersAI = UnPackIec61850ClientMapping(reader)
                };
                client.Controls = new List<TIec61850Settings_ClientControl>();
                for (int i = 0; i < controls; i++)
                {
                    var control = new TIec61850Settings_ClientControl();
                    UnPackIec61850ClientControl(reader, control);
                    client.Controls.Add(control);
                }
                EndHeapStructure(reader, start);
                device.Iec61850Client = client;
            }
        }

        /// <summary>
        /// A report: flags (enabled, buffered), the written parameters, LD, name, RptID and data
        /// set as heap strings, OptFlds (16 bits), TrgOps, a reserved byte, ConfRev, BufTm,
        /// IntgPd, its DI and AI mapping.
        /// </summary>
        public virtual TIec61850SettingsClient_Report UnPackIec61850ClientReport(ByteReader reader)
        {
            var report = new TIec61850SettingsClient_Report();
            byte flags = reader.ReadByte();
            report.IsEnabled = (flags & 0x1) != 0;
            report.IsBuffered = (flags >> 1 & 0x1) != 0;
            byte write = reader.ReadByte();
            report.Parameters = new TIec61850SettingsReport_WriteParameters
            {
                ReportId = (write & 0x1) != 0, DatSet = (write >> 1 & 0x1) != 0, OptFlds = (write >> 2 & 0x1) != 0,
                BufTm = (write >> 3 & 0x1) != 0, TrgOps = (write >> 4 & 0x1) != 0, IntgPd = (write >> 5 & 0x1) != 0
            };
            report.LogicalDeviceName = UnPackHeapString(reader.ReadUInt16());
            report.Name = UnPackHeapString(reader.ReadUInt16());
            report.ReportId = UnPackHeapString(reader.ReadUInt16());
            report.DataSet = UnPackHeapString(reader.ReadUInt16());
            ushort optFlds = reader.ReadUInt16();
            report.OptFlds = new TIec61850SettingsReport_OptFlds
            {
                segmentation = (optFlds & 0x1) != 0, conf_revision = (optFlds >> 1 & 0x1) != 0, entryID = (optFlds >> 2 & 0x1) != 0,
                buffer_overflow = (optFlds >> 3 & 0x1) != 0, data_reference = (optFlds >> 4 & 0x1) != 0, data_set_name = (optFlds >> 5 & 0x1) != 0,
                reason_for_inclusion = (optFlds >> 6 & 0x1) != 0, report_time_stamp = (optFlds >> 7 & 0x1) != 0, sequence_number = (optFlds >> 8 & 0x1) != 0
            };
            byte trgOps = reader.ReadByte();
            report.TrgOps = new TIec61850SettingsReport_TrgOps
            {
                general_interrogation = (trgOps & 0x1) != 0, integrity = (trgOps >> 1 & 0x1) != 0, data_update = (trgOps >> 2 & 0x1) != 0,
                quality_change = (trgOps >> 3 & 0x1) != 0, data_change = (trgOps >> 4 & 0x1) != 0
            };
            reader.ReadByte();
            report.ConfRev = reader.ReadUInt32();
            report.BufTm = reader.ReadUInt32();
            report.IntgPd = reader.ReadUInt32();
            report.Mapping = new TIec61850SettingsClient_ReportMapping
            {
                ParametersDI = UnPackIec61850ClientMapping(reader),
                ParametersAI = UnPackIec61850ClientMapping(reader)
            };
            return report;
        }

        public virtual List<byte> PackIec61850ClientReport(TIec61850SettingsClient_Report report)
        {
            var data = new List<byte>();
            data.Add((byte)((report.IsEnabled ? 1 : 0) + (report.IsBuffered ? 2 : 0)));
            var writeParameters = report.Parameters ?? new TIec61850SettingsReport_WriteParameters();
            var write = new[] { writeParameters.ReportId, writeParameters.DatSet, writeParameters.OptFlds, writeParameters.BufTm, writeParameters.TrgOps, writeParameters.IntgPd };
            data.Add((byte)write.Select((bit, i) => bit ? 1 << i : 0).Sum());
            foreach (var text in new[] { report.LogicalDeviceName, report.Name, report.ReportId, report.DataSet })
            {
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(text)));
            }
            var optFldsSettings = report.OptFlds ?? new TIec61850SettingsReport_OptFlds();
            var optFlds = new[] { optFldsSettings.segmentation, optFldsSettings.conf_revision, optFldsSettings.entryID, optFldsSettings.buffer_overflow, optFldsSettings.data_reference, optFldsSettings.data_set_name, optFldsSettings.reason_for_inclusion, optFldsSettings.report_time_stamp, optFldsSettings.sequence_number };
            data.AddRange(BitConverter.GetBytes((ushort)optFlds.Select((bit, i) => bit ? 1 << i : 0).Sum()));
            var trgOpsSettings = report.TrgOps ?? new TIec61850SettingsReport_TrgOps();
            var trgOps = new[] { trgOpsSettings.general_interrogation, trgOpsSettings.integrity, trgOpsSettings.data_update, trgOpsSettings.quality_change, trgOpsSettings.data_change };
            data.Add((byte)trgOps.Select((bit, i) => bit ? 1 << i : 0).Sum());
            data.Add(0);
            data.AddRange(BitConverter.GetBytes(report.ConfRev));
            data.AddRange(BitConverter.GetBytes(report.BufTm));
            data.AddRange(BitConverter.GetBytes(report.IntgPd));
            data.AddRange(PackIec61850ClientMapping(report.Mapping?.ParametersDI));
            data.AddRange(PackIec61850ClientMapping(report.Mapping?.ParametersAI));
            return data;
        }

        /// <summary>
        /// A mapping list: count (16 bits), then per parameter its value, quality and time paths
        /// (heap strings), value type, the three nesting levels, index, the three nesting index
        /// lists (count and bytes).
        /// </summary>
        public virtual List<TIec61850SettingsClient_ReportMappingParameter> UnPackIec61850ClientMapping(ByteReader reader)
        {
            var parameters = new List<TIec61850SettingsClient_ReportMappingParameter>();
            int count = reader.ReadUInt16();
            for (int i = 0; i < count; i++)
            {
                var parameter = new TIec61850SettingsClient_ReportMappingParameter();
                parameter.ValuePath = UnPackHeapString(reader.ReadUInt16());
                parameter.QualityPath = UnPackHeapString(reader.ReadUInt16());
                parameter.TimePath = UnPackHeapString(reader.ReadUInt16());
                parameter.ValueType = reader.ReadByte();
                parameter.ValueNestingLevel = reader.ReadByte();
                parameter.QualityNestingLevel = reader.ReadByte();
                parameter.TimeNestingLevel = reader.ReadByte();
                parameter.Index = reader.ReadUInt16();
                parameter.ValueNestingIndexes = reader.ReadBytes(reader.ReadByte()).ToList();
                parameter.QualityNestingIndexes = reader.ReadBytes(reader.ReadByte()).ToList();
                parameter.TimeNestingIndexes = reader.ReadBytes(reader.ReadByte()).ToList();
                parameters.Add(parameter);
            }
            return parameters;
        }

        public virtual List<byte> PackIec61850ClientMapping(List<TIec61850SettingsClient_ReportMappingParameter> parameters)
        {
            parameters ??= new List<TIec61850SettingsClient_ReportMappingParameter>();
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes((ushort)Math.Min(parameters.Count, ushort.MaxValue)));
            foreach (var parameter in parameters.Take(ushort.MaxValue))
            {
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(parameter.ValuePath)));
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(parameter.QualityPath)));
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(parameter.TimePath)));
                data.AddRange(new[] { parameter.ValueType, parameter.ValueNestingLevel, parameter.QualityNestingLevel, parameter.TimeNestingLevel });
                data.AddRange(BitConverter.GetBytes(parameter.Index));
                foreach (var indexes in new[] { parameter.ValueNestingIndexes, parameter.QualityNestingIndexes, parameter.TimeNestingIndexes })
                {
                    var list = (indexes ?? new List<byte>()).Take(byte.MaxValue).ToList();
                    data.Add((byte)list.Count);
                    data.AddRange(list);
                }
            }
            return data;
        }

        public virtual void PackDeviceIec61850Client(Theading_device device)
        {
            var client = device.Iec61850Client;
            if (client != null)
            {
                var data = new List<byte>();
                var mms = client.Mms ?? new TIec61850SettingsMms();
                data.AddRange(BitConverter.GetBytes(mms.P_Selector));
                data.AddRange(BitConverter.GetBytes(mms.S_Selector));
                data.AddRange(BitConverter.GetBytes(mms.T_Selector));
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(mms.AP_Title)));
                data.AddRange(BitConverter.GetBytes(mms.AE_Qualifer));
                // The V04 parsers fill Report, the V17 parsers Reports and ReportsMapping.
                var reports = client.Reports?.Count > 0
                    ? client.Reports.Take(byte.MaxValue).ToList()
                    : client.Report != null ? new List<TIec61850SettingsClient_Report> { client.Report } : new List<TIec61850SettingsClient_Report>();
                data.Add((byte)reports.Count);
                data.Add(0);
                foreach (var report in reports)
                {
                    data.AddRange(PackIec61850ClientReport(report));
                }
                data.AddRange(PackIec61850ClientMapping(client.ReportsMapping?.ParametersDI));
                data.AddRange(PackIec61850ClientMapping(client.ReportsMapping?.ParametersAI));
                var controls = (client.Controls ?? new List<TIec61850Settings_ClientControl>()).Take(byte.MaxValue).ToList();
                foreach (var control in controls)
                {
                    data.AddRange(PackIec61850Client_Control(control));
                }
                device.TC_start_adr = AddHeapStructure(EncsHeapStructHeaderType.Iec61850Client, (byte)controls.Count, data);
                client.heapIndex = device.TC_start_adr;
            }
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        #endregion
    }
}
