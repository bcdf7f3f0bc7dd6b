/*
 * Serializes the Enmu V01 model into the shared `_bytes` buffer: channel slots, two UART slots,
 * three UDP port slots and the fields of each device heading, with bit flags assembled through
 * helpers that add into a `ref byte`. Channel, UART and UDP sections keep a fixed slot count by
 * writing 0xFF placeholders for missing or disabled entries, so later slots stay at fixed offsets.
 * Variable-length data (CE6850 addresses, GOOSE subscriber lists, IEC 103 ASDU lists, internal
 * sequences) goes into `_heapClass`, and only the ushort index returned by `AddHeap` is written
 * inline. Several methods also store that index back into the model (`TC_start_adr`,
 * `TI_start_adr`, `address_device`, GOOSE heap indexes) before writing it. The order of calls is
 * the byte layout, and every step is virtual so a derived serializer can replace a single field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        /// <summary>
        /// Writes the five start addresses in the fixed order TI, TC, TC_oprosa, TU, SP, each in
        /// the host byte order used by BitConverter.
        /// </summary>
        public virtual void PackChannelAddressing(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_SP));
        }

        /// <summary>
        /// The call order fixes the channel layout: Ethernet settings, link tuning, the
        /// enable/disable field, then the start addresses from PackChannelAddressing.
        /// </summary>
        public virtual void PackChannel(Thead_chanel head_chanel)
        {
            this.PackChannelEthernet(head_chanel);
            this.PackChannelTlinkTuning(head_chanel);
            this.PackChannelEnabledisable(head_chanel);
            this.PackChannelAddressing(head_chanel);
        }

        /// <summary>
        /// A channel slot that is absent or disabled is written as 40 bytes of 0xFF.
        /// </summary>
        public virtual void PackChannelEmpty()
        {
            _bytes.AddRangeMask(40, 255);
        }

        public virtual void PackChannels()
        {
            // Exactly EnmuConstants.channel_number slots are written whatever the list length.
            // Extra entries in head_chanels are ignored, and a channel whose disable_chanel is
            // non-zero gets the same placeholder as a missing one.
            for (var index = 0; index < EnmuConstants.channel_number; index++)
            {
                if (index < _model.head_chanels.Count && _model.head_chanels[index].enable.disable_chanel == 0)
                    this.PackChannel(_model.head_chanels[index]);
                else
                    this.PackChannelEmpty();
            }
        }

        /// <summary>
        /// One zero byte after the option byte of each UART record.
        /// </summary>
        public virtual void PackUartAllignment()
        {
            _bytes.AddRangeMask(1, 0);
        }

        /// <summary>
        /// Sets bit 0 for parity_enable and bit 1 for even_parity; only the value 1 counts, so any
        /// other non-zero flag leaves the bit clear.
        /// </summary>
        public virtual void PackUartMain(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.parity_enable == 1)
                option += 0x01;
            if (config_option.even_parity == 1)
                option += 0x02;
        }

        public virtual void PackUartSynch(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.send_synh_on_port == 1)
                option += 0x04;
        }

        /// <summary>
        /// Sets bit 2 when enable_send_on_slave is exactly 1.
        /// </summary>
        public virtual void PackUartEnableSendOnSlave(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.enable_send_on_slave == 1)
                option += 0x04;
        }

        /// <summary>
        /// Combines parity bits 0–1 with the slave-send bit 2. For example, parity_enable = 1,
        /// even_parity = 1, enable_send_on_slave = 0 gives option 0x03. The bits are distinct, so
        /// adding them works like OR.
        /// </summary>
        public virtual void PackUartOption(TXR16L788_config_option config_option, ref byte option)
        {
            this.PackUartMain(config_option, ref option);
            this.PackUartEnableSendOnSlave(config_option, ref option);
        }

        /// <summary>
        /// UART record layout: baudrate, RS485_delay, RxTRG, the option byte built from
        /// uart.option, then one zero alignment byte.
        /// </summary>
        public virtual void PackUart(TXR16L788_config uart)
        {
            _bytes.AddRange(BitConverter.GetBytes(uart.baudrate));
            _bytes.Add(uart.RS485_delay);
            _bytes.Add(uart.RxTRG);
            byte option = 0;
            this.PackUartOption(uart.option, ref option);
            _bytes.Add(option);
            this.PackUartAllignment();
        }

        public virtual void PackUarts()
        {
            for (var index = 0; index < 2; index++)
            {
                // Two UART slots are always written; a missing UART becomes 8 bytes of 0xFF.
                if (_model.uart_roms.Count > index)
                    this.PackUart(_model.uart_roms[index]);
                else
                    _bytes.AddRangeMask(8, 255);
            }
        }
        #region packing UDP
        public virtual void PackUdpPortMac(TPORT_udp udp)
        {
            _bytes.AddRange(udp.MAC_broadcast.GetBytes());
        }

        public virtual void PackUdpPortVlan(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.VLAN));
        }

        public virtual void PackUdpPortIp(TPORT_udp udp)
        {
            _bytes.AddRange(udp.IP_broadcast.GetBytes());
        }

        public virtual void PackUdpPortPortsOpros(TPORT_udp udp)
        {
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_remote_port_opros));
            _bytes.AddRange(BitConverter.GetBytes(udp.udp_local_port_opros));
        }

        public virtual void PackUdpPortEnableUseVlan(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.use_vlan))
                enable += 0x01;
        }
        public virtual void PackUdpPortEnableSynch(TPORT_udp udp, ref byte enable)
        {
            if (Convert.ToBoolean(udp.send_synh_on_port))
                enable += 0x02;
        }

        /// <summary>
        /// Only the use_vlan flag reaches the enable byte here, as bit 0; Convert.ToBoolean treats
        /// any non-zero value as set.
        /// </summary>
        public virtual void PackUdpPortEnable(TPORT_udp udp)
        {
            byte enable = 0;
            this.PackUdpPortEnableUseVlan(udp, ref enable);
            _bytes.Add(enable);
        }

        /// <summary>
        /// Packs the four length flags into a ushort with bits 1, 2, 4 and 8. For example,
        /// channel-address and COT flags set give 5, written as 05 00 on a little-endian host.
        /// </summary>
        public virtual void PackUdpPortTuning(TPORT_udp udp)
        {
            UInt16 udp_tuning = 0;
            if (Convert.ToBoolean(udp.tuning.Len_of_chanel_adress))
                udp_tuning += 1;
            if (Convert.ToBoolean(udp.tuning.Len_of_ASDU_adress))
                udp_tuning += 2;
            if (Convert.ToBoolean(udp.tuning.Len_of_COT))
                udp_tuning += 4;
            if (Convert.ToBoolean(udp.tuning.Len_of_element_adress))
                udp_tuning += 8;
            _bytes.AddRange(BitConverter.GetBytes(udp_tuning));
        }

        /// <summary>
        /// UDP port record order: VLAN, remote then local polling port, the enable byte, one zero
        /// padding byte, then the 2-byte tuning field.
        /// </summary>
        public virtual void PackUdpPort(TPORT_udp udp)
        {
            this.PackUdpPortVlan(udp);
            this.PackUdpPortPortsOpros(udp);
            this.PackUdpPortEnable(udp);
            _bytes.AddRangeMask(1, 0);
            this.PackUdpPortTuning(udp);
        }

        public virtual void PackUdp()
        {
            // Always three UDP slots; a missing port is 10 bytes of 0xFF, the packed port size
            // that UnPackUdpPort reads.
            for (int index = 0; index < 3; index++)
            {
                if (_model.Port_udp.Count > index)
                    this.PackUdpPort(_model.Port_udp[index]);
                else
                    _bytes.AddRangeMask(10, 0xFF);

            }
        }
        public virtual void PackCommonAskTime()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.common_ask_time));
        }
        #endregion
        #region packing device
        /// <summary>
        /// Keeps only the low 5 bits of the port number (0–31); a higher value silently loses its
        /// upper bits.
        /// </summary>
        public virtual void PackDevicePortPort(Theading_device heading_device, ref byte value)
        {
            value += Convert.ToByte(heading_device.port.port & 0x1F);
        }

        /// <summary>
        /// Places the low 3 bits of timeout_after_receive in bits 5–7, so the value wraps modulo 8.
        /// </summary>
        public virtual void PackDevicePortTimeoutAfterReceive(Theading_device heading_device, ref byte value)
        {
            value += Convert.ToByte((heading_device.port.timeout_after_receive & 0x07) << 5);
        }

        /// <summary>
        /// Combines port number and timeout in one byte. For example, port = 3 and timeout = 2 give
        /// 3 + (2 &lt;&lt; 5) = 67 (0x43). The two fields occupy disjoint bits, so the order of the
        /// two calls does not matter.
        /// </summary>
        public virtual void PackDevicePortFirstByte(Theading_device heading_device)
        {
            byte value = 0;
            this.PackDevicePortPort(heading_device, ref value);
            this.PackDevicePortTimeoutAfterReceive(heading_device, ref value);
            _bytes.Add(value);
        }

        public virtual void PackDevicePortDisableOpros(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.disable_opros == 1)
                value += 0x01;
        }

        public virtual void PackDevicePortEnable101(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enable101 == 1)
                value += 0x02;
        }

        public virtual void PackDevicePortSynch(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.disable_synh == 1)
                value += 0x04;
        }

        public virtual void PackDevicePortFar(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.far_device_mask_OR == 1)
                value += 0x08;
        }

        public virtual void PackDevicePortDisTsOprosa(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.TC_opr_disable == 1)
                value += 0x10;
        }
        public virtual void PackDevicePortIgnorVLAN(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.ignorVLAN == 1)
                value += 0x20;
        }
        public virtual void PackDevicePortUseSrcAddr(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.useSrcAddr == 1)
                value += 0x40;
        }
        public virtual void PackDevicePortEnableTestMode(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enableTestMode == 1)
                value += 0x80;
        }

        public virtual void PackDevicePortGooseSubscriberSettings(Theading_device heading_device, ref byte value)
        {
            if (heading_device.GooseSubscriber.ignorVLAN == 1)
                value += 0x20;
            if (heading_device.GooseSubscriber.useSrcAddr == 1)
                value += 0x40;
            if (heading_device.GooseSubscriber.enableTestMode == 1)
                value += 0x80;
        }

        /// <summary>
        /// Bits 0–4 come from the port flags for every device type. Bits 5–7 (ignore VLAN, use
        /// source address, test mode) come from the GOOSE subscriber for type 15 and from the port
        /// for all other types, so the same bit positions have a different source.
        /// </summary>
        public virtual void PackDevicePortSecondByte(Theading_device heading_device)
        {
            byte value = 0;
            this.PackDevicePortDisableOpros(heading_device, ref value);
            this.PackDevicePortEnable101(heading_device, ref value);
            this.PackDevicePortSynch(heading_device, ref value);
            this.PackDevicePortFar(heading_device, ref value);
            this.PackDevicePortDisTsOprosa(heading_device, ref value);
            if (heading_device.type_device == 15)
            {
                this.PackDevicePortGooseSubscriberSettings(heading_device, ref value);
            }
            else
            {
                this.PackDevicePortIgnorVLAN(heading_device, ref value);
                this.PackDevicePortUseSrcAddr(heading_device, ref value);
                this.PackDevicePortEnableTestMode(heading_device, ref value);
            }
            _bytes.Add(value);
        }

        /// <summary>
        /// Uses null-conditional access, so a null GooseSubscriber adds no bits instead of
        /// throwing. Otherwise checkTime sets bit 0 and checkTest sets bit 1.
        /// </summary>
        public virtual void PackDevicePortGooseSubscriber(Theading_device heading_device, ref byte value)
        {
            if (heading_device.GooseSubscriber?.checkTime == 1) value += 1;
            if (heading_device.GooseSubscriber?.checkTest == 1) value += 2;
        }

        /// <summary>
        /// enable100_gr1 = 1 sets bit 2, and the low 4 bits of nomer100_gr fill bits 3–6. For
        /// example, enable100_gr1 = 1 with nomer100_gr = 5 gives 0x04 + (5 &lt;&lt; 3) = 0x2C.
        /// </summary>
        public virtual void PackDevicePortCommand100(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.enable100_gr1 == 1)
                value += 0x04;
            value += (byte)((heading_device.port.nomer100_gr & 0x0F) << 3);

        }

        /// <summary>
        /// Bits 0–1 are filled only for type 15 devices; for other types they stay zero and only
        /// the command-100 bits are set.
        /// </summary>
        public virtual void PackDevicePortThirdByte(Theading_device heading_device)
        {
            byte value = 0;
            if (heading_device.type_device == 15)
            {
                this.PackDevicePortGooseSubscriber(heading_device, ref value);
            }
            this.PackDevicePortCommand100(heading_device, ref value);
            _bytes.Add(value);
        }

        /// <summary>
        /// The device port field is always three bytes: port/timeout, the flag byte, then GOOSE
        /// check and command-100 bits.
        /// </summary>
        public virtual void PackDevicePort(Theading_device heading_device)
        {
            this.PackDevicePortFirstByte(heading_device);
            this.PackDevicePortSecondByte(heading_device);
            this.PackDevicePortThirdByte(heading_device);
        }

        public virtual void PackDeviceType(Theading_device heading_device)
        {
            _bytes.Add(heading_device.type_device);
        }
        /// <summary>
        /// Walks every type 25 device in the model, not just one. For each, it encodes addressAscii
        /// in code page 1251 with a trailing zero byte, adds it to the heap and stores the returned
        /// index in link_tuning.address_device.
        /// </summary>
        public virtual void PackHeapCe6850mDevices()
        {
            var ce6850Devices = _model.heading_devices.Where(d => d.type_device == 25).ToList();
            foreach (var ce6850Device in ce6850Devices)
            {
                var heapStructure = new HeapStructureLite();
                // addressAscii must not be null, because Encoding.GetBytes throws
                // ArgumentNullException on a null string.
                heapStructure.data.AddRange(Encoding.GetEncoding(1251).GetBytes(ce6850Device.addressAscii));
                heapStructure.data.Add(0);
                ce6850Device.link_tuning.address_device = _heapClass.AddHeap(heapStructure);
            }
        }
        public virtual void PackDeviceTuningAddress(Theading_device heading_device)
        {
            // For a type 25 device the heap step must run before address_device is written,
            // because it replaces that field with the new heap index.
            if (heading_device.type_device == 25)
            {
                PackHeapCe6850mDevices();
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.link_tuning.address_device));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.link_tuning.ASDU_address));
        }

        /// <summary>
        /// Same bit layout as the UDP tuning field: values 1, 2, 4 and 8 for channel address, ASDU
        /// address, COT and element address lengths, each set by any non-zero flag.
        /// </summary>
        public virtual void PackDeviceTuningLen(Theading_device heading_device)
        {
            UInt16 device_tuning = 0;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_chanel_adress))
                device_tuning += 1;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_ASDU_adress))
                device_tuning += 2;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_COT))
                device_tuning += 4;
            if (Convert.ToBoolean(heading_device.link_tuning.tuning.Len_of_element_adress))
                device_tuning += 8;
            _bytes.AddRange(BitConverter.GetBytes(device_tuning));
        }

        public virtual void PackDeviceTuning(Theading_device heading_device)
        {
            this.PackDeviceTuningAddress(heading_device);
            this.PackDeviceTuningLen(heading_device);
        }
        /// <summary>
        /// A type 15 device gets the GOOSE destination (Addr, VLAN, APPID) in this position instead
        /// of the link tuning address and length fields.
        /// </summary>
        public virtual void PackDeviceSpecificTuning(Theading_device heading_device)
        {
            if (heading_device.type_device == 15)
            {
                this.PackDeviceGooseSubscriberDstAddr(heading_device);
            }
            else
            {
                this.PackDeviceTuning(heading_device);
            }
        }
        public virtual void PackDeviceNameDevice(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.name_device));
        }
        /// <summary>
        /// These start-address writers emit the model value as stored. The IEC 103 and
        /// internal-sequence writers below first replace TC_start_adr or TI_start_adr with a heap
        /// index.
        /// </summary>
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

        public virtual void PackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.VLAN));
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.APPID));
        }

        /// <summary>
        /// The heap index is saved on the subscriber before it is written, so the model holds the
        /// same value as the packed bytes.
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
        /// Writes the heap index of the subscriber settings first, then the bytes of SrcAddr; the
        /// index is also kept on the model.
        /// </summary>
        public virtual void PackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = PackHeapGooseSubscriber(heading_device.GooseSubscriber);

            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex));
            _bytes.AddRange(heading_device.GooseSubscriber.SrcAddr.GetBytes());
        }

        #region PackGooseSubscriberExternalAI

        public virtual List<byte> PackGooseSubscriberExternalAI_fqt(TExternalParameter extDI)
        {
            var result = new List<byte>();
            result.Add(extDI.StVal_DataSetParameterIndex);
            result.Add(extDI.q_DataSetParameterIndex);
            result.Add(extDI.t_DataSetParameterIndex);
            return result;
        }

        /// <summary>
        /// Each external AI entry is four bytes: the Id, then three dataset indexes. Ids fqt and
        /// iqt both carry StVal, q and t indexes; any other Id gets three 0xFF bytes so the entry
        /// size stays the same.
        /// </summary>
        public virtual List<byte> PackGooseSubscriberExternalAI(TExternalParameter extAI)
        {
            var result = new List<byte>();
            result.Add(extAI.Id);
            switch ((IdExternalParameter)extAI.Id)
            {
                case IdExternalParameter.idExtAi_fqt:
                    {
                        result.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                        break;
                    }
                case IdExternalParameter.idExtAi_iqt:
                    {
                        result.AddRange(PackGooseSubscriberExternalAI_fqt(extAI));
                        break;
                    }
                default:
                    {
                        result.AddRangeMask(3, 255);
                        break;
                    }
            }
            return result;
        }

        /// <summary>
        /// Concatenates the four-byte entries of every ExternalAI item into a heap structure tagged
        /// with GooseSubscriberId.ExternalParameter; an empty list still adds a heap entry with no
        /// data.
        /// </summary>
        public virtual ushort PackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            var heapStructure = new HeapStructure((byte)GooseSubscriberId.ExternalParameter);

            foreach (var extAiItem in gooseSubscriber.ExternalAI)
            {
                heapStructure.data.AddRange(PackGooseSubscriberExternalAI(extAiItem));
            }
            return _heapClass.AddHeap(heapStructure);
        }

        public virtual void PackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = PackHeapGooseSubscriberExternalAI(heading_device.GooseSubscriber);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber.ExternalAI_HeapIndex));
        }
        #endregion

        /// <summary>
        /// TS ASDU record: ASDU number, a 0xFF filler byte, then Adr_element.
        /// </summary>
        public virtual void PackIec103AsduTs(List<byte> Bytes, TASDU_103_1_2 ASDU103_1_2)
        {
            Bytes.Add(ASDU103_1_2.ASDU);
            Bytes.Add(255);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_1_2.Adr_element));
        }

        public virtual List<byte> PackIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            var result = new List<byte>();
            // Reads the first num_ASDU12 entries, so ASDU103_1_2 must hold at least that many or
            // indexing throws; extra entries are ignored.
            for (int i = 0; i < ASDU_103TC.num_ASDU12; i++)
            {
                this.PackIec103AsduTs(result, ASDU_103TC.ASDU103_1_2[i]);
            }
            return result;
        }

        public virtual ushort PackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC)
        {
            var heap = new HeapIec103Structure(5, ASDU_103TC.num_ASDU12);
            heap.data.AddRange(PackIec103AsduTsSetting(ASDU_103TC));
            return _heapClass.AddHeap(heap);
        }

        public virtual void PackDeviceIec103AsduTs(Theading_device device)
        {
            // TC_start_adr is overwritten with the heap index of the ASDU list when num_TC > 0,
            // and set to 0 otherwise; that value is then written.
            device.TC_start_adr = (ushort)(device.num_TC > 0 ? this.PackHeapIec103AsduTsSetting(device.asduTsSettings) : 0);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual void PackIec103AsduTi(List<byte> Bytes, TASDU_103_3_9 ASDU103_3_9)
        {
            Bytes.Add(ASDU103_3_9.ASDU);
            Bytes.Add(ASDU103_3_9.num_TI);
            Bytes.AddRange(BitConverter.GetBytes(ASDU103_3_9.Adr_element));
            // Folds the mask list into a bit field where entry j is shifted left by j and added.
            // For example, [1, 0, 1] gives 1 + 4 = 5, written as a 4-byte uint.
            uint mask = 0;
            for (int j = 0; j < ASDU103_3_9.mask.Count; j++)
                mask += (uint)((ASDU103_3_9.mask[j] << j) & 0xFFFFFFFF);
            Bytes.AddRange(BitConverter.GetBytes(mask));
        }

        public virtual List<byte> PackIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            var result = new List<byte>();
            for (int i = 0; i < ASDU_103TI.num_ASDU39; i++)
            {
                this.PackIec103AsduTi(result, ASDU_103TI.ASDU103_3_9[i]);
            }
            return result;
        }

        public virtual ushort PackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI)
        {
            var heap = new HeapIec103Structure(4, ASDU_103TI.num_ASDU39);
            heap.data.AddRange(PackIec103AsduTiSetting(ASDU_103TI));
            return _heapClass.AddHeap(heap);
        }

        public virtual void PackDeviceIec103AsduTi(Theading_device device)
        {
            // Like the TS case: TI_start_adr becomes the heap index when num_TI > 0 and 0
            // otherwise, and ASDU103_3_9 must hold at least num_ASDU39 entries.
            device.TI_start_adr = (ushort)(device.num_TI > 0 ? this.PackHeapIec103AsduTiSetting(device.asduTiSettings) : 0);
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }
        #region DeviceInternal
        /// <summary>
        /// Sequence record: the constant 25605 as a ushort, the element count, the byte 9, an
        /// option byte, a 0xFF byte, then every Adr_element, including any beyond num_internal_TC.
        /// </summary>
        public virtual List<byte> PackDeviceSumInternalTsSetting(TSequence_internal_TC parameter)
        {
            var result = new List<byte>();
            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(parameter.num_internal_TC);
            result.Add(9);
            // Option bits: init_TC at bit 0, input invert at bit 1, deistvie in bits 2–4, output
            // invert at bit 5, TC_oprosa source at bit 6, time_deistvie at bit 7. For example,
            // init 1, input invert 1 and deistvie 3 give 1 + 2 + 12 = 15.
            byte option = 0;
            option += parameter.init_TC;
            option += (byte)((parameter.invert_input_TC & 0x01) << 1);
            option += (byte)((parameter.deistvie & 0x07) << 2);
            option += (byte)((parameter.invert_output_TC & 0x01) << 5);
            option += (byte)((parameter.get_TC_from_TC_oprosa & 0x01) << 6);
            option += (byte)((parameter.time_deistvie & 0x01) << 7);
            result.Add(option);
            result.Add(255);
            foreach (var adrElement in parameter.Adr_element)
            {
                result.AddRange(BitConverter.GetBytes(adrElement));
            }
            return result;
        }

        /// <summary>
        /// Header of 4 bytes (25605, num_summ_TC, 8) followed by num_summ_TC zero ushort slots that
        /// the heap writer fills with sub-heap indexes.
        /// </summary>
        public virtual List<byte> PackDeviceSumInternalTsSettings(Tsumm_TC summ_TC)
        {
            var result = new List<byte>();
            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(summ_TC.num_summ_TC);
            result.Add(8);
            for (int i = 0; i < summ_TC.num_summ_TC; i++)
            {
                result.AddRange(new byte[2]);
            }
            return result;
        }

        public virtual ushort PackHeapDeviceSumInternalTsSettings(Tsumm_TC summ_TC)
        {
            var heapLite = new HeapStructureLite();
            heapLite.data.AddRange(this.PackDeviceSumInternalTsSettings(summ_TC));
            // The parent list is added to the heap first; its index is what the method returns,
            // and the slots are filled in afterwards.
            ushort result = _heapClass.AddHeap(heapLite);
            // Points at the first slot. For example, num_summ_TC = 2 gives 4 + 4 = 8 bytes, so
            // index = 8 − 4 = 4, and the two sub-heap indexes go to bytes 4–5 and 6–7.
            int index = heapLite.data.Count - summ_TC.num_summ_TC * 2;
            // index_Sequence_internal_TC must not have more entries than num_summ_TC, or the
            // writes run past the end of data and throw.
            for (int i = 0; i < summ_TC.index_Sequence_internal_TC.Count; i++)
            {
                if (i < summ_TC.index_Sequence_internal_TC.Count)
                {
                    var subHeap = new HeapStructureLite();
                    subHeap.data.AddRange(this.PackDeviceSumInternalTsSetting(summ_TC.index_Sequence_internal_TC[i]));
                    ushort subIndex = _heapClass.AddHeap(subHeap);
                    var val = BitConverter.GetBytes(subIndex);
                    // Each sub-heap index is stored low byte first on a little-endian host, in
                    // BitConverter order.
                    heapLite.data[index++] = val[0];
                    heapLite.data[index++] = val[1];
                }
            }
            return result;
        }

        public virtual void PackDeviceSumInternalTs(Theading_device device)
        {
            // When summ_TC is null, TC_start_adr is left unchanged and written as it already is in
            // the model.
            if (device.summ_TC != null)
                device.TC_start_adr = (ushort)(device.num_TC > 0 ? this.PackHeapDeviceSumInternalTsSettings(device.summ_TC) : 0);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }

        public virtual List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            var result = new List<byte>();
            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(parameter.num_internal_parameters);
            // Option byte: a base value of 7 plus float_group at bit 6 and delitel at bit 7. For
            // example, float_group = 1 and delitel = 0 give 7 + 64 = 71.
            byte option = 0;
            option += 7;
            option += (byte)((parameter.float_group & 0x01) << 6);
            option += (byte)((parameter.delitel & 0x01) << 7);
            result.Add(option);
            // The coefficient type follows float_group: long_koeff when it is 0, float_koeff
            // otherwise. The record length therefore depends on that flag.
            if (parameter.float_group == 0)
                result.AddRange(BitConverter.GetBytes(parameter.long_koeff));
            else
                result.AddRange(BitConverter.GetBytes(parameter.float_koeff));
            foreach (var adrElement in parameter.Adr_element)
            {
                result.AddRange(BitConverter.GetBytes(adrElement));
            }
            return result;
        }

        public virtual List<byte> PackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters)
        {
            var result = new List<byte>();
            result.AddRange(BitConverter.GetBytes((ushort)25605));
            result.Add(summ_parameters.num_summ_parameters);
            result.Add(6);
            for (int i = 0; i < summ_parameters.num_summ_parameters; i++)
            {
                result.AddRange(new byte[2]);
            }
            return result;
        }

        /// <summary>
        /// Same two-stage layout as the TS sum: the parent with zero slots is added first, then
        /// each sequence becomes a sub-heap whose index is patched into the next slot.
        /// </summary>
        public virtual ushort PackHeapDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters)
        {
            var heapLite = new HeapStructureLite();
            heapLite.data.AddRange(this.PackDeviceSumInternalTiSettings(summ_parameters));
            ushort result = _heapClass.AddHeap(heapLite);
            int index = heapLite.data.Count - summ_parameters.num_summ_parameters * 2;
            for (int i = 0; i < summ_parameters.index_Sequence_internal_parameters.Count; i++)
            {
                if (i < summ_parameters.index_Sequence_internal_parameters.Count)
                {
                    var subHeap = new HeapStructureLite();
                    subHeap.data.AddRange(this.PackDeviceSumInternalTiSetting(summ_parameters.index_Sequence_internal_parameters[i]));
                    ushort subIndex = _heapClass.AddHeap(subHeap);
                    var val = BitConverter.GetBytes(subIndex);
                    heapLite.data[index++] = val[0];
                    heapLite.data[index++] = val[1];
                }
            }
            return result;
        }

        public virtual void PackDeviceSumInternalTi(Theading_device device)
        {
            // Unlike the TS variant there is no null check, so summ_parameters must be set
            // whenever num_TI > 0.
            device.TI_start_adr = (ushort)(device.num_TI > 0 ? this.PackHeapDeviceSumInternalTiSettings(device.summ_parameters) : 0);
            _bytes.AddRange(BitConverter.GetBytes(device.TI_start_adr));
        }

        /// <summary>
        /// Single heap record: 25605, num_internal_TU, the byte 10, then every Adr_element of
        /// sequence_internal_TU.
        /// </summary>
        public virtual ushort PackHeap_DeviceInternalDIO_Settings(Theading_device device)
        {
            var heapLite = new HeapStructureLite();
            heapLite.data.AddRange(BitConverter.GetBytes((ushort)25605));
            heapLite.data.Add(device.sequence_internal_TU.num_internal_TU);
            heapLite.data.Add(10);
            foreach (var adrElement in device.sequence_internal_TU.Adr_element)
            {
                heapLite.data.AddRange(BitConverter.GetBytes(adrElement));
            }
            return _heapClass.AddHeap(heapLite);
        }

        public virtual void PackDeviceInternalDIO(Theading_device device)
        {
            // The DIO heap index goes into TC_start_adr and depends on num_TC, not on the TU
            // count. With num_TC = 0, 0 is written and no heap entry is made.
            device.TC_start_adr = (ushort)(device.num_TC > 0 ? this.PackHeap_DeviceInternalDIO_Settings(device) : 0);
            _bytes.AddRange(BitConverter.GetBytes(device.TC_start_adr));
        }
        #endregion

        #endregion
    }
}
