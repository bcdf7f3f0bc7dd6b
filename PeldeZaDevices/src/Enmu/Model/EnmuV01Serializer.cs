/*
 * Decodes and encodes a fixed-order binary configuration image for format version V01.
 * DeserializeList pulls bytes one section after another from _reader into _model, and
 * SerializeList calls the matching Pack methods in the same order. Each UnPack method consumes a
 * fixed number of bytes, so the byte offset of every later section depends on all earlier ones.
 * Packed flag words are read once and then split by shift-and-mask helpers into separate model
 * fields. Text fields are zero-terminated Windows-1251 bytes, and every field group has its own
 * virtual method, so a derived serializer can change one group's layout without restating the
 * rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        /// <summary>
        /// Offsets and byte buffers shared by the methods of this partial class; the heap and IEC
        /// 61850 steps that run last in both sequences are the ones that use them.
        /// </summary>
        protected int _heapOffset;
        protected int _heapStringOffset;
        protected int _heapDeviceDescriptionOffset;
        protected int _iec61850heapOffset;
        protected int _iec61850startOffset;
        protected List<byte> _heap;
        /// <summary>
        /// GetStingFromHeap reads zero-terminated strings out of this buffer by offset.
        /// </summary>
        protected List<byte> _heapString;
        protected List<byte> _heapDeviceDescription;

        protected override EnmuVersion Version => EnmuVersion.V01;
        /// <summary>
        /// Virtual, so a derived serializer can supply its own value in place of this one.
        /// </summary>
        protected virtual int HeapOffset => 165164;

        /// <summary>
        /// Each step reads straight on from where the previous one stopped, so this order must
        /// match the byte layout exactly and stay in step with SerializeList; swapping two calls
        /// shifts every later field.
        /// </summary>
        public override void DeserializeList()
        {
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackPtp();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();
            UnPackGlobal104();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackCommonAskTime();
            UnPackDevices();
            UnPackTsOprosDescripter();
            UnPackShiftUtc();
            UnPackDI();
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
            UnPackIec61850();
        }

        /// <summary>
        /// Mirrors DeserializeList call for call, so an image written here reads back section by
        /// section in the same order.
        /// </summary>
        public override void SerializeList()
        {
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackPtp();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();
            PackGlobal104();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();
            PackDevices();
            PackTsOprosDescripter();
            PackShiftUtc();
            PackDI();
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
            PackIec61850();
        }

        /// <summary>
        /// Skips offset bytes, keeps the bytes up to the first zero (or the end of the list), cuts
        /// them to maxLength and decodes them as Windows-1251. For example, [0x41,0x42,0x00,0x43]
        /// with offset 0 gives "AB", or "A" with maxLength 1. An offset at or past the end gives an
        /// empty string.
        /// </summary>
        public virtual string GetStingFromList(List<byte> list, int offset, int maxLength)
        {
            var val = list.Skip(offset).ToList();
            var val2 = val.TakeWhile(x => x != 0).ToList();
            // The cut is applied after the terminator search, so a string with no zero inside the
            // first maxLength bytes is simply clipped.
            if (val2.Count > maxLength)
                val2 = val2.Take(maxLength).ToList();
            return System.Text.Encoding.GetEncoding(1251).GetString(val2.ToArray());
        }
        /// <summary>
        /// Same decoding as GetStingFromList, applied to the _heapString buffer.
        /// </summary>
        public virtual string GetStingFromHeap(int offset, int maxLength) => GetStingFromList(_heapString, offset, maxLength);
        /// <summary>
        /// Returns the Windows-1251 bytes of str with no zero terminator and no length limit; a
        /// null or empty string yields an empty array.
        /// </summary>
        public virtual byte[] EncodingStringToArray(List<byte> list, string str)
        {
            if (string.IsNullOrEmpty(str))
                str = string.Empty;

            var value = System.Text.Encoding.GetEncoding(1251).GetBytes(str);

            return value;
        }


        #region UnPackUnit
        /// <summary>
        /// Consumes eight bytes: a 32-bit version word, then a 32-bit date word, each wrapped in
        /// its model type.
        /// </summary>
        public virtual void UnPackDeviceInfo()
        {
            _model.deviceInfo = new DeviceInfo(
                new DeviceVersion(_reader.ReadUInt32()),
                new DeviceDate(_reader.ReadUInt32()));

        }
        public virtual void UnPackMyIp()
        {
            // Three 4-byte addresses (12 bytes in all), kept in stream order in the model list.
            IpAddress2[] arr = new IpAddress2[3];
            for (int i = 0; i < 3; i++)
                arr[i] = new IpAddress2(_reader.ReadBytes(4));
            _model.MyIP = new List<IpAddress2>(arr);
        }
        public virtual void UnPackGlobalEnableDisable()
        {
            // One 32-bit word whose bits 0 to 10 each map to one flag, and higher bits are
            // ignored. For example, 0x405 sets select_GPS_104 (bit 0), IP_ENABLE_NBNS1 (bit 2) and
            // Enable_PRP (bit 10), and clears all the others.
            var enableDisable = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = Convert.ToByte(enableDisable & 1);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((enableDisable >> 1) & 1);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((enableDisable >> 2) & 1);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((enableDisable >> 3) & 1);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((enableDisable >> 4) & 1);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((enableDisable >> 5) & 1);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((enableDisable >> 6) & 1);
            _model.EnableDisable.IP_ENABLE_DHCP3 = Convert.ToByte((enableDisable >> 7) & 1);
            _model.EnableDisable.IP_ENABLE_NBNS3 = Convert.ToByte((enableDisable >> 8) & 1);
            _model.EnableDisable.IP_DEFAULT_NAME3 = Convert.ToByte((enableDisable >> 9) & 1);
            _model.EnableDisable.Enable_PRP = Convert.ToByte((enableDisable >> 10) & 1);
        }
        public virtual void UnPackPassword()
        {
            // The section is a length byte, a fixed 31-byte field and a 16-bit value, 34 bytes in
            // all. The full 31 bytes are always consumed, whatever the length byte says.
            var passwordLength = _reader.ReadByte();
            // The text ends at whichever comes first, the length byte or a zero byte. For example,
            // length 3 over "abcdef" gives "abc", and length 10 over "abcd\0…" gives "abcd".
            _model.password = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(31).Take(passwordLength).TakeWhile(x => x != 0).ToArray());
            var timeoutOnPassword = _reader.ReadUInt16();
        }
        public virtual void UnPackPtp()
        {
            // Advances the stream past a 16-byte block so the info string starts at the right
            // offset.
            var PtpBuffer = _reader.ReadBytes(16);
        }
        public virtual void UnPackInfoString()
        {
            // The field is always EnmuConstants.length_of_info bytes long. The text stops at the
            // first zero, and the rest of the field is consumed but not kept.
            _model.info_string = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EnmuConstants.length_of_info).TakeWhile(x => x != 0).ToArray());
        }
        public virtual void UnPackEthernetDefine()
        {
            // Two bytes come before the three interface entries and are skipped.
            var Null = _reader.ReadBytes(2);
            _model.ethernet_define = new List<Tethernet_define>();
            for (int i = 0; i < 3; i++)
            {
                var headEtherDefine = new Tethernet_define();
                // Fixed-width name field of EnmuConstants.nb_name_lan_maxLength bytes, cut at the
                // first zero; then come mask and gateway, 4 bytes each.
                headEtherDefine.nb_name_lan = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(EnmuConstants.nb_name_lan_maxLength).TakeWhile(x => x != 0).ToArray());
                headEtherDefine.SubnetMask = new IpAddress2(_reader.ReadBytes(4));
                headEtherDefine.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                _model.ethernet_define.Add(headEtherDefine);
            }
        }
        public virtual void UnPackRoutingTable()
        {
            _model.Routing_Table = new List<TRouting_Table>();
            // Sixteen routes of 16 bytes each: destination, mask and gateway (4 bytes each), one
            // flag byte and three padding bytes.
            for (int i = 0; i < 16; i++)
            {
                var headRoutTable = new TRouting_Table();
                headRoutTable.Dst_net = new IpAddress2(_reader.ReadBytes(4));
                headRoutTable.net_mask = new IpAddress2(_reader.ReadBytes(4));
                headRoutTable.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                // Bit 0 of the flag byte becomes interface_ and bit 1 becomes use; the other six
                // bits are dropped.
                var flag = (uint)_reader.ReadByte();
                headRoutTable.interface_ = Convert.ToByte(flag & 1);
                headRoutTable.use = Convert.ToByte((flag >> 1) & 1);

                // Padding that brings each route entry to 16 bytes.
                var ReservArr = _reader.ReadBytes(3);
                _model.Routing_Table.Add(headRoutTable);
            }
        }

        public virtual void UnPackGlobal104()
        {
            // Two identically laid out 8-byte blocks, Ethernet first and GPRS second: K and W
            // factors as single bytes, then three 16-bit timeouts.
            _model.global_104eth = new Iec104Global();
            _model.global_104eth.KFactor = _reader.ReadByte();
            _model.global_104eth.WFactor = _reader.ReadByte();
            _model.global_104eth.Timeout1 = _reader.ReadUInt16();
            _model.global_104eth.Timeout2 = _reader.ReadUInt16();
            _model.global_104eth.Timeout3 = _reader.ReadUInt16();
            _model.global_104gprs = new Iec104Global();
            _model.global_104gprs.KFactor = _reader.ReadByte();
            _model.global_104gprs.WFactor = _reader.ReadByte();
            _model.global_104gprs.Timeout1 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout2 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout3 = _reader.ReadUInt16();
        }
        public virtual void UnPackEphemeralPort()
        {
            // Start of the range comes first, then its end, each 16 bits.
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }
        /// <summary>
        /// First 8 bytes of a channel record: 4-byte IP, 16-bit port, 16-bit timeout.
        /// </summary>
        public virtual void UnPackChannelEthernet(Thead_chanel head_chanel)
        {
            head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
            head_chanel.port = _reader.ReadUInt16();
            head_chanel.timeout_chanel = _reader.ReadUInt16();
        }
        public virtual void UnPackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            head_chanel.chanel_tuning.address_device = _reader.ReadUInt16();
            head_chanel.chanel_tuning.ASDU_address = _reader.ReadUInt16();
        }
        public virtual void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            // Only bits 0 to 3 are used, each a one-bit length selector. For example, 0x0005 gives
            // Len_of_chanel_adress 1, Len_of_ASDU_adress 0, Len_of_COT 1 and Len_of_element_adress
            // 0.
            var tuning = _reader.ReadUInt16();
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = (byte)((tuning >> 0) & 1);
            head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = (byte)((tuning >> 1) & 1);
            head_chanel.chanel_tuning.tuning.Len_of_COT = (byte)((tuning >> 2) & 1);
            head_chanel.chanel_tuning.tuning.Len_of_element_adress = (byte)((tuning >> 3) & 1);
        }
        /// <summary>
        /// Eight bytes: two 16-bit addresses, the tuning word and a reserved word.
        /// </summary>
        public virtual void UnPackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            // Has to exist before the two helpers run, because both write into chanel_tuning.
            head_chanel.chanel_tuning = new Tlink_tuning();
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
            _reader.ReadUInt16(); //резерв
        }
        /// <summary>
        /// Bits 0 to 7 of the channel word, one flag per bit, in the order listed.
        /// </summary>
        public virtual void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = ((enabledisable >> 0) & 1);
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 1;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 1;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 1;
            head_chanel.enable.overwrite_default_port = ((enabledisable >> 4) & 1);
            head_chanel.enable.active_socket = ((enabledisable >> 5) & 1);
            head_chanel.enable.NetworkTime = (enabledisable >> 6) & 1;
            head_chanel.enable.InvalidFlag = (enabledisable >> 7) & 1;
        }
        public virtual void UnPackChannelEnabledisableSecondByte(Thead_chanel head_chanel, uint enabledisable)
        {
            // select_protocol is three bits (9 to 11, values 0 to 7) and Select_port four bits (12
            // to 15). For example, 0x5A00 gives select_interface 0, select_protocol 5 and
            // Select_port 5.
            head_chanel.enable.select_interface = (byte)((enabledisable >> 8) & 1);
            head_chanel.enable.select_protocol = (byte)((enabledisable >> 9) & 7);
            head_chanel.enable.Select_port = (byte)((enabledisable >> 12) & 15);
        }
        public virtual void UnPackChannelEnabledisableThirdByte(Thead_chanel head_chanel, uint enabledisable)
        {
            // Bits 16 to 23, one flag each.
            head_chanel.enable.Disable_background_TI = (byte)((enabledisable >> 16) & 1);
            head_chanel.enable.Disable_background_TC = (byte)((enabledisable >> 17) & 1);
            head_chanel.enable.Enable_compress_tx_algoritm = (byte)((enabledisable >> 18) & 1);
            head_chanel.enable.enable_adaptive_tc_oprosa = (byte)((enabledisable >> 19) & 1);
            head_chanel.enable.Disable_background_quality = (byte)((enabledisable >> 20) & 1);
            head_chanel.enable.far_chanel_mask_AND = (byte)((enabledisable >> 21) & 1);
            head_chanel.enable.far_chanel_mask_OR = (byte)((enabledisable >> 22) & 1);
            head_chanel.enable.modbus_long_send = (byte)((enabledisable >> 23) & 1);
        }
        public virtual void UnPackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.enable_direct_TU = (byte)((enabledisable >> 24) & 1);
        public virtual void UnPackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.cut_time_from_TC_ti = (enabledisable >> 25) & 1;
        public virtual void UnPackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.cut_time_from_TII_ti = (enabledisable >> 26) & 1;
        /// <summary>
        /// This is the only field in the top byte that is two bits wide (27 and 28), so values run
        /// from 0 to 3.
        /// </summary>
        public virtual void UnPackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.select_adr_out_table = (enabledisable >> 27) & 3;
        public virtual void UnPackChannelEnabledisableArchiveTi(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.archive_TI_chanel = (enabledisable >> 29) & 1;
        public virtual void UnPackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.disableFastIP = (enabledisable >> 30) & 1;
        /// <summary>
        /// Top bit of the word, which is why the value is a uint.
        /// </summary>
        public virtual void UnPackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, uint enabledisable) =>
            head_chanel.enable.disable_chanel = (enabledisable >> 31) & 1;

        /// <summary>
        /// Each helper takes its own bit range from the same word. Splitting them lets a derived
        /// version change one field without touching the others.
        /// </summary>
        public virtual void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
        {
            UnPackChannelEnabledisableEnableDirectTU(head_chanel, enabledisable);
            UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel, enabledisable);
            UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel, enabledisable);
            UnPackChannelEnabledisableSelectAdrOutTable(head_chanel, enabledisable);
            UnPackChannelEnabledisableArchiveTi(head_chanel, enabledisable);
            UnPackChannelEnabledisableDisableFastIP(head_chanel, enabledisable);
            UnPackChannelEnabledisableDisableChannel(head_chanel, enabledisable);
        }
        public virtual void UnPackChannelEnabledisable(Thead_chanel head_chanel)
        {
            // One 32-bit word feeds all four byte decoders. The enable object is created first
            // because every decoder writes into it.
            var enabledisable = _reader.ReadUInt32();
            head_chanel.enable = new TEnableDisable();

            UnPackChannelEnabledisableFirstByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableSecondByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableThirdByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableFourthByte(head_chanel, enabledisable);
        }
        public virtual void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            // Five 32-bit start addresses, 20 bytes, in the order TI, TC, TC_oprosa, TU, SP.
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            head_chanel.start_adress_TC = _reader.ReadUInt32();
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
            head_chanel.start_adress_SP = _reader.ReadUInt32();
        }
        /// <summary>
        /// Each channel record is 40 bytes: 8 bytes Ethernet, 8 bytes link tuning, 4 bytes of flags
        /// and 20 bytes of addresses. The sub-steps must run in this order.
        /// </summary>
        public virtual void UnPackChannel(Thead_chanel head_chanel)
        {
            UnPackChannelEthernet(head_chanel);
            UnPackChannelTlinkTuning(head_chanel);
            UnPackChannelEnabledisable(head_chanel);
            UnPackChannelAddressing(head_chanel);
        }
        public virtual void UnPackChannels()
        {
            // Always reads EnmuConstants.channel_number records, filled or not, so the section
            // length is fixed.
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < EnmuConstants.channel_number; i++)
            {
                var headChanel = new Thead_chanel();
                UnPackChannel(headChanel);
                _model.head_chanels.Add(headChanel);
            }
        }
        public virtual void UnPackUartMain(TXR16L788_config_option config_option, byte option)
        {
            // Bit 0 is parity enable and bit 1 selects even parity.
            config_option.parity_enable = (byte)((option >> 0) & 1);
            config_option.even_parity = (byte)((option >> 1) & 1);
        }
        public virtual void UnPackUartSynch(TXR16L788_config_option config_option, byte option) =>
            config_option.send_synh_on_port = (byte)((option >> 2) & 1);
        public virtual void UnPackUartEnableSendOnSlave(TXR16L788_config_option config_option, byte option) =>
            config_option.enable_send_on_slave = (byte)((option >> 2) & 1);
        /// <summary>
        /// Bit 2 of the option byte ends up in enable_send_on_slave.
        /// </summary>
        public virtual void UnPackUartOption(TXR16L788_config_option config_option, byte option)
        {
            UnPackUartMain(config_option, option);
            UnPackUartEnableSendOnSlave(config_option, option);
        }

        public virtual void UnPackUart(TXR16L788_config config)
        {
            // Each UART record is 8 bytes: 32-bit baud rate, delay byte, trigger byte, option byte
            // and one reserved byte.
            config.baudrate = _reader.ReadUInt32();
            config.RS485_delay = _reader.ReadByte();
            config.RxTRG = _reader.ReadByte();
            var option = _reader.ReadByte();
            config.option = new TXR16L788_config_option();

            UnPackUartOption(config.option, option);

            var reserv = _reader.ReadBytes(1);
        }
        public virtual void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            // Exactly two UART records are read.
            for (int i = 0; i < 2; i++)
            {
                var uart = new TXR16L788_config();
                UnPackUart(uart);
                _model.uart_roms.Add(uart);
            }
        }
        public virtual void UnPackUdpPortMac(TPORT_udp udp) =>
            udp.MAC_broadcast = new MAC_adr(_reader.ReadBytes(6));
        public virtual void UnPackUdpPortVlan(TPORT_udp udp) =>
            udp.VLAN = _reader.ReadUInt16();
        public virtual void UnPackUdpPortIp(TPORT_udp udp) =>
            udp.IP_broadcast = new IpAddress2(_reader.ReadBytes(4));
        public virtual void UnPackUdpPortPortOpros(TPORT_udp udp)
        {
            udp.udp_remote_port_opros = _reader.ReadUInt16();
            udp.udp_local_port_opros = _reader.ReadUInt16();
        }
        public virtual void UnPackUdpPortUseVlan(TPORT_udp udp, byte enable) =>
            udp.use_vlan = (byte)((enable >> 0) & 1);
        public virtual void UnPackUdpPortSynh(TPORT_udp udp, byte enable) =>
            udp.send_synh_on_port = (byte)((enable >> 1) & 1);
        public virtual void UnPackUdpPortEnable(TPORT_udp udp)
        {
            // Bit 0 of this byte is decoded into use_vlan.
            var enable = _reader.ReadByte();
            UnPackUdpPortUseVlan(udp, enable);
        }
        public virtual void UnPackUdpPortTuning(TPORT_udp udp)
        {
            // Same bit layout as the channel tuning word: bits 0 to 3 each select one address or
            // COT length.
            var tuning = _reader.ReadUInt16();
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = (byte)((tuning >> 0) & 1);
            udp.tuning.Len_of_ASDU_adress = (byte)((tuning >> 1) & 1);
            udp.tuning.Len_of_COT = (byte)((tuning >> 2) & 1);
            udp.tuning.Len_of_element_adress = (byte)((tuning >> 3) & 1);
        }
        /// <summary>
        /// Each UDP record is 10 bytes: 16-bit VLAN, two 16-bit ports, an enable byte, one reserved
        /// byte and the tuning word.
        /// </summary>
        public virtual void UnPackUdpPort(TPORT_udp udp)
        {
            UnPackUdpPortVlan(udp);
            UnPackUdpPortPortOpros(udp);
            UnPackUdpPortEnable(udp);
            // Reserved byte between the enable byte and the tuning word.
            var reserv1 = _reader.ReadBytes(1);
            UnPackUdpPortTuning(udp);
        }
        public virtual void UnPackUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();

            // Exactly three UDP records are read.
            for (int i = 0; i < 3; i++)
            {
                var udp_port = new TPORT_udp();
                UnPackUdpPort(udp_port);
                _model.Port_udp.Add(udp_port);
            }
        }
        /// <summary>
        /// A single 16-bit value.
        /// </summary>
        public virtual void UnPackCommonAskTime() =>
            _model.common_ask_time = _reader.ReadUInt16();
        #region UnPackDevice
        public virtual void UnPackDevicePortPort(Theading_device heading_device, byte value) =>
            heading_device.port.Port = (byte)((value >> 0) & 0x1f);
        public virtual void UnPackDevicePortTimeoutAfterReceive(Theading_device heading_device, byte value) =>
            heading_device.port.timeout_after_receive = (byte)((value >> 5) & 0x7);
        /// <summary>
        /// For example, byte 0xA3 gives Port 3 and timeout_after_receive 5. The port object is
        /// created here, so this byte must be unpacked before the second and third bytes, whose
        /// helpers write into it.
        /// </summary>
        public virtual void UnPackDevicePortFirstByte(Theading_device heading_device)
        {
            var val = _reader.ReadByte();
            heading_device.port = new TDevice();
            UnPackDevicePortPort(heading_device, val);
            UnPackDevicePortTimeoutAfterReceive(heading_device, val);
        }
        public virtual void UnPackDevicePortDisableOpros(Theading_device heading_device, byte value) =>
            heading_device.port.disable_opros = (byte)((value >> 0) & 1);
        public virtual void UnPackDevicePortEnable101(Theading_device heading_device, byte value) =>
            heading_device.port.enable101 = (byte)((value >> 1) & 1);
        public virtual void UnPackDevicePortSynch(Theading_device heading_device, byte value) =>
            heading_device.port.disable_synh = (byte)((value >> 2) & 1);
        public virtual void UnPackDevicePortFar(Theading_device heading_device, byte value) =>
            heading_device.port.far_device_mask_OR = (byte)((value >> 3) & 1);
        public virtual void UnPackDevicePortDisTsOprosa(Theading_device heading_device, byte value) =>
            heading_device.port.TC_opr_disable = (byte)((value >> 4) & 1);
        public virtual void UnPackDevicePortIgnorVLAN(Theading_device heading_device, byte value) =>
            heading_device.port.ignorVLAN = (byte)((value >> 5) & 1);
        public virtual void UnPackDevicePortUseSrcAddr(Theading_device heading_device, byte value) =>
            heading_device.port.useSrcAddr = (byte)((value >> 6) & 1);
        public virtual void UnPackDevicePortEnableTestMode(Theading_device heading_device, byte value) =>
            heading_device.port.enableTestMode = (byte)((value >> 7) & 1);
        /// <summary>
        /// Bits 5 to 7 are decoded twice, once into the port fields above and once into the
        /// GooseSubscriber fields, so both views hold the same values.
        /// </summary>
        public virtual void UnPackDevicePortGooseSubscriberSettings(Theading_device heading_device, byte value)
        {
            // Created on first use, because the settings may be filled from several bytes in any
            // order.
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.ignorVLAN = (byte)((value >> 5) & 1);
            heading_device.GooseSubscriber.useSrcAddr = (byte)((value >> 6) & 1);
            heading_device.GooseSubscriber.enableTestMode = (byte)((value >> 7) & 1);
        }
        /// <summary>
        /// Each bit of the second byte feeds one port flag, from disable_opros (bit 0) to
        /// enableTestMode (bit 7).
        /// </summary>
        public virtual void UnPackDevicePortSecondByte(Theading_device heading_device)
        {
            var val = _reader.ReadByte();
            UnPackDevicePortDisableOpros(heading_device, val);
            UnPackDevicePortEnable101(heading_device, val);
            UnPackDevicePortSynch(heading_device, val);
            UnPackDevicePortFar(heading_device, val);
            UnPackDevicePortDisTsOprosa(heading_device, val);
            UnPackDevicePortIgnorVLAN(heading_device, val);
            UnPackDevicePortUseSrcAddr(heading_device, val);
            UnPackDevicePortEnableTestMode(heading_device, val);
            // As written here, this call leaves every device with a non-null GooseSubscriber,
            // whatever its type.
            UnPackDevicePortGooseSubscriberSettings(heading_device, val);
        }
        /// <summary>
        /// Bits 0 and 1 of the third byte become checkTime and checkTest.
        /// </summary>
        public virtual void UnPackDevicePortGooseSubscriber(Theading_device heading_device, byte value)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.checkTime = (byte)((value >> 0) & 1);
            heading_device.GooseSubscriber.checkTest = (byte)((value >> 1) & 1);
        }
        /// <summary>
        /// Bit 2 is the enable flag and bits 3 to 6 give a 4-bit group number. For example, 0x2C
        /// gives enable100_gr1 1 and nomer100_gr 5.
        /// </summary>
        public virtual void UnPackDevicePortCommand100(Theading_device heading_device, byte val)
        {
            heading_device.port.enable100_gr1 = (byte)((val >> 2) & 1);
            heading_device.port.nomer100_gr = (byte)((val >> 3) & 15);
        }
        public virtual void UnPackDevicePortThirdByte(Theading_device heading_device)
        {
            var val = _reader.ReadByte();
            UnPackDevicePortGooseSubscriber(heading_device, val);
            UnPackDevicePortCommand100(heading_device, val);//если включено опрашивается по стандарту 101, 100 команда общий запрос 
        }
        /// <summary>
        /// Three bytes in total, and the first one must be read first because it creates the port
        /// object.
        /// </summary>
        public virtual void UnPackDevicePort(Theading_device heading_device)
        {
            UnPackDevicePortFirstByte(heading_device);
            UnPackDevicePortSecondByte(heading_device);
            UnPackDevicePortThirdByte(heading_device);
        }

        /// <summary>
        /// Must be read before the device-specific tuning and address steps, because both branch on
        /// type_device.
        /// </summary>
        public virtual void UnPackDeviceType(Theading_device heading_device) =>
            heading_device.type_device = _reader.ReadByte(); //тип устройства
        /// <summary>
        /// Two 16-bit addresses, 4 bytes.
        /// </summary>
        public virtual void UnPackDeviceTuningAddress(Theading_device heading_device)
        {
            heading_device.link_tuning.address_device = _reader.ReadUInt16();  // сетевой адрес устройства
            heading_device.link_tuning.ASDU_address = _reader.ReadUInt16(); // адрес в пакете    
        }
        /// <summary>
        /// A 16-bit word with the same low-four-bit layout as the channel tuning word.
        /// </summary>
        public virtual void UnPackDeviceTuningLen(Theading_device heading_device)
        {
            var val = _reader.ReadUInt16();
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (byte)((val >> 0) & 1);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (byte)((val >> 1) & 1);
            heading_device.link_tuning.tuning.Len_of_COT = (byte)((val >> 2) & 1);
            heading_device.link_tuning.tuning.Len_of_element_adress = (byte)((val >> 3) & 1);
        }
        /// <summary>
        /// Six bytes in all: the 4-byte addresses, then the 2-byte length word.
        /// </summary>
        public virtual void UnPackDeviceTuning(Theading_device heading_device)
        {
            heading_device.link_tuning = new Tlink_tuning();
            UnPackDeviceTuningAddress(heading_device);
            UnPackDeviceTuningLen(heading_device);
        }
        /// <summary>
        /// Both branches consume six bytes (three 16-bit words), so the stream stays aligned
        /// whichever branch runs.
        /// </summary>
        public virtual void UnPackDeviceSpecificTuning(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)DeviceType.GooseSubscriber)
                UnPackDeviceGooseSubscriberDstAddr(heading_device);
            else
                UnPackDeviceTuning(heading_device);
        }
        public virtual void UnPackDeviceNameDevice(Theading_device heading_device) => heading_device.name_device = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersTsStartAddress(Theading_device heading_device) => heading_device.TC_start_adr = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersTsOprosaStartAddress(Theading_device heading_device) => heading_device.TCoprosa_start_adr = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersTiStartAddress(Theading_device heading_device) => heading_device.TI_start_adr = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersTuStartAddress(Theading_device heading_device) => heading_device.TU_start_adr = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersNumTs(Theading_device heading_device) => heading_device.num_TC = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersNumTsOprosa(Theading_device heading_device) => heading_device.num_TCoprosa = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersNumTi(Theading_device heading_device) => heading_device.num_TI = _reader.ReadUInt16();
        public virtual void UnPackDeviceParametersNumTu(Theading_device heading_device) => heading_device.num_TU = _reader.ReadUInt16();
        /// <summary>
        /// Addr, VLAN and APPID, each 16 bits. Both nested objects are created when missing, so the
        /// values land in existing settings if they are already there.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            if (heading_device.GooseSubscriber.DstAddress == null)
                heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            heading_device.GooseSubscriber.DstAddress.Addr = _reader.ReadUInt16();
            heading_device.GooseSubscriber.DstAddress.VLAN = _reader.ReadUInt16();
            heading_device.GooseSubscriber.DstAddress.APPID = _reader.ReadUInt16();
        }
        /// <summary>
        /// A single 16-bit heap index.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.ExternalDI_HeapIndex = _reader.ReadUInt16();
        }
        /// <summary>
        /// A single 32-bit value.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.ConfRev = _reader.ReadUInt32();
        }
        /// <summary>
        /// Eight bytes: a 16-bit heap index, then a 6-byte MAC address.
        /// </summary>
        public virtual void UnPackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = _reader.ReadUInt16();
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr(_reader.ReadBytes(6));
        }
        public virtual void UnPackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
                heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = _reader.ReadUInt16();
        }
        /// <summary>
        /// Makes sure the settings object exists; the 16-bit word itself goes into TC_start_adr, as
        /// in the default case.
        /// </summary>
        public virtual void UnPackDeviceIec103AsduTs(Theading_device device)
        {
            if (device.asduTsSettings == null)
                device.asduTsSettings = new TASDU_103TC();
            device.TC_start_adr = _reader.ReadUInt16();
        }
        public virtual void UnPackDeviceIec103AsduTi(Theading_device device)
        {
            if(device.asduTiSettings == null)
                device.asduTiSettings = new TASDU_103TI();
            device.TI_start_adr = _reader.ReadUInt16();
        }
        /// <summary>
        /// Same as the IEC 103 case: the container is created when missing, and the word is stored
        /// in TC_start_adr.
        /// </summary>
        public virtual void UnPackDeviceSumInternalTs(Theading_device device)
        {
            if (device.summ_TC == null)
                device.summ_TC = new Tsumm_TC();
            device.TC_start_adr = _reader.ReadUInt16();
        }
        public virtual void UnPackDeviceSumInternalTi(Theading_device device)
        {
            if(device.summ_parameters == null)
                device.summ_parameters = new Tsumm_parameters();
            device.TI_start_adr = _reader.ReadUInt16();
        }
        /// <summary>
        /// Always 14 bytes, as seven 16-bit words. Only the meaning of the first and third words
        /// depends on type_device. For a GOOSE subscriber they are external DI and AI heap indices;
        /// for the other types they are TC and TI start addresses, and the IEC 103 and summing
        /// types also get their settings objects created.
        /// </summary>
        public virtual void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == (int)DeviceType.GooseSubscriber)
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == (int)DeviceType.Iec103Master)
                UnPackDeviceIec103AsduTs(heading_device);
            else if (heading_device.type_device == (int)DeviceType.SummUstroystv)
                UnPackDeviceSumInternalTs(heading_device);
            else
                UnPackDeviceParametersTsStartAddress(heading_device);
            // The second word means the same for every device type.
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            if (heading_device.type_device == (int)DeviceType.GooseSubscriber)
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            else if (heading_device.type_device == (int)DeviceType.Iec103Master)
                UnPackDeviceIec103AsduTi(heading_device);
            else if (heading_device.type_device == (int)DeviceType.SummUstroystv)
                UnPackDeviceSumInternalTi(heading_device);
            else
                UnPackDeviceParametersTiStartAddress(heading_device);
            // The four counts come last, in the order TC, TC_oprosa, TI, TU.
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }
        /// <summary>
        /// A 4-byte address.
        /// </summary>
        public virtual void UnPackDeviceIp(Theading_device heading_device) => heading_device.IP = new IpAddress2(_reader.ReadBytes(4));
        #endregion
        #endregion
    }
}
