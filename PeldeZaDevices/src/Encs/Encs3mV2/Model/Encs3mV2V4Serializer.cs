/*
 * Reads and writes the V04 binary layout of an Encs3mV2 configuration. It extends the V03
 * serializer with extra port flag bits, UDP tuning, devices of type 16 that carry GOOSE subscriber
 * data, and a trailing 10240-byte heap. Deserialization reads the stream section by section
 * through _reader and ends with the heap, because heap records are found through indices stored in
 * device records read earlier. Serialization appends to _bytes in the same order. While devices
 * are packed, their subscriber strings, settings and external inputs are registered with
 * _heapClass, and PackHeap then emits those structures followed by the device descriptions. The
 * shared _heapOffset records where parsed heap structures end, so that descriptions can be located
 * after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using System.Windows;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    /// <summary>
    /// Each Pack method here must write exactly the bytes its UnPack counterpart reads, in the same
    /// order; otherwise every later section is read from a shifted position.
    /// </summary>
    public class Encs3mV2V4Serializer : Encs3mV2V3Serializer
    {
        /// <summary>
        /// Byte position in _model.heap just past the furthest heap structure or description
        /// consumed so far. It only moves forward, and after GOOSE structures it is rounded up to a
        /// multiple of 4.
        /// </summary>
        protected int _heapOffset;

        protected override Encs3mV2Version Version => Encs3mV2Version.V04;

        #region BASE

        /// <summary>
        /// Sections are read strictly in stream order, so moving or dropping a call shifts every
        /// section after it. UnPackHeapStructures must stay last: it reads the heap bytes that
        /// follow everything else and resolves heap indices stored in the device records read by
        /// UnPackDevices.
        /// </summary>
        public override void DeserializeList()
        {
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();

            UnPackEthernetDefine();
            UnPackRoutingTable();
            UnPackGlobal104();
            UnPackTuWaitRingModem();
            UnPackEphemeralPort();

            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackCommonAskTime();

            UnPackDevices();
            UnPackTsOprosDescripter();
            UnPackNtp();
            UnPackAvr();

            UnPackParametersTi();
            UnPackParametersTs();
            UnPackParametersTsOprosa();
            UnPackParametersTu();

            UnPackGroupTiParameters();
            UnPackGroupTsParameters();

            UnPackGroups();

            UnPackHeapStructures();
        }

        /// <summary>
        /// Mirrors DeserializeList call for call. PackHeap must stay last, because packing devices
        /// of type 16 registers their GOOSE structures with _heapClass, and PackHeap only emits
        /// what has been registered by then.
        /// </summary>
        public override void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();

            PackEthernetDefine();
            PackRoutingTable();
            PackGlobal104();
            PackTuWaitRingModem();
            PackEphemeralPort();

            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();

            PackDevices();
            PackTsOprosDescripter();
            PackNtp();
            PackAvr();
            PackParametersTi();
            PackParametersTs();
            PackParametersTsOprosa();
            PackParametersTu();
            PackGroupTiParameters();
            PackGroupTsParameters();

            PackGroups();

            PackHeap();
        }

        #endregion

        #region CHANEL

        public override void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            // Only bits 0–3 of the two-byte word are used, one flag per length. For example,
            // 0x0005 gives channel address 1, ASDU 0, COT 1 and element 0.
            var dropp_2ctlinkall = _reader.ReadUInt16();
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = (byte)(dropp_2ctlinkall & 1);
            head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = (byte)(dropp_2ctlinkall >> 1 & 1);
            head_chanel.chanel_tuning.tuning.Len_of_COT = (byte)(dropp_2ctlinkall >> 2 & 1);
            head_chanel.chanel_tuning.tuning.Len_of_element_adress = (byte)(dropp_2ctlinkall >> 3 & 1);
        }

        /// <summary>
        /// The enable-send-on-slave flag sits in bit 2 of the option byte, so option 0x04 and
        /// option 0x07 both yield 1.
        /// </summary>
        public virtual void UnPackUartEnableSendOnSlave(TXR16L788_config_option config_option, byte option)
        {
            config_option.enable_send_on_slave = (byte)(option >> 2 & 1);
        }

        public override void UnPackUartOption(TXR16L788_config_option config_option, byte option)
        {
            // Both calls decode the same option byte passed in by the caller; PackUartOption
            // builds that byte with the matching pair of calls.
            UnPackUartMain(config_option,option);
            UnPackUartEnableSendOnSlave(config_option, option);
        }

        #endregion

        #region UDP

        public override void UnPackUdpPortEnable(TPORT_udp udp)
        {
            // This single byte holds the VLAN-related flags, and the base UnPackUdpPortUseVlan
            // decodes its bits.
            var _enable_vlan_ignore = _reader.ReadByte();

            UnPackUdpPortUseVlan(udp,_enable_vlan_ignore);
        }

        /// <summary>
        /// Uses the same four-flag word as the channel tuning: bit 0 is the channel address length,
        /// bit 1 the ASDU address, bit 2 the COT and bit 3 the element address. Higher bits are
        /// ignored.
        /// </summary>
        public virtual void UnPackUdpPortTuning(TPORT_udp udp)
        {
            ushort data = _reader.ReadUInt16();
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = (byte)(data & 1);
            udp.tuning.Len_of_ASDU_adress = (byte)((data >> 1) & 1);
            udp.tuning.Len_of_COT = (byte)((data >> 2) & 1);
            udp.tuning.Len_of_element_adress = (byte)((data >> 3) & 1);
        }

        public override void UnPackUdpPort(TPORT_udp udp)
        {
            UnPackUdpPortVlan(udp);
            UnPackUdpPortPortOpros(udp);
            UnPackUdpPortEnable(udp);
            // One padding byte sits between the enable byte and the tuning word; PackUdpPort
            // writes it as 0x00.
            _reader.ReadBytes(1);
            UnPackUdpPortTuning(udp);
        }

        #endregion

        #region DEVICE
        
        /// <summary>
        /// Bits 5, 6 and 7 of the port's second byte carry ignorVLAN, useSrcAddr and
        /// enableTestMode. For example, 0xA0 gives 1, 0 and 1.
        /// </summary>
        public virtual void UnPackDevicePortIgnorVLAN(Theading_device heading_device, byte value)
        {
            heading_device.port.ignorVLAN = (byte)((value  >> 5) & 1);

        }

        public virtual void UnPackDevicePortUseSrcAddr(Theading_device heading_device, byte value)
        {
            heading_device.port.useSrcAddr = (byte)((value >> 6) & 1);
        }

        public virtual void UnPackDevicePortEnableTestMode(Theading_device heading_device, byte value)
        {
            heading_device.port.enableTestMode = (byte)((value >> 7) & 1);
        }

        /// <summary>
        /// Decodes the same bits 5–7 into the GOOSE subscriber, creating the subscriber if needed.
        /// This runs for every device regardless of type, so after reading, each device has a
        /// GooseSubscriber object; the type check is left to the heap pass and to packing.
        /// </summary>
        public virtual void UnPackDevicePortGooseSubscriberSettings(Theading_device heading_device, byte value)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ignorVLAN = (byte)((value >> 5) & 1);
            heading_device.GooseSubscriber.useSrcAddr = (byte)((value >> 6) & 1);
            heading_device.GooseSubscriber.enableTestMode = (byte)((value >> 7) & 1);
        }

        public override void UnPackDevicePortSecondByte(Theading_device heading_device)
        {
            // The byte is read once and handed to every flag helper. Bits 5–7 are stored both on
            // the port and on the GOOSE subscriber. PackDevicePortSecondByte writes them back from
            // the subscriber for type 16 and from the port for every other type.
            var Opros_time = _reader.ReadByte();
            UnPackDevicePortDisableOpros(heading_device, Opros_time);
            UnPackDevicePortEnable101(heading_device, Opros_time);
            UnPackDevicePortSynch(heading_device, Opros_time);
            UnPackDevicePortFar(heading_device, Opros_time);
            UnPackDevicePortDisTsOprosa(heading_device, Opros_time);

            UnPackDevicePortIgnorVLAN(heading_device, Opros_time);
            UnPackDevicePortUseSrcAddr(heading_device, Opros_time);
            UnPackDevicePortEnableTestMode(heading_device, Opros_time);
            UnPackDevicePortGooseSubscriberSettings(heading_device, Opros_time);
        }

        public override void UnPackDeviceTuningLen(Theading_device heading_device)
        {
            // Same four-flag tuning word: bits 0–3 hold the four length flags, and the rest are
            // ignored.
            ushort len = _reader.ReadUInt16();
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (byte)(len & 1);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (byte)((len >> 1) & 1);
            heading_device.link_tuning.tuning.Len_of_COT = (byte)((len >> 2) & 1);
            heading_device.link_tuning.tuning.Len_of_element_adress = (byte)((len >> 3) & 1);
        }

        /// <summary>
        /// Type 16 devices store a GOOSE destination of three 16-bit values in the slot where other
        /// devices store their link tuning.
        /// </summary>
        public virtual void UnPackDeviceSpecificTuning(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberDstAddr(heading_device);
            }
            else
            {
                 UnPackDeviceTuning(heading_device);
            }
        }

        /// <summary>
        /// Reads the address, VLAN and APPID as three consecutive 16-bit values, creating the
        /// subscriber and destination objects first if they are missing.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            if (heading_device.GooseSubscriber.DstAddress == null)
            {
                heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            }
            heading_device.GooseSubscriber.DstAddress.Addr = _reader.ReadUInt16();
            heading_device.GooseSubscriber.DstAddress.VLAN = _reader.ReadUInt16();
            heading_device.GooseSubscriber.DstAddress.APPID = _reader.ReadUInt16();
        }
        /// <summary>
        /// The stored value is a heap index in 4-byte units; UnPackHeapGooseSubscriberExternalDI
        /// multiplies it by 4 to find the structure.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ExternalDI_HeapIndex = _reader.ReadUInt16();
        }

        /// <summary>
        /// A 32-bit value read in the slot that holds the IP for other device types.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ConfRev = _reader.ReadUInt32();

        }

        /// <summary>
        /// Reads the settings heap index, in 4-byte units, followed by a 6-byte MAC address.
        /// Together they fill the slot the password occupies for other devices.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = _reader.ReadUInt16();
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr(_reader.ReadBytes(6));
        }

        /// <summary>
        /// Only the first field differs by type: type 16 stores the external-input heap index where
        /// other devices store the TS start address. The remaining start addresses and counts
        /// follow in the same order for all devices.
        /// </summary>
        public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if(heading_device.type_device != 16)
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }
            else
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }

            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            UnPackDeviceParametersTiStartAddress(heading_device);
            UnPackDeviceParametersTuStartAddress(heading_device);
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        /// <summary>
        /// Type 16 reads its configuration revision in place of the device IP.
        /// </summary>
        public virtual void UnPackDeviceSpecificIp(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberConfRev(heading_device);
            }
            else
            {
                UnPackDeviceIp(heading_device);
            }
        }

        /// <summary>
        /// Type 16 reads the settings heap index and source MAC in place of the password.
        /// </summary>
        public virtual void UnPackDeviceSpecificPassword(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberSrcAddr(heading_device);
            }
            else
            {
                 UnPackDevicePassword(heading_device);
            }
        }

        /// <summary>
        /// Field order of one device record; PackDevice writes the same sequence. The byte skipped
        /// after the type is written as 0x00 when packing. The three Specific methods switch on
        /// type_device, so UnPackDeviceType must run before them.
        /// </summary>
        public override void UnPackDevice(Theading_device heading_device)
        {
            UnPackDevicePort(heading_device);
            UnPackDeviceType(heading_device);
            _reader.ReadBytes(1);
            UnPackDeviceSpecificTuning(heading_device);
            UnPackDeviceNameDevice(heading_device);
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            UnPackDeviceSpecificIp(heading_device);
            UnPackDeviceSpecificPassword(heading_device);
            UnPackDeviceSelectedParameters(heading_device);
        }

        #endregion

        #region HEAP

        /// <summary>
        /// heap_index here is a byte offset, not the 4-byte-unit index stored in records. A string
        /// structure starts with a 2-byte id that must equal 25605, then a length byte, then a type
        /// byte that must be 2. Anything else yields an empty string and leaves _heapOffset
        /// unchanged.
        /// </summary>
        public virtual string UnPackHeapGooseString(ushort heap_index)
        {
            int index = heap_index;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(index).ToArray());

            ushort id_DType = byteReader.ReadUInt16();
            if (id_DType != 25605)
            {
                return string.Empty;
            }

            byte len = byteReader.ReadByte();
            byte len_dw = byteReader.ReadByte();
            if (len_dw != 2)
            {
                return string.Empty;
            }

            // Reads exactly len data bytes and keeps only the part before the first zero, dropping
            // the terminator and any padding. The bytes are decoded with code page 1251, matching
            // PackHeapGooseString.
            string value = Encoding.GetEncoding(1251).GetString(byteReader.ReadBytes(len).TakeWhile(x => x != 0x00).ToArray());

            // Advances past the 4-byte header plus the data, rounded up. For example, index 40
            // with len 6 gives 50, which rounds to 52.
            RefreshHeapOffsetFour(index + len + 4);

            return value;
        }

        /// <summary>
        /// Five 16-bit heap indices follow the header in a fixed order. Each is in 4-byte units and
        /// is multiplied by 4 before lookup, so index 12 points at byte 48.
        /// </summary>
        public virtual void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            ushort Ied = byteReader.ReadUInt16();
            gooseSubscriber.Ied = UnPackHeapGooseString((ushort)(Ied * 4));
            ushort Ld = byteReader.ReadUInt16();
            gooseSubscriber.LogicalDevice = UnPackHeapGooseString((ushort)(Ld * 4));
            ushort Name = byteReader.ReadUInt16();
            gooseSubscriber.Name = UnPackHeapGooseString((ushort)(Name * 4));
            ushort DataSet = byteReader.ReadUInt16();
            gooseSubscriber.DataSet = UnPackHeapGooseString((ushort)(DataSet * 4));
            ushort GoID = byteReader.ReadUInt16();
            gooseSubscriber.GooseId = UnPackHeapGooseString((ushort)(GoID * 4));
        }


        /// <summary>
        /// The settings structure has a header with id 25605 and type byte 1, followed by the five
        /// string indices. On a mismatch nothing more is read and the subscriber's strings keep
        /// their previous values.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
        {
            int index = gooseSubscriber.GooseSubscriberSetting_HeapIndex * 4;
            ByteReader bytereader = new ByteReader(_model.heap.Skip(index).ToArray());

            ushort id_DType = bytereader.ReadUInt16();
            if (id_DType != 25605)
            {
                return;
            }

            byte length = bytereader.ReadByte();

            byte len_dw = bytereader.ReadByte();
            if (len_dw != 1)
            {
                return;
            }

            UnPackGooseSubscriber(gooseSubscriber,bytereader,length);

            // index + length + 4 is one past the data; rounding keeps _heapOffset on a 4-byte
            // boundary.
            RefreshHeapOffsetFour(index + length + 4);
        }

        /// <summary>
        /// SPS entries use only the first of the three payload bytes; the other two are skipped so
        /// each entry stays 4 bytes long.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI_SPS(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.Structure_DataSetParameterIndex = byteReader.ReadByte();
            byteReader.ReadByte();
            byteReader.ReadByte();
        }

        /// <summary>
        /// DPC entries share the SPS layout: one data-set index and two skipped bytes.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI_DPC(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.Structure_DataSetParameterIndex = byteReader.ReadByte();
            byteReader.ReadByte();
            byteReader.ReadByte();
        }

        /// <summary>
        /// Sqt entries use all three payload bytes as separate data-set indices for stVal, q and t.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI_Sqt(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extDI.q_DataSetParameterIndex = byteReader.ReadByte();
            extDI.t_DataSetParameterIndex = byteReader.ReadByte();
        }

        /// <summary>
        /// Each entry is 1 id byte plus 3 payload bytes. Unknown ids still consume 3 bytes so the
        /// following entries stay aligned, and such an entry is still added with only its Id set.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            TExternalParameter extDI = new TExternalParameter();
            extDI.Id = byteReader.ReadByte();

            switch ((IdExternalParameter)extDI.Id)
            {
                case IdExternalParameter.idExtDi_SPS:
                    UnPackGooseSubscriberExternalDI_SPS(byteReader,extDI);
                    break;
                case IdExternalParameter.idExtDi_DPC:
                    UnPackGooseSubscriberExternalDI_DPC(byteReader, extDI);
                    break;
                case IdExternalParameter.idExtDi_Sqt:
                    UnPackGooseSubscriberExternalDI_Sqt(byteReader, extDI);
                    break;
                default:
                    byteReader.ReadBytes(3);
                    break;
            }
            gooseSubscriber.ExternalDI.Add(extDI);
        }

        /// <summary>
        /// The list is replaced before the header check, so a mismatched structure leaves an empty
        /// list rather than entries from a previous read. The header type byte must be 3, and
        /// length / 4 entries follow: length 12 gives 3 entries, and a remainder of 1–3 bytes is
        /// ignored.
        /// </summary>
        public virtual  void UnPackHeapGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber)
        {
            int index = gooseSubscriber.ExternalDI_HeapIndex * 4;
            gooseSubscriber.ExternalDI = new List<TExternalParameter>();

            ByteReader byteReader = new ByteReader(_model.heap.Skip(index).ToArray());

            var id_Dtype = byteReader.ReadUInt16();
            if (id_Dtype != 25605)
            {
                return;
            }

            var length = byteReader.ReadByte();

            var len_dw = byteReader.ReadByte();

            if (len_dw != 3)
            {
                return;
            }

            for (int i = 0; i < length / 4; i++)
            {
                UnPackGooseSubscriberExternalDI(gooseSubscriber, byteReader);
            }

            RefreshHeapOffsetFour(index + length + 4);
        }

        /// <summary>
        /// GOOSE settings are read before external inputs. Both only push _heapOffset forward, so
        /// the descriptions end up after whichever structure ends last.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriber(Theading_device gooseSubscriber)
        {
            if (gooseSubscriber.GooseSubscriber == null)
            {
                return;
            }
            UnPackHeapGooseSubscriber(gooseSubscriber.GooseSubscriber);

            UnPackHeapGooseSubscriberExternalDI(gooseSubscriber.GooseSubscriber);

        }

        public virtual void UnPackHeapGooseSubscribers()
        {
            // Filters by type 16 rather than by a null GooseSubscriber, because
            // UnPackDevicePortGooseSubscriberSettings gives every device one.
            List<Theading_device> gooseSubscribers = _model.heading_devices.Where(d => d.type_device == 16).ToList();
            foreach (var device in gooseSubscribers)
            {
                UnPackHeapGooseSubscriber(device);
            }
        }

        /// <summary>
        /// Descriptions are stored back to back starting at _heapOffset, one per device in
        /// heading_devices order, matching PackHeapDeviceDescriptions. Fewer than 16 non-zero bytes
        /// means a terminator follows and is consumed; 16 or more means the field is a full 16
        /// bytes with no terminator. For example, a 7-byte name at offset 100 moves the offset to
        /// 108, and an empty description consumes only its zero byte.
        /// </summary>
        public virtual void UnPackHeapDeviceDescriptions()
        {
            foreach (var item in _model.heading_devices)
            {
                var index = _heapOffset;

                var byteArr = _model.heap.Skip(index).ToList();
                var dscrArr = byteArr.TakeWhile(x => x != 0x00).ToList();
                if (dscrArr.Count < 16)
                {
                    RefreshHeapOffset(_heapOffset + dscrArr.Count + 1);
                }
                else
                {
                    dscrArr = dscrArr.Take(16).ToList();
                    RefreshHeapOffset(_heapOffset + dscrArr.Count);
                }

                item.Description = Encoding.GetEncoding(1251).GetString(dscrArr.ToArray());
            }
        }
        /// <summary>
        /// Moves _heapOffset only forward, so structures read in any order leave it at the furthest
        /// end seen.
        /// </summary>
        private void RefreshHeapOffset(int heap)
        {
            if (_heapOffset < heap)
            {
                _heapOffset = heap;
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of 4: 37 gives remainder 1 and value 9, so 40; 40 stays
        /// 40.
        /// </summary>
        protected void RefreshHeapOffsetFour(int heap)
        {
            var remainder = heap % 4;
            var value = heap / 4;
            
            RefreshHeapOffset(remainder == 0 ? heap : value * 4 + 4);
        }
        public virtual void UnPackHeapStructures()
        {
            // The heap is a fixed 10240-byte block after all other sections; PackHeap pads or
            // truncates to the same size.
            _model.heap = new List<byte>(_reader.ReadBytes(10240));

            // Must run before the descriptions, which start where the GOOSE structures end.
            UnPackHeapGooseSubscribers();

            UnPackHeapDeviceDescriptions();
        }

        #endregion

        #region CHANEL

        /// <summary>
        /// Inverse of UnPackChannelTlinkTuningTuning: the flags add 1, 2, 4 and 8, so channel
        /// address and COT set gives 5. The word is written in BitConverter byte order.
        /// </summary>
        public override void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            ushort dropp_2ctlinkall = 0;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress))
                dropp_2ctlinkall++;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress))
                dropp_2ctlinkall += 2;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT))
                dropp_2ctlinkall += 4;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress))
                dropp_2ctlinkall += 8;
            _bytes.AddRange(BitConverter.GetBytes(dropp_2ctlinkall));
        }

        /// <summary>
        /// Adds 4 for bit 2; adding matches a bitwise OR only while bit 2 is still clear in option.
        /// </summary>
        public virtual void PackUartEnableSendOnSlave(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.enable_send_on_slave == 1) option += 4;
        }

        public override void PackUartOption(TXR16L788_config_option config_option, ref byte option)
        {
            PackUartMain(config_option, ref option);
            PackUartEnableSendOnSlave(config_option, ref option);
        }

        #endregion

        #region UDP

        public override void PackUdpPortEnable(TPORT_udp udp)
        {
            // Starts at 0, and the base helper sets its VLAN flag bits before the byte is written.
            byte _enable_vlan_ignore = 0;
            PackUdpPortEnableUseVlan(udp, ref _enable_vlan_ignore);
            _bytes.Add(_enable_vlan_ignore);
        }
        /// <summary>
        /// Same encoding as the channel tuning word: 1, 2, 4 and 8 for the four length flags.
        /// </summary>
        public virtual void PackUdpPortTuning(TPORT_udp udp)
        {
            ushort len = 0;
            if (Convert.ToBoolean(udp.tuning.Len_of_chanel_adress)) len++;
            if (Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress)) len = (ushort)(len + 2);
            if (Convert.ToBoolean(udp.tuning.Len_of_COT)) len = (ushort)(len + 4);
            if (Convert.ToBoolean(udp.tuning.Len_of_element_adress)) len = (ushort)(len + 8);
            _bytes.AddRange(BitConverter.GetBytes(len));
        }

        public override void PackUdpPort(TPORT_udp udp)
        {
            PackUdpPortVlan(udp);
            PackUdpPortPortsOpros(udp);
            PackUdpPortEnable(udp);
            // Padding byte that UnPackUdpPort skips when reading.
            _bytes.AddRangeMask(1, 0x00);
            PackUdpPortTuning(udp);
        }

        #endregion

        #region DEVICE
       
        /// <summary>
        /// Adds 0x20 for bit 5. Like the other flag helpers, this relies on the bit still being
        /// clear.
        /// </summary>
        public virtual void PackDevicePortIgnorVLAN(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.ignorVLAN == 1)
            {
                value += 0x20;
            }
        }

        public virtual void PackDevicePortUseSrcAddr(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.useSrcAddr == 1)
            {
                value += 0x40;
            }
        }

        public virtual void PackDevicePortEnableTestMode(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enableTestMode == 1)
            {
                value += 0x80;
            }
        }

        /// <summary>
        /// Reads GooseSubscriber directly, so type 16 devices must have one;
        /// PackDevicePortSecondByte calls this only for type 16.
        /// </summary>
        public virtual void PackDevicePortGooseSubscriberSettings(Theading_device heading_device, ref byte value)
        {
            if (heading_device.GooseSubscriber.ignorVLAN == 1)
            {
                value += 0x20;
            }
            if (heading_device.GooseSubscriber.useSrcAddr == 1)
            {
                value += 0x40;
            }
            if (heading_device.GooseSubscriber.enableTestMode == 1)
            {
                value += 0x80;
            }
        }

        /// <summary>
        /// Bits 5–7 come from the subscriber for type 16 and from the port for every other type.
        /// Setting these flags on the other object has no effect on the written byte.
        /// </summary>
        public override void PackDevicePortSecondByte(Theading_device heading_device)
        {
            byte postTime = 0;
            PackDevicePortDisableOpros(heading_device, ref postTime);
            PackDevicePortEnable101(heading_device, ref postTime);
            PackDevicePortSynch(heading_device, ref postTime);
            PackDevicePortFar(heading_device, ref postTime);
            PackDevicePortDisTsOprosa(heading_device, ref postTime);

            if (heading_device.type_device == 16)
            {
                PackDevicePortGooseSubscriberSettings(heading_device, ref postTime);
            }
            else
            {
                PackDevicePortIgnorVLAN(heading_device, ref postTime);
                PackDevicePortUseSrcAddr(heading_device, ref postTime);
                PackDevicePortEnableTestMode(heading_device, ref postTime);
            }

            _bytes.Add(postTime);
        }

        /// <summary>
        /// Same 1, 2, 4, 8 flag encoding as the UDP and channel tuning words.
        /// </summary>
        public override void PackDeviceTuningLen(Theading_device heading_device)
        {
            ushort len = 0;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress))
                len++;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress))
                len = (ushort)(len + 2);
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT))
                len = (ushort)(len + 4);
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress))
                len = (ushort)(len + 8);
            _bytes.AddRange(BitConverter.GetBytes(len));
        }

        /// <summary>
        /// Three 16-bit values in the order UnPackDeviceGooseSubscriberDstAddr reads them.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.VLAN));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.APPID));
        }

        /// <summary>
        /// Registers the external-input structure with _heapClass now and stores the returned index
        /// on the subscriber before writing it, so the heap is built as a side effect of packing
        /// the device record.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.ExternalDI_HeapIndex = PackHeapGooseSubscriberExternalDI(heading_device.GooseSubscriber);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.ExternalDI_HeapIndex));
        }

        public virtual void PackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.ConfRev));
     
        }

        /// <summary>
        /// PackHeapGooseSubscriber registers the string structures and then the settings structure.
        /// Its index is written here, followed by the 6-byte MAC.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = PackHeapGooseSubscriber(heading_device.GooseSubscriber);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex));
            _bytes.AddRange(heading_device.GooseSubscriber.SrcAddr.GetBytes());
        }

        public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device != 16)
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
            else
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            PackDeviceParametersTsOprosaStartAddress(heading_device);
            PackDeviceParametersTiStartAddress(heading_device);
            PackDeviceParametersTuStartAddress(heading_device);
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        public virtual void PackDeviceSpecificTuning(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                PackDeviceGooseSubscriberDstAddr(heading_device);
            }
            else
            {
                PackDeviceTuning(heading_device);
            }
        }

        public virtual void PackDeviceSpecificIp(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                PackDeviceGooseSubscriberConfRev(heading_device);
            }
            else
            {
                PackDeviceIp(heading_device);
            }
        }

        public virtual void PackDeviceSpecificPassword(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                PackDeviceGooseSubscriberSrcAddr(heading_device);
            }
            else
            {
                PackDevicePassword(heading_device);
            }
        }

        /// <summary>
        /// Mirrors UnPackDevice field for field; the 0x00 byte after the type fills the slot that
        /// reading skips.
        /// </summary>
        public override void PackDevice(Theading_device heading_device)
        {
            PackDevicePort(heading_device);

            PackDeviceType(heading_device);
            _bytes.AddRangeMask(1, 0x00);

            PackDeviceSpecificTuning(heading_device);

            PackDeviceNameDevice(heading_device);

            PackDeviceParametersStartAndCountAddress(heading_device);

            PackDeviceSpecificIp(heading_device);
            
            PackDeviceSpecificPassword(heading_device);

            PackDeviceSelectedParameters(heading_device);
        }

        #endregion

        #region HEAP

        /// <summary>
        /// Builds a type 2 heap structure holding the text in code page 1251 plus a zero
        /// terminator; null and empty both give a lone terminator. Returns the index _heapClass
        /// assigns, which the caller embeds in the settings structure.
        /// </summary>
        public virtual ushort PackHeapGooseString(string str)
        {
            HeapStructure heapStr = new HeapStructure(2);
            heapStr.data.AddRange(Encoding.GetEncoding(1251).GetBytes(string.IsNullOrEmpty(str) ? "" : str));
            heapStr.data.Add(0x00);
            return _heapClass.AddHeap(heapStr);
        }

        /// <summary>
        /// The five string structures are added to the heap before the settings structure that
        /// refers to them. They are written in the order Ied, logical device, name, data set, GOOSE
        /// id, which is the order UnPackGooseSubscriber reads back.
        /// </summary>
        public virtual void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
        {
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Ied)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.LogicalDevice)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GooseId)));
        }

        public virtual ushort PackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
        {
            // Type marker 1 matches the check in UnPackHeapGooseSubscriber; the structure is added
            // after its strings.
            HeapStructure heapGooseSubscriber = new HeapStructure(1);
            PackGooseSubscriber(heapGooseSubscriber, gooseSubscriber);
            return _heapClass.AddHeap(heapGooseSubscriber);            
        }

        /// <summary>
        /// Only the first payload byte carries data; the two zero bytes keep the entry 4 bytes
        /// long.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalDI_SPS(TExternalParameter extDI)
        {
            List<byte> data = new List<byte>();
            data.Add(extDI.Structure_DataSetParameterIndex);
            data.Add(0x00);
            data.Add(0x00);

            return data;
        }

        public virtual List<byte> PackGooseSubscriberExternalDI_DPC(TExternalParameter extDI)
        {
            List<byte> data = new List<byte>();
            data.Add(extDI.Structure_DataSetParameterIndex);
            data.Add(0x00);
            data.Add(0x00);

            return data;
        }

        /// <summary>
        /// Three data-set indices in the stVal, q, t order that UnPackGooseSubscriberExternalDI_Sqt
        /// reads.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalDI_Sqt(TExternalParameter extDI)
        {
            List<byte> data = new List<byte>();
            data.Add(extDI.StVal_DataSetParameterIndex);
            data.Add(extDI.q_DataSetParameterIndex);
            data.Add(extDI.t_DataSetParameterIndex);

            return data;
        }
        /// <summary>
        /// Each entry is 4 bytes: the id, then three payload bytes. Unknown ids get three 0xFF
        /// bytes, which reading skips without interpreting them.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalDI(TExternalParameter extDI)
        {
            List<byte> data = new List<byte>();
            data.Add(extDI.Id);
            switch ((IdExternalParameter)extDI.Id)
            {
                case IdExternalParameter.idExtDi_SPS:
                    data.AddRange(PackGooseSubscriberExternalDI_SPS(extDI));
                    break;
                case IdExternalParameter.idExtDi_DPC:
                    data.AddRange(PackGooseSubscriberExternalDI_DPC(extDI));
                    break;
                case IdExternalParameter.idExtDi_Sqt:
                    data.AddRange(PackGooseSubscriberExternalDI_Sqt(extDI));
                    break;
                default:
                    data.AddRangeMask(3,0xFF);
                    break;
            }

            return data;
        }
        /// <summary>
        /// Type 3 structure whose data length is 4 times the number of entries; the reader divides
        /// it back by 4. An empty list still adds a structure with no entries.
        /// </summary>
        public virtual ushort PackHeapGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber)
        {
            HeapStructure heapExternalDI = new HeapStructure(3);
            foreach (TExternalParameter extDI in gooseSubscriber.ExternalDI)
            {
                heapExternalDI.data.AddRange(PackGooseSubscriberExternalDI(extDI));
            }

            return _heapClass.AddHeap(heapExternalDI);
        }


        /// <summary>
        /// Writes descriptions in heading_devices order right after the _heapClass bytes. Each
        /// takes at most 16 encoded bytes, plus a zero terminator when the text has fewer than 16
        /// characters; a null or empty description gives a single zero.
        /// </summary>
        public virtual void PackHeapDeviceDescriptions()
        {
            foreach (var item in _model.heading_devices)
            {
                if (string.IsNullOrEmpty(item.Description))
                    _model.heap.Add(0x00);
                else
                {
                    _model.heap.AddRange(Encoding.GetEncoding(1251).GetBytes(item.Description).Take(16));
                    // With the single-byte code page 1251, the character count equals the byte
                    // count, so this agrees with the reader's 16-byte rule.
                    if (item.Description.Length < 16) _model.heap.Add(0x00);
                }
            }
        }

        /// <summary>
        /// Rebuilds _model.heap from _heapClass and the descriptions, then writes exactly 10240
        /// bytes. Shorter content is padded with 0xFF. Longer content is cut off at 10240 bytes,
        /// and a message box warns that not all settings fit and some will be lost.
        /// </summary>
        public virtual void PackHeap()
        {
            _model.heap.Clear();
            _model.heap.AddRange(_heapClass.GetBytes());
            PackHeapDeviceDescriptions();
            if (_model.heap.Count < 10240)
            {
                _bytes.AddRange(_model.heap.ToArray());
                _bytes.AddRangeMask(10240 - _model.heap.Count, 0xFF);
            }
            else
            {
                _bytes.AddRange(_model.heap.Take(10240).ToArray());
                MessageBox.Show("Не все настройки влезают, часть из них будут утеряны.");
            }
        }

        #endregion
    }
}
