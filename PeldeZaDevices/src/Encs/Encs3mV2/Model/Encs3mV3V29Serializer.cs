/*
 * Reads and writes the V29 binary configuration as one fixed sequence of sections, adding two
 * 20-byte SNMP community records and a heap-stored settings structure for type-42 devices on top
 * of V28. Deserialization pulls bytes from _reader into _model, and serialization appends to
 * _bytes in the same section order, so the two lists must stay aligned with each other and with
 * the stored layout. Device heap structures are decoded from _model.heap at offsets counted in
 * 4-byte units. On packing, they are added through _heapClass.AddHeap while devices are written,
 * and the returned heap address travels in the device's TI_start_adr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public partial class Encs3mV3V29Serializer : Encs3mV3V28Serializer
{
    /// <inheritdoc />
    protected override Encs3mV2Version Version => Encs3mV2Version.V29;

    /// <inheritdoc />
    protected override int HeapOffset => 177396;


    #region Desirilize

    /// <inheritdoc />
    public override void DeserializeList()
    {
        // UnPackHeap runs ahead of every other section, while SerializeList calls PackHeap late,
        // in the slot where this list has UnPackHeapStructures. Apart from that, both lists follow
        // the same byte order.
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
        UnPackUdpSnmp();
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
    #endregion

    #region Serialize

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
        PackUdpSnmp();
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
        // PackHeap comes after PackDevices, whose device packers add the SPODES structures through
        // _heapClass.AddHeap, so those additions happen before the heap is packed.
        PackHeap();
        PackIec61850();
    }
    #endregion


    #region Unpack UDP SNMP V2
    /// <summary>
    /// Consumes exactly one 20-byte record: a 16-byte community string, a ushort of which only bit
    /// 0 is kept, and a ushort that is read and dropped to stay aligned.
    /// </summary>
    public virtual void UnPackUdpSnmpEth(Tudp_snmp udp)
    {
        udp.Community = GetStingFromList(_reader.ReadBytes(16).ToList(), 0, 16);

        var settingsSnmpEth = _reader.ReadUInt16();
        // Example: a stored word of 0x0003 gives Disable_standart_community 1, because all higher
        // bits are masked off.
        udp.Disable_standart_community = (byte)(settingsSnmpEth & 0b1);

        _reader.ReadUInt16();
    }

    public virtual void UnPackUdpSnmp()
    {
        // Always builds a fresh list of exactly two records, replacing any earlier content;
        // PackUdpSnmp writes the same two slots back.
        _model.udp_snmp = [];
        for (var i = 0; i < 2; i++)
        {
            var udp = new Tudp_snmp();
            UnPackUdpSnmpEth(udp);
            _model.udp_snmp.Add(udp);
        }
    }
    #endregion

    #region UnPack SPODES PROTOCOL V2

    /// <summary>
    /// Reads fields in the order PackHeapDevice_SpodesSettingsStructure writes them: SN, LN and
    /// wait time as ushorts, one packed settings byte, then a length-prefixed password.
    /// </summary>
    public virtual void UnPackHeapDevice_SpodesSettings(TSPODES device, ByteReader byteReader)
    {
        device.addressSN = byteReader.ReadUInt16();
        device.addressLN = byteReader.ReadUInt16();
        device.waitAnswerTime = byteReader.ReadUInt16();

        var settings = byteReader.ReadByte();
        // Settings byte layout: bits 0-1 hold version, bits 2-5 authType, bit 6 priority and bit 7
        // serviceClass.
        device.version = (byte)(0b11 & settings);
        device.authType = (byte)((0b1111 & (settings >> 2)));
        device.priority = (byte)(0b1 & (settings >> 6));
        device.serviceClass = (byte)(0b1 & (settings >> 7));

        // The length prefix is a single byte, so the password read is 0 to 255 bytes long.
        var passwordlength = byteReader.ReadByte();
        device.password = GetStingFromList(byteReader.ReadBytes(passwordlength).ToList(), 0, passwordlength);
    }

    public virtual void UnPackHeapDevice_SpodesSettingsStructure(TSPODES device, ushort heapAddress)
    {
        // Heap addresses count 4-byte units, so address 10 starts 40 bytes into _model.heap.
        var skipCount = heapAddress * 4;
        var byteReader = new ByteReader(_model.heap.Skip(skipCount).ToArray());

        var head = byteReader.ReadUInt16();
        // 25605 is 0x6405, the head word PackHeapDevice_SpodesSettings writes. A different head,
        // or a length byte other than 24, returns early and leaves the device's fields as they
        // were.
        if (head != 25605)
        {
            return;
        }

        var structType = byteReader.ReadByte();
        var structLength = byteReader.ReadByte();
        if (structLength != 24)
            return;

        UnPackHeapDevice_SpodesSettings(device, byteReader);
        // Passes the heap byte offset just past the structure. For example, address 10 with a
        // 3-byte password gives 40 + 12 fixed bytes + 3 = 55.
        RefreshHeapOffsetFour((int)(skipCount + byteReader.BaseStream.Position));
    }
    
    public virtual void UnPackHeapSpodesDevices()
    {
        // Only type-42 devices are visited, and their TI_start_adr holds the heap address, because
        // PackDeviceSpodesSettings stores it there.
        var devices = _model.heading_devices.Where(d => d.type_device == 42).ToList();

        foreach (var settingsDevice in devices)
        {
            // The settings object is created before the heap lookup, so each type-42 device ends
            // with a non-null SpodesDevice even when its structure is rejected.
            settingsDevice.SpodesDevice ??= new TSPODES();

            UnPackHeapDevice_SpodesSettingsStructure(settingsDevice.SpodesDevice, settingsDevice.TI_start_adr);
        }
    }
    #endregion

    #region UnPack HEAP
    /// <inheritdoc />
    public override void UnPackHeapStructures()
    {
        //Пропускаем неинтересные данные
        var headingDevices = _reader.ReadBytes(Encs3mV3Constants.max_heap_length(Version));

        // Of the device decoders called here, UnPackHeapSpodesDevices reads its structures from
        // _model.heap rather than from _reader.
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
        UnPackHeapSpodesDevices();

        //Расшифровка описателей
        UnPackHeapStringsDevicesDescription();
    }
    #endregion
    
    #region Pack UDP SNMP V2
    /// <summary>
    /// The record must total 20 bytes to match UnPackUdpSnmpEth and the zero padding PackUdpSnmp
    /// writes for a missing slot.
    /// </summary>
    public virtual void PackUdpSnmpEth(Tudp_snmp udp)
    {
        //char *Community
        //ushort Disable_standart_community - только первый бит, остальные бит выравнивания
        //ushort dummy_align_01 Выравнивающий параметр Обязательно должен быть равен 0
        _bytes.AddRange(EncodingStringToArray(udp.Community, 16, true));

        // Only bit 0 is written, and the value is kept as a ushort so two bytes are emitted; for
        // example, 3 is written as 1.
        ushort snmpEth = (byte)(udp.Disable_standart_community & 0b1);
        _bytes.AddRange(BitConverter.GetBytes(snmpEth));

        _bytes.AddRangeMask(2, 0);
    }

    public virtual void PackUdpSnmp()
    {
        for (var i = 0; i < 2; i++)
        {
            // A null or short list makes the else branch write 20 zero bytes for each missing
            // slot. With one entry, slot 0 is packed and slot 1 is zeros, so the section always
            // spans 40 bytes.
            if (_model.udp_snmp?.Count > i)
            {
                PackUdpSnmpEth(_model.udp_snmp[i]);
            }
            else
            {
                //20
                _bytes.AddRangeMask(20, 0);
            }
        }
    }
    #endregion

    #region Pack SPODES PROTOCOL V2

    /// <summary>
    /// Builds only the structure body, without its 4-byte header; the field order mirrors
    /// UnPackHeapDevice_SpodesSettings.
    /// </summary>
    public virtual List<byte> PackHeapDevice_SpodesSettingsStructure(TSPODES spodes)
    {
        var structSpodes = new List<byte>();

        structSpodes.AddRange(BitConverter.GetBytes(spodes.addressSN));
        structSpodes.AddRange(BitConverter.GetBytes(spodes.addressLN));
        structSpodes.AddRange(BitConverter.GetBytes(spodes.waitAnswerTime));

        //Settings
        var settings = (byte)(spodes.version & 0b11);
        // The fields are masked into disjoint bit ranges, so += acts as OR. For example, version
        // 1, authType 3, priority 1 and serviceClass 0 give 1 + 12 + 64 = 77.
        settings += (byte)((spodes.authType & 0b1111) << 2);
        settings += (byte)((spodes.priority & 0b1) << 6);
        settings += (byte)((spodes.serviceClass & 0b1) << 7);
        structSpodes.Add(settings);

        // The prefix is the character count of password, and UnPackHeapDevice_SpodesSettings reads
        // that many bytes back.
        structSpodes.Add((byte)spodes.password.Length);
        structSpodes.AddRange(EncodingStringToArray(spodes.password, spodes.password.Length, false));

        return structSpodes;
    }

    public virtual ushort PackHeapDevice_SpodesSettings(TSPODES spodes)
    {
        var structSpodes = new HeapStructureLite();

        // The header is the head word 0x6405, a type byte of 0 and a length byte of 24.
        // UnPackHeapDevice_SpodesSettingsStructure checks the head word and length byte but does
        // not test the type byte.
        structSpodes.data.AddRange(BitConverter.GetBytes((ushort)0x6405));
        structSpodes.data.Add(0);
        structSpodes.data.Add(24);
        structSpodes.data.AddRange(PackHeapDevice_SpodesSettingsStructure(spodes));

        // AddHeap returns the heap address that PackDeviceSpodesSettings stores as the device's
        // TI_start_adr.
        return _heapClass.AddHeap(structSpodes);
    }


    public virtual void PackDeviceSpodesSettings(Theading_device device)
    {
        // Without a SpodesDevice, the existing TI_start_adr is written as it is, so the Ti start
        // slot is filled either way.
        if (device.SpodesDevice != null)
        {
            device.TI_start_adr = PackHeapDevice_SpodesSettings(device.SpodesDevice);
        }
        _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
    }
    #endregion

    #region PACK HEAP
    /// <inheritdoc />
    public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        // Each if-chain fills one slot, and the first matching type_device wins; the slots go in a
        // fixed order: Ts start, then the Ts oprosa slot, then Ti start, then the counts. A type-0
        // device reaches the Iec101New writers only when its password begins with 't' followed by
        // 0xb2; otherwise it falls to the default writer.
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
        else if (heading_device.type_device == 0 && heading_device.password[0] == 't' && heading_device.password[1] == 0xb2)
            PackDevice_Iec101New_DI(heading_device);
        else if (heading_device.type_device == 40)
            PackDeviceSpaBus(heading_device);
        else
            PackDeviceParametersTsStartAddress(heading_device);

        //Записываем квитируемые параметры Ts
        if (heading_device.type_device == 33)
            PackDeviceLogicDOTuTs(heading_device);
        else if (heading_device.type_device == 39)
            PackDeviceModbusNew(heading_device);
        else if (heading_device.type_device == 0 && heading_device.password[0] == 't' && heading_device.password[1] == 0xb2)
            PackDevice_Iec101New_DIpoll(heading_device);
        else
            PackDeviceParametersTsOprosaStartAddress(heading_device);

        //Записываем внешние Ti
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
        else if (heading_device.type_device == 0 && heading_device.password[0] == 't' && heading_device.password[1] == 0xb2)
            PackDevice_Iec101New_AI(heading_device);
        else if (heading_device.type_device == 42)
            PackDeviceSpodesSettings(heading_device);
        else
            PackDeviceParametersTiStartAddress(heading_device);

        //Записываем размеры
        PackDeviceParametersNumTs(heading_device);
        // The four counts follow the three start slots for every device type, in the same order on
        // every call.
        PackDeviceParametersNumTsOprosa(heading_device);
        PackDeviceParametersNumTi(heading_device);
        PackDeviceParametersNumTu(heading_device);
    }
    #endregion
}
