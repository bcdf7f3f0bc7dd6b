/*
 * Reads and writes the V18 layout of an Encm3V5 device configuration, reusing inherited section
 * readers and writers and adding a device type whose key bytes live in the heap. DeserializeList
 * and SerializeList walk the same sections in the same order, except that the heap is unpacked
 * first and its structures parsed last, while packing emits the heap last. Each device's
 * start-address slots are dispatched on type_device. For type 36 the TS slot carries a heap
 * address that the heap pass later follows to a signed record of key byte triples. The SNMP
 * section is a single fixed 20-byte entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.Model;

public class Encm3V5v18Serializer : Encm3V5v17Serializer
{
    /// <summary>
    /// Device type codes compared with type_device to choose a per-type slot layout; types without
    /// a matching branch fall through to the inherited default readers and writers.
    /// </summary>
    private const int const_IEC101M = 0;
    private const int const_SUBCRIBER = 16;
    private const int const_IEC103M = 21;
    private const int const_INTERNAL_DEVICE_DIO = 23;
    private const int const_SUM_INTERNAL_DEVICE = 26;
    private const int const_LOGICAL_DO = 30;
    private const int const_IEC61850_CLIENT = 31;
    private const int const_SNMP = 33;
    private const int const_SPABUS = 34;
    private const int const_MODBUS_NEW = 35;
    private const int const_OSDP_DEVICE = 36;

    /// <summary>
    /// Two-byte marker at the start of each OSDP heap record; unpacking abandons a record whose
    /// first field differs.
    /// </summary>
    private const ushort SignatureOsdp = 0x6405;

    /// <summary>
    /// Passed to Encm3V5Constants.max_heap_length, so it decides how many bytes
    /// UnPackHeapStructures skips.
    /// </summary>
    protected override Encm3V5Version Version => Encm3V5Version.V18;
    protected override int HeapOffset { get { return 176464; } }

    /// <summary>
    /// Each call consumes the next fields from the shared reader, so the sequence must track
    /// SerializeList field for field. UnPackDevices runs before UnPackHeapStructures so heap
    /// addresses stored on devices, such as the OSDP one in TC_start_adr, are known before heap
    /// records are parsed.
    /// </summary>
    public override void DeserializeList()
    {
        UnPackHeap();
        UnPackDeviceInfo();
        UnPackMyIp();
        UnPackGlobalEnableDisable();
        UnPackPassword();
        UnPackGprsSettings();
        UnPackInfoString();
        UnPackEthernetDefine();
        UnPackRoutingTable();
        UnPackNatTable();
        UnPackGlobal104();
        UnPackTuWaitRingModem();
        UnPackEphemeralPort();
        UnPackChannels();
        UnPackUarts();
        UnPackUdp();
        UnPackUdpSnmpPorts();
        UnPackUdpSnmp();
        UnPackCommonAskTime();
        UnPackDevices();
        UnPackTsOprosDescripter();
        UnPackNtp();
        UnPackAvr();
        UnPackSnmpTraps();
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
        UnPackHeapStructures();
        
        // IEC 61850
        if (PeldeZa.Devices.Encm.Encm3V5.ViewModel.Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
        {
            // Present only for device IDs the feature check accepts; SerializeList applies the
            // same check, so both sides agree on whether this trailing section exists.
            UnPackIec61850();
        }
    }

    /// <summary>
    /// Mirrors the read order of DeserializeList. PackHeap runs after PackDevices, so records added
    /// through _heapClass.AddHeap by device writers such as PackDeviceOsdp already exist when it
    /// runs.
    /// </summary>
    public override void SerializeList()
    {
        PackDeviceInfo();
        PackMyIp();
        PackGlobalEnableDisable();
        PackPassword();
        PackGprsSettings();
        PackInfoString();
        PackEthernetDefine();
        PackRoutingTable();
        PackNatTable();
        PackGlobal104();
        PackTuWaitRingModem();
        PackEphemeralPort();
        PackChannels();
        PackUarts();
        PackUdp();
        PackUdpSnmpPorts();
        PackUdpSnmp();
        PackCommonAskTime();
        PackDevices();
        PackTsOprosDescripter();
        PackNtp();
        PackAvr();
        PackSnmpTraps();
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
        PackHeap();
        
        // IEC 61850
        if (PeldeZa.Devices.Encm.Encm3V5.ViewModel.Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
        {
            PackIec61850();
        }
    }

    #region udp

    /// <summary>
    /// Reads one 20-byte entry: a 16-byte community string, a ushort of which only bit 0 is kept as
    /// the flag (0x0003 gives 1), and a state ushort read only to advance the reader.
    /// </summary>
    public virtual void UnPackUdpSnmpEth(Tudp_snmp udp)
    {
        udp.Community = GetStingFromList(_reader.ReadBytes(16).ToList(), 0, 16);
        var disable_std_community = _reader.ReadUInt16();
        udp.Disable_standart_community = (byte)(disable_std_community & 0x01);

        var state = _reader.ReadUInt16();
    }


    /// <summary>
    /// The loop runs once, so the list is replaced by exactly one entry, matching the single slot
    /// PackUdpSnmp writes.
    /// </summary>
    public virtual void UnPackUdpSnmp()
    {

        _model.udp_snmp = new List<Tudp_snmp>();
        for (var i = 0; i < 1; i++)
        {
            var udpSnmp = new Tudp_snmp();
            UnPackUdpSnmpEth(udpSnmp);
            _model.udp_snmp.Add(udpSnmp);
        }
    }

    #endregion
    #region DeviceParameters

    /// <summary>
    /// For OSDP the TS start slot holds the heap address of the key record rather than a TS
    /// address. It is kept in TC_start_adr for UnPackHeapOsdpDevices, and OsdpDevice is created
    /// here so the heap pass has an object even if the record later proves invalid.
    /// </summary>
    public virtual void UnPackDeviceOsdpParameters(Theading_device device)
    {

        if (device.OsdpDevice == null)
        {
            device.OsdpDevice = new TOSDP_adressing();
        }
        device.TC_start_adr = _reader.ReadUInt16();
    }

    /// <summary>
    /// Chooses how the first start-address slot is read from the device type; the first matching
    /// branch wins, and unlisted types read the inherited TS start address.
    /// </summary>
    public virtual void UnPackDeviceParametersTsStartAddressSpecial(Theading_device heading_device)
    {
        if (heading_device.type_device == const_SUBCRIBER)
        {
            UnPackDeviceGooseSubscriberExternalDI(heading_device);
        }
        else if (heading_device.type_device == const_IEC61850_CLIENT)
        {
            UnPackDeviceIec61850Client(heading_device);
        }
        else if (heading_device.type_device == const_IEC103M)
        {
            UnPackDeviceIec103AsduTs(heading_device);
        }
        else if (heading_device.type_device == const_SUM_INTERNAL_DEVICE)
        {
            UnPackDeviceSumInternalTs(heading_device);
        }
        else if (heading_device.type_device == const_LOGICAL_DO)
        {
            UnPackDeviceLogicDOLogicTuTs(heading_device);
        }
        else if (heading_device.type_device == const_SPABUS)
        {
            UnPackDeviceSpaBusParameters(heading_device);
        }
        else if (heading_device.type_device == const_OSDP_DEVICE)
        {
            UnPackDeviceOsdpParameters(heading_device);
        }
        else
        {
            UnPackDeviceParametersTsStartAddress(heading_device);
        }
    }

    public virtual void UnPackDeviceParametersTsOprosaStartAddressSpecial(Theading_device heading_device)
    {
        // For LOGICAL_DO the slot holds the heap address of its TS set by TU, one field as
        // PackDeviceParametersTsOprosaStartAddressSpecial writes it.
        if (heading_device.type_device == const_LOGICAL_DO)
        {
            UnPackDeviceLogicDOTuTs(heading_device);
        }
        else
        {
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
        }
    }

    /// <summary>
    /// Same dispatch for the TI start slot; unlisted types read the default TI start address.
    /// </summary>
    public virtual void UnPackDeviceParametersTiStartAddressSpecial(Theading_device heading_device)
    {
        if (heading_device.type_device == const_SUBCRIBER)
        {
            UnPackDeviceGooseSubscriberExternalAI(heading_device);
        }
        else if (heading_device.type_device == const_IEC103M)
        {
            UnPackDeviceIec103AsduTi(heading_device);
        }
        else if (heading_device.type_device == const_SUM_INTERNAL_DEVICE)
        {
            UnPackDeviceSumInternalTi(heading_device);
        }
        else if (heading_device.type_device == const_LOGICAL_DO)
        {
            UnPackDeviceLogicDOTiTs(heading_device);
        }
        else
        {
            UnPackDeviceParametersTiStartAddress(heading_device);
        }
    }

    /// <summary>
    /// Reads the three start slots (TS, TsOprosa, TI) and then the four counts. A type-specific
    /// reader that consumes a different width than its writer would shift every later field of the
    /// device.
    /// </summary>
    public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        UnPackDeviceParametersTsStartAddressSpecial(heading_device);
        UnPackDeviceParametersTsOprosaStartAddressSpecial(heading_device);
        UnPackDeviceParametersTiStartAddressSpecial(heading_device);

        UnPackDeviceParametersNumTs(heading_device);
        UnPackDeviceParametersNumTsOprosa(heading_device);
        UnPackDeviceParametersNumTi(heading_device);
        UnPackDeviceParametersNumTu(heading_device);
    }

    #endregion

    #region Heap
    /// <summary>
    /// Appends count triples to key_pools without clearing it; count comes from the record header,
    /// so count 2 consumes six bytes.
    /// </summary>
    public virtual void UnPackHeapDevice_Osdp_ParametersSettings(ByteReader byteReader, TOSDP_adressing device, byte count) 
    {
        for (var i = 0; i < count; i++)
        {
            device.key_pools.Add(byteReader.ReadByte());
            device.key_pools.Add(byteReader.ReadByte());                    
            device.key_pools.Add(byteReader.ReadByte());                    
        }
    }

    public virtual void UnPackHeapDevice_Osdp_Parameters(TOSDP_adressing device, ushort heapAddress)
    {
        // Heap addresses count four-byte units, so address 10 starts at byte 40 of _model.heap.
        var pos = heapAddress * 4;
        // The reader covers the heap from pos to its end, so its Position is relative to pos.
        var byteReader = new ByteReader(_model.heap.Skip(pos).ToArray());
        var sign = byteReader.ReadUInt16();
        // A wrong signature, or a fourth byte other than 0x18, ends the read with key_pools
        // untouched and no offset refresh.
        if (sign != SignatureOsdp) { return; }
        var count = byteReader.ReadByte();
        var skip = byteReader.ReadByte();
        if (skip != 0x18) { return; }

        UnPackHeapDevice_Osdp_ParametersSettings(byteReader, device, count);
        // Passes the absolute end of the record: with count 2 the reader stands at 4 + 6 = 10, so
        // for address 10 the value is 40 + 10 = 50.
        RefreshHeapOffsetFour((int)(pos + byteReader.BaseStream.Position));
    }
    public virtual void UnPackHeapOsdpDevices()
    {
        // Visits every type-36 device, making sure OsdpDevice and key_pools exist before reading
        // the heap at the address UnPackDeviceOsdpParameters stored in TC_start_adr.
        var devices = _model.heading_devices.Where(d => d.type_device == const_OSDP_DEVICE).ToList();
        foreach (var device in devices)
        {
            if (device.OsdpDevice == null)
            {
                device.OsdpDevice = new TOSDP_adressing();
            }

            if (device.OsdpDevice.key_pools == null)
            {
                device.OsdpDevice.key_pools = [];
            }
            UnPackHeapDevice_Osdp_Parameters(device.OsdpDevice, device.TC_start_adr);
        }
    }

    public override void UnPackHeapStructures()
    {
        // Moves the main reader past a block of max_heap_length bytes without keeping it;
        // UnPackHeapOsdpDevices takes its data from _model.heap by address, not from _reader.
        _reader.ReadBytes(Encm3V5Constants.max_heap_length(Version)); //Скипаем типовой хип
        UnPackHeapGooseSubscribers();
        UnPackHeapIec61850Clients();
        UnPackHeapIec103Devices();
        UnPackHeapSumInternalDevices();
        UnPackHeapInternalDioDevices();
        UnPackHeapCe6850mDevices();
        UnPackHeapCe30xDevices();
        UnPackHeap_SnmpTraps();
        UnPackHeapLogicalDODevices();
        UnPackHeapSnmpDevices();
        UnPackHeapSpaBusDevices();
        UnPackHeapModbusNewDevices();
        UnPackHeapIec101NewDevices();
        UnPackHeapOsdpDevices();
        UnPackHeapStringsDevicesDescription();
    }

    #endregion

    #region udp

    /// <summary>
    /// Writes the 20 bytes UnPackUdpSnmpEth reads: the community encoded into 16 bytes, the flag
    /// masked to bit 0 and widened to a ushort, then a zero state ushort.
    /// </summary>
    public virtual void PackUdpSnmpEth(Tudp_snmp udp)
    {
        _bytes.AddRange(EncodingStringToArray(udp.Community, 16, true));

        ushort disable_std_community = (byte)(udp.Disable_standart_community & 0x01);
        _bytes.AddRange(BitConverter.GetBytes(disable_std_community));

        _bytes.AddRangeMask(2, 0); // STATE_SNMP_READ & STATE_SNMP_TRAP
    }

    public virtual void PackUdpSnmp()
    {

        // One slot is always written; with a null or too-short udp_snmp list it is 20 zero bytes,
        // so the layout length never changes.
        for (var i = 0; i < 1; i++)
        {
            if (_model.udp_snmp?.Count > i)
            {
                PackUdpSnmpEth(_model.udp_snmp[i]);
            }
            else
            {
                _bytes.AddRangeMask(20, 0);
            }
        }
    }

    #endregion


    #region DeviceParameters

    /// <summary>
    /// Copies key bytes in order, capped at 255 * 3 = 765 so no more triples are written than a
    /// one-byte count can express.
    /// </summary>
    public virtual List<byte> PackDevice_OsdpSettings_Parameters(TOSDP_adressing adressing)
    {
        var res = new List<byte>();
        for (var i = 0; i < adressing.key_pools.Count; i++)
        {
            if (i >= 255 * 3)
            {
                break;
            }
            res.Add(adressing.key_pools[i]);
        }
        return res;
    }

    /// <summary>
    /// Builds the record UnPackHeapDevice_Osdp_Parameters expects: signature, triple count, the
    /// byte 0x18, then key bytes. Six key bytes give count 2 and a 10-byte record.
    /// </summary>
    public virtual List<byte> PackDevice_OsdpSettings_Structure(TOSDP_adressing adressing)
    {
        var res = new List<byte>();
        res.AddRange(BitConverter.GetBytes(SignatureOsdp));
        res.Add((byte)(adressing.key_pools.Count / 3));
        res.Add(0x18);
        res.AddRange(PackDevice_OsdpSettings_Parameters(adressing));
        return res;
    }

    /// <summary>
    /// Registers the record with the heap builder and returns the address AddHeap assigns, which
    /// becomes the device's TS slot value.
    /// </summary>
    public virtual ushort PackDevice_OsdpSettings(TOSDP_adressing adressing)
    {
        var heap = new HeapStructureLite();
        heap.data.AddRange(PackDevice_OsdpSettings_Structure(adressing));
        var res = _heapClass.AddHeap(heap);
        return res;
    }
    /// <summary>
    /// Rebuilds the heap record and overwrites TC_start_adr with its new address before writing it
    /// as a ushort; without an OsdpDevice the stored address is written unchanged.
    /// </summary>
    public virtual void PackDeviceOsdp(Theading_device device)
    {
        if (device.OsdpDevice != null)
        {
            device.TC_start_adr = PackDevice_OsdpSettings(device.OsdpDevice);
        }

        _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
    }

    /// <summary>
    /// Selects the writer for the TS start slot by device type; the first matching branch wins, and
    /// unlisted types write the default TS start address.
    /// </summary>
    public virtual void PackDeviceParametersTsStartAddressSpecial(Theading_device heading_device)
    {
        if (heading_device.type_device == const_SUBCRIBER)
        {
            PackDeviceGooseSubscriberExternalDI(heading_device);
        }
        else if (heading_device.type_device == const_IEC61850_CLIENT)
        {
            PackDeviceIec61850Client(heading_device);
        }
        else if (heading_device.type_device == const_IEC103M)
        {
            PackDeviceIec103AsduTs(heading_device);
        }
        else if (heading_device.type_device == const_SUM_INTERNAL_DEVICE)
        {
            PackDeviceSumInternalTs(heading_device);
        }
        else if (heading_device.type_device == const_INTERNAL_DEVICE_DIO)
        {
            PackDeviceInternalDIO(heading_device);
        }
        else if (heading_device.type_device == const_LOGICAL_DO)
        {
            PackDeviceLogicDOLogicTuTs(heading_device);            
        }
        else if (heading_device.type_device == const_SPABUS)
        {
            PackDeviceSpaBus(heading_device);
        }
        else if (heading_device.type_device == const_IEC101M && heading_device.password[0] == (byte)'t' && heading_device.password[1] == 178)
        {
            PackDevice_Iec101New_DI(heading_device);
        }
        else if (heading_device.type_device == const_OSDP_DEVICE)
        {
            PackDeviceOsdp(heading_device);
        }
        else
        {
            PackDeviceParametersTsStartAddress(heading_device);
        }
    }

    /// <summary>
    /// MODBUS_NEW and the marked IEC101M devices put their own data in this slot; other types
    /// except LOGICAL_DO write the default TsOprosa start address.
    /// </summary>
    public virtual void PackDeviceParametersTsOprosaStartAddressSpecial(Theading_device heading_device)
    {
        if (heading_device.type_device == const_LOGICAL_DO)
        {
            PackDeviceLogicDOTuTs(heading_device);
        }
        else if (heading_device.type_device == const_MODBUS_NEW)
        {
            PackDeviceModbusNew(heading_device);
        }
        else if (heading_device.type_device == const_IEC101M && heading_device.password[0] == (byte)'t' && heading_device.password[1] == 178)
        {
            PackDevice_Iec101New_DIpoll(heading_device);
        }
        else
        {
            PackDeviceParametersTsOprosaStartAddress(heading_device);
        }
    }

    /// <summary>
    /// SNMP and the marked IEC101M devices have TI-slot writers here; any other type without a
    /// branch writes the default TI start address.
    /// </summary>
    public virtual void PackDeviceParametersTiStartAddressSpecial(Theading_device heading_device)
    {
        if (heading_device.type_device == const_SUBCRIBER)
        {
            PackDeviceGooseSubscriberExternalAI(heading_device);
        }
        else if (heading_device.type_device == const_IEC103M)
        {
            PackDeviceIec103AsduTi(heading_device);
        }
        else if (heading_device.type_device == const_SUM_INTERNAL_DEVICE)
        {
            PackDeviceSumInternalTi(heading_device);
        }
        else if (heading_device.type_device == const_LOGICAL_DO)
        {
            PackDeviceLogicDOTiTs(heading_device);
        }
        else if (heading_device.type_device == const_SNMP)
        {
            PackDeviceSnmpTi(heading_device);
        }
        else if (heading_device.type_device == const_IEC101M && heading_device.password[0] == (byte)'t' && heading_device.password[1] == 178)
        {
            PackDevice_Iec101New_AI(heading_device);
        }
        else
        {
            PackDeviceParametersTiStartAddress(heading_device);
        }
    }

    /// <summary>
    /// Writes in the order UnPackDeviceParametersStartAndCountAddress reads: three start slots,
    /// then the counts of TS, TsOprosa, TI and TU.
    /// </summary>
    public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        PackDeviceParametersTsStartAddressSpecial(heading_device);
        PackDeviceParametersTsOprosaStartAddressSpecial(heading_device);
        PackDeviceParametersTiStartAddressSpecial(heading_device);

        PackDeviceParametersNumTs(heading_device);
        PackDeviceParametersNumTsOprosa(heading_device);
        PackDeviceParametersNumTi(heading_device);
        PackDeviceParametersNumTu(heading_device);
    }


    #endregion
}
