using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

/// <summary>
/// The V3 layout of versions 27 and 28: the lists of version 29 without the two SNMP community
/// blocks and the SPODES heap settings that V29 adds (V29's HeapOffset, 177396, lies the blocks'
/// 40 bytes past V27's 177356). Beyond the version-16 sections: NAT, RSTP, PTP, SNMP ports, TU
/// channel masks, the device TCP keep-alive, the device heap at HeapOffset and the device settings
/// kept in it, then the IEC 61850 part. Every number is little-endian; a device-heap structure
/// starts with the tag 0x6405, a count byte and its kind (HeapStructureDescriptionList), and a
/// device entry keeps its heap address (in 4-byte units) in one of its start-address fields.
/// </summary>
public partial class Encs3mV3V27Serializer
{
    #region Lists

    /// <inheritdoc />
    public override void DeserializeList()
    {
        UnPackHeap();
        UnPackDeviceInfo();
        UnPackMyIp();
        UnPackGlobalEnableDisable();
        UnPackPassword();
        UnPackInfoString();
        UnPackEthernetDefine();
        UnPackRoutingTable();
        UnPackNatTable();
        UnPackRstp();
        UnPackPtp();
        UnPackGlobal104();
        UnPackTuWaitRingModem();
        UnPackEphemeralPort();
        UnPackChannels();
        UnPackUarts();
        UnPackUdp();
        UnPackUdpSnmpPorts();
        UnPackCommonAskTime();
        UnPackDevices();
        UnPackTsOprosDescripter();
        UnPackNtp();
        UnPackAvr();
        UnPackParametersTi();
        UnPackParametersTs();
        UnPackParametersTsOprosa();
        UnPackParametersTu();
        UnPackParametersSp();
        UnPackGroupTiParameters();
        UnPackGroupTsParameters();
        UnPackGroups();
        UnPackReserveParametersAdressing();
        UnPackCoeff();
        UnPackTuChannels();
        UnPackHeapStructures();
        UnPackIec61850();
    }

    /// <inheritdoc />
    public override void SerializeList()
    {
        PackDeviceInfo();
        PackMyIp();
        PackGlobalEnableDisable();
        PackPassword();
        PackInfoString();
        PackEthernetDefine();
        PackRoutingTable();
        PackNatTable();
        PackRstp();
        PackPtp();
        PackGlobal104();
        PackTuWaitRingModem();
        PackEphemeralPort();
        PackChannels();
        PackUarts();
        PackUdp();
        PackUdpSnmpPorts();
        PackCommonAskTime();
        PackDevices();
        PackTsOprosDescripter();
        PackNtp();
        PackAvr();
        PackParametersTi();
        PackParametersTs();
        PackParametersTsOprosa();
        PackParametersTu();
        PackParametersSp();
        PackGroupTiParameters();
        PackGroupTsParameters();
        PackGroups();
        PackReserveParametersAdressing();
        PackCoeff();
        PackTuChannels();
        PackHeap();
        PackIec61850();
    }

    /// <summary>
    /// The heap (read at HeapOffset by UnPackHeap) is passed over, then the device settings kept
    /// in it are read, in V29's order.
    /// </summary>
    public override void UnPackHeapStructures()
    {
        _reader.ReadBytes(Encs3mV3Constants.max_heap_length(Version));
        UnPackHeapGooseSubscribers();
        UnPackHeapIec61850Clients();
        UnPackHeapIec103Devices();
        UnPackHeapSumInternalDevices();
        UnPackHeapCe6850mDevices();
        UnPackHeapCe30xDevices();
        UnPackHeapLogicalDODevices();
        UnPackHeapSnmpDevices();
        UnPackHeapSpaBusDevices();
        UnPackHeapModbusNewDevices();
        UnPackHeapIec101NewDevices();
        UnPackHeapStringsDevicesDescription();
    }

    /// <summary>
    /// The start addresses of a device, or the heap addresses of the settings its type keeps in
    /// the heap, as V29 writes them.
    /// </summary>
    public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        if (heading_device.type_device == 16)
            PackDeviceGooseSubscriberExternalDI(heading_device);
        else if (heading_device.type_device == 31)
            PackDeviceIec61850Client(heading_device);
        else if (heading_device.type_device == 21)
            PackDeviceIec103AsduTs(heading_device);
        else if (heading_device.type_device == 25)
            PackDeviceSumInternalTs(heading_device);
        else if (heading_device.type_device == 33)
            PackDeviceLogicDOLogicTuTs(heading_device);
        else if (IsIec101New(heading_device))
            PackDevice_Iec101New_DI(heading_device);
        else if (heading_device.type_device == 40)
            PackDeviceSpaBus(heading_device);
        else
            PackDeviceParametersTsStartAddress(heading_device);

        if (heading_device.type_device == 33)
            PackDeviceLogicDOTuTs(heading_device);
        else if (heading_device.type_device == 39)
            PackDeviceModbusNew(heading_device);
        else if (IsIec101New(heading_device))
            PackDevice_Iec101New_DIpoll(heading_device);
        else
            PackDeviceParametersTsOprosaStartAddress(heading_device);

        if (heading_device.type_device == 16)
            PackDeviceGooseSubscriberExternalAI(heading_device);
        else if (heading_device.type_device == 21)
            PackDeviceIec103AsduTi(heading_device);
        else if (heading_device.type_device == 25)
            PackDeviceSumInternalTi(heading_device);
        else if (heading_device.type_device == 33)
            PackDeviceLogicDOTiTs(heading_device);
        else if (heading_device.type_device == 38)
            PackDeviceSnmpTi(heading_device);
        else if (IsIec101New(heading_device))
            PackDevice_Iec101New_AI(heading_device);
        else
            PackDeviceParametersTiStartAddress(heading_device);

        PackDeviceParametersNumTs(heading_device);
        PackDeviceParametersNumTsOprosa(heading_device);
        PackDeviceParametersNumTi(heading_device);
        PackDeviceParametersNumTu(heading_device);
    }

    #endregion

    #region Network

    /// <summary>
    /// A NAT record is 20 bytes: client IP, client port, server IP, server port, live time,
    /// client and server interface, enable.
    /// </summary>
    public virtual TNAT_Table UnPackNatRecord()
    {
        var nat = new TNAT_Table();
        nat.client_IP = new IpAddress2(_reader.ReadBytes(4));
        nat.LocalPort_for_client = _reader.ReadUInt16();
        nat.server_IP = new IpAddress2(_reader.ReadBytes(4));
        nat.RemotePort_to_server = _reader.ReadUInt16();
        nat.Live_Time = _reader.ReadUInt16();
        nat.client_eth = _reader.ReadUInt16();
        nat.server_eth = _reader.ReadUInt16();
        nat.enable_record = _reader.ReadUInt16();
        return nat;
    }

    public virtual void PackNatRecord(TNAT_Table nat)
    {
        _bytes.AddRange((nat.client_IP ?? new IpAddress2()).GetBytes());
        _bytes.AddRange(BitConverter.GetBytes(nat.LocalPort_for_client));
        _bytes.AddRange((nat.server_IP ?? new IpAddress2()).GetBytes());
        _bytes.AddRange(BitConverter.GetBytes(nat.RemotePort_to_server));
        _bytes.AddRange(BitConverter.GetBytes(nat.Live_Time));
        _bytes.AddRange(BitConverter.GetBytes(nat.client_eth));
        _bytes.AddRange(BitConverter.GetBytes(nat.server_eth));
        _bytes.AddRange(BitConverter.GetBytes(nat.enable_record));
    }

    /// <summary>
    /// The TCP table, then the UDP table, NUM_NAT_record records each.
    /// </summary>
    public virtual void UnPackNatTable()
    {
        _model.NAT_Table = new List<TNAT_Table>();
        _model.NAT_UDP_Table = new List<TNAT_Table>();
        for (int i = 0; i < Encs3mV3Constants.NUM_NAT_record; i++)
        {
            _model.NAT_Table.Add(UnPackNatRecord());
        }
        for (int i = 0; i < Encs3mV3Constants.NUM_NAT_record; i++)
        {
            _model.NAT_UDP_Table.Add(UnPackNatRecord());
        }
    }

    public virtual void PackNatTable()
    {
        foreach (var table in new[] { _model.NAT_Table, _model.NAT_UDP_Table })
        {
            for (int i = 0; i < Encs3mV3Constants.NUM_NAT_record; i++)
            {
                if (table != null && i < table.Count)
                    PackNatRecord(table[i]);
                else
                    _bytes.AddRangeMask(20, 0);
            }
        }
    }

    /// <summary>
    /// Bridge priority, hello time, forwarding delay, max age, hold count, 3 reserved bytes, then
    /// two port records of 24 bytes (six 32-bit values).
    /// </summary>
    public virtual void UnPackRstp()
    {
        _model.rstpcfg = new TRSTPConfig();
        _model.rstpcfg.bridgePriority = _reader.ReadByte();
        _model.rstpcfg.helloTime = _reader.ReadByte();
        _model.rstpcfg.forwardingDelay = _reader.ReadByte();
        _model.rstpcfg.maxAge = _reader.ReadByte();
        _model.rstpcfg.txHoldCount = _reader.ReadByte();
        _reader.ReadBytes(3);
        for (int i = 0; i < 2; i++)
        {
            var port = new TRSTPPortConfig();
            port.pathCost = _reader.ReadUInt32();
            port.autoCost = _reader.ReadUInt32();
            port.priority = _reader.ReadUInt32();
            port.P2P = _reader.ReadUInt32();
            port.adminEdge = _reader.ReadUInt32();
            port.autoEdge = _reader.ReadUInt32();
            _model.rstpcfg.portConfig.Add(port);
        }
    }

    public virtual void PackRstp()
    {
        var rstp = _model.rstpcfg ?? new TRSTPConfig();
        _bytes.Add(rstp.bridgePriority);
        _bytes.Add(rstp.helloTime);
        _bytes.Add(rstp.forwardingDelay);
        _bytes.Add(rstp.maxAge);
        _bytes.Add(rstp.txHoldCount);
        _bytes.AddRangeMask(3, 0);
        for (int i = 0; i < 2; i++)
        {
            var port = i < rstp.portConfig?.Count ? rstp.portConfig[i] : new TRSTPPortConfig();
            _bytes.AddRange(BitConverter.GetBytes(port.pathCost));
            _bytes.AddRange(BitConverter.GetBytes(port.autoCost));
            _bytes.AddRange(BitConverter.GetBytes(port.priority));
            _bytes.AddRange(BitConverter.GetBytes(port.P2P));
            _bytes.AddRange(BitConverter.GetBytes(port.adminEdge));
            _bytes.AddRange(BitConverter.GetBytes(port.autoEdge));
        }
    }

    /// <summary>
    /// One 8-byte record per interface (MyIP_count): domain, unicast delay request, VLAN enable,
    /// VLAN CoS, VID, announce interval, delay request interval (signed).
    /// </summary>
    public virtual void UnPackPtp()
    {
        _model.PTP_adj = new List<TPTP_adj>();
        for (int i = 0; i < Encs3mV3Constants.MyIP_count; i++)
        {
            var ptp = new TPTP_adj();
            ptp.Domein = _reader.ReadByte();
            ptp.Enable_Unicast_DelReq = _reader.ReadByte();
            ptp.Enable_VLAN = _reader.ReadByte();
            ptp.VLAN_CoS = _reader.ReadByte();
            ptp.VID = _reader.ReadUInt16();
            ptp.Annonce_interv = _reader.ReadByte();
            ptp.logDelayReqInterval = _reader.ReadSByte();
            _model.PTP_adj.Add(ptp);
        }
    }

    public virtual void PackPtp()
    {
        for (int i = 0; i < Encs3mV3Constants.MyIP_count; i++)
        {
            var ptp = i < _model.PTP_adj?.Count ? _model.PTP_adj[i] : new TPTP_adj();
            _bytes.Add(ptp.Domein);
            _bytes.Add(ptp.Enable_Unicast_DelReq);
            _bytes.Add(ptp.Enable_VLAN);
            _bytes.Add(ptp.VLAN_CoS);
            _bytes.AddRange(BitConverter.GetBytes(ptp.VID));
            _bytes.Add(ptp.Annonce_interv);
            _bytes.Add(unchecked((byte)ptp.logDelayReqInterval));
        }
    }

    /// <summary>
    /// One 8-byte record per UDP port (port_udp_number): VLAN, remote port, local port, VLAN use,
    /// a reserved byte.
    /// </summary>
    public virtual void UnPackUdpSnmpPorts()
    {
        _model.Port_udp_snmp = new List<TPORT_udp_snmp>();
        for (int i = 0; i < Encs3mV3Constants.port_udp_number; i++)
        {
            var port = new TPORT_udp_snmp();
            port.VLAN = _reader.ReadUInt16();
            port.udp_remote_port_opros = _reader.ReadUInt16();
            port.udp_local_port_opros = _reader.ReadUInt16();
            port.use_vlan = _reader.ReadByte();
            _reader.ReadByte();
            _model.Port_udp_snmp.Add(port);
        }
    }

    public virtual void PackUdpSnmpPorts()
    {
        for (int i = 0; i < Encs3mV3Constants.port_udp_number; i++)
        {
            var port = i < _model.Port_udp_snmp?.Count ? _model.Port_udp_snmp[i] : new TPORT_udp_snmp();
            _bytes.AddRange(BitConverter.GetBytes(port.VLAN));
            _bytes.AddRange(BitConverter.GetBytes(port.udp_remote_port_opros));
            _bytes.AddRange(BitConverter.GetBytes(port.udp_local_port_opros));
            _bytes.Add(port.use_vlan);
            _bytes.Add(0);
        }
    }

    /// <summary>
    /// Channel masks of the 2048 TU ON, then the 2048 TU OFF commands (16 bits each). The device
    /// heap follows at HeapOffset; the space up to it is reserved (0xFF).
    /// </summary>
    public virtual void UnPackTuChannels()
    {
        _model.TU_ON_chanels_mask = new List<List<byte>>();
        _model.TU_OFF_chanels_mask = new List<List<byte>>();
        foreach (var table in new[] { _model.TU_ON_chanels_mask, _model.TU_OFF_chanels_mask })
        {
            for (int i = 0; i < Encs3mV3Constants.max_TU_parameters; i++)
            {
                var mask = new List<byte>();
                UnPackChannelMask(mask, _reader.ReadUInt16());
                table.Add(mask);
            }
        }
        if (_reader.BaseStream.Position < HeapOffset)
        {
            _reader.ReadBytes(HeapOffset - (int)_reader.BaseStream.Position);
        }
        else if (_reader.BaseStream.Position > HeapOffset)
        {
            // The sections end past HeapOffset, so the heap follows them here: it is taken from
            // this place (nothing has read the heap yet).
            long position = _reader.BaseStream.Position;
            _model.heap = _reader.ReadBytes(Encs3mV3Constants.max_heap_length(Version)).ToList();
            _reader.BaseStream.Position = position;
        }
    }

    public virtual void PackTuChannels()
    {
        foreach (var table in new[] { _model.TU_ON_chanels_mask, _model.TU_OFF_chanels_mask })
        {
            for (int i = 0; i < Encs3mV3Constants.max_TU_parameters; i++)
            {
                if (table != null && i < table.Count)
                    PackChannelMask(table[i]);
                else
                    _bytes.AddRangeMask(2, 0xFF);
            }
        }
        if (_bytes.Count < HeapOffset)
        {
            _bytes.AddRangeMask(HeapOffset - _bytes.Count, 0xFF);
        }
    }

    public virtual void UnPackDeviceTcpKeepAlive(Theading_device heading_device)
    {
        heading_device.TCP_Keep_alive_timer = _reader.ReadUInt16();
    }

    public virtual void PackDeviceTcpKeepAlive(Theading_device heading_device)
    {
        _bytes.AddRange(BitConverter.GetBytes(heading_device.TCP_Keep_alive_timer));
    }

    #endregion

    #region Device heap

    /// <summary>
    /// The device heap (max_heap_length bytes at HeapOffset), read before the sections because
    /// the device entries point into it; the reader's position is kept.
    /// </summary>
    public virtual void UnPackHeap()
    {
        long position = _reader.BaseStream.Position;
        _reader.BaseStream.Position = HeapOffset;
        _model.heap = _reader.ReadBytes(Encs3mV3Constants.max_heap_length(Version)).ToList();
        _reader.BaseStream.Position = position;
    }

    /// <summary>
    /// The heap structures gathered while the devices were packed, then the device descriptions,
    /// filled with 0xFF; its last 4 bytes give where the descriptions start.
    /// </summary>
    public override void PackHeap()
    {
        _model.heap.Clear();
        _model.heap.AddRange(_heapClass.GetBytes());
        int descriptions = _model.heap.Count;
        PackHeapDeviceDescriptions();
        int length = Encs3mV3Constants.max_heap_length(Version) - 4;
        var heap = _model.heap.Take(length).ToList();
        heap.AddRangeMask(length - heap.Count, 0xFF);
        heap.AddRange(BitConverter.GetBytes(descriptions));
        _model.heap = heap;
        _bytes.AddRange(heap);
    }

    /// <summary>
    /// One description per device, in device order, from the offset the heap's last 4 bytes
    /// give: code page 1251, zero-terminated when shorter than 16 bytes.
    /// </summary>
    public virtual void UnPackHeapStringsDevicesDescription()
    {
        if (_model.heap == null || _model.heap.Count < 4) return;
        int index = BitConverter.ToInt32(_model.heap.ToArray(), _model.heap.Count - 4);
        foreach (var device in _model.heading_devices)
        {
            if (index < 0 || index >= _model.heap.Count - 4) return;
            var text = _model.heap.Skip(index).TakeWhile(x => x != 0).Take(Encs3mV3Constants.string_device_descriptor_max_length).ToList();
            index += text.Count < Encs3mV3Constants.string_device_descriptor_max_length ? text.Count + 1 : text.Count;
            device.Description = System.Text.Encoding.GetEncoding(1251).GetString(text.ToArray());
        }
    }

    /// <summary>
    /// A reader over the heap structure at a heap address (4-byte units), or null when the
    /// structure there is not of the given kind.
    /// </summary>
    public virtual ByteReader GetHeapStructureReader(ushort heapAddress, HeapStructureDescriptionList kind, out byte count)
    {
        count = 0;
        int address = heapAddress * 4;
        if (_model.heap == null || address + 4 > _model.heap.Count) return null;
        var reader = new ByteReader(_model.heap.Skip(address).ToArray());
        if (reader.ReadUInt16() != (ushort)HeapStructureList.Device) return null;
        count = reader.ReadByte();
        return reader.ReadByte() == (byte)kind ? reader : null;
    }

    /// <summary>
    /// Adds a structure of the given kind (tag, count, kind, data) and returns its heap address.
    /// </summary>
    public virtual ushort AddHeapStructure(HeapStructureDescriptionList kind, byte count, List<byte> data)
    {
        var structure = new HeapStructureLite();
        structure.data.AddRange(BitConverter.GetBytes((ushort)HeapStructureList.Device));
        structure.data.Add(count);
        structure.data.Add((byte)kind);
        structure.data.AddRange(data);
        return _heapClass.AddHeap(structure);
    }

    #endregion

    #region Summation devices (type 25)

    /// <summary>
    /// A summed TS: its inputs count (the structure's count), then init, input inversion, action,
    /// output inversion, TS-of-polling source, action time (a byte each), the input addresses.
    /// </summary>
    public virtual TSequence_internal_TC UnPackDeviceSumInternalTsSetting(ushort heapAddress)
    {
        var reader = GetHeapStructureReader(heapAddress, HeapStructureDescriptionList.SumInternalTsSetting, out byte count);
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
        return ts;
    }

    public virtual ushort PackDeviceSumInternalTsSetting(TSequence_internal_TC ts)
    {
        var data = new List<byte> { ts.init_TC, ts.invert_input_TC, ts.deistvie, ts.invert_output_TC, ts.get_TC_from_TC_oprosa, ts.time_deistvie };
        for (int i = 0; i < ts.num_internal_TC; i++)
        {
            data.AddRange(BitConverter.GetBytes(i < ts.Adr_element?.Count ? ts.Adr_element[i] : (ushort)0));
        }
        return AddHeapStructure(HeapStructureDescriptionList.SumInternalTsSetting, ts.num_internal_TC, data);
    }

    /// <summary>
    /// A table of heap addresses, one per summed TS (TS start address) or TI (TI start address).
    /// </summary>
    public virtual List<ushort> UnPackDeviceSumInternalTable(ushort heapAddress, HeapStructureDescriptionList kind)
    {
        var addresses = new List<ushort>();
        var reader = GetHeapStructureReader(heapAddress, kind, out byte count);
        for (int i = 0; reader != null && i < count; i++)
        {
            addresses.Add(reader.ReadUInt16());
        }
        return addresses;
    }

    public virtual void UnPackHeapSumInternalDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.SumInternal))
        {
            device.SumDevice = new TSumInternalDevice { summ_TC = new Tsumm_TC(), summ_parameters = new Tsumm_parameters() };
            foreach (var address in UnPackDeviceSumInternalTable(device.TC_start_adr, HeapStructureDescriptionList.SumInternalTsSettings))
            {
                var ts = UnPackDeviceSumInternalTsSetting(address);
                if (ts != null) device.SumDevice.summ_TC.index_Sequence_internal_TC.Add(ts);
            }
            device.SumDevice.summ_TC.num_summ_TC = (byte)device.SumDevice.summ_TC.index_Sequence_internal_TC.Count;
            foreach (var address in UnPackDeviceSumInternalTable(device.TI_start_adr, HeapStructureDescriptionList.SumInternalTiSettings))
            {
                UnPackDeviceSumInternalTiSettings(device.SumDevice.summ_parameters, address);
            }
            device.SumDevice.summ_parameters.num_summ_parameters = (byte)device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Count;
        }
    }

    public virtual void PackDeviceSumInternalTs(Theading_device device)
    {
        if (device.SumDevice?.summ_TC?.index_Sequence_internal_TC != null)
        {
            var data = new List<byte>();
            foreach (var ts in device.SumDevice.summ_TC.index_Sequence_internal_TC.Take(byte.MaxValue))
            {
                data.AddRange(BitConverter.GetBytes(PackDeviceSumInternalTsSetting(ts)));
            }
            device.TC_start_adr = AddHeapStructure(HeapStructureDescriptionList.SumInternalTsSettings, (byte)(data.Count / 2), data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    public virtual void PackDeviceSumInternalTi(Theading_device device)
    {
        if (device.SumDevice?.summ_parameters?.index_Sequence_internal_parameters != null)
        {
            var data = new List<byte>();
            foreach (var parameter in device.SumDevice.summ_parameters.index_Sequence_internal_parameters.Take(byte.MaxValue))
            {
                var structure = new HeapStructureLite();
                structure.data.AddRange(PackDeviceSumInternalTiSetting(parameter));
                data.AddRange(BitConverter.GetBytes(_heapClass.AddHeap(structure)));
            }
            device.TI_start_adr = AddHeapStructure(HeapStructureDescriptionList.SumInternalTiSettings, (byte)(data.Count / 2), data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
    }

    /// <summary>
    /// A summed TI: tag, inputs count, a byte of kind 7 with the float flag in bit 6 and the
    /// divider flag in bit 7, the coefficient (32-bit integer or float), the input addresses.
    /// </summary>
    public override void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, ushort heapAddress)
    {
        int address = heapAddress * 4;
        if (_model.heap == null || address + 4 > _model.heap.Count) return;
        var reader = new ByteReader(_model.heap.Skip(address).ToArray());
        if (reader.ReadUInt16() != (ushort)HeapStructureList.SumInternalSettings) return;
        var unit = new TSequence_internal_parameters();
        unit.num_internal_parameters = reader.ReadByte();
        byte kind = reader.ReadByte();
        unit.float_group = (byte)(kind >> 6 & 0x1);
        unit.delitel = (byte)(kind >> 7 & 0x1);
        if (unit.float_group == 0)
            unit.long_koeff = reader.ReadInt32();
        else
            unit.float_koeff = reader.ReadSingle();
        unit.Adr_element = new List<ushort>();
        for (int i = 0; i < unit.num_internal_parameters; i++)
        {
            unit.Adr_element.Add(reader.ReadUInt16());
        }
        summ_parameters.index_Sequence_internal_parameters.Add(unit);
    }

    public override List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
    {
        var bytes = new List<byte>();
        bytes.AddRange(BitConverter.GetBytes((ushort)HeapStructureList.SumInternalSettings));
        bytes.Add(parameter.num_internal_parameters);
        bytes.Add((byte)((byte)HeapStructureDescriptionList.SumInternalTiSetting + ((parameter.float_group & 0x1) << 6) + ((parameter.delitel & 0x1) << 7)));
        if (parameter.float_group == 0)
            bytes.AddRange(BitConverter.GetBytes(parameter.long_koeff));
        else
            bytes.AddRange(BitConverter.GetBytes(parameter.float_koeff));
        for (int i = 0; i < parameter.num_internal_parameters; i++)
        {
            bytes.AddRange(BitConverter.GetBytes(i < parameter.Adr_element?.Count ? parameter.Adr_element[i] : (ushort)0));
        }
        return bytes;
    }

    #endregion

    #region CE devices (types 26, 37): the ASCII address as a heap string in the device address

    public virtual void UnPackHeapCe6850mDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.Ce6850m))
        {
            device.addressAscii = UnPackHeapGooseString((ushort)(device.link_tuning.address_device * 4));
        }
    }

    public virtual void UnPackHeapCe30xDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.Ce30x))
        {
            device.addressAscii = UnPackHeapGooseString((ushort)(device.link_tuning.address_device * 4));
        }
    }

    public override void PackDeviceTuningAddress(Theading_device heading_device)
    {
        if (heading_device.type_device == (byte)DeviceTypeEnum.Ce6850m || heading_device.type_device == (byte)DeviceTypeEnum.Ce30x)
        {
            heading_device.link_tuning.address_device = PackHeapGooseString(heading_device.addressAscii);
        }
        base.PackDeviceTuningAddress(heading_device);
    }

    #endregion

    #region Logic devices (type 33)

    // Each of the three structures is written with the model's own header fields (zagolovok,
    // count, identifikator), then its records: the TU starters (TS start address), the TS set
    // from TI thresholds (TI start address), the TS set by TU with their times (TS-of-polling
    // start address).

    public virtual void UnPackHeapLogicalDODevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.Logical))
        {
            var reader = GetHeapReader(device.TC_start_adr);
            if (reader != null)
            {
                var starter = new Tintrnl_starterTU { zagolovok = reader.ReadUInt16(), num_summ_TC = reader.ReadByte(), identifikator = reader.ReadByte(), starterTU = new List<TstarterTU>() };
                for (int i = 0; i < starter.num_summ_TC; i++)
                {
                    var values = Enumerable.Range(0, 16).Select(x => reader.ReadUInt16()).ToArray();
                    starter.starterTU.Add(new TstarterTU
                    {
                        out_adr_TCdevice = values[0], invert_TCdevice = values[1], out_adr_TCmust_be = values[2], invert_TCmust_be = values[3],
                        adr_TU_on = values[4], ignore_TUon = values[5], use_reserv_table_TUon = values[6], use_table_TUon_TABLEoff = values[7],
                        invert_TUon = values[8], use_ustavka_when_TUon = values[9], adr_TU_off = values[10], ignore_TUoff = values[11],
                        use_reserv_table_TUoff = values[12], use_table_TUoff_TABLEon = values[13], invert_TUoff = values[14], use_ustavka_when_TUoff = values[15]
                    });
                }
                device.LogicDODeviceIntrnlStarterTU = starter;
            }
            reader = GetHeapReader(device.TI_start_adr);
            if (reader != null)
            {
                var fromTi = new Tintrnl_TI_fromTU { zagolovok = reader.ReadUInt16(), num_TI_TC = reader.ReadByte(), identifikator = reader.ReadByte(), SPConfig = new List<TSPConfig>() };
                for (int i = 0; i < fromTi.num_TI_TC; i++)
                {
                    fromTi.SPConfig.Add(new TSPConfig
                    {
                        out_adr = reader.ReadUInt16(), module = reader.ReadByte(), float_group = reader.ReadByte(), sign = reader.ReadByte(), mode = reader.ReadByte(),
                        thershold_hi = reader.ReadSingle(), thershold = reader.ReadSingle(), histeresis = reader.ReadSingle()
                    });
                }
                device.LogicDODeviceIntrnlTiFromTU = fromTi;
            }
            reader = GetHeapReader(device.TCoprosa_start_adr);
            if (reader != null)
            {
                var fromTu = new Tintrnl_TC_fromTU { zagolovok = reader.ReadUInt16(), num_TU_TC = reader.ReadByte(), identifikator = reader.ReadByte(), time_of_set_ts = new List<ushort>() };
                for (int i = 0; i < fromTu.num_TU_TC; i++)
                {
                    fromTu.time_of_set_ts.Add(reader.ReadUInt16());
                }
                device.LogicDODeviceIntrnlTsFromTU = fromTu;
            }
        }
    }

    /// <summary>
    /// A reader over the heap at a heap address (4-byte units), or null past the heap.
    /// </summary>
    public virtual ByteReader GetHeapReader(ushort heapAddress)
    {
        int address = heapAddress * 4;
        if (_model.heap == null || address + 4 > _model.heap.Count) return null;
        return new ByteReader(_model.heap.Skip(address).ToArray());
    }

    public virtual ushort AddHeapLite(List<byte> data)
    {
        var structure = new HeapStructureLite();
        structure.data.AddRange(data);
        return _heapClass.AddHeap(structure);
    }

    public virtual void PackDeviceLogicDOLogicTuTs(Theading_device device)
    {
        var starter = device.LogicDODeviceIntrnlStarterTU;
        if (starter != null)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(starter.zagolovok));
            data.Add(starter.num_summ_TC);
            data.Add(starter.identifikator);
            for (int i = 0; i < starter.num_summ_TC; i++)
            {
                var starterTu = i < starter.starterTU?.Count ? starter.starterTU[i] : new TstarterTU();
                foreach (var value in new[] { starterTu.out_adr_TCdevice, starterTu.invert_TCdevice, starterTu.out_adr_TCmust_be, starterTu.invert_TCmust_be, starterTu.adr_TU_on, starterTu.ignore_TUon, starterTu.use_reserv_table_TUon, starterTu.use_table_TUon_TABLEoff,
                    starterTu.invert_TUon, starterTu.use_ustavka_when_TUon, starterTu.adr_TU_off, starterTu.ignore_TUoff, starterTu.use_reserv_table_TUoff, starterTu.use_table_TUoff_TABLEon, starterTu.invert_TUoff, starterTu.use_ustavka_when_TUoff })
                {
                    data.AddRange(BitConverter.GetBytes(value));
                }
            }
            device.TC_start_adr = AddHeapLite(data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    public virtual void PackDeviceLogicDOTiTs(Theading_device device)
    {
        var fromTi = device.LogicDODeviceIntrnlTiFromTU;
        if (fromTi != null)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(fromTi.zagolovok));
            data.Add(fromTi.num_TI_TC);
            data.Add(fromTi.identifikator);
            for (int i = 0; i < fromTi.num_TI_TC; i++)
            {
                var sp = i < fromTi.SPConfig?.Count ? fromTi.SPConfig[i] : new TSPConfig();
                data.AddRange(BitConverter.GetBytes(sp.out_adr));
                data.AddRange(new[] { sp.module, sp.float_group, sp.sign, sp.mode });
                data.AddRange(BitConverter.GetBytes(sp.thershold_hi));
                data.AddRange(BitConverter.GetBytes(sp.thershold));
                data.AddRange(BitConverter.GetBytes(sp.histeresis));
            }
            device.TI_start_adr = AddHeapLite(data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
    }

    public virtual void PackDeviceLogicDOTuTs(Theading_device device)
    {
        var fromTu = device.LogicDODeviceIntrnlTsFromTU;
        if (fromTu != null)
        {
            var data = new List<byte>();
            data.AddRange(BitConverter.GetBytes(fromTu.zagolovok));
            data.Add(fromTu.num_TU_TC);
            data.Add(fromTu.identifikator);
            for (int i = 0; i < fromTu.num_TU_TC; i++)
            {
                data.AddRange(BitConverter.GetBytes(i < fromTu.time_of_set_ts?.Count ? fromTu.time_of_set_ts[i] : (ushort)0));
            }
            device.TCoprosa_start_adr = AddHeapLite(data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
    }

    #endregion

    #region SNMP (type 38), SPA-Bus (type 40), Modbus (type 39), IEC 101 (type 0, new addressing)

    /// <summary>
    /// The SNMP TI: their count, then one 16-bit value each (TI start address).
    /// </summary>
    public virtual void UnPackHeapSnmpDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.SnmpHistory))
        {
            var reader = GetHeapStructureReader(device.TI_start_adr, HeapStructureDescriptionList.Device_SnmpTi, out byte count);
            if (reader == null) continue;
            device.SnmpDevice = new TSnmpDevice { num_TI = count, array = new List<ushort>() };
            for (int i = 0; i < count; i++)
            {
                device.SnmpDevice.array.Add(reader.ReadUInt16());
            }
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
            device.TI_start_adr = AddHeapStructure(HeapStructureDescriptionList.Device_SnmpTi, device.SnmpDevice.num_TI, data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
    }

    /// <summary>
    /// The SPA-Bus requests (TS start address): TS, double TS and TI request counts, a reserved
    /// byte, then each request as its parameter number and a heap string reference.
    /// </summary>
    public virtual void UnPackHeapSpaBusDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.SpaBus))
        {
            var reader = GetHeapStructureReader(device.TC_start_adr, HeapStructureDescriptionList.Device_SpaBus, out byte count);
            if (reader == null) continue;
            var spa = new TASDU_SPAbus { num_Zaprosov_TC = reader.ReadByte(), num_Zaprosov_2TC = reader.ReadByte(), num_Zaprosov_TI = reader.ReadByte() };
            reader.ReadByte();
            spa.TsRequests = UnPackSpaBusRequests(reader, spa.num_Zaprosov_TC);
            spa.DoubleTsRequests = UnPackSpaBusRequests(reader, spa.num_Zaprosov_2TC);
            spa.TiRequests = UnPackSpaBusRequests(reader, spa.num_Zaprosov_TI);
            device.SpaBusDevice = spa;
        }
    }

    public virtual List<TASDU_SPAbus_zapros> UnPackSpaBusRequests(ByteReader reader, byte count)
    {
        var requests = new List<TASDU_SPAbus_zapros>();
        for (int i = 0; i < count; i++)
        {
            var request = new TASDU_SPAbus_zapros { Num_param_in_answer = reader.ReadUInt16() };
            request.str = UnPackHeapGooseString((ushort)(reader.ReadUInt16() * 4));
            requests.Add(request);
        }
        return requests;
    }

    public virtual List<byte> PackSpaBusRequests(List<TASDU_SPAbus_zapros> requests, byte count)
    {
        var data = new List<byte>();
        for (int i = 0; i < count; i++)
        {
            var request = i < requests?.Count ? requests[i] : new TASDU_SPAbus_zapros();
            data.AddRange(BitConverter.GetBytes(request.Num_param_in_answer));
            data.AddRange(BitConverter.GetBytes(PackHeapGooseString(request.str)));
        }
        return data;
    }

    public virtual void PackDeviceSpaBus(Theading_device device)
    {
        var spa = device.SpaBusDevice;
        if (spa != null)
        {
            var data = new List<byte> { spa.num_Zaprosov_TC, spa.num_Zaprosov_2TC, spa.num_Zaprosov_TI, 0 };
            data.AddRange(PackSpaBusRequests(spa.TsRequests, spa.num_Zaprosov_TC));
            data.AddRange(PackSpaBusRequests(spa.DoubleTsRequests, spa.num_Zaprosov_2TC));
            data.AddRange(PackSpaBusRequests(spa.TiRequests, spa.num_Zaprosov_TI));
            device.TC_start_adr = AddHeapStructure(HeapStructureDescriptionList.Device_SpaBus, 0, data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    /// <summary>
    /// The Modbus requests (TS-of-polling start address), 10 bytes each: parameters count, TI
    /// function, TS function, two registers per TI, register order, byte order, TS or TI request,
    /// a reserved byte, start address.
    /// </summary>
    public virtual void UnPackHeapModbusNewDevices()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.ModbusRtuTcpNew))
        {
            var reader = GetHeapStructureReader(device.TCoprosa_start_adr, HeapStructureDescriptionList.Device_ModbusNew, out byte count);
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
            device.TCoprosa_start_adr = AddHeapStructure(HeapStructureDescriptionList.Device_ModbusNew, (byte)requests.Count, data);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
    }

    /// <summary>
    /// An IEC 101 device with the new addressing: its password starts with 't', 0xB2.
    /// </summary>
    public virtual bool IsIec101New(Theading_device device)
    {
        return device.type_device == (byte)DeviceTypeEnum.Iec101 && device.password?.Count >= 2 && device.password[0] == 't' && device.password[1] == 0xb2;
    }

    /// <summary>
    /// Address pools of an IEC 101 device: count and start address (16 bits each) per pool.
    /// </summary>
    public virtual T101_adressing UnPackHeapIec101NewAddressing(ushort heapAddress, HeapStructureDescriptionList kind)
    {
        var reader = GetHeapStructureReader(heapAddress, kind, out byte count);
        if (reader == null) return null;
        var addressing = new T101_adressing { address_pools = new List<T101_address_pool>() };
        for (int i = 0; i < count; i++)
        {
            addressing.address_pools.Add(new T101_address_pool { num_TCTI = reader.ReadUInt16(), starting_address = reader.ReadUInt16() });
        }
        return addressing;
    }

    public virtual void UnPackHeapIec101NewDevices()
    {
        foreach (var device in _model.heading_devices.Where(IsIec101New))
        {
            device.Iec101NewDevice = new TIec101NewDevice
            {
                DI = UnPackHeapIec101NewAddressing(device.TC_start_adr, HeapStructureDescriptionList.Device_Iec101New_DI),
                DIstate = UnPackHeapIec101NewAddressing(device.TCoprosa_start_adr, HeapStructureDescriptionList.Device_Iec101New_DIpoll),
                AI = UnPackHeapIec101NewAddressing(device.TI_start_adr, HeapStructureDescriptionList.Device_Iec101New_AI)
            };
        }
    }

    public virtual ushort PackIec101NewAddressing(T101_adressing addressing, HeapStructureDescriptionList kind, ushort address)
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
        device.TC_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.DI, HeapStructureDescriptionList.Device_Iec101New_DI, device.TC_start_adr);
        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    public virtual void PackDevice_Iec101New_DIpoll(Theading_device device)
    {
        device.TCoprosa_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.DIstate, HeapStructureDescriptionList.Device_Iec101New_DIpoll, device.TCoprosa_start_adr);
        _bytes.AddRange(BitConverter.GetBytes(device.TCoprosa_start_adr));
    }

    public virtual void PackDevice_Iec101New_AI(Theading_device device)
    {
        device.TI_start_adr = PackIec101NewAddressing(device.Iec101NewDevice?.AI, HeapStructureDescriptionList.Device_Iec101New_AI, device.TI_start_adr);
        _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
    }

    #endregion

    #region IEC 61850 clients (type 31)

    // The client's settings (TS start address): its MMS addressing, the report it subscribes
    // (flags, names as heap strings, option and trigger bits, ConfRev, BufTm, IntgPd, the DI and
    // AI mapping), then its controls (count and the control records).

    public virtual void UnPackHeapIec61850Clients()
    {
        foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)DeviceTypeEnum.Iec61850Client))
        {
            var reader = GetHeapStructureReader(device.TC_start_adr, HeapStructureDescriptionList.Device_Iec61850Client, out byte controls);
            if (reader == null) continue;
            var client = new TIec61850Settings_Client { heapIndex = device.TC_start_adr };
            client.Mms = UnPackIec61850Mms(reader, UnPackHeapString);
            var report = new TIec61850SettingsClient_Report();
            byte flags = reader.ReadByte();
            report.IsEnabled = Convert.ToBoolean(flags & 0x1);
            report.IsBuffered = Convert.ToBoolean(flags >> 1 & 0x1);
            byte write = reader.ReadByte();
            report.Parameters = new TIec61850SettingsReport_WriteParameters
            {
                RptID = Convert.ToBoolean(write & 0x1), DatSet = Convert.ToBoolean(write >> 1 & 0x1), OptFlds = Convert.ToBoolean(write >> 2 & 0x1),
                BufTm = Convert.ToBoolean(write >> 3 & 0x1), TrgOps = Convert.ToBoolean(write >> 4 & 0x1), IntgPd = Convert.ToBoolean(write >> 5 & 0x1)
            };
            report.Ld = UnPackHeapString(reader.ReadUInt16());
            report.Name = UnPackHeapString(reader.ReadUInt16());
            report.RptID = UnPackHeapString(reader.ReadUInt16());
            report.DataSet = UnPackHeapString(reader.ReadUInt16());
            ushort optFlds = reader.ReadUInt16();
            report.OptFlds = new TIec61850SettingsReport_OptFlds
            {
                segmentation = Convert.ToBoolean(optFlds & 0x1), conf_revision = Convert.ToBoolean(optFlds >> 1 & 0x1), entryID = Convert.ToBoolean(optFlds >> 2 & 0x1),
                buffer_overflow = Convert.ToBoolean(optFlds >> 3 & 0x1), data_reference = Convert.ToBoolean(optFlds >> 4 & 0x1), data_set_name = Convert.ToBoolean(optFlds >> 5 & 0x1),
                reason_for_inclusion = Convert.ToBoolean(optFlds >> 6 & 0x1), report_time_stamp = Convert.ToBoolean(optFlds >> 7 & 0x1), sequence_number = Convert.ToBoolean(optFlds >> 8 & 0x1)
            };
            byte trgOps = reader.ReadByte();
            report.TrgOps = new TIec61850SettingsReport_TrgOps
            {
                general_interrogation = Convert.ToBoolean(trgOps & 0x1), integrity = Convert.ToBoolean(trgOps >> 1 & 0x1), data_update = Convert.ToBoolean(trgOps >> 2 & 0x1),
                quality_change = Convert.ToBoolean(trgOps >> 3 & 0x1), data_change = Convert.ToBoolean(trgOps >> 4 & 0x1)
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
            client.Report = report;
            client.Controls = new List<TIec61850Settings_ClientControl>();
            for (int i = 0; i < controls; i++)
            {
                var control = new TIec61850Settings_ClientControl();
                UnPackIec61850ClientControl(reader, control);
                client.Controls.Add(control);
            }
            device.Iec61850Client = client;
        }
    }

    /// <summary>
    /// A string of the device heap by its address in 4-byte units.
    /// </summary>
    public virtual string UnPackHeapString(ushort heapAddress)
    {
        return UnPackHeapGooseString((ushort)(heapAddress * 4));
    }

    /// <summary>
    /// A mapping list: count (16 bits), then per parameter its value, quality and time paths
    /// (heap strings), value type, the three nesting levels, index, the three nesting index lists
    /// (count and bytes).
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
        parameters = parameters ?? new List<TIec61850SettingsClient_ReportMappingParameter>();
        var data = new List<byte>();
        data.AddRange(BitConverter.GetBytes(Convert.ToUInt16(parameters.Count)));
        foreach (var parameter in parameters)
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
            var report = client.Report ?? new TIec61850SettingsClient_Report();
            var data = new List<byte>();
            data.AddRange(PackIec61850Mms(client.Mms, PackHeapGooseString));
            data.Add((byte)(Convert.ToByte(report.IsEnabled) + (Convert.ToByte(report.IsBuffered) << 1)));
            var write = report.Parameters ?? new TIec61850SettingsReport_WriteParameters();
            data.Add((byte)(Convert.ToByte(write.RptID) + (Convert.ToByte(write.DatSet) << 1) + (Convert.ToByte(write.OptFlds) << 2)
                + (Convert.ToByte(write.BufTm) << 3) + (Convert.ToByte(write.TrgOps) << 4) + (Convert.ToByte(write.IntgPd) << 5)));
            foreach (var text in new[] { report.Ld, report.Name, report.RptID, report.DataSet })
            {
                data.AddRange(BitConverter.GetBytes(PackHeapGooseString(text)));
            }
            var reportOptFlds = report.OptFlds ?? new TIec61850SettingsReport_OptFlds();
            var optFlds = new[] { reportOptFlds.segmentation, reportOptFlds.conf_revision, reportOptFlds.entryID, reportOptFlds.buffer_overflow, reportOptFlds.data_reference, reportOptFlds.data_set_name, reportOptFlds.reason_for_inclusion, reportOptFlds.report_time_stamp, reportOptFlds.sequence_number };
            data.AddRange(BitConverter.GetBytes((ushort)optFlds.Select((bit, i) => bit ? 1 << i : 0).Sum()));
            var reportTrgOps = report.TrgOps ?? new TIec61850SettingsReport_TrgOps();
            var trgOps = new[] { reportTrgOps.general_interrogation, reportTrgOps.integrity, reportTrgOps.data_update, reportTrgOps.quality_change, reportTrgOps.data_change };
            data.Add((byte)trgOps.Select((bit, i) => bit ? 1 << i : 0).Sum());
            data.Add(0);
            data.AddRange(BitConverter.GetBytes(report.ConfRev));
            data.AddRange(BitConverter.GetBytes(report.BufTm));
            data.AddRange(BitConverter.GetBytes(report.IntgPd));
            data.AddRange(PackIec61850ClientMapping(report.Mapping?.ParametersDI));
            data.AddRange(PackIec61850ClientMapping(report.Mapping?.ParametersAI));
            var controls = (client.Controls ?? new List<TIec61850Settings_ClientControl>()).Take(byte.MaxValue).ToList();
            foreach (var control in controls)
            {
                data.AddRange(PackIec61850Client_Control(control));
            }
            device.TC_start_adr = AddHeapStructure(HeapStructureDescriptionList.Device_Iec61850Client, (byte)controls.Count, data);
            client.heapIndex = device.TC_start_adr;
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    #endregion
}
