/*
 * Reads a V01 device configuration image from _reader into _model, and sets the order in which the
 * same sections are written back. DeserializeList calls the section unpackers one after another.
 * Each unpacker reads from the current reader position and never seeks, so the call order is the
 * byte layout. Most sections are fixed-size records or fixed-count arrays. Packed option words are
 * split into model fields by shifting and masking. Device info is read first because later
 * sections take their counts from it or from Version. The heap and IEC 61850 steps close both
 * lists and use the protected heap offsets and buffers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV01Serializer : Encs3mEXSerializer
    {

        /// <summary>
        /// Offsets that the heap and IEC 61850 steps keep between calls. They are protected so
        /// derived serializers can reach them.
        /// </summary>
        protected int _heapOffset;
        protected int _heapStringOffset;
        protected int _heapDeviceDescriptionOffset;
        protected int _iec61850heapOffset;
        protected long _iec61850heapStartOffset;
        protected long _iec61850heapModelStartOffset;

        /// <summary>
        /// Byte buffers for the general heap, the string heap and the device description heap, one
        /// for each matching offset field.
        /// </summary>
        protected List<byte> _heap;
        protected List<byte> _heapString;
        protected List<byte> _heapDeviceDescription;

        /// <summary>
        /// Num_Ethernet(Version) and port_number(Version) use this value, so a derived serializer
        /// that overrides it changes the record counts of the Ethernet, UDP and UART sections.
        /// </summary>
        protected override Encs3mEXVersion Version
        {
            get { return Encs3mEXVersion.V01; }
        }

        /// <summary>
        /// Virtual so a derived serializer can give its own fixed heap position.
        /// </summary>
        protected virtual int HeapOffset
        {
            get { return 0x28814; }
        }

        /// <summary>
        /// The order must match the image byte for byte, because each unpacker continues where the
        /// previous one stopped. Moving, adding or removing one call shifts every later section.
        /// UnPackDeviceInfo must stay first, since UnPackMyIp sizes its array from
        /// _model.deviceInfo.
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
            UnPackParametersSp();
            UnPackGroupTiParameters();
            UnPackGroupTsParameters();
            UnPackGroups();
            UnPackReserveParametersAdressing();
            UnPackCoeff();

            // The heap structures and the IEC 61850 data follow all the fixed-layout sections and
            // are read last.
            UnPackHeapStructures();
            UnPackIec61850();
        }

        /// <summary>
        /// Mirrors DeserializeList step for step. Any reordering here must be repeated there, or a
        /// written image will not read back into the same model.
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
            PackParametersSp();
            PackGroupTiParameters();
            PackGroupTsParameters();
            PackGroups();
            PackReserveParametersAdressing();
            PackCoeff();

            // The heap is written after every fixed section, matching the read order of
            // UnPackHeapStructures followed by UnPackIec61850.
            PackHeap();
            PackIec61850();
        }

        #region Packers

        #region TParametersAdressingAVR & TTskSettings

        /// <summary>
        /// Encodes the string in code page 1251 into exactly lengtn bytes. Null or empty input
        /// gives an all-zero field. Longer text is cut to lengtn bytes, and shorter text is padded
        /// through AddRangeMask with 0. Example: "AB" with length 4 gives 0x41 0x42 0x00 0x00. With
        /// lastByteIsZero the final byte is forced to 0 even when the text filled the field, so a
        /// 4-byte field holds at most 3 text bytes. In that mode lengtn must be at least 1, since
        /// index Count-1 is written.
        /// </summary>
        public virtual byte[] EncodingStringToArray(string str, int lengtn, bool lastByteIsZero = false)
        {
            if (string.IsNullOrEmpty(str))
                str = string.Empty;
            var bytearray = Encoding.GetEncoding(1251).GetBytes(str).ToList();

            if (bytearray.Count > lengtn)
                bytearray = bytearray.Take(lengtn).ToList();
            else
                bytearray.AddRangeMask(lengtn - bytearray.Count, 0);

            if (lastByteIsZero)
                bytearray[bytearray.Count - 1] = 0x00;

            return bytearray.ToArray();
        }

        #endregion

        #region Global Section

        #region TDeviceInfo
        public virtual void UnPackDeviceInfo()
        {
            DebugByteReader(_reader, "UnPackDeviceInfo");
            // Two consecutive UInt32 values: the version word first, then the date word.
            _model.deviceInfo = new DeviceInfo(
                new DeviceVersion(_reader.ReadUInt32()),
                new DeviceDate(_reader.ReadUInt32())
            );
        }
        #endregion
        #region IpAddress2

        public virtual void UnPackMyIp()
        {
            // The array length comes from the firmware version stored in deviceInfo, cast to
            // Encs3mEXVersion, not from the Version property. So the number of 4-byte addresses
            // read follows what the device reports.
            IpAddress2[] myIP = new IpAddress2[Encs3mEXConstants.Num_Ethernet((Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka)];
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet((Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka); i++)
            {
                DebugByteReader(_reader, "UnPackMyIp myIP " + i);
                myIP[i] = new IpAddress2(_reader.ReadBytes(4));
            }
            _model.MyIP = new List<IpAddress2>(myIP);
        }

        #endregion

        public virtual void UnPackGlobalEnableDisable()
        {
            DebugByteReader(_reader, "UnPackGlobalEnableDisable");
            // Only bits 0-7 of this 32-bit word are decoded; the upper 24 bits are read and
            // dropped. Example: option 0x05 sets select_GPS_104 = 1, IP_ENABLE_DHCP1 = 0 and
            // IP_ENABLE_NBNS1 = 1.
            var option = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = Convert.ToByte((option >> 0) & 0x0001);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((option >> 1) & 0x0001);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((option >> 2) & 0x0001);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((option >> 3) & 0x0001);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((option >> 4) & 0x0001);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((option >> 5) & 0x0001);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((option >> 6) & 0x0001);
            _model.EnableDisable.MAIN = Convert.ToByte((option >> 7) & 0x0001);
        }

        public virtual void UnPackPassword()
        {
            DebugByteReader(_reader, "UnPackPassword");
            // The length byte limits how much of the fixed 31-byte field is used, and a zero byte
            // ends the text earlier. All 31 bytes are always consumed. Example: count 4 with
            // "abcd" stored gives "abcd". A count above 31 still yields at most 31 bytes.
            var count = _reader.ReadByte();
            _model.password = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(31).Take(count).TakeWhile(x => x != 0).ToArray());
            // Two trailing bytes are read and discarded so the next section starts at the right
            // place.
            var sum = _reader.ReadUInt16();
        }

        public virtual void UnPackInfoString()
        {
            DebugByteReader(_reader, "UnPackInfoString");
            // A fixed 256-byte field, always fully consumed. The text ends at the first zero byte,
            // or runs the full 256 bytes if there is none.
            _model.info_string = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(256).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void UnPackEthernetDefine()
        {
            DebugByteReader(_reader, "UnPackEthernetDefine");
            // Two leading bytes are skipped before the per-interface records.
            var sum = _reader.ReadBytes(2);
            _model.ethernet_define = new List<Tethernet_define>();
            // Each record is 24 bytes: a 16-byte zero-terminated name, then subnet mask and
            // gateway. The count comes from Version, unlike UnPackMyIp, which uses the
            // device-reported firmware version.
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                Tethernet_define eth_def = new Tethernet_define();
                eth_def.nb_name_lan = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(16).TakeWhile(x => x != 0).ToArray());
                eth_def.SubnetMask = new IpAddress2(_reader.ReadBytes(4));
                eth_def.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                _model.ethernet_define.Add(eth_def);
            }
        }

        public virtual void UnPackRoutingTable()
        {
            DebugByteReader(_reader, "UnPackRoutingTable");
            _model.Routing_Table = new List<TRouting_Table>();
            // Always 16 entries of 16 bytes each: three 4-byte addresses, one option byte and
            // three skipped bytes.
            for (int i = 0; i < 16; i++)
            {
                TRouting_Table routing_Table = new TRouting_Table();
                routing_Table.Dst_net = new IpAddress2(_reader.ReadBytes(4));
                routing_Table.net_mask = new IpAddress2(_reader.ReadBytes(4));
                routing_Table.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                // Bit 0 is interface_ and bit 1 is use. The other six bits are not decoded.
                var option = (uint) _reader.ReadByte();
                routing_Table.interface_ = Convert.ToByte((option >> 0) & 0x0001);
                routing_Table.use = Convert.ToByte((option >> 1) & 0x0001);
                var sum = _reader.ReadBytes(3);
                _model.Routing_Table.Add(routing_Table);
            }
        }

        public virtual void UnPackGlobal104()
        {
            DebugByteReader(_reader, "UnPackGlobal104");

            // Two 8-byte blocks with the same layout, the Ethernet settings first and then the
            // GPRS settings: KFactor, WindowSize, then three UInt16 timeouts.
            _model.global_104eth = new Iec104Settings2();
            _model.global_104eth.KFactor = _reader.ReadByte();
            _model.global_104eth.WindowSize = _reader.ReadByte();
            _model.global_104eth.Timeout1 = _reader.ReadUInt16();
            _model.global_104eth.Timeout2 = _reader.ReadUInt16();
            _model.global_104eth.Timeout3 = _reader.ReadUInt16();

            _model.global_104gprs = new Iec104Settings2();
            _model.global_104gprs.KFactor = _reader.ReadByte();
            _model.global_104gprs.WindowSize = _reader.ReadByte();
            _model.global_104gprs.Timeout1 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout2 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout3 = _reader.ReadUInt16();
        }

        public virtual void UnPackTuWaitRingModem()
        {
            DebugByteReader(_reader, "UnPackTuWaitRingModem");
            _model.TU_wait_ring_modem = _reader.ReadUInt32();
        }

        public virtual void UnPackEphemeralPort()
        {
            DebugByteReader(_reader, "UnPackEphemeralPort");
            // The range start is read before the range end.
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }

        #region Thead_chanel
        #region chanel_ehternet

        /// <summary>
        /// 8 bytes per channel: a 4-byte IP address, then port and channel timeout as UInt16.
        /// </summary>
        public virtual void UnPackChannelEthernet(Thead_chanel head_chanel)
        {
            head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
            head_chanel.port = _reader.ReadUInt16();
            head_chanel.timeout_chanel = _reader.ReadUInt16();
        }

        #endregion
        #region chanel_tlink_tuning
        #region tlink_tuning

        /// <summary>
        /// Writes into head_chanel.chanel_tuning, so that object must already exist.
        /// UnPackChannelTlinkTuning creates it before calling this method.
        /// </summary>
        public virtual void UnPackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            head_chanel.chanel_tuning.address_device = _reader.ReadUInt16();
            head_chanel.chanel_tuning.ASDU_address = _reader.ReadUInt16();
        }

        /// <summary>
        /// Bits 0-3 of the word each hold one 1-bit length flag. The upper 12 bits are not decoded.
        /// </summary>
        public virtual void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            var option = _reader.ReadUInt16();
            head_chanel.chanel_tuning.tuning = new Ttuning();
            head_chanel.chanel_tuning.tuning.Len_of_chanel_adress = (byte)(option & 0x0001);
            head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress = (byte)((option >> 0x0001) & 0x0001);
            head_chanel.chanel_tuning.tuning.Len_of_COT = (byte)((option >> 0x0002) & 0x0001);
            head_chanel.chanel_tuning.tuning.Len_of_element_adress = (byte)((option >> 0x0003) & 0x0001);
        }

        /// <summary>
        /// 8 bytes in all: 4 address bytes, a 2-byte tuning word and 2 skipped bytes. The device
        /// link tuning in UnPackDeviceTuning has the same first 6 bytes but no skipped pair.
        /// </summary>
        public virtual void UnPackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            head_chanel.chanel_tuning = new Tlink_tuning();
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
            var sum = _reader.ReadUInt16();
        }
        #endregion
        #endregion
        #region chanel_enj_dis

        /// <summary>
        /// Each enable-word helper gets the whole 32-bit word and uses absolute bit positions, so
        /// the helpers can run in any order. This one decodes bits 0-7, one flag per bit.
        /// </summary>
        public virtual void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = (enabledisable >> 0) & 0x0001;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 0x0001;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 0x0001;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 0x0001;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 0x0001;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 0x0001;
            head_chanel.enable.NetworkTimeSync = (enabledisable >> 6) & 0x0001;
            head_chanel.enable.InvertValue = (enabledisable >> 7) & 0x0001;
        }

        /// <summary>
        /// Bit 8 is the interface, bits 9-11 the protocol (0-7) and bits 12-15 the port (0-15).
        /// Example: 0x5300 gives select_interface 1, select_protocol (0x5300 &gt;&gt; 9) &amp; 7 =
        /// 1 and Select_port (0x5300 &gt;&gt; 12) &amp; 0xF = 5.
        /// </summary>
        public virtual void UnPackChannelEnabledisableSecondByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.select_interface = (byte)(((enabledisable >> 8) & 0x0001));
            head_chanel.enable.select_protocol = (byte)(((enabledisable >> 9) & 0x0007));
            head_chanel.enable.Select_port = (byte)(((enabledisable >> 12) & 0x000F));
        }

        /// <summary>
        /// Bits 16-23, one flag per bit.
        /// </summary>
        public virtual void UnPackChannelEnabledisableThirdByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.Disable_background_TI = (byte)(((enabledisable >> 16) & 0x0001));
            head_chanel.enable.Disable_background_TC = (byte)(((enabledisable >> 17) & 0x0001));
            head_chanel.enable.Enable_compress_tx_algoritm = (byte)(((enabledisable >> 18) & 0x0001));
            head_chanel.enable.enable_adaptive_tc_oprosa = (byte)(((enabledisable >> 19) & 0x0001));
            head_chanel.enable.Disable_background_quality = (byte)(((enabledisable >> 20) & 0x0001));
            head_chanel.enable.far_chanel_mask_AND = (byte)(((enabledisable >> 21) & 0x0001));
            head_chanel.enable.far_chanel_mask_OR = (byte)(((enabledisable >> 22) & 0x0001));
            head_chanel.enable.modbus_long_send = (byte)(((enabledisable >> 23) & 0x0001));
        }

        public virtual void UnPackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_direct_TU = (byte)(((enabledisable >> 24) & 0x0001));
        }

        public virtual void UnPackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.cut_time_from_TC_ti = (enabledisable >> 25) & 0x0001;
        }

        public virtual void UnPackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.cut_time_from_TII_ti = (enabledisable >> 26) & 0x0001;
        }

        public virtual void UnPackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, uint enabledisable)
        {
            // Bits 27-28 form a two-bit field, so the value ranges from 0 to 3. Example:
            // 0x18000000 gives 3.
            head_chanel.enable.select_adr_out_table = (enabledisable >> 27) & 0x0003;
        }

        public virtual void UnPackChannelEnabledisableArchiveTi(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.archive_TI_chanel = (enabledisable >> 29) & 0x0001;
        }

        public virtual void UnPackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.disableFastIP = (enabledisable >> 30) & 0x0001;
        }

        public virtual void UnPackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, uint enabledisable)
        {
            // Bit 31 is the top bit of the word. Example: 0x80000000 gives disable_chanel = 1 and
            // all other fields 0.
            head_chanel.enable.disable_chanel = (enabledisable >> 31) & 0x0001;
        }

        /// <summary>
        /// Covers bits 24-31: five single-bit flags plus the two-bit field at 27-28.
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
            // A fresh TEnableDisable is created before the byte helpers run, because all of them
            // write into head_chanel.enable.
            var enabledisable = _reader.ReadUInt32();
            head_chanel.enable = new TEnableDisable();
            UnPackChannelEnabledisableFirstByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableSecondByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableThirdByte(head_chanel, enabledisable);
            UnPackChannelEnabledisableFourthByte(head_chanel, enabledisable);
        }

        #endregion
        #region chanel_addressing

        /// <summary>
        /// Five UInt32 start addresses, 20 bytes, in the order TI, TC, TC polling, TU, SP.
        /// </summary>
        public virtual void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            head_chanel.start_adress_TC = _reader.ReadUInt32();
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
            head_chanel.start_adress_SP = _reader.ReadUInt32();
        }

        #endregion

        /// <summary>
        /// One channel record is 40 bytes: 8 Ethernet bytes, 8 tuning bytes, a 4-byte enable word
        /// and 20 addressing bytes. The sub-readers must keep this order.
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
            DebugByteReader(_reader, "UnPackChannels");
            _model.head_chanels = new List<Thead_chanel>();
            // A fixed 16 channels, so this section always takes 16 × 40 = 640 bytes.
            for (int i = 0; i < 16; i++)
            {
                Thead_chanel head_chanel = new Thead_chanel();
                UnPackChannel(head_chanel);
                _model.head_chanels.Add(head_chanel);
            }
        }

        #endregion

        #region xr16l788

        #region TXR16L788_config
        /// <summary>
        /// Bit 0 enables parity and bit 1 selects even parity.
        /// </summary>
        public virtual void UnPackUartMain(TXR16L788_config_option config_option, byte option)
        {
            config_option.parity_enable = (byte)((option >> 0) & 0x0001);
            config_option.even_parity = (byte)((option >> 1) & 0x0001);
        }

        public virtual void UnPackUartSynch(TXR16L788_config_option config_option, byte option)
        {
            config_option.send_synh_on_port = (byte)((option >> 2) & 0x0001);
        }

        public virtual void UnPackUartEnableSendOnSlave(TXR16L788_config_option config_option, byte option)
        {
            config_option.enable_send_on_slave = (byte)((option >> 2) & 0x0001);
        }

        /// <summary>
        /// Decodes bits 0-1 of the option byte plus bit 2 as enable_send_on_slave. Bits 3-7 are not
        /// decoded.
        /// </summary>
        public virtual void UnPackUartOption(TXR16L788_config_option config_option, byte option)
        {
            UnPackUartMain(config_option, option);
            UnPackUartEnableSendOnSlave(config_option, option);
        }
        
        public virtual void UnPackUart(TXR16L788_config config)
        {
            // 8 bytes per UART: a UInt32 baud rate, the RS-485 delay byte, the RxTRG byte, the
            // option byte and one skipped byte.
            config.baudrate = _reader.ReadUInt32();
            config.RS485_delay = _reader.ReadByte();
            config.RxTRG = _reader.ReadByte();
            var option = _reader.ReadByte();
            config.option = new TXR16L788_config_option();
            UnPackUartOption(config.option, option);
            var sum = _reader.ReadBytes(1);
        }

        public virtual void UnPackUarts()
        {
            DebugByteReader(_reader, "UnPackUarts");
            _model.uart_roms = new List<TXR16L788_config>();

            // The record count comes from port_number(Version).
            for (int i = 0; i < Encs3mEXConstants.port_number(Version); i++)
            {
                TXR16L788_config uart_rom = new TXR16L788_config();
                UnPackUart(uart_rom);
                _model.uart_roms.Add(uart_rom);
            }
        }

        #endregion

        #endregion

        #region TPORT_udp
        public virtual void UnPackUdpPortMac(TPORT_udp udp)
        {
            udp.MAC_broadcast = new MAC_adr(_reader.ReadBytes(6));
        }
        public virtual void UnPackUdpPortVlan(TPORT_udp udp)
        {
            udp.VLAN = _reader.ReadUInt16();
        }
        public virtual void UnPackUdpPortIp(TPORT_udp udp)
        {
            udp.IP_broadcast = new IpAddress2(_reader.ReadBytes(4));
        }
        public virtual void UnPackUdpPortPortOpros(TPORT_udp udp)
        {
            udp.udp_remote_port_opros = _reader.ReadUInt16();
            udp.udp_local_port_opros = _reader.ReadUInt16();
        }
        public virtual void UnPackUdpPortUseVlan(TPORT_udp udp, byte enable)
        {
            udp.use_vlan = (byte)((enable >> 0) & 0x0001);
        }
        public virtual void UnPackUdpPortSynh(TPORT_udp udp, byte enable)
        {
            udp.send_synh_on_port = (byte)((enable >> 1) & 0x0001);
        }
        public virtual void UnPackUdpPortEnable(TPORT_udp udp)
        {
            // Only bit 0, use_vlan, is decoded from this byte.
            byte enable = _reader.ReadByte();
            UnPackUdpPortUseVlan(udp, enable);
        }
        public virtual void UnPackUdpPortTuning(TPORT_udp udp)
        {
            var option = _reader.ReadUInt16();
            udp.tuning = new Ttuning();
            udp.tuning.Len_of_chanel_adress = (byte)(option & 0x0001);
            udp.tuning.Len_of_ASDU_adress = (byte)((option >> 0x0001) & 0x0001);
            udp.tuning.Len_of_COT = (byte)((option >> 0x0002) & 0x0001);
            udp.tuning.Len_of_element_adress = (byte)((option >> 0x0003) & 0x0001);
        }

        /// <summary>
        /// 10 bytes per UDP record: VLAN (2), remote and local polling ports (2 + 2), the enable
        /// byte, one skipped byte, then the 2-byte tuning word.
        /// </summary>
        public virtual void UnPackUdpPort(TPORT_udp udp)
        {
            UnPackUdpPortVlan(udp);
            UnPackUdpPortPortOpros(udp);
            UnPackUdpPortEnable(udp);
            var sum = _reader.ReadBytes(1);
            UnPackUdpPortTuning(udp);
        }

        public virtual void UnPackUdp()
        {
            DebugByteReader(_reader, "UnPackUdp");
            _model.Port_udp = new List<TPORT_udp>();
            // One UDP record per Ethernet interface, counted with Num_Ethernet(Version).
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                TPORT_udp udp = new TPORT_udp();
                UnPackUdpPort(udp);
                _model.Port_udp.Add(udp);
            }
        }

        #endregion

        public virtual void UnPackCommonAskTime()
        {
            DebugByteReader(_reader, "UnPackCommonAskTime");
            _model.common_ask_time = _reader.ReadUInt16();
        }

        #region Theading_device
        #region Port

        public virtual void UnPackDevicePortPort(Theading_device heading_device, byte value)
        {
            // Bits 0-4 hold the port number (0-31) and bits 5-7 the timeout (0-7). Example: 0xA3
            // gives port 3 and timeout_after_receive 5.
            heading_device.port.port = (byte)((value & 0x1F));
        }

        public virtual void UnPackDevicePortTimeoutAfterReceive(Theading_device heading_device, byte value)
        {
            heading_device.port.timeout_after_receive = (byte)((value >> 5) & 0x07);
        }

        public virtual void UnPackDevicePortFirstByte(Theading_device heading_device)
        {
            var value = _reader.ReadByte();
            // heading_device.port is created here, so this byte must be read before the second and
            // third port bytes, whose helpers write into it.
            heading_device.port = new TDevice();
            UnPackDevicePortPort(heading_device, value);
            UnPackDevicePortTimeoutAfterReceive(heading_device, value);
        }

        public virtual void UnPackDevicePortDisableOpros(Theading_device heading_device, byte value)
        {
            heading_device.port.disable_opros = (byte)((value >> 0) & 0x0001);
        }

        public virtual void UnPackDevicePortEnable101(Theading_device heading_device, byte value)
        {
            heading_device.port.enable101 = (byte)((value >> 1) & 0x0001);
        }

        public virtual void UnPackDevicePortSynch(Theading_device heading_device, byte value)
        {
            heading_device.port.disable_synh = (byte)((value >> 2) & 0x0001);
        }

        public virtual void UnPackDevicePortFar(Theading_device heading_device, byte value)
        {
            heading_device.port.far_device_mask_OR = (byte)((value >> 3) & 0x0001);
        }

        public virtual void UnPackDevicePortDisTsOprosa(Theading_device heading_device, byte value)
        {
            heading_device.port.TC_opr_disable = (byte)((value >> 4) & 0x0001);
        }

        public virtual void UnPackDevicePortIgnorVLAN(Theading_device heading_device, byte value)
        {
            heading_device.port.ignorVLAN = (byte)((value >> 5) & 0x0001);
        }

        public virtual void UnPackDevicePortUseSrcAddr(Theading_device heading_device, byte value)
        {
            heading_device.port.useSrcAddr = (byte)((value >> 6) & 0x0001);
        }

        public virtual void UnPackDevicePortEnableTestMode(Theading_device heading_device, byte value)
        {
            heading_device.port.enableTestMode = (byte)((value >> 7) & 0x0001);
        }

        /// <summary>
        /// Bits 5-7 of the second port byte are also copied into GooseSubscriber, which is created
        /// on first use. Values set earlier on an existing subscriber are kept.
        /// </summary>
        public virtual void UnPackDevicePortGooseSubscriberSettings(Theading_device heading_device, byte value)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ignorVLAN = (byte)((value >> 5) & 0x0001);
            heading_device.GooseSubscriber.useSrcAddr = (byte)((value >> 6) & 0x0001);
            heading_device.GooseSubscriber.enableTestMode = (byte)((value >> 7) & 0x0001);
        }

        public virtual void UnPackDevicePortSecondByte(Theading_device heading_device)
        {
            var value = _reader.ReadByte();
            UnPackDevicePortDisableOpros(heading_device, value);
            UnPackDevicePortEnable101(heading_device, value);
            UnPackDevicePortSynch(heading_device, value);
            UnPackDevicePortFar(heading_device, value);
            UnPackDevicePortDisTsOprosa(heading_device, value);
            UnPackDevicePortIgnorVLAN(heading_device, value);
            UnPackDevicePortUseSrcAddr(heading_device, value);
            UnPackDevicePortEnableTestMode(heading_device, value);
            UnPackDevicePortGooseSubscriberSettings(heading_device, value);
        }

        /// <summary>
        /// Bits 0-1 of the third port byte go to GooseSubscriber, which is created if it is
        /// missing.
        /// </summary>
        public virtual void UnPackDevicePortGooseSubscriber(Theading_device heading_device, byte value)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.checkTime = (byte)((value >> 0) & 0x0001);
            heading_device.GooseSubscriber.checkTest = (byte)((value >> 1) & 0x0001);
        }

        public virtual void UnPackDevicePortCommand100(Theading_device heading_device, byte value)
        {
            heading_device.port.enable100_gr1 = (byte)((value >> 2) & 0x0001);
            // Bit 2 is enable100_gr1 and bits 3-6 form the 4-bit nomer100_gr (0-15). Bit 7 is not
            // decoded.
            heading_device.port.nomer100_gr = (byte)((value >> 3) & 0x000F);
        }

        public virtual void UnPackDevicePortThirdByte(Theading_device heading_device)
        {
            var value = _reader.ReadByte();
            UnPackDevicePortGooseSubscriber(heading_device, value);
            UnPackDevicePortCommand100(heading_device, value);
        }

        /// <summary>
        /// The port block is three bytes read in a fixed order. The first byte creates the TDevice
        /// that the other two update.
        /// </summary>
        public virtual void UnPackDevicePort(Theading_device heading_device)
        {
            UnPackDevicePortFirstByte(heading_device);
            UnPackDevicePortSecondByte(heading_device);
            UnPackDevicePortThirdByte(heading_device);
        }

        #endregion

        public virtual void UnPackDeviceType(Theading_device heading_device)
        {
            // The device type byte selects the layout of later fields: type 16 and type 21 reuse
            // some 2-byte slots for other data.
            heading_device.type_device = _reader.ReadByte();
        }

        #region TtkSettings

        public virtual void UnPackDeviceTuningAddress(Theading_device heading_device)
        {
            heading_device.link_tuning.address_device = _reader.ReadUInt16();
            heading_device.link_tuning.ASDU_address = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceTuningLen(Theading_device heading_device)
        {
            var option = _reader.ReadUInt16();
            heading_device.link_tuning.tuning = new Ttuning();
            heading_device.link_tuning.tuning.Len_of_chanel_adress = (byte)(option & 0x0001);
            heading_device.link_tuning.tuning.Len_of_ASDU_adress = (byte)((option >> 0x0001) & 0x0001);
            heading_device.link_tuning.tuning.Len_of_COT = (byte)((option >> 0x0002) & 0x0001);
            heading_device.link_tuning.tuning.Len_of_element_adress = (byte)((option >> 0x0003) & 0x0001);
        }

        /// <summary>
        /// 6 bytes: address device and ASDU address, then the 2-byte length-flag word, with no
        /// skipped bytes after it.
        /// </summary>
        public virtual void UnPackDeviceTuning(Theading_device heading_device)
        {
            heading_device.link_tuning = new Tlink_tuning();
            UnPackDeviceTuningAddress(heading_device);
            UnPackDeviceTuningLen(heading_device);
        }

        #endregion

        /// <summary>
        /// Relies on type_device already being set by UnPackDeviceType. Type 16 reads a 6-byte
        /// destination address (Addr, VLAN, APPID) in place of the 6-byte link tuning, so both
        /// branches consume the same number of bytes and later fields stay aligned.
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

        public virtual void UnPackDeviceNameDevice(Theading_device heading_device)
        {
            heading_device.name_device = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTsStartAddress(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTsOprosaStartAddress(Theading_device heading_device)
        {
            heading_device.TCoprosa_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTiStartAddress(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersTuStartAddress(Theading_device heading_device)
        {
            heading_device.TU_start_adr = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTs(Theading_device heading_device)
        {
            heading_device.num_TC = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTsOprosa(Theading_device heading_device)
        {
            heading_device.num_TCoprosa = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTi(Theading_device heading_device)
        {
            heading_device.num_TI = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceParametersNumTu(Theading_device heading_device)
        {
            heading_device.num_TU = _reader.ReadUInt16();
        }

        #region TGooseSubscriber

        /// <summary>
        /// Creates the subscriber and its DstAddress only if they are missing, so flags stored
        /// earlier from the port bytes are kept.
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

        public virtual void UnPackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ExternalDI_HeapIndex = _reader.ReadUInt16();
        }

        public virtual void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ConfRev = _reader.ReadUInt32();
        }

        public virtual void UnPackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.GooseSubscriberSetting_HeapIndex = _reader.ReadUInt16();
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr(_reader.ReadBytes(6));
        }

        public virtual void UnPackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null)
            {
                heading_device.GooseSubscriber = new TGooseSubscriber();
            }
            heading_device.GooseSubscriber.ExternalAI_HeapIndex = _reader.ReadUInt16();
        }

        #endregion

        /// <summary>
        /// Always 7 UInt16 fields (14 bytes), whatever the type. For type 16 the TS and TI start
        /// slots hold the external DI and AI heap indexes. For type 21 they still fill TC_start_adr
        /// and TI_start_adr, but the IEC 103 settings objects are created as well. The TS polling
        /// start and the four counts are read the same way for every type.
        /// </summary>
        public virtual void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberExternalDI(heading_device);
            }
            else if (heading_device.type_device == 21)
            {
                UnPackDeviceIec103AsduTs(heading_device);
            }
            else
            {
                UnPackDeviceParametersTsStartAddress(heading_device);
            }
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberExternalAI(heading_device);
            }
            else if (heading_device.type_device == 21)
            {
                UnPackDeviceIec103AsduTi(heading_device);
            }
            else
            {
                UnPackDeviceParametersTiStartAddress(heading_device);
            }
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        #region iec103

        /// <summary>
        /// Makes sure Iec103Device and its ASDU TS settings exist. The word itself is stored in
        /// TC_start_adr, the same field the default branch fills.
        /// </summary>
        public virtual void UnPackDeviceIec103AsduTs(Theading_device device)
        {
            if (device.Iec103Device == null)
            {
                device.Iec103Device = new TIec103Device();
            }
            if (device.Iec103Device.asduTsSettings == null)
            {
                device.Iec103Device.asduTsSettings = new TASDU_103TC();
            }

            device.TC_start_adr = _reader.ReadUInt16();
        }
        
        /// <summary>
        /// Same as the TS variant: creates the IEC 103 device and ASDU TI settings if absent, then
        /// stores the word in TI_start_adr.
        /// </summary>
        public virtual void UnPackDeviceIec103AsduTi(Theading_device device)
        {
            if (device.Iec103Device == null)
            {
                device.Iec103Device = new TIec103Device();
            }
            if (device.Iec103Device.asduTiSettings == null)
            {
                device.Iec103Device.asduTiSettings = new TASDU_103TI();
            }

            device.TI_start_adr = _reader.ReadUInt16();
        }
        #endregion iec103

        #endregion Theading_device
        #endregion

        #endregion
    }
}
