/*
 * Reads and writes the version 19 layout of an Encm3V5 configuration image, building on
 * Encm3V5v18Serializer. DeserializeList reads the byte stream section by section through _reader
 * into _model, and SerializeList appends the same sections in the same order to _bytes, so the two
 * lists must stay aligned. This class adds handling for type-37 devices in the four per-device
 * reserve slots and two fixed 2048-entry TU channel mask tables. It also handles SPODES settings
 * for type-39 devices, which are stored as a heap structure whose heap address travels in the
 * device's TI_start_adr field. UnPackHeap runs first when reading, while PackHeap runs last when
 * writing, because packing the device headers is what adds structures to the heap and yields their
 * addresses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encm.Encm3V5.ViewModel;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    public class Encm3V5v19Serializer : Encm3V5v18Serializer
    {
        #region [Deserialize]
        /// <summary>
        /// Also passed to Encm3V5Constants.max_heap_length in UnPackHeapStructures to size the heap
        /// block that is skipped.
        /// </summary>
        protected override Encm3V5Version Version { get { return Encm3V5Version.V19; } }
        protected override int HeapOffset { get { return 184656; } }
        public override void DeserializeList()
        {
            // Called before any other section. Later, UnPackHeapStructures skips the heap region
            // of the main stream, and the SPODES parser reads from _model.heap instead.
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
            UnPackTuChannels();
            // Heap structures are parsed after UnPackDevices because they are located by addresses
            // kept in the device headers, such as TI_start_adr for type 39.
            UnPackHeapStructures();

            // The IEC 61850 block is present only for device IDs that Encm3V5Features reports as
            // supporting it, and it comes after all other sections. SerializeList applies the same
            // check, so both sides agree on whether it is there.
            if (Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
                UnPackIec61850();
        }
        /// <summary>
        /// Bits 0–6 hold the output address (0–127) and bit 15 the invert flag; bits 7–14 are
        /// discarded. Example: 0x8005 gives out_adr_TCdevice_Off 5 and invert_TCdevice_Off 1.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res1_PosOff(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.out_adr_TCdevice_Off = (ushort)((positionWord >> 0) & 0x7FU);
            internalPdDevice.invert_TCdevice_Off = (ushort)((positionWord >> 15) & 0x1U);
        }

        /// <summary>
        /// Same layout as the Off word, applied to the On output; this is the second word of the
        /// Res1 slot.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res1_PosOn(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.out_adr_TCdevice_On = (ushort)((positionWord >> 0) & 0x7FU);
            internalPdDevice.invert_TCdevice_On = (ushort)((positionWord >> 15) & 0x1U);
        }

        /// <summary>
        /// Bits 0–5 are ms500work, bits 6–11 sec_pause and bits 12–15 num. Example: 0x20CA (8394)
        /// gives ms500work 10, sec_pause 3 and num 2.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res1_Other(TInternalPdDevice internalPdDevice)
        {
            ushort packedWord = _reader.ReadUInt16();
            internalPdDevice.ms500work = (ushort)((packedWord >> 0) & 0x3FU);
            internalPdDevice.sec_pause = (ushort)((packedWord >> 6) & 0x3FU);
            internalPdDevice.num = (ushort)((packedWord >> 12) & 0xFU);
        }

        /// <summary>
        /// Consumes three 16-bit words (Off, On, other) for a type-37 device and creates
        /// InternalPdDevice on first use. The lambda ignores its argument and goes through
        /// heading_device.InternalPdDevice, which is non-null by then.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res1(Theading_device heading_device)
        {
            (heading_device.InternalPdDevice ?? (heading_device.InternalPdDevice = new TInternalPdDevice())).UsingAction(_ =>
            {
                UnPackDeviceInternalPd_Res1_PosOff(heading_device.InternalPdDevice);
                UnPackDeviceInternalPd_Res1_PosOn(heading_device.InternalPdDevice);
                UnPackDeviceInternalPd_Res1_Other(heading_device.InternalPdDevice);
            });
        }
        /// <summary>
        /// Each of the four reserve slots of a device header is read through its own SpecificResN
        /// override, and type_device decides what the slot means. The matching
        /// PackDeviceSpecificResN must choose the same branch for each code, or every later field
        /// shifts.
        /// </summary>
        public override void UnPackDeviceSpecificRes1(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                    UnPackDeviceGooseSubscriberDstAddr(heading_device);
                    break;
                case 37: //InternalPd
                    UnPackDeviceInternalPd_Res1(heading_device);
                    break;
                default:
                    UnPackDeviceTuning(heading_device);
                    break;
            }
        }
        /// <summary>
        /// Reads battareyVoltageOff and then battareyVoltageOn as plain words, the order in which
        /// PackDeviceInternalPd_Res2 writes them.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res2(Theading_device heading_device)
        {
            (heading_device.InternalPdDevice ?? (heading_device.InternalPdDevice = new TInternalPdDevice())).UsingAction(_ =>
            {
                heading_device.InternalPdDevice.battareyVoltageOff = _reader.ReadUInt16();
                heading_device.InternalPdDevice.battareyVoltageOn = _reader.ReadUInt16();
            });
        }
        public override void UnPackDeviceSpecificRes2(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                // Type 29 shares the Goose conf-rev handling only in this slot; in slots 1, 3 and
                // 4 it falls through to the default branch.
                case 29:
                    UnPackDeviceGooseSubscriberConfRev(heading_device);
                    break;
                case 37: //InternalPd
                    UnPackDeviceInternalPd_Res2(heading_device);
                    break;
                default:
                    UnPackDeviceIp(heading_device);
                    break;
            }

        }
        /// <summary>
        /// Two signed 16-bit values, tTu1 then tTu2, open the Res3 slot of a type-37 device.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res3_Tu(TInternalPdDevice internalPdDevice)
        {
            internalPdDevice.tTu1 = _reader.ReadInt16();
            internalPdDevice.tTu2 = _reader.ReadInt16();
        }

        /// <summary>
        /// Bits 0–10 are adr_TU (0–2047), and bits 11 to 15 are the one-bit flags ignore_TU,
        /// use_reserv_table_TU, use_table_TUon_off_TABLEoff_on, invert_TU and use_ustavka_when_TU.
        /// Example: 0x4064 (16484) gives adr_TU 100 and invert_TU 1, with the other flags 0.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res3_AdrTuSettings(TInternalPdDevice_adr_TU tu)
        {
            ushort tuWord = _reader.ReadUInt16();
            tu.adr_TU = (ushort)((tuWord >> 0) & 0x7FFU);
            tu.ignore_TU = (ushort)((tuWord >> 11) & 0x1U);
            tu.use_reserv_table_TU = (ushort)((tuWord >> 12) & 0x1U);
            tu.use_table_TUon_off_TABLEoff_on = (ushort)((tuWord >> 13) & 0x1U);
            tu.invert_TU = (ushort)((tuWord >> 14) & 0x1U);
            tu.use_ustavka_when_TU = (ushort)((tuWord >> 15) & 0x1U);
        }

        /// <summary>
        /// Existing AdrTu objects are reused and overwritten, and new ones are created only when
        /// absent. AdrTu1's word precedes AdrTu2's in the stream.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res3_AdrTu(TInternalPdDevice internalPdDevice)
        {
            internalPdDevice.AdrTu1 = internalPdDevice.AdrTu1 ?? new TInternalPdDevice_adr_TU();
            UnPackDeviceInternalPd_Res3_AdrTuSettings(internalPdDevice.AdrTu1);

            internalPdDevice.AdrTu2 = internalPdDevice.AdrTu2 ?? new TInternalPdDevice_adr_TU();
            UnPackDeviceInternalPd_Res3_AdrTuSettings(internalPdDevice.AdrTu2);
        }

        /// <summary>
        /// Res3 for type 37 takes eight bytes: the two TU times followed by the two TU address
        /// words.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res3(Theading_device heading_device)
        {
            (heading_device.InternalPdDevice ?? (heading_device.InternalPdDevice = new TInternalPdDevice())).UsingAction(_ =>
            {
                UnPackDeviceInternalPd_Res3_Tu(heading_device.InternalPdDevice);
                UnPackDeviceInternalPd_Res3_AdrTu(heading_device.InternalPdDevice);
            });
        }
        public override void UnPackDeviceSpecificRes3(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                    UnPackDeviceGooseSubscriberSrcAddr(heading_device);
                    break;
                case 37: //InternalPd
                    UnPackDeviceInternalPd_Res3(heading_device);
                    break;
                default:
                    UnPackDevicePassword(heading_device);
                    break;
            }
        }

        public virtual void UnPackDeviceInternalPd_Res4_BattareyVoltageOffTimeDelay(TInternalPdDevice internalPdDevice)
        {
            internalPdDevice.battareyVoltageOffTimeDelay = _reader.ReadUInt16();
        }

        /// <summary>
        /// Same layout as the Res1 position words (7-bit address, invert in bit 15), filling
        /// out_adr_TCdevice and invert_TCdevice.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res4_PosBlk(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.out_adr_TCdevice = (ushort)((positionWord >> 0) & 0x7FU);
            internalPdDevice.invert_TCdevice = (ushort)((positionWord >> 15) & 0x1U);
        }

        /// <summary>
        /// Res4 for type 37 is the off-delay word followed by the blocking position word.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res4(Theading_device heading_device)
        {
            (heading_device.InternalPdDevice ?? (heading_device.InternalPdDevice = new TInternalPdDevice())).UsingAction(_ =>
            {
                UnPackDeviceInternalPd_Res4_BattareyVoltageOffTimeDelay(heading_device.InternalPdDevice);
                UnPackDeviceInternalPd_Res4_PosBlk(heading_device.InternalPdDevice);
            });
        }

        /// <summary>
        /// For every other type, the slot holds TCP_Keep_alive_timer and one more word that is read
        /// and discarded; PackDeviceSpecificRes4_Base writes a two-byte filler there.
        /// </summary>
        public virtual void UnPackDeviceInternalPd_Res4_Base(Theading_device heading_device)
        {
            heading_device.TCP_Keep_alive_timer = _reader.ReadUInt16();
            _reader.ReadUInt16();
        }

        /// <summary>
        /// Unlike slots 1–3, this slot has no Goose branch, so type 16 also uses the keep-alive
        /// layout.
        /// </summary>
        public override void UnPackDeviceSpecificRes4(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 37: //InternalPd
                    UnPackDeviceInternalPd_Res4(heading_device);
                    break;
                default:
                    UnPackDeviceInternalPd_Res4_Base(heading_device);
                    break;
            }
        }

        /// <summary>
        /// Reads exactly 2048 ON mask words and then 2048 OFF mask words, each decoded by
        /// UnPackChannelMask into its own byte list. Both lists are replaced rather than appended
        /// to, so indexes 0–2047 line up with the packed order.
        /// </summary>
        public virtual void UnPackTuChannels()
        {
            _model.TU_ON_chanels_mask = new List<List<byte>>();
            _model.TU_OFF_chanels_mask = new List<List<byte>>();

            for (Int32 i = 0; i < 2048; i++)
            {
                ushort TUChInfo = _reader.ReadUInt16();
                List<byte> TUchMask = new List<byte>();
                UnPackChannelMask(TUchMask, TUChInfo);
                _model.TU_ON_chanels_mask.Add(TUchMask);
            }

            for (Int32 i = 0; i < 2048; i++)
            {
                ushort TUChInfo = _reader.ReadUInt16();
                List<byte> TUchMask = new List<byte>();
                UnPackChannelMask(TUchMask, TUChInfo);
                _model.TU_OFF_chanels_mask.Add(TUchMask);
            }
        }

        /// <summary>
        /// After the header come addressSN, addressLN, waitAnswerTime, a flags byte, a password
        /// length byte and then that many password bytes. Flags use bits 0–1 for version, 2–5 for
        /// authType, bit 6 for priority and bit 7 for serviceClass; 0x56 (86) gives version 2,
        /// authType 5, priority 1 and serviceClass 0.
        /// </summary>
        public virtual void UnPackHeapDevice_SpodesSettings(TSPODES device, ByteReader byteReader)
        {
            device.addressSN = byteReader.ReadUInt16();
            device.addressLN = byteReader.ReadUInt16();
            device.waitAnswerTime = byteReader.ReadUInt16();
            byte flagsByte = byteReader.ReadByte();
            device.version = (byte)((flagsByte >> 0) & 0x3U);
            device.authType = (byte)((flagsByte >> 2) & 0xFU);
            device.priority = (byte)((flagsByte >> 6) & 0x1U);
            device.serviceClass = (byte)((flagsByte >> 7) & 0x1U);
            byte passwordSize = byteReader.ReadByte();
            device.password = GetStingFromList(byteReader.ReadBytes(passwordSize).ToList(), 0, passwordSize);
        }

        /// <summary>
        /// heapAddress counts 4-byte units, so address 10 starts at byte 40 of _model.heap. The
        /// structure must begin with header code 25605 and declare length 24, the values
        /// PackHeapDevice_SpodesSettings writes. On a mismatch the method returns early without
        /// calling RefreshHeapOffsetFour, leaving the device's existing values, so a fresh TSPODES
        /// keeps its defaults.
        /// </summary>
        public virtual void UnPackHeapDevice_SpodesSettingsStructure(TSPODES device, ushort heapAddress)
        {
            int offset = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            ushort headerCode = byteReader.ReadUInt16();
            if (headerCode != 25605) return;
            // Read only to move past it; packing writes 0 in this byte.
            byte address = byteReader.ReadByte();
            byte length = byteReader.ReadByte();
            if (length != 24) return;
            UnPackHeapDevice_SpodesSettings(device, byteReader);
            // Receives the absolute byte position in _model.heap just past the parsed structure.
            RefreshHeapOffsetFour(offset + (int)byteReader.BaseStream.Position);
        }

        /// <summary>
        /// Only type-39 devices carry SPODES settings, and their TI_start_adr serves as the heap
        /// address, which PackDeviceSpodesSettings sets when writing.
        /// </summary>
        public virtual void UnPackHeapSpodesDevices()
        {
            var deviceSpodes = _model.heading_devices.Where(d => d.type_device == 39).ToList();
            foreach (var spodes in deviceSpodes)
                (spodes.SpodesDevice ?? (spodes.SpodesDevice = new TSPODES())).UsingAction(_ => { UnPackHeapDevice_SpodesSettingsStructure(spodes.SpodesDevice, spodes.TI_start_adr); });
        }

        public override void UnPackHeapStructures()
        {
            // Skips the heap block in the main stream; its length comes from Version.
            _reader.ReadBytes(Encm3V5Constants.max_heap_length(Version));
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
            UnPackHeapSpodesDevices();
            UnPackHeapStringsDevicesDescription();
        }
        #endregion [Deserialize]

        #region [SERIALIZE]
        /// <summary>
        /// Mirrors DeserializeList section for section, except that nothing corresponds to the
        /// leading UnPackHeap and PackHeap comes last. By then PackDevices has added structures
        /// such as the SPODES settings to _heapClass.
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
            PackTuChannels();
            PackHeap();

            if (Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID))
                PackIec61850();
        }

        /// <summary>
        /// Inverse of UnPackDeviceInternalPd_Res1_PosOff. The masks truncate out-of-range values,
        /// so an out_adr_TCdevice_Off of 200 is stored as 72, and bits 7–14 are written as zero.
        /// Because the masked fields never overlap, adding them gives the same word as OR-ing them.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res1_PosOff(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)((internalPdDevice.out_adr_TCdevice_Off & (ushort)0x7FU) << 0);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice_Off & (ushort)0x1U) << 15);
            _bytes.AddRange(BitConverter.GetBytes(positionWord));
        }

        public virtual void PackDeviceInternalPd_Res1_PosOn(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)((internalPdDevice.out_adr_TCdevice_On & (ushort)0x7FU) << 0);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice_On & (ushort)0x1U) << 15);
            _bytes.AddRange(BitConverter.GetBytes(positionWord));
        }

        /// <summary>
        /// Inverse of UnPackDeviceInternalPd_Res1_Other; with ms500work 10, sec_pause 3 and num 2,
        /// the word is 10 + 192 + 8192 = 8394.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res1_Other(TInternalPdDevice internalPdDevice)
        {
            ushort packedWord = 0;
            packedWord += (ushort)((internalPdDevice.ms500work & (ushort)0x3FU) << 0);
            packedWord += (ushort)((internalPdDevice.sec_pause & (ushort)0x3FU) << 6);
            packedWord += (ushort)((internalPdDevice.num & (ushort)0xFU) << 12);
            _bytes.AddRange(BitConverter.GetBytes(packedWord));
        }

        /// <summary>
        /// Uses heading_device.InternalPdDevice without creating it, so a type-37 device must
        /// already have one. Loading through UnPackDeviceInternalPd_Res1 provides it.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res1(Theading_device heading_device)
        {
            PackDeviceInternalPd_Res1_PosOff(heading_device.InternalPdDevice);
            PackDeviceInternalPd_Res1_PosOn(heading_device.InternalPdDevice);
            PackDeviceInternalPd_Res1_Other(heading_device.InternalPdDevice);
        }
        /// <summary>
        /// The branch chosen for each type_device must match UnPackDeviceSpecificRes1, since the
        /// reader picks its layout from the same code.
        /// </summary>
        public override void PackDeviceSpecificRes1(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                    PackDeviceGooseSubscriberDstAddr(heading_device);
                    break;
                case 37: //InternalPd
                    PackDeviceInternalPd_Res1(heading_device);
                    break;
                default:
                    PackDeviceTuning(heading_device);
                    break;
            }
        }
        /// <summary>
        /// Writes the two voltage words in the order UnPackDeviceInternalPd_Res2 reads them.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res2(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.InternalPdDevice.battareyVoltageOff));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.InternalPdDevice.battareyVoltageOn));
        }
        public override void PackDeviceSpecificRes2(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                case 29:
                    PackDeviceGooseSubscriberConfRev(heading_device);
                    break;
                case 37: //InternalPd
                    PackDeviceInternalPd_Res2(heading_device);
                    break;
                default:
                    PackDeviceIp(heading_device);
                    break;
            }

        }
        public virtual void PackDeviceInternalPd_Res3_Tu(TInternalPdDevice internalPdDevice)
        {
            _bytes.AddRange(BitConverter.GetBytes(internalPdDevice.tTu1));
            _bytes.AddRange(BitConverter.GetBytes(internalPdDevice.tTu2));
        }

        /// <summary>
        /// Inverse of UnPackDeviceInternalPd_Res3_AdrTuSettings. An adr_TU of 2048 or more is cut
        /// by the 0x7FF mask; for example, 2148 is stored as 100.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res3_AdrTuSetting(TInternalPdDevice_adr_TU tu)
        {
            ushort tuWord = 0;
            tuWord += (ushort)((tu.adr_TU & (ushort)0x7FFU) << 0);
            tuWord += (ushort)((tu.ignore_TU & (ushort)0x1U) << 11);
            tuWord += (ushort)((tu.use_reserv_table_TU & (ushort)0x1U) << 12);
            tuWord += (ushort)((tu.use_table_TUon_off_TABLEoff_on & (ushort)0x1U) << 13);
            tuWord += (ushort)((tu.invert_TU & (ushort)0x1U) << 14);
            tuWord += (ushort)((tu.use_ustavka_when_TU & (ushort)0x1U) << 15);
            _bytes.AddRange(BitConverter.GetBytes(tuWord));
        }

        /// <summary>
        /// AdrTu1 and AdrTu2 must be non-null here; the reader creates both.
        /// </summary>
        public virtual void PackDeviceInternalPd_Res3_AdrTu(TInternalPdDevice internalPdDevice)
        {
            PackDeviceInternalPd_Res3_AdrTuSetting(internalPdDevice.AdrTu1);
            PackDeviceInternalPd_Res3_AdrTuSetting(internalPdDevice.AdrTu2);
        }

        public virtual void PackDeviceInternalPd_Res3(Theading_device heading_device)
        {
            PackDeviceInternalPd_Res3_Tu(heading_device.InternalPdDevice);
            PackDeviceInternalPd_Res3_AdrTu(heading_device.InternalPdDevice);
        }
        public override void PackDeviceSpecificRes3(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                    PackDeviceGooseSubscriberSrcAddr(heading_device);
                    break;
                case 37: //InternalPd
                    PackDeviceInternalPd_Res3(heading_device);
                    break;
                default:
                    PackDevicePassword(heading_device);
                    break;
            }
        }

        public virtual void PackDeviceInternalPd_Res4_BattareyVoltageOffTimeDelay(TInternalPdDevice internalPdDevice)
        {
            _bytes.AddRange(BitConverter.GetBytes(internalPdDevice.battareyVoltageOffTimeDelay));
        }

        public virtual void PackDeviceInternalPd_Res4_Blk(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)((internalPdDevice.out_adr_TCdevice & (ushort)0x7FU) << 0);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice & (ushort)0x1U) << 15);
            _bytes.AddRange(BitConverter.GetBytes(positionWord));
        }

        public virtual void PackDeviceInternalPd_Res4(Theading_device heading_device)
        {
            PackDeviceInternalPd_Res4_BattareyVoltageOffTimeDelay(heading_device.InternalPdDevice);
            PackDeviceInternalPd_Res4_Blk(heading_device.InternalPdDevice);
        }

        /// <summary>
        /// Write-side counterpart of UnPackDeviceInternalPd_Res4_Base despite the different name:
        /// it writes the keep-alive timer, then the two-byte filler the reader skips.
        /// </summary>
        public virtual void PackDeviceSpecificRes4_Base(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCP_Keep_alive_timer));
            _bytes.AddRangeMask(2, 0);
        }

        public override void PackDeviceSpecificRes4(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 37: //InternalPd
                    PackDeviceInternalPd_Res4(heading_device);
                    break;
                default:
                    PackDeviceSpecificRes4_Base(heading_device);
                    break;
            }
        }


        /// <summary>
        /// Always emits 2048 ON entries and then 2048 OFF entries. Positions beyond a list's count
        /// are filled with AddRangeMask(2, 0xFF), so a short list still yields the fixed table size
        /// the reader expects.
        /// </summary>
        public virtual void PackTuChannels()
        {
            for (Int32 i = 0; i < 2048; i++)
            {
                if (_model.TU_ON_chanels_mask.Count > i)
                    PackChannelMask(_model.TU_ON_chanels_mask[i]);
                else
                    _bytes.AddRangeMask(2, 0xFF);
            }

            for (Int32 i = 0; i < 2048; i++)
            {
                if (_model.TU_OFF_chanels_mask.Count > i)
                    PackChannelMask(_model.TU_OFF_chanels_mask[i]);
                else
                    _bytes.AddRangeMask(2, 0xFF);
            }
        }
        /// <summary>
        /// Builds the payload that UnPackHeapDevice_SpodesSettings reads back, using the same field
        /// order and flag bit positions.
        /// </summary>
        public virtual List<byte> PackHeapDevice_SpodesSettingsStructure(TSPODES spodes)
        {
            var bytes = new List<byte>();
            bytes.AddRange(BitConverter.GetBytes(spodes.addressSN));
            bytes.AddRange(BitConverter.GetBytes(spodes.addressLN));
            bytes.AddRange(BitConverter.GetBytes(spodes.waitAnswerTime));
            byte flagsByte = 0;
            // Example: version 2, authType 5, priority 1 and serviceClass 0 give 2 + 20 + 64 = 86.
            flagsByte += (byte)((spodes.version & (byte)0x3U) << 0);
            flagsByte += (byte)((spodes.authType & (byte)0xFU) << 2);
            flagsByte += (byte)((spodes.priority & (byte)0x1U) << 6);
            flagsByte += (byte)((spodes.serviceClass & (byte)0x1U) << 7);
            bytes.Add(flagsByte);
            // The length byte is password.Length cast to byte; the reader uses it to decide how
            // many password bytes to take.
            bytes.Add((byte)spodes.password.Length);
            bytes.AddRange(EncodingStringToArray(spodes.password, spodes.password.Length, false));
            return bytes;
        }

        /// <summary>
        /// Prefixes the payload with header code 25605, address byte 0 and length 24, matching the
        /// two checks in UnPackHeapDevice_SpodesSettingsStructure. Returns the heap address that
        /// _heapClass.AddHeap assigns.
        /// </summary>
        public virtual ushort PackHeapDevice_SpodesSettings(TSPODES spodes)
        {
            var heapStructure = new HeapStructureLite();
            heapStructure.data.AddRange(BitConverter.GetBytes((ushort)25605));
            heapStructure.data.Add(0);
            heapStructure.data.Add(24);
            heapStructure.data.AddRange(PackHeapDevice_SpodesSettingsStructure(spodes));
            return _heapClass.AddHeap(heapStructure);
        }

        public virtual void PackDeviceSpodesSettings(Theading_device device)
        {
            // When SpodesDevice exists, its new heap address replaces TI_start_adr before the
            // field is written, so the header points at the fresh structure. Otherwise the
            // existing TI_start_adr is written unchanged.
            if (device.SpodesDevice != null) device.TI_start_adr = PackHeapDevice_SpodesSettings(device.SpodesDevice);
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Chooses per type_device what fills the TI start address field. Type 39 goes through
        /// PackDeviceSpodesSettings, so the field carries the SPODES heap address.
        /// </summary>
        public override void PackDeviceParametersTiStartAddressSpecial(Theading_device heading_device)
        {
            switch (heading_device.type_device)
            {
                case 16://Goose
                    PackDeviceGooseSubscriberExternalAI(heading_device);
                    break;
                case 21: //IEC103
                    PackDeviceIec103AsduTi(heading_device);
                    break;
                case 26: //SumInternal
                    PackDeviceSumInternalTi(heading_device);
                    break;
                case 30: //DOtoTiTs
                    PackDeviceLogicDOTiTs(heading_device);
                    break;
                case 33:
                    PackDeviceSnmpTi(heading_device);
                    break;
                case 39:
                    PackDeviceSpodesSettings(heading_device);
                    break;
                case 0:
                    // A type-0 device whose first two password bytes are 116 and 178 is written
                    // through PackDevice_Iec101New_AI; any other type-0 device gets the plain TI
                    // start address.
                    if (heading_device.password[0] == 116 && heading_device.password[1] == 178)
                        PackDevice_Iec101New_AI(heading_device);
                    else
                        PackDeviceParametersTiStartAddress(heading_device);
                    break;
                default:
                    PackDeviceParametersTiStartAddress(heading_device);
                    break;
            }
        }
        #endregion [SERIALIZE]
    }
}
