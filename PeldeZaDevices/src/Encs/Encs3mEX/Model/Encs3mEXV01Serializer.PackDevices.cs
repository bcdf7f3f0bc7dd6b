/*
 * Builds the device's binary configuration image by appending section after section to the shared
 * `_bytes` list, so the order in which a caller runs these Pack methods fixes the byte layout.
 * Most sections walk a fixed number of slots, taken from `Encs3mEXConstants` or a literal, and
 * pack a model entry when one exists; otherwise they append a constant-length `AddRangeMask`
 * filler, so each slot keeps its offset. Device records branch on `type_device`: 16 takes the
 * GOOSE subscriber path and 21 the IEC 103 path. Those paths pack variable-length lists into
 * `_heapClass` and write the returned ushort heap index into the record, storing it back on the
 * model too. Local device addresses in command and AVR entries pass through `PackLokalAdr`, which
 * shifts them past reserve slots.
 */
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HeapIec103Structure = PeldeZa.Devices.Encs.Encs3mV2.HeapIec103Structure;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV01Serializer : Encs3mEXSerializer
    {
        /// <summary>
        /// Writes one block per UART port, covering as many ports as the version allows; ports
        /// beyond `uart_roms` get an 8-length 0xff filler, so later sections start at the same
        /// offset whether or not a port is configured.
        /// </summary>
        public virtual void PackUarts()
        {
            // Logs the current byte offset under this section's name before anything is appended,
            // so the logged value is where the section starts.
            DebugByteWriter(_bytes.Count, nameof(PackUarts));

            for (int i = 0; i < Encs3mEXConstants.port_number(this.Version); i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    PackUart(_model.uart_roms[i]);
                }
                else
                {
                    _bytes.AddRangeMask(8, 0xff);
                }
            }
        }
        /// <summary>
        /// Appends the broadcast MAC in whatever byte form its `GetBytes` produces.
        /// </summary>
        public virtual void PackUdpPortMac(TPORT_udp udp)
        {
            _bytes.AddRange(udp.MAC_broadcast.GetBytes());
        }
        /// <summary>
        /// Appends `VLAN` using `BitConverter`, so its width follows the field's type and its byte
        /// order follows the platform, low byte first on little-endian machines.
        /// </summary>
        public virtual void PackUdpPortVlan(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.VLAN));
        }
        public virtual void PackUdpPortIp(TPORT_udp udp)
        {
            _bytes.AddRange(udp.IP_broadcast.GetBytes());
        }
        /// <summary>
        /// Appends the remote port first and the local port second; a reader has to take them in
        /// that order.
        /// </summary>
        public virtual void PackUdpPortPortsOpros(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_remote_port_opros));
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_local_port_opros));
        }
        /// <summary>
        /// Sets bit 0 of the enable byte when `use_vlan` converts to true; the caller starts the
        /// byte at 0, so the increment acts as a bit set.
        /// </summary>
        public virtual void PackUdpPortEnableUseVlan(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.use_vlan))
            {
                enable++;
            }
        }
        /// <summary>
        /// Adds 2, which is bit 1 of the enable byte, when `send_synh_on_port` converts to true.
        /// </summary>
        public virtual void PackUdpPortEnableSynch(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.send_synh_on_port))
            {
                enable += 2;
            }
        }
        /// <summary>
        /// Builds the port's enable flags byte from 0 and appends it as a single byte; only the
        /// VLAN flag is applied here.
        /// </summary>
        public virtual void PackUdpPortEnable(TPORT_udp udp)
        {
            byte enable = 0;
            PackUdpPortEnableUseVlan(udp, ref enable);
            _bytes.Add(enable);
        }
        /// <summary>
        /// Packs the four address-length flags into one ushort: channel address is bit 0, ASDU
        /// address bit 1, COT bit 2 and element address bit 3. For example, channel and COT set
        /// give 1 + 4 = 5, which is written as 05 00 on a little-endian platform.
        /// </summary>
        public virtual void PackUdpPortTuning(TPORT_udp udp)
        {
            ushort tuning = 0;
            if (Convert.ToBoolean(udp.tuning.Len_of_chanel_adress))
            {
                tuning++;
            }
            if (Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress))
            {
                tuning += 2;
            }
            if (Convert.ToBoolean(udp.tuning.Len_of_COT))
            {
                tuning += 4;
            }
            if (Convert.ToBoolean(udp.tuning.Len_of_element_adress))
            {
                tuning += 8;
            }
            _bytes.AddRange(BitConverter.GetBytes(tuning));
        }
        /// <summary>
        /// Field order of one UDP port record: VLAN, remote and local polling ports, enable byte,
        /// one filler byte, then the tuning ushort. `PackUdp` pads a missing port with a fixed
        /// filler length, so that length has to match what this method writes.
        /// </summary>
        public virtual void PackUdpPort(TPORT_udp udp)
        {
            PackUdpPortVlan(udp);
            PackUdpPortPortsOpros(udp);
            PackUdpPortEnable(udp);
            // One filler byte after the enable byte, keeping the tuning word at a fixed offset.
            _bytes.AddRangeMask(1, 0);
            PackUdpPortTuning(udp);
        }
        public virtual void PackUdp()
        {
            DebugByteWriter(_bytes.Count, nameof(PackUdp));

            // Loops over the version's Ethernet port count, not over the list, so extra `Port_udp`
            // entries are ignored and missing ones become filler.
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(this.Version); i++)
            {
                if (i < _model.Port_udp.Count)
                {
                    PackUdpPort(_model.Port_udp[i]);
                }
                else
                {
                    // A filler of length 10 stands in for an absent port; it must equal the size
                    // of a packed port record, or every later offset shifts.
                    _bytes.AddRangeMask(10, 0xff);
                }
            }
        }
        public virtual void PackCommonAskTime()
        {
            DebugByteWriter(_bytes.Count, nameof(PackCommonAskTime));

            _bytes.AddRange(BitConverter.GetBytes(_model.common_ask_time));
        }


        #region Pack Devices
        /// <summary>
        /// Keeps only the low 5 bits of the port number (0 to 31), so port 35 would be stored as 3;
        /// the timeout fills the top 3 bits of the same byte.
        /// </summary>
        public virtual void PackDevicePortPort(Theading_device heading_device, ref byte value)
        {
            value += Convert.ToByte(heading_device.port.port & 0x1F);
        }
        /// <summary>
        /// Moves the receive timeout into bits 5 to 7 and drops everything above 7; for example,
        /// timeout 2 gives 0x40, and with port 3 the first byte becomes 0x43.
        /// </summary>
        public virtual void PackDevicePortTimeoutAfterReceive(Theading_device heading_device, ref byte value)
        {
            value += Convert.ToByte((heading_device.port.timeout_after_receive << 5 & 0xE0));
        }
        /// <summary>
        /// Both helpers write disjoint bit ranges into a byte that starts at 0, so adding them is
        /// the same as OR-ing them.
        /// </summary>
        public virtual void PackDevicePortFirstByte(Theading_device heading_device)
        {
            byte value = 0;
            PackDevicePortPort(heading_device, ref value);
            PackDevicePortTimeoutAfterReceive(heading_device, ref value);
            _bytes.Add(value);
        }
        /// <summary>
        /// The flag helpers below set a bit only when the field equals exactly 1; any other value,
        /// including 2, leaves the bit clear.
        /// </summary>
        public virtual void PackDevicePortDisableOpros(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.disable_opros == 1)
            {
                value += 0b00000001;
            }
        }
        public virtual void PackDevicePortEnable101(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enable101 == 1)
            {
                value += 0b00000010;
            }
        }
        public virtual void PackDevicePortSynch(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.disable_synh == 1)
            {
                value += 0b00000100;
            }
        }
        public virtual void PackDevicePortFar(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.far_device_mask_OR == 1)
            {
                value += 0b00001000;
            }
        }
        public virtual void PackDevicePortDisTsOprosa(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.TC_opr_disable == 1)
            {
                value += 0b00010000;
            }
        }
        public virtual void PackDevicePortIgnorVLAN(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.ignorVLAN == 1)
            {
                value += 0b00100000;
            }
        }
        public virtual void PackDevicePortUseSrcAddr(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.useSrcAddr == 1)
            {
                value += 0b01000000;
            }
        }
        public virtual void PackDevicePortEnableTestMode(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enableTestMode == 1)
            {
                value += 0b10000000;
            }
        }
        /// <summary>
        /// For GOOSE subscriber devices, bits 5 to 7 come from the subscriber's own settings
        /// instead of the port's. Those are the same bit positions the port-level ignorVLAN,
        /// useSrcAddr and enableTestMode helpers use.
        /// </summary>
        public virtual void PackDevicePortGooseSubscriberSettings(Theading_device heading_device, ref byte value)
        {
            if (heading_device.GooseSubscriber.ignorVLAN == 1)
            {
                value += 0b00100000;
            }
            if (heading_device.GooseSubscriber.useSrcAddr == 1)
            {
                value += 0b01000000;
            }
            if (heading_device.GooseSubscriber.enableTestMode == 1)
            {
                value += 0b10000000;
            }
        }
        /// <summary>
        /// Bits 0 to 4 are common to all device types. Bits 5 to 7 come from `GooseSubscriber` when
        /// `type_device` is 16 and from `port` otherwise, so only one source can set them.
        /// </summary>
        public virtual void PackDevicePortSecondByte(Theading_device heading_device)
        {
            byte value = 0;
            PackDevicePortDisableOpros(heading_device, ref value);
            PackDevicePortEnable101(heading_device, ref value);
            PackDevicePortSynch(heading_device, ref value);
            PackDevicePortFar(heading_device, ref value);
            PackDevicePortDisTsOprosa(heading_device, ref value);
            if (heading_device.type_device == 16)
            {
                PackDevicePortGooseSubscriberSettings(heading_device, ref value);
            }
            else
            {
                PackDevicePortIgnorVLAN(heading_device, ref value);
                PackDevicePortUseSrcAddr(heading_device, ref value);
                PackDevicePortEnableTestMode(heading_device, ref value);
            }
            _bytes.Add(value);
        }
        /// <summary>
        /// Bit 0 is checkTime and bit 1 is checkTest. The null-conditional access means a device
        /// with no `GooseSubscriber` leaves both bits clear, because null never equals 1.
        /// </summary>
        public virtual void PackDevicePortGooseSubscriber(Theading_device heading_device, ref byte value)
        {
            if (heading_device.GooseSubscriber?.checkTime == 1)
            {
                value += 1;
            }
            if (heading_device.GooseSubscriber?.checkTest == 1)
            {
                value += 2;
            }
        }
        /// <summary>
        /// Bit 2 is the group-100 enable, and bits 3 to 6 carry `nomer100_gr` masked to 0 to 15.
        /// For example, group 5 with enable gives 0x28 + 0x04 = 0x2C, and bit 7 is never set.
        /// </summary>
        public virtual void PackDevicePortCommand100(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enable100_gr1 == 1)
            {
                value += 0b00000100;
            }
            value += Convert.ToByte(heading_device.port.nomer100_gr << 3 & 0b01111000);
        }
        /// <summary>
        /// The GOOSE bits 0 and 1 are added only for type 16; other devices have them at 0, and the
        /// group-100 bits follow in both cases.
        /// </summary>
        public virtual void PackDevicePortThirdByte(Theading_device heading_device)
        {
            byte value = 0;
            if (heading_device.type_device == 16)
            {
                PackDevicePortGooseSubscriber(heading_device, ref value);
            }
            PackDevicePortCommand100(heading_device, ref value);
            _bytes.Add(value);
        }
        /// <summary>
        /// Three bytes per device port header, always in this order: port/timeout, flags, then
        /// GOOSE and group-100 bits.
        /// </summary>
        public virtual void PackDevicePort(Theading_device heading_device)
        {
            PackDevicePortFirstByte(heading_device);
            PackDevicePortSecondByte(heading_device);
            PackDevicePortThirdByte(heading_device);
        }
        public virtual void PackDeviceType(Theading_device heading_device)
        {
            _bytes.Add(heading_device.type_device);
        }
        public virtual void PackDeviceTuningAddress(Theading_device heading_device)
        {
            // Device link address followed by ASDU address; their widths follow the field types.
            _bytes.AddRange(BitConverter.GetBytes(heading_device.link_tuning.address_device));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.link_tuning.ASDU_address));
        }
        /// <summary>
        /// Uses the same bit layout as the UDP tuning word (bits 0 to 3), taken from the device's
        /// link settings.
        /// </summary>
        public virtual void PackDeviceTuningLen(Theading_device heading_device)
        {
            ushort tuning = 0;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress))
            {
                tuning++;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress))
            {
                tuning += 2;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT))
            {
                tuning += 4;
            }
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress))
            {
                tuning += 8;
            }
            _bytes.AddRange(BitConverter.GetBytes(tuning));
        }
        public virtual void PackDeviceTuning(Theading_device heading_device)
        {
            PackDeviceTuningAddress(heading_device);
            PackDeviceTuningLen(heading_device);
        }
        /// <summary>
        /// Type 16 devices write the GOOSE destination address, VLAN and APPID in this slot; every
        /// other type writes link addresses and length flags.
        /// </summary>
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
        public virtual void PackDeviceNameDevice(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.name_device));
        }
        public virtual void PackDeviceParametersTsStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }
        public virtual void PackDeviceParametersTsOprosaStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCoprosa_start_adr));
        }
        public virtual void PackDeviceParametersTiStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void PackDeviceParametersTuStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TU_start_adr));
        }
        public virtual void PackDeviceParametersNumTs(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TC));
        }
        public virtual void PackDeviceParametersNumTsOprosa(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TCoprosa));
        }
        public virtual void PackDeviceParametersNumTi(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TI));
        }
        public virtual void PackDeviceParametersNumTu(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TU));
        }
        /// <summary>
        /// Appends Addr, VLAN and APPID in that order, each through `BitConverter` or the plain
        /// byte form, depending on its type.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.VLAN));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.APPID));
        }
        /// <summary>
        /// Packs the external DI list into the heap first, saves the returned index on the
        /// subscriber, and then writes that index. Each call stores a new result and overwrites the
        /// model field.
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
        /// Packs the subscriber settings into the heap and writes the index, followed directly by
        /// the source address bytes; this pair fills the slot that other device types use for the
        /// password.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = PackHeapGooseSubscriber(heading_device.GooseSubscriber);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex));
            _bytes.AddRange(heading_device.GooseSubscriber.SrcAddr.GetBytes());
        }

        /// <summary>
        /// Returns the three dataset parameter indices in the order value, quality, time.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalAI_fqt(TExternalParameter extDI)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(extDI.StVal_DataSetParameterIndex);
            bytes.Add(extDI.q_DataSetParameterIndex);
            bytes.Add(extDI.t_DataSetParameterIndex);
            return bytes;
        }
        /// <summary>
        /// Each entry starts with its Id byte. Both the fqt and iqt ids use the same three-byte
        /// index layout, and any other id gets a 3-length 0xff filler, so every entry keeps the
        /// same length: one byte plus three.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalAI(TExternalParameter extAI)
        {
            List<byte> bytes = new List<byte>();
            bytes.Add(extAI.Id);
            switch ((IdExternalParameter)extAI.Id)
            {
                case IdExternalParameter.idExtAi_fqt:
                    bytes.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                    break;
                case IdExternalParameter.idExtAi_iqt:
                    bytes.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                    break;
                default:
                    bytes.AddRangeMask(3, 0xff);
                    break;
            }
            return bytes;
        }

        /// <summary>
        /// Concatenates every ExternalAI entry into one heap block and returns the index `AddHeap`
        /// gives back; an empty list yields a block with no data bytes.
        /// </summary>
        public virtual ushort PackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            HeapStructure heapStruct = new HeapStructure(3);

            foreach (TExternalParameter extDI in gooseSubscriber.ExternalAI)
            {
                heapStruct.data.AddRange(PackGooseSubscriberExternalAI(extDI));
            }

            return this._heapClass.AddHeap(heapStruct);
        }

        /// <summary>
        /// The order matters: the heap block is added and its index stored on the model before the
        /// index is written into the device record.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = PackHeapGooseSubscriberExternalAI(heading_device.GooseSubscriber);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.ExternalAI_HeapIndex));
        }

        /// <summary>
        /// Each TS entry is the ASDU byte, a constant 0xff byte, then the element address.
        /// </summary>
        public virtual void PackIec103AsduTs(List<byte> Bytes, TASDU_103_1_2 ASDU103_1_2)
        {
            Bytes.Add(ASDU103_1_2.ASDU);
            Bytes.Add(0xff);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_1_2.Adr_element));
        }

        /// <summary>
        /// This local list hides the `_bytes` field, so nothing here goes into the main stream; the
        /// result is returned for a heap block. The loop reads `num_ASDU12` entries, so
        /// `Asdu12Entries` must hold at least that many or indexing throws.
        /// </summary>
        public virtual List<byte> PackIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            List<byte> _bytes = new List<byte>();
            for (int i = 0; i < ASDU_103TC.num_ASDU12; i++)
            {
                PackIec103AsduTs(_bytes, ASDU_103TC.Asdu12Entries[i]);
            }
            return _bytes;
        }
        public virtual ushort PackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            // The heap block is created with tag 0x05 and the entry count, and is then filled with
            // the packed entries.
            HeapIec103Structure heapStruct = new HeapIec103Structure(0x05, ASDU_103TC.num_ASDU12);
            heapStruct.data.AddRange(PackIec103AsduTsSetting(ASDU_103TC));
            return this._heapClass.AddHeap(heapStruct);
        }
        public virtual void PackDeviceIec103AsduTs(Theading_device device)
        {
            // For IEC 103 devices, `TC_start_adr` on the model is replaced by the heap index,
            // which is what this device record carries in its TS start slot.
            device.TC_start_adr = PackHeapIec103AsduTsSetting(device.Iec103Device.asduTsSettings);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        /// <summary>
        /// Each TI entry is the ASDU byte, the TI count, the element address, and then a 32-bit
        /// mask built from the `Mask` list.
        /// </summary>
        public virtual void PackIec103AsduTi(List<byte> Bytes, TASDU_103_3_9 ASDU103_3_9)
        {
            Bytes.Add(ASDU103_3_9.ASDU);
            Bytes.Add(ASDU103_3_9.num_TI);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_3_9.Adr_element));
            uint mask = 0;
            // Entry i is shifted left by i and added; for example, a Mask of [1, 0, 1] gives 1 + 4
            // = 5.
            for (int i = 0; i < ASDU103_3_9.Mask.Count; i++)
            {
                mask += (uint)((ASDU103_3_9.Mask[i] << i) & 0xffffffff);
            }
            Bytes.AddRange(BitConverter.GetBytes(mask));
        }

        /// <summary>
        /// Like the TS variant, it uses a local list and reads exactly `num_ASDU39` entries from
        /// `Asdu39Entries`.
        /// </summary>
        public virtual List<byte> PackIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            List<byte> _bytes = new List<byte>();
            for (int i = 0; i < ASDU_103TI.num_ASDU39; i++)
            {
                PackIec103AsduTi(_bytes, ASDU_103TI.Asdu39Entries[i]);
            }
            return _bytes;
        }
        public virtual ushort PackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            HeapIec103Structure heapStruct = new HeapIec103Structure(0x04, ASDU_103TI.num_ASDU39);
            heapStruct.data.AddRange(PackIec103AsduTiSetting(ASDU_103TI));
            return this._heapClass.AddHeap(heapStruct);
        }
        public virtual void PackDeviceIec103AsduTi(Theading_device device)
        {
            // Overwrites `TI_start_adr` on the model with the heap index of the TI block before
            // writing it.
            device.TI_start_adr = PackHeapIec103AsduTiSetting(device.Iec103Device.asduTiSettings);
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }


        /// <summary>
        /// Slot order is TS start, TS-polling start, TI start, then the four counts. The TS and TI
        /// start slots hold heap indices for types 16 and 21 and plain start addresses for the
        /// others.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                PackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 21)
            {
                PackDeviceIec103AsduTs(heading_device);
            }
            else
            {
                PackDeviceParametersTsStartAddress(heading_device);
            }
            PackDeviceParametersTsOprosaStartAddress(heading_device);
            if (heading_device.type_device == 16)
            {
                PackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 21)
            {
                PackDeviceIec103AsduTi(heading_device);
            }
            else
            {
                PackDeviceParametersTiStartAddress(heading_device);
            }
            // The counts are written for every type, after all three start slots.
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);

        }
        public virtual void PackDeviceIp(Theading_device heading_device)
        {
            _bytes.AddRange(heading_device.EthernetDevice.IP.GetBytes());
        }
        /// <summary>
        /// Type 16 writes `ConfRev` in this slot, and other types write the device IP.
        /// </summary>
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
        /// <summary>
        /// Always 8 bytes: a longer password is cut at 8, and a shorter one is padded with 0xff one
        /// byte at a time.
        /// </summary>
        public virtual void PackDevicePassword(Theading_device heading_device)
        {
            for (int i = 0; i < 8; i++)
            {
                if (heading_device.password.Count > i)
                {
                    _bytes.Add(heading_device.password[i]);
                }
                else
                {
                    _bytes.AddRangeMask(1, 0xff);
                }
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
        /// Turns the selection lists into two 64-bit masks, where entry i equal to 1 sets bit i.
        /// For example, select_TC [1, 0, 1, 1] gives 0b1101 = 13. Lists stop at their own end or at
        /// 64 entries, whichever comes first.
        /// </summary>
        public virtual void PackDeviceSelectedParameters(Theading_device heading_device)
        {
            ulong select_TC = 0;
            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TC.Count <= i)
                {
                    break;
                }

                if (heading_device.select_TC[i] == 1)
                {
                    // The shift is done on a ulong, so bits 32 to 63 are reachable; an int shift
                    // would wrap at 32.
                    select_TC += ((ulong)0x01 << i);
                }
            }
            _bytes.AddRange(BitConverter.GetBytes(select_TC));
            ulong select_TI = 0;
            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TI.Count <= i)
                {
                    break;
                }

                if (heading_device.select_TI[i] == 1)
                {
                    select_TI += ((ulong)0x01 << i);
                }
            }
            _bytes.AddRange(BitConverter.GetBytes(select_TI));
        }
        /// <summary>
        /// A device record in fixed order: port bytes, type, type-specific tuning, name, start and
        /// count addresses, two zero bytes, IP or ConfRev, password or source address, then
        /// selection masks.
        /// </summary>
        public virtual void PackDevice(Theading_device heading_device)
        {
            PackDevicePort(heading_device);
            PackDeviceType(heading_device);
            PackDeviceSpecificTuning(heading_device);
            PackDeviceNameDevice(heading_device);
            PackDeviceParametersStartAndCountAddress(heading_device);
            // Two zero bytes after the counts, keeping the IP or ConfRev slot at a fixed offset.
            _bytes.AddRangeMask(2, 0x00);
            PackDeviceSpecificIp(heading_device);
            PackDeviceSpecificPassword(heading_device);
            PackDeviceSelectedParameters(heading_device);
        }
        public virtual void PackDevices()
        {
            DebugByteWriter(_bytes.Count, nameof(PackDevices));

            // The header count is the smaller of the list size and the version limit. For example,
            // with 40 devices and a limit of 32 the header says 32, and devices past the limit are
            // never packed.
            ushort num_Devices = (ushort)((_model.heading_devices.Count < Encs3mEXConstants.max_support_device(this.Version))
                ? Convert.ToUInt16(_model.heading_devices.Count)
                : Encs3mEXConstants.max_support_device(this.Version));
            _bytes.AddRange(BitConverter.GetBytes(num_Devices));

            // Every slot up to the limit is written, so the section length does not depend on how
            // many devices exist.
            for (int i = 0; i < Encs3mEXConstants.max_support_device(this.Version); i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    PackDevice(_model.heading_devices[i]);
                }
                else
                {
                    // A 56-length 0xff filler for an empty device slot; it has to match the size
                    // of a packed device record.
                    _bytes.AddRangeMask(56, 0xff);
                }
            }
        }
        #endregion

        /// <summary>
        /// Reads `periodic_algoritm[0]` and `[1]` without a count check, so the list must hold at
        /// least two entries. Each contributes its transmit time and channel mask, followed by the
        /// adaptive mask and the group-100 mask.
        /// </summary>
        public virtual void PackTsOprosDescripter()
        {
            DebugByteWriter(_bytes.Count, nameof(PackTsOprosDescripter));

            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(BitConverter.GetBytes(_model.TC_opr_descriptor.periodic_algoritm[i].time_transmit));
                PackChannelMask(_model.TC_opr_descriptor.periodic_algoritm[i].mask);
            }
            PackChannelMask(_model.TC_opr_descriptor.mask_adaptive);
            PackChannelMask(_model.TC_opr_descriptor.mask100);
        }
        

        /// <summary>
        /// Packs the NTP flags into a 32-bit word: send request is bit 0, multicast receive bit 1,
        /// Ethernet1 bit 2 and port override bit 3. The UTC shift goes in bits 8 to 15. For
        /// example, send request, Ethernet1 and shift 3 give 1 + 4 + 0x300 = 0x305.
        /// </summary>
        public virtual void PackNtpEnableDisable(NtpAdjustment NTP_adj)
        {
            uint NTP_Enable = 0;
            NTP_Enable += Convert.ToByte(NTP_adj.NTPEnableDisable.Send_time_request);
            NTP_Enable += (uint)Convert.ToByte(NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time) << 1;
            NTP_Enable += (uint)Convert.ToByte(NTP_adj.NTPEnableDisable.Ethernet1Enabled) << 2;
            NTP_Enable += (uint)Convert.ToByte(NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port) << 3;
            // The cast to byte keeps only the low 8 bits of the shift before it is moved into bits
            // 8 to 15.
            NTP_Enable += (uint)Convert.ToByte((byte)NTP_adj.NTPEnableDisable.shift_from_UTC) << 8;
            _bytes.AddRange(BitConverter.GetBytes(NTP_Enable));
        }
        /// <summary>
        /// Two NTP slots, always. A configured slot is the flags word, multicast address, multicast
        /// MAC, request period, server address and port override, then two zero bytes. A missing
        /// slot is a 24-length 0xff filler.
        /// </summary>
        public virtual void PackNtp()
        {
            DebugByteWriter(_bytes.Count, nameof(PackNtp));
            for (int i = 0; i < 2; i++)
            {
                if (_model.NTPs_adj.Count > i)
                {
                    NtpAdjustment NTP_adj = _model.NTPs_adj[i];
                    PackNtpEnableDisable(NTP_adj);
                    _bytes.AddRange(NTP_adj.NTP_multicast.GetBytes());
                    _bytes.AddRange(NTP_adj.MAC_multicast.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(NTP_adj.time_to_send_time_request));
                    _bytes.AddRange(NTP_adj.NTP_server.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(NTP_adj.Overwrite_NTP_port));
                    _bytes.AddRangeMask(2, 0x00);
                }
                else
                {
                    _bytes.AddRangeMask(24, 0xff);
                }
            }
        }
        /// <summary>
        /// Writes the local device address after the reserve-slot shift, truncated to a byte, then
        /// the device's TS index and a ushort of logic flags: Xor bit 0, And bit 1, Or bit 2,
        /// UseFlag bit 3.
        /// </summary>
        public virtual void PackAvrTs(AvrTcConfig ts)
        {
            _bytes.Add((byte)PackLokalAdr(ts.lokal_adr_device));
            _bytes.Add(ts.lokal_TC_of_device);
            ushort properties = 0;
            properties += Convert.ToByte(ts.Xor);
            properties += (ushort)(Convert.ToByte(ts.And) << 1);
            properties += (ushort)(Convert.ToByte(ts.Or) << 2);
            properties += (ushort)(Convert.ToByte(ts.UseFlag) << 3);
            _bytes.AddRange(BitConverter.GetBytes(properties));
        }
        /// <summary>
        /// Writes the output address, a properties byte, one zero byte and the timeout. In the
        /// properties byte, command is bit 0, DSC starts at bit 1 and Qualifier at bit 3; with all
        /// three equal to 1 the byte is 1 + 2 + 8 = 11.
        /// </summary>
        public virtual void PackAvrTu(AvrTuConfig tu)
        {
            _bytes.AddRange(BitConverter.GetBytes(tu.TU_out_adr));
            byte properties = 0;
            properties += Convert.ToByte(tu.command);
            properties += (byte)(Convert.ToByte(tu.DSC) << 1);
            properties += (byte)(Convert.ToByte(tu.Qualifier) << 3);
            _bytes.Add(properties);
            _bytes.AddRangeMask(1, 0x00);
            _bytes.AddRange(BitConverter.GetBytes(tu.timeout));
        }
        /// <summary>
        /// Group mask first, then the five TS configs and the five TU configs; the order is fixed
        /// and has no count or filler.
        /// </summary>
        public virtual void PackAvr()
        {
            DebugByteWriter(_bytes.Count, nameof(PackAvr));

            PackGroupMask(_model.AVR_adj.Mask);
            PackAvrTs(_model.AVR_adj.TcSvnState);
            PackAvrTs(_model.AVR_adj.TcShvnChannelA);
            PackAvrTs(_model.AVR_adj.TcShvnChannelB);
            PackAvrTs(_model.AVR_adj.TC_avr_not_ready);
            PackAvrTs(_model.AVR_adj.TcOvercurrent);
            PackAvrTu(_model.AVR_adj.TuSvnDisable);
            PackAvrTu(_model.AVR_adj.TuShvnAEnable);
            PackAvrTu(_model.AVR_adj.TuShvnBEnable);
            PackAvrTu(_model.AVR_adj.TuOvercurrentEnable);
            PackAvrTu(_model.AVR_adj.TuOvercurrentDisable);
        }
    
        /// <summary>
        /// Writes `max_TI_parameters` entries, each an address followed by its channel mask;
        /// missing entries become a 4-length 0xff filler, and entries past the limit are dropped.
        /// </summary>
        public virtual void PackParametersTi()
        {
            DebugByteWriter(_bytes.Count, nameof(PackParametersTi));
            for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                if (_model.convert_table_TI.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TI.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TI.convert_adress_mask[i].Mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xff);
                }
            }
        }

        /// <summary>
        /// Same layout as the TI table, sized by `max_TC_parameters` and taken from the TC
        /// conversion table.
        /// </summary>
        public virtual void PackParametersTs()
        {
            DebugByteWriter(_bytes.Count, nameof(PackParametersTs));
            for (int i = 0; i < Encs3mEXConstants.max_TC_parameters; i++)
            {
                if (_model.convert_table_TC.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC.convert_adress_mask[i].Mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xff);
                }
            }
        }

        /// <summary>
        /// Same layout again, sized by `max_TC_opr_parameters` and taken from the TS-polling
        /// conversion table.
        /// </summary>
        public virtual void PackParametersTsOprosa()
        {
            DebugByteWriter(_bytes.Count, nameof(PackParametersTsOprosa));
            for (int i = 0; i < Encs3mEXConstants.max_TC_opr_parameters; i++)
            {
                if (_model.convert_table_TC_opr.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC_opr.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC_opr.convert_adress_mask[i].Mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xff);
                }
            }
        }

        /// <summary>
        /// Reverses the read-time adjustment of a local device address: every reserve slot
        /// (IsReserving) up to the address raises it by one, so it points at the same slot again.
        /// </summary>
        protected int PackLokalAdr(int adress)
        {
            // The bound `i <= adress` is checked against the growing address, so each reserve slot
            // found extends the scan by one. For example, if slot 1 is reserving, address 2
            // becomes 3 and slot 3 is then checked as well. The scan also stops at the end of
            // `heading_devices`.
            for (int i = 0; i <= adress && i < _model.heading_devices.Count; i++)
            {
                if (_model.heading_devices[i].IsReserving(i))
                {
                    adress++;
                }
            }
            return adress;
        }

        public virtual void PackParameterTu(Tconvert_adress_TU convert_adress)
        {
            // An address of 0xffff is written unchanged, without the reserve-slot shift; any other
            // value is shifted and cast back to ushort.
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.lokal_adr == 0xffff ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr)));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        public virtual void PackParameterTu(Tconvert_adress_TU_V2 convert_adress)
        {
            // A byte address of 0xff passes through unchanged, while others are shifted and
            // truncated to a byte, so a shifted result above 255 loses its high bits.
            _bytes.Add(convert_adress.lokal_adr == 0xff ? convert_adress.lokal_adr : (byte)PackLokalAdr(convert_adress.lokal_adr));
            // When both the address and TU number are all-ones, the properties byte is also 0xff,
            // so the whole entry reads as all 0xff.
            if (convert_adress.lokal_adr == 0xff && convert_adress.adress_TU == 0xffff)
            {
                _bytes.Add(0xff);
            }
            else
            {
                // Time goes in bits 0 to 2 and Inverted in bit 3; for example, Time 5 and Inverted
                // 1 give 5 + 8 = 13.
                byte properties = 0;
                properties += Convert.ToByte((convert_adress.Time & 0x07));
                properties += Convert.ToByte((convert_adress.Inverted & 0x01) << 3);
                _bytes.Add(properties);
            }
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }
    }
}
