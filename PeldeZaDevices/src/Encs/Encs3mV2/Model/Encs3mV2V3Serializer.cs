/*
 * Reads and writes the third version of a device configuration image. Fields go between a byte
 * stream (`_reader` when reading, `_bytes` when writing) and the shared `_model`.
 * `DeserializeList` and `SerializeList` run matching unpack and pack steps in one fixed order, and
 * that order is the byte layout of the image. Each step consumes or appends a fixed-size block,
 * padding absent list entries with zeros, so every later field stays at its offset. The class
 * inherits the remaining steps and bit helpers from the previous version's serializer and
 * overrides only the blocks whose layout differs. Reading must fill the device headers before the
 * AVR block, because `UnPackAvrTs` reads `_model.heading_devices`.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public class Encs3mV2V3Serializer : Encs3mV2V2Serializer
    {
        /// <summary>
        /// Selects version 3 for the shared base-class logic.
        /// </summary>
        protected override Encs3mV2Version Version => Encs3mV2Version.V03;
        #region Deserialize

        /// <summary>
        /// The call order is the field order in the stream and must match `SerializeList` step for
        /// step; reordering or dropping a call shifts every later field. `UnPackDevices` must stay
        /// ahead of `UnPackAvr`, because the AVR local-address adjustment reads the device headers
        /// it fills.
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
        }


        #region globals

        

        /// <summary>
        /// One 32-bit word holds eight flags in bits 0 to 7, each taken as 0 or 1. For example,
        /// 0x00000091 gives select_GPS_104 = 1, IP_ENABLE_DHCP2 = 1 and MAIN = 1, with all others
        /// 0. The upper 24 bits are ignored.
        /// </summary>
        public override void UnPackGlobalEnableDisable()
        {
            var enable_disable = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = Convert.ToByte(enable_disable & 0x00000001);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((enable_disable & 0x00000002) >> 1);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((enable_disable & 0x00000004) >> 2);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((enable_disable & 0x00000008) >> 3);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((enable_disable & 0x00000010) >> 4);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((enable_disable & 0x00000020) >> 5);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((enable_disable & 0x00000040) >> 6);
            _model.EnableDisable.MAIN = Convert.ToByte((enable_disable & 0x00000080) >> 7);
        }

        /// <summary>
        /// Layout: 2 skipped bytes, then two entries, each a zero-terminated name field followed by
        /// a 4-byte subnet mask and a 4-byte gateway.
        /// </summary>
        public virtual void UnPackEthernetDefine()
        {
            _reader.ReadBytes(2);
            _model.ethernet_define = new List<Tethernet_define>();
            for (var i = 0; i < 2; i++)
            {
                var ethernetDefine = new Tethernet_define();
                ethernetDefine.nb_name_lan = Encoding
                    .GetEncoding(1251)
                    .GetString(_reader.ReadBytes(Encs3mV2Constants.nb_name_lan_maxLength).TakeWhile(x => x != 0).ToArray());
                ethernetDefine.SubnetMask = new IpAddress2(_reader.ReadBytes(4));
                ethernetDefine.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                _model.ethernet_define.Add(ethernetDefine);
            }

        }

        /// <summary>
        /// Always reads exactly 16 entries of 16 bytes each: destination, mask and gateway
        /// addresses (4 bytes each), one flag byte, and 3 padding bytes.
        /// </summary>
        public virtual void UnPackRoutingTable()
        {
            _model.Routing_Table = new List<TRouting_Table>();
            for (var i = 0; i < 16; i++)
            {
                var routingTable = new TRouting_Table();
                routingTable.Dst_net = new IpAddress2(_reader.ReadBytes(4));
                routingTable.net_mask = new IpAddress2(_reader.ReadBytes(4));
                routingTable.GatewayIP = new IpAddress2(_reader.ReadBytes(4));
                var @byte = _reader.ReadByte();
                // In the flag byte, bit 0 is interface_ and bit 1 is use; the other bits are
                // dropped.
                routingTable.interface_ = Convert.ToByte(@byte & 0x01);
                routingTable.use = Convert.ToByte((@byte & 0x02) >> 1);
                // Skips the 3 padding bytes that complete the 16-byte entry.
                _reader.ReadBytes(3);
                _model.Routing_Table.Add(routingTable);
            }

        }
        /// <summary>
        /// Two 8-byte blocks, Ethernet first and then GPRS, each holding k, w and three 16-bit
        /// timeouts in that order.
        /// </summary>
        public override void UnPackGlobal104()
        {
            _model.global_104eth = new Iec104GlobalSettings();
            _model.global_104eth.k = _reader.ReadByte();
            _model.global_104eth.w = _reader.ReadByte();
            _model.global_104eth.Timeout1 = _reader.ReadUInt16();
            _model.global_104eth.Timeout2 = _reader.ReadUInt16();
            _model.global_104eth.Timeout3 = _reader.ReadUInt16();

            _model.global_104gprs = new Iec104GlobalSettings();
            _model.global_104gprs.k = _reader.ReadByte();
            _model.global_104gprs.w = _reader.ReadByte();
            _model.global_104gprs.Timeout1 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout2 = _reader.ReadUInt16();
            _model.global_104gprs.Timeout3 = _reader.ReadUInt16();
        }

        /// <summary>
        /// Reads two 24-byte NTP entries: a 4-byte flag word, a multicast IP, a 6-byte MAC, a
        /// 2-byte request time, a server IP, a 2-byte port, and 2 padding bytes.
        /// </summary>
        public override void UnPackNtp()
        {
            _model.NTPs_adj = new List<TNTP_adj>();
            for (var i = 0; i < 2; i++)
            {
                var ntpAdj = new TNTP_adj();
                ntpAdj.NTPEnableDisable = new TNTPEnableDisable();
                // Bits 0 to 3 are individual flags and bits 8 to 15 hold a signed UTC offset.
                ulong enabledisable = _reader.ReadUInt32();
                ntpAdj.NTPEnableDisable.Send_time_request = (byte)(enabledisable & 0x01);
                ntpAdj.NTPEnableDisable.Receive_multicast_NTP_time = (byte)((enabledisable >> 1) & 0x01);
                ntpAdj.NTPEnableDisable.eth1 = (byte)((enabledisable >> 2) & 0x01);
                ntpAdj.NTPEnableDisable.Overwrite_default_NTP_port = (byte)((enabledisable >> 3) & 0x01);
                // The offset byte is reinterpreted as signed. For example, a word of 0x0000FD00
                // yields 0xFD, which becomes -3.
                ntpAdj.NTPEnableDisable.shift_from_UTC = (sbyte)((enabledisable >> 8) & 0xFF);
                ntpAdj.NTP_multicast = new IpAddress2(_reader.ReadBytes(4));
                ntpAdj.MAC_multicast = new MAC_adr(_reader.ReadBytes(6));
                ntpAdj.time_to_send_time_request = _reader.ReadUInt16();
                ntpAdj.NTP_server = new IpAddress2(_reader.ReadBytes(4));
                ntpAdj.Overwrite_NTP_port = _reader.ReadUInt16();
                _reader.ReadBytes(2);
                _model.NTPs_adj.Add(ntpAdj);
            }
        }

        #endregion

        /// <summary>
        /// The Ethernet channel part is an IP address followed by two 16-bit values, port then
        /// timeout.
        /// </summary>
        public override void UnPackChannelEthernet(Thead_chanel head_chanel)
        {
            head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
            head_chanel.port = _reader.ReadUInt16();
            head_chanel.timeout_chanel = _reader.ReadUInt16();
        }

        public override void UnPackChannelTlinkTuning(Thead_chanel head_chanel)

        {
            // The tuning object is created before the address and tuning helpers run, because they
            // fill fields on it.
            head_chanel.chanel_tuning = new Tlink_tuning();
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
            // Skips the 2 trailing bytes that `PackChannelTlinkTuning` writes as zeros.
            _reader.ReadUInt16();
        }



        /// <summary>
        /// Decodes bits 8 to 15 of the channel flag word. select_protocol is 2 bits wide (9 and 10)
        /// and Select_port is 4 bits wide (12 to 15). For example, 0x5D00 gives interface 1,
        /// protocol 2, disabled 1 and port 5.
        /// </summary>
        public override void UnPackChannelEnabledisableSecondByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.select_interface = (byte)((enabledisable >> 8) & 0x01);
            head_chanel.enable.select_protocol = (byte)((enabledisable >> 9) & 0x03);
            head_chanel.enable.disable_chanel = (byte)((enabledisable >> 11) & 0x01);
            head_chanel.enable.Select_port = (byte)((enabledisable >> 12) & 0x0F);
        }

        /// <summary>
        /// Decodes bits 16 to 23 as eight single-bit flags, in the same order
        /// `PackChannelEnabledisableThirdByte` sets them.
        /// </summary>
        public override void UnPackChannelEnabledisableThirdByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.Disable_background_TI = (byte)((enabledisable >> 16) & 0x01);
            head_chanel.enable.Disable_background_TC = (byte)((enabledisable >> 17) & 0x01);
            head_chanel.enable.Enable_compress_tx_algoritm = (byte)((enabledisable >> 18) & 0x01);
            head_chanel.enable.enable_adaptive_tc_oprosa = (byte)((enabledisable >> 19) & 0x01);
            head_chanel.enable.Disable_background_quality = (byte)((enabledisable >> 20) & 0x01);
            head_chanel.enable.far_chanel_mask_AND = (byte)((enabledisable >> 21) & 0x01);
            head_chanel.enable.far_chanel_mask_OR = (byte)((enabledisable >> 22) & 0x01);
            head_chanel.enable.modbus_long_send = (byte)((enabledisable >> 23) & 0x01);
        }

        /// <summary>
        /// Split out as its own virtual method so a derived version can change how bit 24 is read
        /// without replacing the whole fourth-byte decode.
        /// </summary>
        public virtual void UnPackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_direct_TU = (byte)((enabledisable >> 24) & 0x01);
        }

        /// <summary>
        /// In this version, only bit 24 is decoded from the top byte.
        /// </summary>
        public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
        {
            UnPackChannelEnabledisableEnableDirectTU(head_chanel, enabledisable);
        }

        /// <summary>
        /// Bit 3 of the device port byte.
        /// </summary>
        public virtual void UnPackDevicePortFar(Theading_device heading_device, byte value)
        {
            heading_device.port.far_device_mask_OR = (byte)((value >> 3) & 0x01);
        }

        /// <summary>
        /// Bit 4 of the device port byte.
        /// </summary>
        public virtual void UnPackDevicePortDisTsOprosa(Theading_device heading_device, byte value)
        {
            heading_device.port.TC_opr_disable = (byte)((value >> 4) & 0x01);
        }

        /// <summary>
        /// One byte is read once and handed to each bit decoder. The base-class helpers take their
        /// bits from the same value, and the two added here take bits 3 and 4.
        /// </summary>
        public override void UnPackDevicePortSecondByte(Theading_device heading_device)
        {
            var devicePort = _reader.ReadByte();
            UnPackDevicePortDisableOpros(heading_device, devicePort);
            UnPackDevicePortEnable101(heading_device, devicePort);
            UnPackDevicePortSynch(heading_device, devicePort);
            UnPackDevicePortFar(heading_device, devicePort);
            UnPackDevicePortDisTsOprosa(heading_device, devicePort);
        }

        /// <summary>
        /// Reads a 4-byte TS entry: a local device address byte, a TC number byte, and a 16-bit
        /// word with xor, And, Or and use in bits 0 to 3.
        /// </summary>
        public virtual AvrTcSettings UnPackAvrTs()
        {
            var ts = new AvrTcSettings();
            var deviceCount = _reader.ReadByte();
            ts.lokal_adr_device = deviceCount;
            for (var i = 0; i < deviceCount; i++)
            {
                // If the model holds fewer device headers than the stored value, the address
                // cannot be mapped and is set to 0.
                if (_model.heading_devices.Count < deviceCount)
                {
                    ts.lokal_adr_device = 0;
                    break;
                }

                // Each header before the stored position that is either unnamed (0) or named with
                // its own 1-based position leaves the value unchanged. For example, a stored 3
                // with names [1, 0, 5] stays 3 through the first two and drops to 2 at the third,
                // since 5 ≠ 3.
                if (_model.heading_devices[i].name_device == 0 || _model.heading_devices[i].name_device == i + 1)
                {
                    continue;
                }

                // The adjusted value is what ends up in lokal_adr_device. PackAvrTs reverses it.
                ts.lokal_adr_device--;
            }

            ts.lokal_TC_of_device = _reader.ReadByte();
            var words = _reader.ReadUInt16();
            ts.xor = (byte)(words & 0x01);
            ts.And = (byte)((words & 0x02) >> 1);
            ts.Or = (byte)((words & 0x04) >> 2);
            ts.use = (byte)((words & 0x08) >> 3);
            return ts;
        }

        /// <summary>
        /// Reads a 6-byte TU entry: a 16-bit output address, a bit byte, 1 padding byte, and a
        /// 16-bit timeout.
        /// </summary>
        public virtual AvrTuSettings UnPackAvrTu()
        {
            var tu = new AvrTuSettings();
            tu.TU_out_adr = _reader.ReadUInt16();
            var words = _reader.ReadByte();
            // Bit layout: command in bit 0, Dsc in bits 1–2 and Qu in bits 3–7. For example, 0x0D
            // gives command 1, Dsc 2 and Qu 1.
            tu.command = (byte)(words & 0x01);
            tu.Dsc = (byte)((words & 0x06) >> 1);
            tu.Qu = (byte)((words & 0xF8) >> 3);
            _reader.ReadBytes(1);
            tu.timeout = _reader.ReadUInt16();
            return tu;
        }

        /// <summary>
        /// The group mask comes first, then five TS entries and five TU entries in a fixed order
        /// that `PackAvr` repeats exactly.
        /// </summary>
        public virtual void UnPackAvr()
        {
            _model.AVR_adj = new TAVR();
            _model.AVR_adj.mask = new List<byte>();
            UnPackGroupMask(_model.AVR_adj.mask);
            _model.AVR_adj.TC_svn = UnPackAvrTs();
            _model.AVR_adj.TC_shvn_a = UnPackAvrTs();
            _model.AVR_adj.TC_shvn_b = UnPackAvrTs();
            _model.AVR_adj.TC_avr_not_ready = UnPackAvrTs();
            _model.AVR_adj.TC_oc = UnPackAvrTs();
            _model.AVR_adj.TU_svn_otkl = UnPackAvrTu();
            _model.AVR_adj.TU_shvn_a_vkl = UnPackAvrTu();
            _model.AVR_adj.TU_shvn_b_vkl = UnPackAvrTu();
            _model.AVR_adj.TU_oc_vkl = UnPackAvrTu();
            _model.AVR_adj.TU_oc_otkl = UnPackAvrTu();
        }

        #endregion
        #region Serialize

        /// <summary>
        /// Mirrors `DeserializeList`: each pack step appends its block to `_bytes` in the same
        /// order that the matching unpack step reads it.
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
        }

        /// <summary>
        /// Builds the 32-bit flag word by adding each flag at its bit position, bits 0 to 7, and
        /// writes it with `BitConverter`, which uses the machine's byte order. Flags are expected
        /// to be 0 or 1.
        /// </summary>
        public override void PackGlobalEnableDisable()
        {
            UInt32 enabledisable = 0;
            enabledisable = enabledisable + Convert.ToByte(_model.EnableDisable.select_GPS_104);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1)) << 1);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1)) << 2);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1)) << 3);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2)) << 4);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2)) << 5);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2)) << 6);
            enabledisable = enabledisable + (((uint)Convert.ToByte(_model.EnableDisable.MAIN)) << 7);
            _bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }

        /// <summary>
        /// Writes 2 zero bytes, then always two 24-byte entries. A missing list entry becomes 24
        /// zero bytes, so the block size does not depend on the list length.
        /// </summary>
        public virtual void PackEthernetDefine()
        {
            _bytes.AddRangeMask(2, 0);
            for (int i = 0; i < 2; i++)
            {
                if (_model.ethernet_define.Count > i)
                {
                    // The name is encoded in code page 1251, a single-byte code page, so the
                    // character count equals the byte count. Only the first 16 bytes are kept.
                    _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.ethernet_define[i].nb_name_lan).Take(16)
                        .ToArray());
                    if (_model.ethernet_define[i].nb_name_lan.Length < 16)
                    {
                        // A name shorter than 16 characters is zero-padded to 16, so each entry
                        // stays 24 bytes. For example, a 5-character name gets 11 zeros.
                        _bytes.AddRangeMask(16 - _model.ethernet_define[i].nb_name_lan.Length, 0);
                    }
                    _bytes.AddRange(_model.ethernet_define[i].SubnetMask.GetBytes());
                    _bytes.AddRange(_model.ethernet_define[i].GatewayIP.GetBytes());
                }
                else
                {
                    _bytes.AddRangeMask(24, 0);
                }

            }
        }

        /// <summary>
        /// Always writes 16 entries of 16 bytes each. Missing entries become 16 zero bytes, so the
        /// table keeps the size `UnPackRoutingTable` expects.
        /// </summary>
        public virtual void PackRoutingTable()
        {
            for (int i = 0; i < 16; i++)
            {
                if (_model.Routing_Table.Count > i)
                {
                    var routingTable = _model.Routing_Table[i];
                    _bytes.AddRange(_model.Routing_Table[i].Dst_net.GetBytes());
                    _bytes.AddRange(_model.Routing_Table[i].net_mask.GetBytes());
                    _bytes.AddRange(_model.Routing_Table[i].GatewayIP.GetBytes());
                    byte routingtable_last_byte = 0;
                    routingtable_last_byte = (byte)(routingtable_last_byte + Convert.ToByte(routingTable.interface_));
                    // use goes to bit 1 and interface_ to bit 0. This is the inverse of the masks
                    // in `UnPackRoutingTable`.
                    routingtable_last_byte = (byte)(routingtable_last_byte + (byte)(Convert.ToByte(routingTable.use) << 1));
                    _bytes.Add(routingtable_last_byte);
                    _bytes.AddRangeMask(3, 0);
                }
                else
                {
                    _bytes.AddRangeMask(16, 0);
                }

            }

        }
        /// <summary>
        /// Writes the Ethernet block and then the GPRS block, each as k, w and three 16-bit
        /// timeouts: 8 bytes per block.
        /// </summary>
        public override void PackGlobal104()
        {
            _bytes.Add(_model.global_104eth.k);
            _bytes.Add(_model.global_104eth.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout3));
            _bytes.Add(_model.global_104gprs.k);
            _bytes.Add(_model.global_104gprs.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout3));
        }


        /// <summary>
        /// Flags go to bits 0 to 3. The signed UTC offset is cast to byte first, so -3 becomes 0xFD
        /// and is shifted to 0x0000FD00, which `UnPackNtp` turns back into -3.
        /// </summary>
        public override void PackNtpEnableDisable(TNTP_adj NTP_adj)
        {
            uint enabledisable = 0;
            enabledisable = enabledisable + Convert.ToByte(NTP_adj.NTPEnableDisable.Send_time_request);
            enabledisable = enabledisable + ((uint)Convert.ToByte(NTP_adj.NTPEnableDisable.Receive_multicast_NTP_time) << 1);
            enabledisable = enabledisable + ((uint)Convert.ToByte(NTP_adj.NTPEnableDisable.eth1) << 2);
            enabledisable = enabledisable + ((uint)Convert.ToByte(NTP_adj.NTPEnableDisable.Overwrite_default_NTP_port) << 3);
            enabledisable = enabledisable + ((uint)Convert.ToByte((byte)NTP_adj.NTPEnableDisable.shift_from_UTC) << 8);
            _bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }
        /// <summary>
        /// Always writes two 24-byte entries. A missing entry is all zeros, which keeps the layout
        /// that `UnPackNtp` reads.
        /// </summary>
        public override void PackNtp()
        {
            for (int i = 0; i < 2; i++)
            {
                if (_model.NTPs_adj.Count > i)
                {
                    var NTP_adj = _model.NTPs_adj[i];
                    PackNtpEnableDisable(NTP_adj);
                    _bytes.AddRange(NTP_adj.NTP_multicast.GetBytes());
                    _bytes.AddRange(NTP_adj.MAC_multicast.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(NTP_adj.time_to_send_time_request));
                    _bytes.AddRange(NTP_adj.NTP_server.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(NTP_adj.Overwrite_NTP_port));
                    // The 2 padding bytes complete the 24-byte entry.
                    _bytes.AddRangeMask(2, 0);
                }
                else
                {
                    _bytes.AddRangeMask(24, 0);
                }
            }
        }
        /// <summary>
        /// In this version, the UART alignment filler is a single zero byte.
        /// </summary>
        public override void PackUartAllignment()
        {
            _bytes.AddRangeMask(1,0);
        }
        public override void PackChannelEthernet(Thead_chanel head_chanel)
        {
            _bytes.AddRange(head_chanel.IP.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.port));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.timeout_chanel));
        }

        /// <summary>
        /// The 2 zero bytes after the address and tuning parts match the 2 bytes that
        /// `UnPackChannelTlinkTuning` skips.
        /// </summary>
        public override void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            PackChannelTlinkTuningAddress(head_chanel);
            PackChannelTlinkTuningTuning(head_chanel);

            _bytes.AddRangeMask(2, 0);
        }

        /// <summary>
        /// Each field is masked to its width before shifting, so an out-of-range value cannot spill
        /// into a neighbouring field. For example, a Select_port of 0x15 is written as 5.
        /// </summary>
        public override UInt32 PackChannelEnabledisableSecondByte(Thead_chanel head_chanel)
        {
            UInt32 enabledisable = 0;
            enabledisable = enabledisable + (uint)((head_chanel.enable.select_interface & 0x01) << 8);
            enabledisable = enabledisable + (uint)((head_chanel.enable.select_protocol & 0x03) << 9);
            // Any nonzero disable_chanel sets bit 11 (0x800).
            if (Convert.ToBoolean(head_chanel.enable.disable_chanel))
            {
                enabledisable = enabledisable + 0x800;
            }

            enabledisable = enabledisable + (uint)((head_chanel.enable.Select_port & 0x0F) << 12);
            return enabledisable;
        }

        /// <summary>
        /// Any nonzero flag sets its bit, bits 16 to 23, in the same order that
        /// `UnPackChannelEnabledisableThirdByte` reads them.
        /// </summary>
        public override UInt32 PackChannelEnabledisableThirdByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TI))
            {
                enabledisable = enabledisable + 0x00010000;
            }

            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TC))
            {
                enabledisable = enabledisable + 0x00020000;
            }

            if (Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm))
            {
                enabledisable = enabledisable + 0x00040000;
            }

            if (Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa))
            {
                enabledisable = enabledisable + 0x00080000;
            }

            if (Convert.ToBoolean(head_chanel.enable.Disable_background_quality))
            {
                enabledisable = enabledisable + 0x00100000;
            }

            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND))
            {
                enabledisable = enabledisable + 0x00200000;
            }

            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR))
            {
                enabledisable = enabledisable + 0x00400000;
            }

            if (Convert.ToBoolean(head_chanel.enable.modbus_long_send))
            {
                enabledisable = enabledisable + 0x00800000;
            }
            return enabledisable;
        }

        /// <summary>
        /// The word is passed by ref so that this step, or an override, adds its bit to a value
        /// other steps build.
        /// </summary>
        public virtual void PackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, ref UInt32 enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.enable_direct_TU))
            {
                enabledisable = enabledisable + 0x01000000;
            }
        }

        /// <summary>
        /// Starts from 0 and lets the direct-TU step set bit 24. The result is returned for the
        /// caller to combine with the other bytes' words.
        /// </summary>
        public override UInt32 PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0;
            PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
            return enabledisable;
        }

        /// <summary>
        /// Only a value of exactly 1 sets the bit; any other value leaves bit 3 clear.
        /// </summary>
        public virtual void PackDevicePortFar(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.far_device_mask_OR == 1)
            {
                value = (byte)(value + 0x08);// Far_device_mask_OR
            }
        }

        /// <summary>
        /// Only a value of exactly 1 sets bit 4.
        /// </summary>
        public virtual void PackDevicePortDisTsOprosa(Theading_device heading_device, ref byte value)
        {
            if (heading_device.port.TC_opr_disable == 1)
            {
                value = (byte)(value + 0x10);// TC_opr_disable
            }
        }

        /// <summary>
        /// The port byte starts at 0, and each helper adds its own bit to the same value before the
        /// byte is appended once. This mirrors the single read in `UnPackDevicePortSecondByte`.
        /// </summary>
        public override void PackDevicePortSecondByte(Theading_device heading_device)
        {
            byte value = 0;
            PackDevicePortDisableOpros(heading_device, ref value);
            PackDevicePortEnable101(heading_device, ref value);
            PackDevicePortSynch(heading_device, ref value);
            PackDevicePortFar(heading_device, ref value);
            PackDevicePortDisTsOprosa(heading_device, ref value);
            _bytes.Add(value);
        }

        public virtual void PackAvrTs(AvrTcSettings ts)
        {
            // The local address passes through `PackLokalAdr` before it is written.
            _bytes.Add((byte)PackLokalAdr(ts.lokal_adr_device));
            _bytes.Add(ts.lokal_TC_of_device);
            // xor, And, Or and use go to bits 0 to 3 of a 16-bit word, which is written as 2
            // bytes.
            UInt16 words = 0;
            words = (UInt16)(words + Convert.ToByte(ts.xor));
            words = (UInt16)(words + (UInt16)(Convert.ToByte(ts.And) << 1));
            words = (UInt16)(words + (UInt16)(Convert.ToByte(ts.Or) << 2));
            words = (UInt16)(words + (UInt16)(Convert.ToByte(ts.use) << 3));
            _bytes.AddRange(BitConverter.GetBytes(words));
        }

        /// <summary>
        /// Writes a 6-byte entry: address, bit byte, 1 zero padding byte, then timeout.
        /// </summary>
        public virtual void PackAvrTu(AvrTuSettings tu)
        {
            _bytes.AddRange(BitConverter.GetBytes(tu.TU_out_adr));
            byte words = 0;
            // command goes to bit 0, Dsc to bits 1–2 and Qu to bits 3–7. For example, 1, 2 and 1
            // give 1 + 4 + 8 = 0x0D.
            words = (byte)(words + Convert.ToByte(tu.command));
            words = (byte)(words + (byte)(Convert.ToByte(tu.Dsc) << 1));
            words = (byte)(words + (byte)(Convert.ToByte(tu.Qu) << 3));
            _bytes.Add(words);
            _bytes.AddRangeMask(1, 0);
            _bytes.AddRange(BitConverter.GetBytes(tu.timeout));
        }

        /// <summary>
        /// The entries must stay in this order, mask first and then five TS and five TU entries,
        /// because `UnPackAvr` reads them back by position.
        /// </summary>
        public virtual void PackAvr()
        {

            PackGroupMask(_model.AVR_adj.mask);
            PackAvrTs(_model.AVR_adj.TC_svn);
            PackAvrTs(_model.AVR_adj.TC_shvn_a);
            PackAvrTs(_model.AVR_adj.TC_shvn_b);
            PackAvrTs(_model.AVR_adj.TC_avr_not_ready);
            PackAvrTs(_model.AVR_adj.TC_oc);
            PackAvrTu(_model.AVR_adj.TU_svn_otkl);
            PackAvrTu(_model.AVR_adj.TU_shvn_a_vkl);
            PackAvrTu(_model.AVR_adj.TU_shvn_b_vkl);
            PackAvrTu(_model.AVR_adj.TU_oc_vkl);
            PackAvrTu(_model.AVR_adj.TU_oc_otkl);
        }
        #endregion




    }
}
