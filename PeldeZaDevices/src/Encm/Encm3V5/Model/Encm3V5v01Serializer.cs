using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;
using MappingValueTypeEnum = PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850.MappingValueTypeEnum;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Layout of settings version 1, which the later versions extend: the sections in the order of
    /// DeserializeList, each record field by field in the firmware's layout, then the named
    /// parts that later versions give their own byte layout (the Pack*/UnPack* hooks, written
    /// symmetrically). Devices whose settings stand in the heap keep heap addresses in their
    /// records: the heap is read first, its structures decoded after the sections, and written
    /// after the sections; the IEC 61850 part follows it on devices that support IEC 61850.
    /// </summary>
    public class Encm3V5v01Serializer : Encm3V5BinarySerializer
    {
        /// <summary>
        /// Тип логического узла в куче модели МЭК 61850 (коды LN_Type, как LogicalNodeType)
        /// </summary>
        public static class TIec61850ModelLNTypeEnum
        {
            public const byte None = 0;
            public const byte LPHD = (byte)PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850.LogicalNodeType.LPHD;
            public const byte CSWI = (byte)PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850.LogicalNodeType.CSWI;
            public const byte GGIO = (byte)PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850.LogicalNodeType.GGIO;
        }

        protected override Encm3V5Version Version => Encm3V5Version.V01;

        /// <summary>
        /// IEC 61850 comes with V07 (the parsers before it have none, and the lengths of V01-V06,
        /// 144412-170664, have no room for its part) on hardware that supports it
        /// </summary>
        protected bool HasIec61850 => Version >= Encm3V5Version.V07
            && PeldeZa.Devices.Encm.Encm3V5.ViewModel.Encm3V5Features.Iec61850_IsSupport(_model.deviceInfo.DeviceID);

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

            if (HasIec61850)
            {
                UnPackIec61850();
            }
        }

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

            if (HasIec61850)
            {
                PackIec61850();
            }
        }

        #region Sections written whole

        public virtual void PackMyIp()
        {
            // MyIP_count addresses of 4 bytes (offset 8 of the image)
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
                _bytes.AddRange(IpBytes(_model.MyIP != null && i < _model.MyIP.Count ? _model.MyIP[i] : null));
        }

        public virtual void UnPackMyIp()
        {
            _model.MyIP = new List<IpAddress2>();
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
                _model.MyIP.Add(new IpAddress2(_reader.ReadBytes(4)));
        }

        public virtual void PackGlobalEnableDisable()
        {
            // One 32-bit word, a bit per flag in the order the record declares them
            var e = _model.EnableDisable ?? new TGlobalEnableDisable();
            uint option = (uint)((e.select_GPS_104 & 1) | (e.IP_ENABLE_DHCP1 & 1) << 1 | (e.IP_ENABLE_NBNS1 & 1) << 2 | (e.IP_DEFAULT_NAME1 & 1) << 3
                | (e.select_Sim_at_power_Up & 1) << 4 | (e.ENABLE_Synh_ENLZ & 1) << 5 | (e.SELECT_TC_or_232 & 1) << 6 | ((ulong)e.enable_SimulateGPS & 1) << 7);
            _bytes.AddRange(BitConverter.GetBytes(option));
        }

        public virtual void UnPackGlobalEnableDisable()
        {
            var option = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable
            {
                select_GPS_104 = option & 1,
                IP_ENABLE_DHCP1 = (option >> 1) & 1,
                IP_ENABLE_NBNS1 = (option >> 2) & 1,
                IP_DEFAULT_NAME1 = (option >> 3) & 1,
                select_Sim_at_power_Up = (option >> 4) & 1,
                ENABLE_Synh_ENLZ = (option >> 5) & 1,
                SELECT_TC_or_232 = (option >> 6) & 1,
                enable_SimulateGPS = (byte)((option >> 7) & 1),
            };
        }

        public virtual void PackPassword()
        {
            // Length byte, 31 bytes of text, then the 16-bit byte sum of the image from the end of
            // the device head (offset 8) up to here; 2 bytes align the GPRS settings to 4.
            var text = Win1251.GetBytes(_model.password ?? string.Empty).Take(Encm3V5Constants.password_maxLength).ToArray();
            _bytes.Add((byte)text.Length);
            _bytes.AddRange(EncodingStringToArray(_model.password, Encm3V5Constants.password_maxLength, false));
            ushort sum = 0;
            for (int i = 8; i < _bytes.Count; i++) sum += _bytes[i];
            _bytes.AddRange(BitConverter.GetBytes(sum));
            _bytes.AddRange(new byte[2]);
        }

        public virtual void UnPackPassword()
        {
            int count = _reader.ReadByte();
            _model.password = Win1251.GetString(_reader.ReadBytes(Encm3V5Constants.password_maxLength).Take(count).TakeWhile(x => x != 0).ToArray());
            _reader.ReadUInt16();
            _reader.ReadBytes(2);
        }

        public virtual void PackInfoString()
        {
            _bytes.AddRange(EncodingStringToArray(_model.info_string, Encm3V5Constants.length_of_info, true));
        }

        public virtual void UnPackInfoString()
        {
            _model.info_string = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.length_of_info));
        }

        public virtual void PackEthernetDefine()
        {
            // Per Ethernet port: NetBIOS name (16), subnet mask, gateway: 24 bytes
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
            {
                var eth = _model.ethernet_define != null && i < _model.ethernet_define.Count ? _model.ethernet_define[i] : new Tethernet_define();
                _bytes.AddRange(EncodingStringToArray(eth.nb_name_lan, Encm3V5Constants.nb_name_lan_maxLength, false));
                _bytes.AddRange(IpBytes(eth.SubnetMask));
                _bytes.AddRange(IpBytes(eth.GatewayIP));
            }
        }

        public virtual void UnPackEthernetDefine()
        {
            _model.ethernet_define = new List<Tethernet_define>();
            for (int i = 0; i < Encm3V5Constants.MyIP_count; i++)
            {
                _model.ethernet_define.Add(new Tethernet_define
                {
                    nb_name_lan = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.nb_name_lan_maxLength)),
                    SubnetMask = new IpAddress2(_reader.ReadBytes(4)),
                    GatewayIP = new IpAddress2(_reader.ReadBytes(4)),
                });
            }
        }

        public virtual void PackRoutingTable()
        {
            // IP_count routes of 16 bytes: network, mask, gateway, interface byte, 3 bytes fill
            for (int i = 0; i < Encm3V5Constants.IP_count; i++)
            {
                var route = _model.Routing_Table != null && i < _model.Routing_Table.Count ? _model.Routing_Table[i] : new TRouting_Table();
                _bytes.AddRange(IpBytes(route.Dst_net));
                _bytes.AddRange(IpBytes(route.net_mask));
                _bytes.AddRange(IpBytes(route.GatewayIP));
                _bytes.Add(route.interface_);
                _bytes.AddRange(new byte[3]);
            }
        }

        public virtual void UnPackRoutingTable()
        {
            _model.Routing_Table = new List<TRouting_Table>();
            for (int i = 0; i < Encm3V5Constants.IP_count; i++)
            {
                var route = new TRouting_Table
                {
                    Dst_net = new IpAddress2(_reader.ReadBytes(4)),
                    net_mask = new IpAddress2(_reader.ReadBytes(4)),
                    GatewayIP = new IpAddress2(_reader.ReadBytes(4)),
                    interface_ = _reader.ReadByte(),
                };
                _reader.ReadBytes(3);
                _model.Routing_Table.Add(route);
            }
        }

        public virtual void PackTuWaitRingModem()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.TU_wait_ring_modem));
        }

        public virtual void UnPackTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = _reader.ReadUInt32();
        }

        public virtual void PackUarts()
        {
            // XR_uart_number ports of 8 bytes: baud rate, RS-485 delay, RxTRG, option bits, fill
            for (int i = 0; i < Encm3V5Constants.XR_uart_number; i++)
            {
                var uart = _model.uart_roms != null && i < _model.uart_roms.Count ? _model.uart_roms[i] : new TXR16L788_config();
                var o = uart.option ?? new TXR16L788_config_option();
                _bytes.AddRange(BitConverter.GetBytes(uart.baudrate));
                _bytes.Add(uart.RS485_delay);
                _bytes.Add(uart.RxTRG);
                _bytes.Add((byte)((o.parity_enable & 1) | (o.even_parity & 1) << 1 | (o.enable_send_on_slave & 1) << 2 | (o.two_stop_bit & 1) << 3 | (o.use_intersymbol_time & 1) << 4));
                _bytes.Add(uart.intersymbol_time);
            }
        }

        public virtual void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < Encm3V5Constants.XR_uart_number; i++)
            {
                var uart = new TXR16L788_config { baudrate = _reader.ReadUInt32(), RS485_delay = _reader.ReadByte(), RxTRG = _reader.ReadByte() };
                byte option = _reader.ReadByte();
                uart.option = new TXR16L788_config_option
                {
                    parity_enable = (byte)(option & 1),
                    even_parity = (byte)((option >> 1) & 1),
                    enable_send_on_slave = (byte)((option >> 2) & 1),
                    two_stop_bit = (byte)((option >> 3) & 1),
                    use_intersymbol_time = (byte)((option >> 4) & 1),
                };
                uart.intersymbol_time = _reader.ReadByte();
                _model.uart_roms.Add(uart);
            }
        }

        public virtual void PackUdp()
        {
            // port_udp_number ports of 8 bytes: VLAN, remote and local polling ports, VLAN flag, tuning bits
            for (int i = 0; i < Encm3V5Constants.port_udp_number; i++)
            {
                var udp = _model.Port_udp != null && i < _model.Port_udp.Count ? _model.Port_udp[i] : new TPORT_udp();
                _bytes.AddRange(BitConverter.GetBytes(udp.VLAN));
                _bytes.AddRange(BitConverter.GetBytes(udp.udp_remote_port_opros));
                _bytes.AddRange(BitConverter.GetBytes(udp.udp_local_port_opros));
                _bytes.Add(udp.use_vlan);
                _bytes.Add((byte)TuningWord(udp.tuning));
            }
        }

        public virtual void UnPackUdp()
        {
            _model.Port_udp = new List<TPORT_udp>();
            for (int i = 0; i < Encm3V5Constants.port_udp_number; i++)
            {
                var udp = new TPORT_udp { VLAN = _reader.ReadUInt16(), udp_remote_port_opros = _reader.ReadUInt16(), udp_local_port_opros = _reader.ReadUInt16(), use_vlan = _reader.ReadByte() };
                udp.tuning = TuningFromWord(_reader.ReadByte());
                _model.Port_udp.Add(udp);
            }
        }

        public virtual void PackUdpSnmpPorts()
        {
            // From V15: port_udp_number SNMP ports of 8 bytes: VLAN, remote and local ports, VLAN flag, fill
            if (Version < Encm3V5Version.V15) return;
            for (int i = 0; i < Encm3V5Constants.port_udp_number; i++)
            {
                var udp = _model.Port_udp_snmp != null && i < _model.Port_udp_snmp.Count ? _model.Port_udp_snmp[i] : new TPORT_udp_snmp();
                _bytes.AddRange(BitConverter.GetBytes(udp.VLAN));
                _bytes.AddRange(BitConverter.GetBytes(udp.udp_remote_port_opros));
                _bytes.AddRange(BitConverter.GetBytes(udp.udp_local_port_opros));
                _bytes.Add(udp.use_vlan);
                _bytes.Add(0);
            }
        }

        public virtual void UnPackUdpSnmpPorts()
        {
            if (Version < Encm3V5Version.V15) return;
            _model.Port_udp_snmp = new List<TPORT_udp_snmp>();
            for (int i = 0; i < Encm3V5Constants.port_udp_number; i++)
            {
                _model.Port_udp_snmp.Add(new TPORT_udp_snmp { VLAN = _reader.ReadUInt16(), udp_remote_port_opros = _reader.ReadUInt16(), udp_local_port_opros = _reader.ReadUInt16(), use_vlan = _reader.ReadByte() });
                _reader.ReadByte();
            }
        }



        public virtual void PackCommonAskTime()
        {
            // Reserved word, then the common polling period
            _bytes.AddRange(new byte[2]);
            _bytes.AddRange(BitConverter.GetBytes(_model.common_ask_time));
        }

        public virtual void UnPackCommonAskTime()
        {
            _reader.ReadUInt16();
            _model.common_ask_time = _reader.ReadUInt16();
        }

        public virtual void PackTsOprosDescripter()
        {
            // Two periodic sets (period, channel mask), adaptive and command 100 channel masks: 12 bytes
            var d = _model.TC_opr_descriptor ?? new TTC_opr_descriptor();
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
            {
                var p = d.periodic_algoritm != null && i < d.periodic_algoritm.Count ? d.periodic_algoritm[i] : new Tperiodic_algoritm();
                _bytes.AddRange(BitConverter.GetBytes(p.time_transmit));
                PackChannelMask(p.mask);
            }
            PackChannelMask(d.mask_adaptive);
            PackChannelMask(d.mask100);
        }

        public virtual void UnPackTsOprosDescripter()
        {
            var d = new TTC_opr_descriptor { periodic_algoritm = new List<Tperiodic_algoritm>() };
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
            {
                var p = new Tperiodic_algoritm { time_transmit = _reader.ReadUInt16(), mask = new List<byte>() };
                UnPackChannelMask(p.mask, _reader.ReadUInt16());
                d.periodic_algoritm.Add(p);
            }
            UnPackChannelMask(d.mask_adaptive, _reader.ReadUInt16());
            UnPackChannelMask(d.mask100, _reader.ReadUInt16());
            _model.TC_opr_descriptor = d;
        }

        public virtual void PackNtp()
        {
            // Two NTP records of 24 bytes: flags word (bits 0-3, UTC shift in bits 8-15), multicast IP
            // and MAC, request period, server IP, port, reserved word
            for (int i = 0; i < 2; i++)
            {
                var ntp = _model.NTPs_adj != null && i < _model.NTPs_adj.Count ? _model.NTPs_adj[i] : new TNTP_adj();
                var e = ntp.NTPEnableDisable ?? new TNTPEnableDisable();
                uint word = (uint)((e.Send_time_request & 1) | (e.Receive_multicast_NTP_time & 1) << 1 | (e.eth1 & 1) << 2 | (e.Overwrite_default_NTP_port & 1) << 3) | (uint)(byte)e.shift_from_UTC << 8;
                _bytes.AddRange(BitConverter.GetBytes(word));
                _bytes.AddRange(IpBytes(ntp.NTP_multicast));
                _bytes.AddRange((ntp.MAC_multicast?.MAC ?? new byte[6]).Concat(new byte[6]).Take(6));
                _bytes.AddRange(BitConverter.GetBytes(ntp.time_to_send_time_request));
                _bytes.AddRange(IpBytes(ntp.NTP_server));
                _bytes.AddRange(BitConverter.GetBytes(ntp.Overwrite_NTP_port));
                _bytes.AddRange(new byte[2]);
            }
        }

        public virtual void UnPackNtp()
        {
            _model.NTPs_adj = new List<TNTP_adj>();
            for (int i = 0; i < 2; i++)
            {
                uint word = _reader.ReadUInt32();
                var ntp = new TNTP_adj
                {
                    NTPEnableDisable = new TNTPEnableDisable
                    {
                        Send_time_request = word & 1,
                        Receive_multicast_NTP_time = (word >> 1) & 1,
                        eth1 = (word >> 2) & 1,
                        Overwrite_default_NTP_port = (word >> 3) & 1,
                        shift_from_UTC = (sbyte)(byte)(word >> 8),
                    },
                    NTP_multicast = new IpAddress2(_reader.ReadBytes(4)),
                    MAC_multicast = new MAC_adr(_reader.ReadBytes(6)),
                    time_to_send_time_request = _reader.ReadUInt16(),
                    NTP_server = new IpAddress2(_reader.ReadBytes(4)),
                    Overwrite_NTP_port = _reader.ReadUInt16(),
                };
                _reader.ReadUInt16();
                _model.NTPs_adj.Add(ntp);
            }
        }

        public virtual void PackAvr()
        {
            // Channel mask (4 bytes), five TS links (device, TS, flags), five TU links (address,
            // timeout, command bits, reserved): 54 bytes
            var avr = _model.AVR_adj ?? new TAVR();
            uint mask = 0;
            for (int i = 0; avr.mask != null && i < avr.mask.Count && i < 32; i++)
                if (avr.mask[i] != 0) mask |= 1u << i;
            _bytes.AddRange(BitConverter.GetBytes(mask));
            foreach (var ts in new[] { avr.TC_svn, avr.TC_shvn_a, avr.TC_shvn_b, avr.TC_avr_not_ready, avr.TC_oc })
            {
                var t = ts ?? new TTC_avr();
                _bytes.Add(t.lokal_adr_device);
                _bytes.Add(t.lokal_TC_of_device);
                _bytes.AddRange(BitConverter.GetBytes((ushort)((t.xor & 1) | (t.and & 1) << 1 | (t.or & 1) << 2 | (t.use & 1) << 3)));
            }
            foreach (var tu in new[] { avr.TU_svn_otkl, avr.TU_shvn_a_vkl, avr.TU_shvn_b_vkl, avr.TU_oc_vkl, avr.TU_oc_otkl })
            {
                var t = tu ?? new TTU_avr();
                _bytes.AddRange(BitConverter.GetBytes(t.TU_out_adr));
                _bytes.AddRange(BitConverter.GetBytes(t.timeout));
                _bytes.Add((byte)((t.command & 1) | (t.DSC & 3) << 1 | (t.QU & 0x1F) << 3));
                _bytes.Add(0);
            }
        }

        public virtual void UnPackAvr()
        {
            var avr = new TAVR { mask = new List<byte>() };
            uint mask = _reader.ReadUInt32();
            for (int i = 0; i < Encm3V5Constants.channel_number; i++)
                avr.mask.Add((byte)((mask >> i) & 1));
            var ts = new TTC_avr[5];
            for (int i = 0; i < 5; i++)
            {
                ts[i] = new TTC_avr { lokal_adr_device = _reader.ReadByte(), lokal_TC_of_device = _reader.ReadByte() };
                ushort flags = _reader.ReadUInt16();
                ts[i].xor = (ushort)(flags & 1);
                ts[i].and = (ushort)((flags >> 1) & 1);
                ts[i].or = (ushort)((flags >> 2) & 1);
                ts[i].use = (ushort)((flags >> 3) & 1);
            }
            var tu = new TTU_avr[5];
            for (int i = 0; i < 5; i++)
            {
                tu[i] = new TTU_avr { TU_out_adr = _reader.ReadUInt16(), timeout = _reader.ReadUInt16() };
                byte bits = _reader.ReadByte();
                tu[i].command = (byte)(bits & 1);
                tu[i].DSC = (byte)((bits >> 1) & 3);
                tu[i].QU = (byte)(bits >> 3);
                _reader.ReadByte();
            }
            avr.TC_svn = ts[0]; avr.TC_shvn_a = ts[1]; avr.TC_shvn_b = ts[2]; avr.TC_avr_not_ready = ts[3]; avr.TC_oc = ts[4];
            avr.TU_svn_otkl = tu[0]; avr.TU_shvn_a_vkl = tu[1]; avr.TU_shvn_b_vkl = tu[2]; avr.TU_oc_vkl = tu[3]; avr.TU_oc_otkl = tu[4];
            _model.AVR_adj = avr;
        }

        public virtual void PackParametersTi()
        {
            PackConvertTable(_model.convert_table_TI, Encm3V5Constants.max_TI_parameters);
        }

        public virtual void UnPackParametersTi()
        {
            _model.convert_table_TI = UnPackConvertTable(Encm3V5Constants.max_TI_parameters);
        }

        public virtual void PackParametersTsOprosa()
        {
            PackConvertTable(_model.convert_table_TC_opr, Encm3V5Constants.max_TC_opr_parameters);
        }

        public virtual void UnPackParametersTsOprosa()
        {
            _model.convert_table_TC_opr = UnPackConvertTable(Encm3V5Constants.max_TC_opr_parameters);
        }

        public virtual void PackParametersSp()
        {
            PackSpTable(_model.convert_table_SP);
        }

        public virtual void UnPackParametersSp()
        {
            _model.convert_table_SP = UnPackSpTable();
        }

        public virtual void PackGroupTiParameters()
        {
            PackByteTable(_model.groupTI_parameters, Encm3V5Constants.max_TI_parameters, 0xFF);
        }

        public virtual void UnPackGroupTiParameters()
        {
            _model.groupTI_parameters = _reader.ReadBytes(Encm3V5Constants.max_TI_parameters).ToList();
        }

        public virtual void PackGroupTsParameters()
        {
            PackByteTable(_model.groupTC_parameters, Encm3V5Constants.max_TC_parameters, 0xFF);
        }

        public virtual void UnPackGroupTsParameters()
        {
            _model.groupTC_parameters = _reader.ReadBytes(Encm3V5Constants.max_TC_parameters).ToList();
        }

        public virtual void PackGroups()
        {
            // maximum_group records of TGroup_descriptor_length bytes; unused records erased (0xFF)
            var groups = _model.Group_descriptor ?? new List<TGroup_descriptor>();
            for (int i = 0; i < Encm3V5Constants.maximum_group; i++)
            {
                int start = _bytes.Count;
                if (i < groups.Count)
                    PackGroup(groups[i]);
                else
                    _bytes.AddRange(Enumerable.Repeat((byte)0xFF, Encm3V5Constants.TGroup_descriptor_length(Version)));
                if (_bytes.Count - start != Encm3V5Constants.TGroup_descriptor_length(Version))
                    throw new InvalidOperationException($"Group {i} takes {_bytes.Count - start} bytes");
            }
        }

        public virtual void UnPackGroups()
        {
            _model.Group_descriptor = new List<TGroup_descriptor>();
            for (int i = 0; i < Encm3V5Constants.maximum_group; i++)
            {
                var bytes = _reader.ReadBytes(Encm3V5Constants.TGroup_descriptor_length(Version));
                if (bytes.All(b => b == 0xFF))
                    continue;
                var reader = _reader;
                _reader = new ByteReader(bytes);
                _model.Group_descriptor.Add(UnPackGroup());
                _reader = reader;
            }
        }

        public virtual void PackReserveParametersAdressing()
        {
            // Reserve addresses of TI, TS, polled TS (16 bits each), reserve TU and set-point tables
            var table = _model.convert_adress_table ?? new Tconvert_adress_table();
            PackWordTable(table.reserv_adress_TI, Encm3V5Constants.max_TI_parameters);
            PackWordTable(table.reserv_adress_TC, Encm3V5Constants.max_TC_parameters);
            PackWordTable(table.reserv_adress_TC_opr, Encm3V5Constants.max_TC_opr_parameters);
            if (Version >= Encm3V5Version.V03)
            {
                PackTuTable(table.reserv_convert_adress_TU_ON);
                PackTuTable(table.reserv_convert_adress_TU_OFF);
            }
            else
                PackTuTable(table.reserv_convert_adress_TU);
            PackSpTable(table.reserv_convert_adress_SP);
        }

        public virtual void UnPackReserveParametersAdressing()
        {
            var table = new Tconvert_adress_table
            {
                reserv_adress_TI = UnPackWordTable(Encm3V5Constants.max_TI_parameters),
                reserv_adress_TC = UnPackWordTable(Encm3V5Constants.max_TC_parameters),
                reserv_adress_TC_opr = UnPackWordTable(Encm3V5Constants.max_TC_opr_parameters),
            };
            if (Version >= Encm3V5Version.V03)
            {
                table.reserv_convert_adress_TU_ON = UnPackTuTableV2();
                table.reserv_convert_adress_TU_OFF = UnPackTuTableV2();
            }
            else
                table.reserv_convert_adress_TU = UnPackTuTable();
            table.reserv_convert_adress_SP = UnPackSpTable();
            _model.convert_adress_table = table;
        }

        #endregion

        #region Device info

        /// <summary>
        /// Версия (4 байта) и идентификатор устройства (4 байта)
        /// </summary>
        public virtual void PackDeviceInfo()
        {
            var info = _model.deviceInfo ?? new DeviceInfo();
            _bytes.AddRange(BitConverter.GetBytes((info.version ?? new DeviceVersion()).GetVersion()));
            _bytes.AddRange(BitConverter.GetBytes(info.DeviceID));
        }

        public virtual void UnPackDeviceInfo()
        {
            var version = new DeviceVersion(_reader.ReadUInt32());
            _model.deviceInfo = new DeviceInfo(version, _reader.ReadUInt32());
        }

        #endregion

        #region GPRS

        /// <summary>
        /// Запись команды модема: строка со счетчиком, сбросы, таймаут, переходы по ответам
        /// </summary>
        protected const int CommandLength = 1 + Encm3V5Constants.max_len_of_command + 4 + Encm3V5Constants.max_number_of_responses * 6;

        /// <summary>
        /// Length byte, then the text in length bytes, zero-filled
        /// </summary>
        protected static byte[] CountedString(string value, int length)
        {
            var text = Win1251.GetBytes(value ?? string.Empty).Take(length).ToArray();
            var bytes = new byte[1 + length];
            bytes[0] = (byte)text.Length;
            Array.Copy(text, 0, bytes, 1, text.Length);
            return bytes;
        }

        protected string UnCountedString(int length)
        {
            int count = _reader.ReadByte();
            var text = _reader.ReadBytes(length);
            return Win1251.GetString(text.Take(Math.Min(count, length)).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void PackGprsSettings()
        {
            // simCardCount records of gprs_settings_length bytes (offset 0x34 of the image)
            var list = _model.gprs_settings_list ?? new List<TROM_gprs_settings>();
            if (list.Count == 0 && _model.gprs_settings != null)
                list = new List<TROM_gprs_settings> { _model.gprs_settings };
            for (int i = 0; i < Encm3V5Constants.simCardCount(Version); i++)
            {
                int start = _bytes.Count;
                PackGprs(i < list.Count ? list[i] : list.LastOrDefault() ?? new TROM_gprs_settings());
                int length = Encm3V5Constants.gprs_settings_length(Version);
                if (_bytes.Count - start != length)
                    throw new InvalidOperationException($"GPRS settings take {_bytes.Count - start} bytes instead of {length}");
            }
        }

        public virtual void UnPackGprsSettings()
        {
            _model.gprs_settings_list = new List<TROM_gprs_settings>();
            for (int i = 0; i < Encm3V5Constants.simCardCount(Version); i++)
            {
                long start = _reader.BaseStream.Position;
                var gprs = new TROM_gprs_settings();
                UnPackGprs(gprs);
                _reader.BaseStream.Position = start + Encm3V5Constants.gprs_settings_length(Version);
                _model.gprs_settings_list.Add(gprs);
            }
            _model.gprs_settings = _model.gprs_settings_list.FirstOrDefault();
        }

        /// <summary>
        /// Блок GPRS: порядок частей общий для записи и чтения
        /// </summary>
        public virtual void PackGprs(TROM_gprs_settings gprs)
        {
            PackGprsSettingsResetTimeout(gprs);
            PackGprsSettingsCsdGprs(gprs);
            PackGprsSettingsInfoString(gprs);
            PackGprsSettingsAuthorization(gprs);
            PackGprsSettingsCommon(gprs);
            PackGprsSettingsPing(gprs);
            PackGprsSettingsRingTimeout(gprs);
            PackGprsSettingsWismo(gprs);
            PackGprsSettingsAnswers(gprs);
            PackGprsSettingsCommands(gprs);
            PackGprsSettingsMessages(gprs);
        }

        public virtual void UnPackGprs(TROM_gprs_settings gprs)
        {
            UnPackGprsSettingsResetTimeout(gprs);
            UnPackGprsSettingsCsdGprs(gprs);
            UnPackGprsSettingsInfoString(gprs);
            UnPackGprsSettingsAuthorization(gprs);
            UnPackGprsSettingsCommon(gprs);
            UnPackGprsSettingsPing(gprs);
            UnPackGprsSettingsRingTimeout(gprs);
            UnPackGprsSettingsWismo(gprs);
            UnPackGprsSettingsAnswers(gprs);
            UnPackGprsSettingsCommands(gprs);
            UnPackGprsSettingsMessages(gprs);
        }

        public virtual void PackGprsSettingsResetTimeout(TROM_gprs_settings gprs)
        {
            _bytes.AddRange(BitConverter.GetBytes(gprs.TCP_without_receive_Timeout));
        }

        public virtual void UnPackGprsSettingsResetTimeout(TROM_gprs_settings gprs)
        {
            gprs.TCP_without_receive_Timeout = _reader.ReadUInt32();
        }

        public virtual void PackGprsSettingsCsdGprs(TROM_gprs_settings gprs)
        {
            // 16-bit word: bits 0-5 flags, 6-7 authentication type, 8-10 attempts before the next
            // SIM, 12 default GPRS settings
            var c = gprs.csd_gprs ?? new Tcsd_gprs();
            ushort flags = (ushort)((c.default_USB_gsmU1 ? 1 : 0) | (c.use_default_GPRS_setting ? 1 : 0) << 1 | (c.GPRS_Preferred_mode & 1) << 2
                | (c.enable_directGSM_485 ? 1 : 0) << 3 | (c.enable_log_ppp_packets ? 1 : 0) << 4 | (c.enable_log_IPppp_packets ? 1 : 0) << 5
                | (c.GPRS_authentication_type & 3) << 6 | (c.num_Init_to_next_sim & 7) << 8 | (c.default_GPRS_setting ? 1 : 0) << 12);
            _bytes.AddRange(BitConverter.GetBytes(flags));
        }

        public virtual void UnPackGprsSettingsCsdGprs(TROM_gprs_settings gprs)
        {
            ushort flags = _reader.ReadUInt16();
            gprs.csd_gprs = new Tcsd_gprs
            {
                default_USB_gsmU1 = (flags & 1) != 0,
                use_default_GPRS_setting = (flags >> 1 & 1) != 0,
                GPRS_Preferred_mode = (byte)(flags >> 2 & 1),
                enable_directGSM_485 = (flags >> 3 & 1) != 0,
                enable_log_ppp_packets = (flags >> 4 & 1) != 0,
                enable_log_IPppp_packets = (flags >> 5 & 1) != 0,
                GPRS_authentication_type = (byte)(flags >> 6 & 3),
                num_Init_to_next_sim = (byte)(flags >> 8 & 7),
                default_GPRS_setting = (flags >> 12 & 1) != 0,
            };
        }

        public virtual void PackGprsSettingsInfoString(TROM_gprs_settings gprs)
        {
            _bytes.AddRange(EncodingStringToArray(gprs.string_of_location, Encm3V5Constants.maxlength_string_of_location, true));
        }

        public virtual void UnPackGprsSettingsInfoString(TROM_gprs_settings gprs)
        {
            gprs.string_of_location = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_string_of_location));
        }

        /// <summary>
        /// Имя пользователя, пароль и APN
        /// </summary>
        public virtual void PackGprsSettingsAuthorization(TROM_gprs_settings gprs)
        {
            _bytes.AddRange(EncodingStringToArray(gprs.user_name_string, Encm3V5Constants.maxlength_user_name_string(Version), true));
            _bytes.AddRange(EncodingStringToArray(gprs.password_string, Encm3V5Constants.maxlength_password_string(Version), true));
        }

        public virtual void UnPackGprsSettingsAuthorization(TROM_gprs_settings gprs)
        {
            gprs.user_name_string = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_user_name_string(Version)));
            gprs.password_string = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.maxlength_password_string(Version)));
        }

        public virtual void PackGprsSettingsCommon(TROM_gprs_settings gprs)
        {
            // 22 bytes; the three counts are those of the lists written after
            _bytes.AddRange(BitConverter.GetBytes(gprs.num_seconds_in_PPP_to_next_sim));
            _bytes.Add(gprs.repeat_answer);
            _bytes.Add(gprs.reset_command);
            _bytes.AddRange(BitConverter.GetBytes(gprs.TCP_Retransmission_time));
            _bytes.AddRange(BitConverter.GetBytes(gprs.BaudRateGSM));
            _bytes.AddRange(BitConverter.GetBytes(gprs.TIMEOUT_TCP_MODBUS));
            _bytes.AddRange(BitConverter.GetBytes((ushort)(gprs.Answers?.Count ?? 0)));
            _bytes.AddRange(BitConverter.GetBytes((ushort)(gprs.Commands?.Count ?? 0)));
            _bytes.AddRange(BitConverter.GetBytes((ushort)(gprs.Messages?.Count ?? 0)));
            _bytes.AddRange(BitConverter.GetBytes(gprs.shift_from_UTC));
        }

        public virtual void UnPackGprsSettingsCommon(TROM_gprs_settings gprs)
        {
            gprs.num_seconds_in_PPP_to_next_sim = _reader.ReadUInt16();
            gprs.repeat_answer = _reader.ReadByte();
            gprs.reset_command = _reader.ReadByte();
            gprs.TCP_Retransmission_time = _reader.ReadUInt16();
            gprs.BaudRateGSM = _reader.ReadUInt32();
            gprs.TIMEOUT_TCP_MODBUS = _reader.ReadUInt32();
            gprs.numb_of_answer = _reader.ReadUInt16();
            gprs.numb_of_command = _reader.ReadUInt16();
            gprs.numb_of_message = _reader.ReadUInt16();
            gprs.shift_from_UTC = _reader.ReadInt16();
        }

        public virtual void PackGprsSettingsPing(TROM_gprs_settings gprs)
        {
            // Ping period, answer wait, restart time, then the enable and progressive-reset bits and
            // the unanswered-ping count (6 bits) in one byte; the ping address
            var p = gprs.Ping ?? new TPing();
            _bytes.Add(p.ping_time);
            _bytes.Add(p.ping_wait_time);
            _bytes.Add(p.reset_time);
            _bytes.Add((byte)((p.enable_PING & 1) | (p.progressive_reset & 1) << 1 | p.unanswer_ping << 2));
            _bytes.AddRange(IpBytes(p.PING_adr));
        }

        public virtual void UnPackGprsSettingsPing(TROM_gprs_settings gprs)
        {
            gprs.Ping = new TPing { ping_time = _reader.ReadByte(), ping_wait_time = _reader.ReadByte(), reset_time = _reader.ReadByte() };
            byte flags = _reader.ReadByte();
            gprs.Ping.enable_PING = (byte)(flags & 1);
            gprs.Ping.progressive_reset = (byte)((flags >> 1) & 1);
            gprs.Ping.unanswer_ping = (byte)(flags >> 2);
            gprs.Ping.PING_adr = new IpAddress2(_reader.ReadBytes(4));
        }

        public virtual void PackGprsSettingsRingTimeout(TROM_gprs_settings gprs)
        {
            _bytes.Add(gprs.RING_timeout);
            _bytes.Add(gprs.NO_CARRIER_answer);
        }

        public virtual void UnPackGprsSettingsRingTimeout(TROM_gprs_settings gprs)
        {
            gprs.RING_timeout = _reader.ReadByte();
            gprs.NO_CARRIER_answer = _reader.ReadByte();
        }

        public virtual void PackGprsSettingsWismo(TROM_gprs_settings gprs)
        {
            // Four states, the timeout, then max_state_of_soket command numbers (38 bytes)
            var w = gprs.programming_Wismo ?? new Tprogramming_Wismo();
            _bytes.Add(w.PPP_state);
            _bytes.Add(w.RING_state);
            _bytes.Add(w.close_soket);
            _bytes.Add(w.wait_Ring_state);
            _bytes.AddRange(BitConverter.GetBytes(w.timeout_min));
            for (int i = 0; i < Encm3V5Constants.max_state_of_soket; i++)
                _bytes.Add(w.command_doing != null && i < w.command_doing.Count ? w.command_doing[i] : (byte)0);
        }

        public virtual void UnPackGprsSettingsWismo(TROM_gprs_settings gprs)
        {
            var w = new Tprogramming_Wismo { PPP_state = _reader.ReadByte(), RING_state = _reader.ReadByte(), close_soket = _reader.ReadByte(), wait_Ring_state = _reader.ReadByte(), timeout_min = _reader.ReadUInt16() };
            foreach (var b in _reader.ReadBytes(Encm3V5Constants.max_state_of_soket))
                w.command_doing.Add(b);
            gprs.programming_Wismo = w;
        }

        /// <summary>
        /// Ответы, команды и сообщения: число записей хранится вместе со списком
        /// </summary>
        public virtual void PackGprsSettingsAnswers(TROM_gprs_settings gprs)
        {
            // max_answer slots: length byte and max_len_of_answer bytes; unused slots erased (0xFF)
            var answers = gprs.Answers ?? new System.Collections.ObjectModel.ObservableCollection<TAnswer>();
            for (int i = 0; i < Encm3V5Constants.max_answer; i++)
            {
                if (i < answers.Count)
                    _bytes.AddRange(CountedString(answers[i]?.answer_rec, Encm3V5Constants.max_len_of_answer));
                else
                    _bytes.AddRange(Enumerable.Repeat((byte)0xFF, 1 + Encm3V5Constants.max_len_of_answer));
            }
        }

        public virtual void UnPackGprsSettingsAnswers(TROM_gprs_settings gprs)
        {
            gprs.Answers = new System.Collections.ObjectModel.ObservableCollection<TAnswer>();
            for (int i = 0; i < Encm3V5Constants.max_answer; i++)
            {
                var text = UnCountedString(Encm3V5Constants.max_len_of_answer);
                if (i < gprs.numb_of_answer)
                    gprs.Answers.Add(new TAnswer(text));
            }
        }

        public virtual void PackGprsSettingsCommands(TROM_gprs_settings gprs)
        {
            // max_command slots of 122 bytes: length byte and max_len_of_command bytes, resets before
            // giving up, 0xFF, timeout, then max_number_of_responses answer transitions of 6 bytes
            // (answer number, 0xFF, time to the next command, new state, 0xFF) closed by a zero
            // transition; what is left of the slot, and unused slots, erased (0xFF)
            var commands = gprs.Commands ?? new System.Collections.ObjectModel.ObservableCollection<TCommand>();
            for (int i = 0; i < Encm3V5Constants.max_command; i++)
            {
                int start = _bytes.Count;
                if (i < commands.Count)
                {
                    var command = commands[i];
                    _bytes.AddRange(CountedString(command.command_send, Encm3V5Constants.max_len_of_command));
                    _bytes.Add(command.count_to_reset);
                    _bytes.Add(0xFF);
                    _bytes.AddRange(BitConverter.GetBytes(command.command_timeout));
                    var states = (command.select_next_state ?? new System.Collections.ObjectModel.ObservableCollection<Tselect_state_sokets>())
                        .Take(Encm3V5Constants.max_number_of_responses).ToList();
                    if (states.Count < Encm3V5Constants.max_number_of_responses)
                        states.Add(new Tselect_state_sokets());
                    foreach (var state in states)
                    {
                        _bytes.Add(state.num_answer);
                        _bytes.Add(0xFF);
                        _bytes.AddRange(BitConverter.GetBytes(state.time_to_next_command));
                        _bytes.Add(state.new_status);
                        _bytes.Add(0xFF);
                    }
                }
                _bytes.AddRange(Enumerable.Repeat((byte)0xFF, start + CommandLength - _bytes.Count));
            }
        }

        public virtual void UnPackGprsSettingsCommands(TROM_gprs_settings gprs)
        {
            gprs.Commands = new System.Collections.ObjectModel.ObservableCollection<TCommand>();
            for (int i = 0; i < Encm3V5Constants.max_command; i++)
            {
                long start = _reader.BaseStream.Position;
                var command = new TCommand(UnCountedString(Encm3V5Constants.max_len_of_command), _reader.ReadByte(), 0);
                _reader.ReadByte();
                command.command_timeout = _reader.ReadUInt16();
                for (int j = 0; j < Encm3V5Constants.max_number_of_responses; j++)
                {
                    var state = new Tselect_state_sokets(_reader.ReadByte(), 0, 0);
                    _reader.ReadByte();
                    state.time_to_next_command = _reader.ReadUInt16();
                    state.new_status = _reader.ReadByte();
                    _reader.ReadByte();
                    if (state.num_answer == 0)
                        break;
                    command.select_next_state.Add(state);
                }
                _reader.BaseStream.Position = start + CommandLength;
                if (i < gprs.numb_of_command)
                    gprs.Commands.Add(command);
            }
        }

        public virtual void PackGprsSettingsMessages(TROM_gprs_settings gprs)
        {
            // max_message slots: length byte and max_len_of_answer bytes, new state, timeout;
            // unused slots erased (0xFF)
            var messages = gprs.Messages ?? new System.Collections.ObjectModel.ObservableCollection<TMessage>();
            for (int i = 0; i < Encm3V5Constants.max_message; i++)
            {
                if (i < messages.Count)
                {
                    _bytes.AddRange(CountedString(messages[i].Mess?.answer_rec, Encm3V5Constants.max_len_of_answer));
                    _bytes.Add(messages[i].new_status);
                    _bytes.AddRange(BitConverter.GetBytes(messages[i].message_timeout));
                }
                else
                    _bytes.AddRange(Enumerable.Repeat((byte)0xFF, Encm3V5Constants.max_len_of_answer + 4));
            }
        }

        public virtual void UnPackGprsSettingsMessages(TROM_gprs_settings gprs)
        {
            gprs.Messages = new System.Collections.ObjectModel.ObservableCollection<TMessage>();
            for (int i = 0; i < Encm3V5Constants.max_message; i++)
            {
                var message = new TMessage(new TAnswer(UnCountedString(Encm3V5Constants.max_len_of_answer)), _reader.ReadByte(), _reader.ReadUInt16());
                if (i < gprs.numb_of_message)
                    gprs.Messages.Add(message);
            }
        }

        #endregion

        #region Network

        public virtual void PackNatTable()
        {
            // From V15: NUM_NAT_record TCP records, then as many UDP records, 16 bytes each
            if (Version < Encm3V5Version.V15) return;
            PackNatRecords(_model.NAT_Table);
            PackNatRecords(_model.NAT_UDP_Table);
        }

        public virtual void UnPackNatTable()
        {
            if (Version < Encm3V5Version.V15) return;
            _model.NAT_Table = UnPackNatRecords();
            _model.NAT_UDP_Table = UnPackNatRecords();
        }

        public virtual void PackGlobal104()
        {
            // Ethernet, then GPRS: k, w, t1, t2, t3 (8 bytes each)
            foreach (var g in new[] { _model.global_104eth ?? new Tglobal_104(), _model.global_104gprs ?? new Tglobal_104() })
            {
                _bytes.Add(g.k);
                _bytes.Add(g.w);
                _bytes.AddRange(BitConverter.GetBytes(g.T1));
                _bytes.AddRange(BitConverter.GetBytes(g.T2));
                _bytes.AddRange(BitConverter.GetBytes(g.T3));
            }
        }

        public virtual void UnPackGlobal104()
        {
            _model.global_104eth = UnPackGlobal104Record();
            _model.global_104gprs = UnPackGlobal104Record();
        }

        public virtual void PackEphemeralPort()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_START));
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_END));
        }

        public virtual void UnPackEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }

        #endregion

        #region Fixed records

        protected static byte[] IpBytes(IpAddress2 ip)
        {
            return (ip?.IP ?? new byte[4]).Concat(new byte[4]).Take(4).ToArray();
        }

        /// <summary>
        /// Длины полей МЭК 101: бит 0 адрес канала, 1 адрес ASDU, 2 причина передачи, 3 адрес объекта
        /// (its field keeps the bits above too, so an erased record, 0xFFFF, is written back as read)
        /// </summary>
        protected static ushort TuningWord(Ttuning tuning)
        {
            if (tuning == null) return 0;
            return (ushort)((tuning.Len_of_chanel_adress & 1) | (tuning.Len_of_ASDU_adress & 1) << 1 | (tuning.Len_of_COT & 1) << 2 | tuning.Len_of_element_adress << 3);
        }

        protected static Ttuning TuningFromWord(ushort value)
        {
            return new Ttuning
            {
                Len_of_chanel_adress = (ushort)(value & 1),
                Len_of_ASDU_adress = (ushort)((value >> 1) & 1),
                Len_of_COT = (ushort)((value >> 2) & 1),
                // bit 3 and the bits above it (all set in an erased record)
                Len_of_element_adress = (ushort)(value >> 3),
            };
        }

        /// <summary>
        /// NAT record, 16 bytes: client IP and port, server IP and port, live time, then the
        /// client port, server port and enable flags in one 16-bit word
        /// </summary>
        protected void PackNatRecords(List<TNAT_Table> records)
        {
            for (int i = 0; i < Encm3V5Constants.NUM_NAT_record; i++)
            {
                var nat = records != null && i < records.Count ? records[i] : new TNAT_Table();
                _bytes.AddRange(IpBytes(nat.client_IP));
                _bytes.AddRange(BitConverter.GetBytes(nat.LocalPort_for_client));
                _bytes.AddRange(IpBytes(nat.server_IP));
                _bytes.AddRange(BitConverter.GetBytes(nat.RemotePort_to_server));
                _bytes.AddRange(BitConverter.GetBytes(nat.Live_Time));
                _bytes.AddRange(BitConverter.GetBytes((ushort)((nat.client_eth & 1) | (nat.server_eth & 1) << 1 | (nat.enable_record & 1) << 2)));
            }
        }

        protected List<TNAT_Table> UnPackNatRecords()
        {
            var records = new List<TNAT_Table>();
            for (int i = 0; i < Encm3V5Constants.NUM_NAT_record; i++)
            {
                var nat = new TNAT_Table
                {
                    client_IP = new IpAddress2(_reader.ReadBytes(4)),
                    LocalPort_for_client = _reader.ReadUInt16(),
                    server_IP = new IpAddress2(_reader.ReadBytes(4)),
                    RemotePort_to_server = _reader.ReadUInt16(),
                    Live_Time = _reader.ReadUInt16(),
                };
                ushort flags = _reader.ReadUInt16();
                nat.client_eth = (ushort)(flags & 1);
                nat.server_eth = (ushort)((flags >> 1) & 1);
                nat.enable_record = (ushort)((flags >> 2) & 1);
                records.Add(nat);
            }
            return records;
        }

        protected Tglobal_104 UnPackGlobal104Record()
        {
            return new Tglobal_104 { k = _reader.ReadByte(), w = _reader.ReadByte(), T1 = _reader.ReadUInt16(), T2 = _reader.ReadUInt16(), T3 = _reader.ReadUInt16() };
        }

        protected static Thead_chanel NewChannel()
        {
            return new Thead_chanel { chanel_tuning = new Tlink_tuning { tuning = new Ttuning() }, enable = new TEnableDisable() };
        }

        /// <summary>
        /// Разрешения канала, биты 8-31: интерфейс, протокол (3 бита), порт (4 бита), фоновые
        /// передачи, сжатие, маски дальних каналов, прямое ТУ, метки времени, таблица адресов
        /// (2 бита), архив ТИ, быстрый IP, канал выключен
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableUpperBytes(Thead_chanel head_chanel)
        {
            var e = head_chanel.enable ?? new TEnableDisable();
            ulong value = (e.select_interface & 1) << 8 | (e.select_protocol & 7) << 9 | (e.Select_port & 15) << 12
                | (e.Disable_background_TI & 1) << 16 | (e.Disable_background_TC & 1) << 17 | (e.Enable_compress_tx_algoritm & 1) << 18
                | (e.enable_adaptive_tc_oprosa & 1) << 19 | (e.Disable_background_quality & 1) << 20 | (e.far_chanel_mask_AND & 1) << 21
                | (e.far_chanel_mask_OR & 1) << 22 | (e.modbus_long_send & 1) << 23 | (e.enable_direct_TU & 1) << 24
                | (e.cut_time_from_TC_ti & 1) << 25 | (e.cut_time_from_TII_ti & 1) << 26 | (e.select_adr_out_table & 3) << 27
                | (e.archive_TI_chanel & 1) << 29 | (e.disableFastIP & 1) << 30 | (e.disable_chanel & 1) << 31;
            return (UInt32)value;
        }

        public virtual void UnPackChannelEnabledisableUpperBytes(Thead_chanel head_chanel, uint enabledisable)
        {
            var e = head_chanel.enable;
            e.select_interface = (enabledisable >> 8) & 1;
            e.select_protocol = (enabledisable >> 9) & 7;
            e.Select_port = (enabledisable >> 12) & 15;
            e.Disable_background_TI = (enabledisable >> 16) & 1;
            e.Disable_background_TC = (enabledisable >> 17) & 1;
            e.Enable_compress_tx_algoritm = (enabledisable >> 18) & 1;
            e.enable_adaptive_tc_oprosa = (enabledisable >> 19) & 1;
            e.Disable_background_quality = (enabledisable >> 20) & 1;
            e.far_chanel_mask_AND = (enabledisable >> 21) & 1;
            e.far_chanel_mask_OR = (enabledisable >> 22) & 1;
            e.modbus_long_send = (enabledisable >> 23) & 1;
            e.enable_direct_TU = (enabledisable >> 24) & 1;
            e.cut_time_from_TC_ti = (enabledisable >> 25) & 1;
            e.cut_time_from_TII_ti = (enabledisable >> 26) & 1;
            e.select_adr_out_table = (enabledisable >> 27) & 3;
            e.archive_TI_chanel = (enabledisable >> 29) & 1;
            e.disableFastIP = (enabledisable >> 30) & 1;
            e.disable_chanel = (enabledisable >> 31) & 1;
        }

        #endregion

        #region Tables

        /// <summary>
        /// Таблица адресов: count записей по 4 байта (адрес, маска каналов); недостающие стерты (0xFF)
        /// </summary>
        protected void PackConvertTable(Tconvert_table table, int count)
        {
            var entries = table?.convert_adress_mask ?? new List<Tconvert_adress_mask>();
            for (int i = 0; i < count; i++)
            {
                if (i < entries.Count)
                {
                    _bytes.AddRange(BitConverter.GetBytes(entries[i].adress));
                    PackChannelMask(entries[i].mask);
                }
                else
                    _bytes.AddRange(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
            }
        }

        protected Tconvert_table UnPackConvertTable(int count)
        {
            var table = new Tconvert_table();
            for (int i = 0; i < count; i++)
            {
                var entry = new Tconvert_adress_mask { adress = _reader.ReadUInt16() };
                UnPackChannelMask(entry.mask, _reader.ReadUInt16());
                table.convert_adress_mask.Add(entry);
            }
            return table;
        }

        protected void PackByteTable(List<byte> values, int count, byte fill)
        {
            for (int i = 0; i < count; i++)
                _bytes.Add(values != null && i < values.Count ? values[i] : fill);
        }

        protected void PackWordTable(List<ushort> values, int count)
        {
            for (int i = 0; i < count; i++)
                _bytes.AddRange(BitConverter.GetBytes(values != null && i < values.Count ? values[i] : (ushort)0xFFFF));
        }

        protected List<ushort> UnPackWordTable(int count)
        {
            var values = new List<ushort>();
            for (int i = 0; i < count; i++)
                values.Add(_reader.ReadUInt16());
            return values;
        }

        /// <summary>
        /// ТУ (с V03): max_TU_parameters записей по 4 байта: устройство, время (биты 0-2) и инверсия
        /// (бит 3), адрес ТУ
        /// </summary>
        protected void PackTuTable(Tconvert_table_TU_V2 table)
        {
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                var tu = table?.convert_adress_TU != null && i < table.convert_adress_TU.Count ? table.convert_adress_TU[i] : null;
                if (tu == null)
                {
                    _bytes.AddRange(new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
                    continue;
                }
                _bytes.Add(tu.lokal_adr);
                _bytes.Add((byte)((tu.time & 7) | (tu.inv & 1) << 3 | (tu.time & 0xF8) << 1));
                _bytes.AddRange(BitConverter.GetBytes(tu.adress_TU));
            }
        }

        protected Tconvert_table_TU_V2 UnPackTuTableV2()
        {
            var table = new Tconvert_table_TU_V2 { convert_adress_TU = new List<Tconvert_adress_TU_V2>() };
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                var tu = new Tconvert_adress_TU_V2 { lokal_adr = _reader.ReadByte() };
                byte options = _reader.ReadByte();
                // bits 4-7 (set in an erased entry) are kept above the time bits
                tu.time = (byte)((options & 7) | (options >> 1) & 0x78);
                tu.inv = (byte)((options >> 3) & 1);
                tu.adress_TU = _reader.ReadUInt16();
                table.convert_adress_TU.Add(tu);
            }
            return table;
        }

        /// <summary>
        /// ТУ (до V03): max_TU_parameters записей по 4 байта: устройство, адрес ТУ
        /// </summary>
        protected void PackTuTable(Tconvert_table_TU table)
        {
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
            {
                var tu = table?.convert_adress_TU != null && i < table.convert_adress_TU.Count ? table.convert_adress_TU[i] : new Tconvert_adress_TU { lokal_adr = 0xFFFF, adress_TU = 0xFFFF };
                _bytes.AddRange(BitConverter.GetBytes(tu.lokal_adr));
                _bytes.AddRange(BitConverter.GetBytes(tu.adress_TU));
            }
        }

        protected Tconvert_table_TU UnPackTuTable()
        {
            var table = new Tconvert_table_TU { convert_adress_TU = new List<Tconvert_adress_TU>() };
            for (int i = 0; i < Encm3V5Constants.max_TU_parameters; i++)
                table.convert_adress_TU.Add(new Tconvert_adress_TU { lokal_adr = _reader.ReadUInt16(), adress_TU = _reader.ReadUInt16() });
            return table;
        }

        /// <summary>
        /// Уставки: max_SP_parameters записей по 8 байт: устройство, тип, адрес ТУ, значение
        /// </summary>
        protected void PackSpTable(Tconvert_table_SP table)
        {
            for (int i = 0; i < Encm3V5Constants.max_SP_parameters; i++)
            {
                var sp = table?.convert_adress_SP != null && i < table.convert_adress_SP.Count ? table.convert_adress_SP[i] : new Tconvert_adress_SP { lokal_adr = 0xFF, adress_TU = 0xFFFF };
                _bytes.Add((byte)sp.lokal_adr);
                _bytes.Add(sp.select_type);
                _bytes.AddRange(BitConverter.GetBytes(sp.adress_TU));
                _bytes.AddRange(BitConverter.GetBytes(sp.ustavka_to_device));
            }
        }

        protected Tconvert_table_SP UnPackSpTable()
        {
            var table = new Tconvert_table_SP { convert_adress_SP = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_SP>() };
            for (int i = 0; i < Encm3V5Constants.max_SP_parameters; i++)
                table.convert_adress_SP.Add(new Tconvert_adress_SP { lokal_adr = _reader.ReadByte(), select_type = _reader.ReadByte(), adress_TU = _reader.ReadUInt16(), ustavka_to_device = _reader.ReadUInt32() });
            return table;
        }

        /// <summary>
        /// Группа, 108 байт: слово признаков (тип биты 0-1, знак 2, float для передачи 3, без сжатия 4,
        /// двухбитные ТС 5, используется 6, float для всех 7, float 8), резерв, два адаптивных
        /// алгоритма (признаки, 3 резерва, 4 значения, маска, резерв), два периодических (время,
        /// маска), два канала ТИ (5 номеров, резерв, маска), 5 номеров ТИ, резерв, маски фона,
        /// команд 100 и 101, коэффициент, название (16)
        /// </summary>
        public virtual void PackGroup(TGroup_descriptor group)
        {
            _bytes.AddRange(BitConverter.GetBytes((ushort)((group.type & 3) | (group.sign & 1) << 2 | (group.use_float_to_transmit & 1) << 3 | (group.not_copmress_algoritm & 1) << 4
                | (group.use_2bit_TC & 1) << 5 | (group.gruop_in_use & 1) << 6 | (group.float_for_everyone_param & 1) << 7 | (group.float_ & 1) << 8)));
            _bytes.AddRange(new byte[2]);
            for (int i = 0; i < Encm3V5Constants.adaptive_group_algoritm; i++)
            {
                var a = group.adaptive_algoritm != null && i < group.adaptive_algoritm.Count ? group.adaptive_algoritm[i] : new Tadaptive_algoritm();
                _bytes.Add((byte)((a.absolut_adaptiv_algoritm & 1) | (a.relative_adaptiv_algoritm & 1) << 1 | (a.limit_adaptiv_algoritm & 1) << 2));
                _bytes.AddRange(new byte[3]);
                bool isFloat = group.float_ != 0;
                _bytes.AddRange(isFloat ? BitConverter.GetBytes(a.delta_absolut_f) : BitConverter.GetBytes(a.delta_absolut_l));
                _bytes.AddRange(isFloat ? BitConverter.GetBytes(a.delta_relative_f) : BitConverter.GetBytes(a.delta_relative_l));
                _bytes.AddRange(isFloat ? BitConverter.GetBytes(a.upper_bound_f) : BitConverter.GetBytes(a.upper_bound_l));
                _bytes.AddRange(isFloat ? BitConverter.GetBytes(a.lower_bound_f) : BitConverter.GetBytes(a.lower_bound_l));
                PackChannelMask(a.mask);
                _bytes.AddRange(new byte[2]);
            }
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
            {
                var p = group.periodic_algoritm != null && i < group.periodic_algoritm.Count ? group.periodic_algoritm[i] : new Tperiodic_algoritm();
                _bytes.AddRange(BitConverter.GetBytes(p.time_transmit));
                PackChannelMask(p.mask);
            }
            for (int i = 0; i < 2; i++)
            {
                var c = group.chanel_TI != null && i < group.chanel_TI.Count ? group.chanel_TI[i] : new Tchanel_TI();
                PackByteTable(c.TI, 5, 0);
                _bytes.Add(0);
                PackChannelMask(c.mask);
            }
            PackByteTable(group.TI, 5, 0);
            _bytes.Add(0);
            PackChannelMask(group.mask_background);
            PackChannelMask(group.mask100);
            PackChannelMask(group.mask101);
            _bytes.AddRange(BitConverter.GetBytes(group.K));
            _bytes.AddRange(EncodingStringToArray(group.string_group_descriptor, Encm3V5Constants.string_group_descriptor_max_length, false));
        }

        public virtual TGroup_descriptor UnPackGroup()
        {
            var group = new TGroup_descriptor();
            ushort value = _reader.ReadUInt16();
            group.type = (byte)(value & 3);
            group.sign = (byte)((value >> 2) & 1);
            group.use_float_to_transmit = (byte)((value >> 3) & 1);
            group.not_copmress_algoritm = (byte)((value >> 4) & 1);
            group.use_2bit_TC = (byte)((value >> 5) & 1);
            group.gruop_in_use = (byte)((value >> 6) & 1);
            group.float_for_everyone_param = (byte)((value >> 7) & 1);
            group.float_ = (byte)((value >> 8) & 1);
            _reader.ReadUInt16();
            group.adaptive_algoritm = new List<Tadaptive_algoritm>();
            for (int i = 0; i < Encm3V5Constants.adaptive_group_algoritm; i++)
            {
                byte flags = _reader.ReadByte();
                var a = new Tadaptive_algoritm { absolut_adaptiv_algoritm = (byte)(flags & 1), relative_adaptiv_algoritm = (byte)((flags >> 1) & 1), limit_adaptiv_algoritm = (byte)((flags >> 2) & 1), mask = new List<byte>() };
                _reader.ReadBytes(3);
                if (group.float_ != 0)
                {
                    a.delta_absolut_f = _reader.ReadSingle();
                    a.delta_relative_f = _reader.ReadSingle();
                    a.upper_bound_f = _reader.ReadSingle();
                    a.lower_bound_f = _reader.ReadSingle();
                }
                else
                {
                    a.delta_absolut_l = _reader.ReadUInt32();
                    a.delta_relative_l = _reader.ReadUInt32();
                    a.upper_bound_l = _reader.ReadUInt32();
                    a.lower_bound_l = _reader.ReadUInt32();
                }
                UnPackChannelMask(a.mask, _reader.ReadUInt16());
                _reader.ReadUInt16();
                group.adaptive_algoritm.Add(a);
            }
            group.periodic_algoritm = new List<Tperiodic_algoritm>();
            for (int i = 0; i < Encm3V5Constants.periodic_group_algoritm; i++)
            {
                var p = new Tperiodic_algoritm { time_transmit = _reader.ReadUInt16(), mask = new List<byte>() };
                UnPackChannelMask(p.mask, _reader.ReadUInt16());
                group.periodic_algoritm.Add(p);
            }
            group.chanel_TI = new List<Tchanel_TI>();
            for (int i = 0; i < 2; i++)
            {
                var c = new Tchanel_TI { TI = _reader.ReadBytes(5).ToList(), mask = new List<byte>() };
                _reader.ReadByte();
                UnPackChannelMask(c.mask, _reader.ReadUInt16());
                group.chanel_TI.Add(c);
            }
            group.TI = _reader.ReadBytes(5).ToList();
            _reader.ReadByte();
            group.mask_background = new List<byte>();
            UnPackChannelMask(group.mask_background, _reader.ReadUInt16());
            group.mask100 = new List<byte>();
            UnPackChannelMask(group.mask100, _reader.ReadUInt16());
            group.mask101 = new List<byte>();
            UnPackChannelMask(group.mask101, _reader.ReadUInt16());
            group.K = _reader.ReadSingle();
            group.string_group_descriptor = GetStringFromArray(_reader.ReadBytes(Encm3V5Constants.string_group_descriptor_max_length));
            return group;
        }

        #endregion

        #region Channels

        public virtual void PackChannels()
        {
            // channel_number records of 40 bytes: IP, port, timeout (8), link tuning (8), enable
            // word (4), start addresses (20)
            for (int i = 0; i < Encm3V5Constants.channel_number; i++)
            {
                var head_chanel = _model.head_chanels != null && i < _model.head_chanels.Count ? _model.head_chanels[i] : NewChannel();
                _bytes.AddRange(IpBytes(head_chanel.IP));
                _bytes.AddRange(BitConverter.GetBytes(head_chanel.port));
                _bytes.AddRange(BitConverter.GetBytes(head_chanel.timeout_chanel));
                PackChannelTlinkTuning(head_chanel);
                _bytes.AddRange(BitConverter.GetBytes(PackChannelEnabledisableFirstByte(head_chanel) | PackChannelEnabledisableUpperBytes(head_chanel)));
                PackChannelAddressing(head_chanel);
            }
        }

        public virtual void UnPackChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            for (int i = 0; i < Encm3V5Constants.channel_number; i++)
            {
                var head_chanel = NewChannel();
                head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
                head_chanel.port = _reader.ReadUInt16();
                head_chanel.timeout_chanel = _reader.ReadUInt16();
                // The enable word follows the link tuning; the tuning's meaning depends on the
                // protocol in it, so the word is read first and the tuning after.
                long tuning = _reader.BaseStream.Position;
                _reader.BaseStream.Position = tuning + 8;
                uint enabledisable = _reader.ReadUInt32();
                UnPackChannelEnabledisableFirstByte(head_chanel, enabledisable);
                UnPackChannelEnabledisableUpperBytes(head_chanel, enabledisable);
                _reader.BaseStream.Position = tuning;
                UnPackChannelTlinkTuning(head_chanel);
                _reader.ReadUInt32();
                UnPackChannelAddressing(head_chanel);
                _model.head_chanels.Add(head_chanel);
            }
        }

        public virtual void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            PackChannelTlinkTuningAddress(head_chanel);
            PackChannelTlinkTuningTuning(head_chanel);
            _bytes.AddRange(new byte[2]);
        }

        public virtual void UnPackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
            _reader.ReadUInt16();
        }

        /// <summary>
        /// Адрес канала и ASDU
        /// </summary>
        public virtual void PackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning?.address_device ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning?.ASDU_address ?? 0));
        }

        public virtual void UnPackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            ushort address = _reader.ReadUInt16();
            ushort asdu = _reader.ReadUInt16();
            if (head_chanel.chanel_tuning == null) head_chanel.chanel_tuning = new Tlink_tuning();
            head_chanel.chanel_tuning.address_device = address;
            head_chanel.chanel_tuning.ASDU_address = asdu;
        }

        /// <summary>
        /// Длины полей МЭК 101 (в записи канала)
        /// </summary>
        public virtual void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(TuningWord(head_chanel.chanel_tuning?.tuning)));
        }

        public virtual void UnPackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            if (head_chanel.chanel_tuning == null) head_chanel.chanel_tuning = new Tlink_tuning();
            head_chanel.chanel_tuning.tuning = TuningFromWord(_reader.ReadUInt16());
        }

        /// <summary>
        /// Начальные адреса канала (в записи канала)
        /// </summary>
        public virtual void PackChannelAddressing(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_SP));
        }

        public virtual void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            head_chanel.start_adress_TC = _reader.ReadUInt32();
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
            head_chanel.start_adress_SP = _reader.ReadUInt32();
        }

        /// <summary>
        /// Первый байт разрешений канала (в записи канала); версии с битовой раскладкой его задают
        /// </summary>
        public virtual UInt32 PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            var e = head_chanel.enable ?? new TEnableDisable();
            return (uint)((e.enable_TU & 1) | (e.enable_programming & 1) << 1 | (e.enable_synh_time & 1) << 2 | (e.enable_sverhadaptive & 1) << 3
                | (e.overwrite_default_port & 1) << 4 | (e.active_socket & 1) << 5 | (e.NT & 1) << 6 | (e.IV & 1) << 7);
        }

        public virtual void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            if (head_chanel.enable == null) head_chanel.enable = new TEnableDisable();
            head_chanel.enable.enable_TU = enabledisable & 1;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 1;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 1;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 1;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 1;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 1;
            head_chanel.enable.NT = (enabledisable >> 6) & 1;
            head_chanel.enable.IV = (enabledisable >> 7) & 1;
        }

        /// <summary>
        /// Маска каналов: по биту на канал, 16 бит
        /// </summary>
        public virtual void PackChannelMask(List<byte> mask)
        {
            ushort value = 0;
            for (int i = 0; i < 16 && mask != null && i < mask.Count; i++)
                if (mask[i] != 0) value |= (ushort)(1 << i);
            _bytes.AddRange(BitConverter.GetBytes(value));
        }

        public virtual void UnPackChannelMask(List<byte> mask, UInt16 value)
        {
            mask.Clear();
            for (int i = 0; i < 16; i++)
                mask.Add((byte)((value >> i) & 1));
        }

        #endregion

        #region Devices

        /// <summary>
        /// Запись устройства
        /// </summary>
        protected const int DeviceLength = 60;

        protected static ulong SelectedMask(IList<byte> selected)
        {
            ulong mask = 0;
            for (int i = 0; selected != null && i < selected.Count && i < 64; i++)
                if (selected[i] != 0) mask |= 1UL << i;
            return mask;
        }

        protected static System.Collections.ObjectModel.ObservableCollection<byte> SelectedList(ulong mask)
        {
            var list = new System.Collections.ObjectModel.ObservableCollection<byte>();
            for (int i = 0; i < 64; i++)
                list.Add((byte)((mask >> i) & 1));
            return list;
        }

        protected static TGooseSubscriber GooseSubscriber(Theading_device heading_device)
        {
            if (heading_device.GooseSubscriber == null) heading_device.GooseSubscriber = new TGooseSubscriber();
            if (heading_device.GooseSubscriber.DstAddress == null) heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            return heading_device.GooseSubscriber;
        }

        /// <summary>
        /// Порт устройства, 3 байта: порт (биты 0-4) и таймаут после приема (5-7); запреты и флаги
        /// опроса; проверки GOOSE, команда 100 и ее группа
        /// </summary>
        public virtual void PackDevicePort(Theading_device heading_device)
        {
            var p = heading_device.port ?? new TDevice();
            var goose = heading_device.GooseSubscriber;
            bool isGoose = heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE && goose != null;
            _bytes.Add((byte)((p.port & 0x1F) | (p.timeout_after_receive & 7) << 5));
            _bytes.Add((byte)((p.disable_opros & 1) | (p.enable101 & 1) << 1 | (p.disable_synh & 1) << 2 | (p.far_device_mask_OR & 1) << 3 | (p.TC_opr_disable & 1) << 4
                | ((isGoose ? goose.ignorVLAN : p.ignorVLAN) & 1) << 5 | ((isGoose ? goose.useSrcAddr : p.useSrcAddr) & 1) << 6 | ((isGoose ? goose.enableTestMode : p.enableTestMode) & 1) << 7));
            _bytes.Add((byte)((isGoose ? (goose.checkTime & 1) | (goose.checkTest & 1) << 1 : 0) | (p.enable100_gr1 & 1) << 2 | (p.nomer100_gr & 0xF) << 3));
        }

        public virtual void UnPackDevicePort(Theading_device heading_device)
        {
            byte first = _reader.ReadByte(), second = _reader.ReadByte(), third = _reader.ReadByte();
            heading_device.port = new TDevice
            {
                port = (byte)(first & 0x1F),
                timeout_after_receive = (byte)(first >> 5),
                disable_opros = (byte)(second & 1),
                enable101 = (byte)((second >> 1) & 1),
                disable_synh = (byte)((second >> 2) & 1),
                far_device_mask_OR = (byte)((second >> 3) & 1),
                TC_opr_disable = (byte)((second >> 4) & 1),
                ignorVLAN = (byte)((second >> 5) & 1),
                useSrcAddr = (byte)((second >> 6) & 1),
                enableTestMode = (byte)((second >> 7) & 1),
                enable100_gr1 = (byte)((third >> 2) & 1),
                nomer100_gr = (byte)((third >> 3) & 0xF),
            };
            if ((third & 3) != 0 || (second & 0xE0) != 0)
            {
                var goose = GooseSubscriber(heading_device);
                goose.ignorVLAN = heading_device.port.ignorVLAN;
                goose.useSrcAddr = heading_device.port.useSrcAddr;
                goose.enableTestMode = heading_device.port.enableTestMode;
                goose.checkTime = (byte)(third & 1);
                goose.checkTest = (byte)((third >> 1) & 1);
            }
        }

        public virtual void PackDevices()
        {
            // Device count, a reserved word, then max_support_device records of DeviceLength bytes;
            // records past the count erased (0xFF)
            var devices = _model.heading_devices ?? new List<Theading_device>();
            int count = Math.Min(devices.Count, Encm3V5Constants.max_support_device(Version));
            _bytes.AddRange(BitConverter.GetBytes((ushort)count));
            _bytes.Add(0xFF);
            _bytes.Add(0xFF);
            for (int i = 0; i < Encm3V5Constants.max_support_device(Version); i++)
            {
                int start = _bytes.Count;
                if (i < count)
                    PackDevice(devices[i]);
                else
                    _bytes.AddRange(Enumerable.Repeat((byte)0xFF, DeviceLength));
                if (_bytes.Count - start != DeviceLength)
                    throw new InvalidOperationException($"Device {i} takes {_bytes.Count - start} bytes instead of {DeviceLength}");
            }
        }

        public virtual void UnPackDevices()
        {
            int count = _reader.ReadUInt16();
            _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < Encm3V5Constants.max_support_device(Version); i++)
            {
                long start = _reader.BaseStream.Position;
                if (i < count)
                    _model.heading_devices.Add(UnPackDevice());
                _reader.BaseStream.Position = start + DeviceLength;
            }
        }

        /// <summary>
        /// Запись устройства, затем части, которые версии раскладывают сами
        /// </summary>
        public virtual void PackDevice(Theading_device heading_device)
        {
            // Port (3 bytes), type, link tuning (6), name, start addresses and counts (14), reserved
            // word, IP (4), password (8), selected TS and TI (8 + 8), keep-alive word and a reserved word
            PackDevicePort(heading_device);
            _bytes.Add(heading_device.type_device);
            PackDeviceSpecificRes1(heading_device);
            _bytes.AddRange(BitConverter.GetBytes(heading_device.name_device));
            PackDeviceParametersStartAndCountAddress(heading_device);
            _bytes.AddRange(new byte[2]);
            PackDeviceSpecificRes2(heading_device);
            PackDeviceSpecificRes3(heading_device);
            _bytes.AddRange(BitConverter.GetBytes(SelectedMask(heading_device.select_TC)));
            _bytes.AddRange(BitConverter.GetBytes(SelectedMask(heading_device.select_TI)));
            PackDeviceSpecificRes4(heading_device);
        }

        public virtual Theading_device UnPackDevice()
        {
            var heading_device = new Theading_device();
            UnPackDevicePort(heading_device);
            heading_device.type_device = _reader.ReadByte();
            UnPackDeviceSpecificRes1(heading_device);
            heading_device.name_device = _reader.ReadUInt16();
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            _reader.ReadUInt16();
            UnPackDeviceSpecificRes2(heading_device);
            UnPackDeviceSpecificRes3(heading_device);
            heading_device.select_TC = SelectedList(_reader.ReadUInt64());
            heading_device.select_TI = SelectedList(_reader.ReadUInt64());
            UnPackDeviceSpecificRes4(heading_device);
            return heading_device;
        }

        /// <summary>
        /// Devices whose settings stand in the heap keep their heap addresses in the start address
        /// fields (the dispatch of the V16 serializer, without the types of later versions)
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            switch ((Encm3V5Constants.c_devicetype)heading_device.type_device)
            {
                case Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE: PackDeviceGooseSubscriberExternalDI(heading_device); break;
                case Encm3V5Constants.c_devicetype.IEC103: PackDeviceIec103AsduTs(heading_device); break;
                case Encm3V5Constants.c_devicetype.SUMINTERNAL: PackDeviceSumInternalTs(heading_device); break;
                case Encm3V5Constants.c_devicetype.IO_INTERNAL: PackDeviceInternalDIO(heading_device); break;
                case Encm3V5Constants.c_devicetype.LOGIC_DO: PackDeviceLogicDOLogicTuTs(heading_device); break;
                default: PackDeviceParametersTsStartAddress(heading_device); break;
            }
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.LOGIC_DO)
                PackDeviceLogicDOTuTs(heading_device);
            else
                PackDeviceParametersTsOprosaStartAddress(heading_device);
            switch ((Encm3V5Constants.c_devicetype)heading_device.type_device)
            {
                case Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE: PackDeviceGooseSubscriberExternalAI(heading_device); break;
                case Encm3V5Constants.c_devicetype.IEC103: PackDeviceIec103AsduTi(heading_device); break;
                case Encm3V5Constants.c_devicetype.SUMINTERNAL: PackDeviceSumInternalTi(heading_device); break;
                case Encm3V5Constants.c_devicetype.LOGIC_DO: PackDeviceLogicDOTiTs(heading_device); break;
                default: PackDeviceParametersTiStartAddress(heading_device); break;
            }
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        public virtual void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            bool goose = heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE;
            if (goose) UnPackDeviceGooseSubscriberExternalDI(heading_device); else UnPackDeviceParametersTsStartAddress(heading_device);
            UnPackDeviceParametersTsOprosaStartAddress(heading_device);
            if (goose) UnPackDeviceGooseSubscriberExternalAI(heading_device); else UnPackDeviceParametersTiStartAddress(heading_device);
            UnPackDeviceParametersNumTs(heading_device);
            UnPackDeviceParametersNumTsOprosa(heading_device);
            UnPackDeviceParametersNumTi(heading_device);
            UnPackDeviceParametersNumTu(heading_device);
        }

        #region Parts of the device record (written with the record; later versions lay some out themselves)

        public virtual void PackDeviceTuning(Theading_device heading_device)
        {
            var tuning = heading_device.link_tuning ?? new Tlink_tuning();
            // A CE device's ASCII address is a zero-terminated heap string at its device address
            // (the ENMU layout of CE6850m; CE30x keeps its address in the same field)
            if (IsCeDevice(heading_device) && heading_device.addressAscii != null)
            {
                var heap = new HeapStructureLite();
                heap.data.AddRange(Win1251.GetBytes(heading_device.addressAscii));
                heap.data.Add(0);
                tuning.address_device = _heapClass.AddHeap(heap);
            }
            _bytes.AddRange(BitConverter.GetBytes(tuning.address_device));
            _bytes.AddRange(BitConverter.GetBytes(tuning.ASDU_address));
            _bytes.AddRange(BitConverter.GetBytes(TuningWord(tuning.tuning)));
        }

        public virtual void UnPackDeviceTuning(Theading_device heading_device)
        {
            heading_device.link_tuning = new Tlink_tuning { address_device = _reader.ReadUInt16(), ASDU_address = _reader.ReadUInt16() };
            heading_device.link_tuning.tuning = TuningFromWord(_reader.ReadUInt16());
        }

        public virtual void PackDeviceIp(Theading_device heading_device)
        {
            _bytes.AddRange(IpBytes(heading_device.EthernetDevice?.IP ?? heading_device.IP));
        }

        public virtual void UnPackDeviceIp(Theading_device heading_device)
        {
            heading_device.IP = new IpAddress2(_reader.ReadBytes(4));
            if (heading_device.EthernetDevice == null) heading_device.EthernetDevice = new TEthernetDevice();
            heading_device.EthernetDevice.IP = heading_device.IP;
        }

        public virtual void PackDevicePassword(Theading_device heading_device)
        {
            for (int i = 0; i < Encm3V5Constants.password_for_cet_max; i++)
                _bytes.Add(heading_device.password != null && i < heading_device.password.Count ? heading_device.password[i] : (byte)0);
        }

        public virtual void UnPackDevicePassword(Theading_device heading_device)
        {
            heading_device.password = new System.Collections.ObjectModel.ObservableCollection<byte>(_reader.ReadBytes(Encm3V5Constants.password_for_cet_max));
        }

        public virtual void PackDeviceParametersTsStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceParametersTsStartAddress(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersTsOprosaStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCoprosa_start_adr));
        }

        public virtual void UnPackDeviceParametersTsOprosaStartAddress(Theading_device heading_device)
        {
            heading_device.TCoprosa_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersTiStartAddress(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceParametersTiStartAddress(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersNumTs(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TC));
        }

        public virtual void UnPackDeviceParametersNumTs(Theading_device heading_device)
        {
            heading_device.num_TC = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersNumTsOprosa(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TCoprosa));
        }

        public virtual void UnPackDeviceParametersNumTsOprosa(Theading_device heading_device)
        {
            heading_device.num_TCoprosa = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersNumTi(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TI));
        }

        public virtual void UnPackDeviceParametersNumTi(Theading_device heading_device)
        {
            heading_device.num_TI = _reader.ReadUInt16();
        }

        public virtual void PackDeviceParametersNumTu(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.num_TU));
        }

        public virtual void UnPackDeviceParametersNumTu(Theading_device heading_device)
        {
            heading_device.num_TU = _reader.ReadUInt16();
        }

        public virtual void PackDeviceSpecificRes1(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                PackDeviceGooseSubscriberDstAddr(heading_device);
            else
                PackDeviceTuning(heading_device);
        }

        public virtual void UnPackDeviceSpecificRes1(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                UnPackDeviceGooseSubscriberDstAddr(heading_device);
            else
                UnPackDeviceTuning(heading_device);
        }

        public virtual void PackDeviceSpecificRes2(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                PackDeviceGooseSubscriberConfRev(heading_device);
            else
                PackDeviceIp(heading_device);
        }

        public virtual void UnPackDeviceSpecificRes2(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                UnPackDeviceGooseSubscriberConfRev(heading_device);
            else
                UnPackDeviceIp(heading_device);
        }

        public virtual void PackDeviceSpecificRes3(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                PackDeviceGooseSubscriberSrcAddr(heading_device);
            else
                PackDevicePassword(heading_device);
        }

        public virtual void UnPackDeviceSpecificRes3(Theading_device heading_device)
        {
            if (heading_device.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE)
                UnPackDeviceGooseSubscriberSrcAddr(heading_device);
            else
                UnPackDevicePassword(heading_device);
        }

        public virtual void PackDeviceSpecificRes4(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCP_Keep_alive_timer));
            _bytes.AddRange(new byte[2]);
        }

        public virtual void UnPackDeviceSpecificRes4(Theading_device heading_device)
        {
            heading_device.TCP_Keep_alive_timer = _reader.ReadUInt16();
            _reader.ReadUInt16();
        }

        // A GOOSE subscriber (the record of the sibling ENCS families): the heap addresses of its
        // external DI and AI lists in the TS and TI start fields, the destination address, VLAN
        // and APPID in the link tuning, ConfRev in the IP field, the heap address of its
        // subscriber record and the source MAC in the password field.

        public virtual void PackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            var goose = heading_device.GooseSubscriber;
            if (goose != null) goose.ExternalDI_HeapIndex = PackHeapGooseSubscriberExternalParameters(goose.ExternalDI);
            _bytes.AddRange(BitConverter.GetBytes(goose?.ExternalDI_HeapIndex ?? heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceGooseSubscriberExternalDI(Theading_device heading_device)
        {
            GooseSubscriber(heading_device).ExternalDI_HeapIndex = _reader.ReadUInt16();
        }

        public virtual void PackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            var goose = heading_device.GooseSubscriber;
            if (goose != null) goose.ExternalAI_HeapIndex = PackHeapGooseSubscriberExternalParameters(goose.ExternalAI);
            _bytes.AddRange(BitConverter.GetBytes(goose?.ExternalAI_HeapIndex ?? heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceGooseSubscriberExternalAI(Theading_device heading_device)
        {
            GooseSubscriber(heading_device).ExternalAI_HeapIndex = _reader.ReadUInt16();
        }

        public virtual void PackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            var goose = heading_device.GooseSubscriber;
            if (goose != null)
            {
                var heap = new HeapStructure(1);
                PackGooseSubscriber(heap, goose);
                goose.GooseSubscriberSetting_HeapIndex = _heapClass.AddHeap(heap);
            }
            _bytes.AddRange(BitConverter.GetBytes(goose?.GooseSubscriberSetting_HeapIndex ?? 0));
            _bytes.AddRange((goose?.SrcAddr?.MAC ?? new byte[6]).Concat(new byte[6]).Take(6));
        }

        public virtual void UnPackDeviceGooseSubscriberSrcAddr(Theading_device heading_device)
        {
            GooseSubscriber(heading_device).GooseSubscriberSetting_HeapIndex = _reader.ReadUInt16();
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr(_reader.ReadBytes(6));
        }

        public virtual void PackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            var address = heading_device.GooseSubscriber?.DstAddress ?? new TDstAddress();
            foreach (var value in new[] { address.Addr, address.VLAN, address.APPID })
                _bytes.AddRange(BitConverter.GetBytes(value));
        }

        public virtual void UnPackDeviceGooseSubscriberDstAddr(Theading_device heading_device)
        {
            var address = GooseSubscriber(heading_device).DstAddress;
            address.Addr = _reader.ReadUInt16();
            address.VLAN = _reader.ReadUInt16();
            address.APPID = _reader.ReadUInt16();
        }

        public virtual void PackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.GooseSubscriber?.ConfRev ?? 0));
        }

        public virtual void UnPackDeviceGooseSubscriberConfRev(Theading_device heading_device)
        {
            GooseSubscriber(heading_device).ConfRev = _reader.ReadUInt32();
        }

        public virtual void PackDeviceIec61850Client(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceIec61850Client(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// МЭК 103: ASDU 1/2 (структура 5: ASDU, резерв, адрес элемента) по адресу ТС, ASDU 3/9
        /// (структура 4: ASDU, число ТИ, адрес элемента, 32-битная маска) по адресу ТИ
        /// </summary>
        public virtual void PackDeviceIec103AsduTs(Theading_device heading_device)
        {
            var settings = heading_device.Iec103Device?.asduTsSettings;
            if (settings != null)
            {
                var entries = (settings.ASDU103_1_2 ?? new List<TASDU_103_1_2>()).Take(settings.num_ASDU12).ToList();
                heading_device.TC_start_adr = AddHeapStructure((byte)entries.Count, 5,
                    entries.SelectMany(e => new[] { e.ASDU, (byte)0xFF }.Concat(BitConverter.GetBytes(e.Adr_element))));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceIec103AsduTs(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceIec103AsduTi(Theading_device heading_device)
        {
            var settings = heading_device.Iec103Device?.asduTiSettings;
            if (settings != null)
            {
                var entries = (settings.ASDU103_3_9 ?? new List<TASDU_103_3_9>()).Take(settings.num_ASDU39).ToList();
                heading_device.TI_start_adr = AddHeapStructure((byte)entries.Count, 4, entries.SelectMany(e => new[] { e.ASDU, e.num_TI }
                    .Concat(BitConverter.GetBytes(e.Adr_element))
                    .Concat(BitConverter.GetBytes((e.mask ?? new List<byte>()).Take(32).Select((bit, i) => bit != 0 ? 1u << i : 0u).Aggregate(0u, (m, b) => m | b)))));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceIec103AsduTi(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Суммирующее устройство: по адресу ТС таблица (структура 8) адресов суммируемых ТС
        /// (структура 9), по адресу ТИ таблица (структура 6) адресов расчетных ТИ (7, у поздних
        /// версий и 16)
        /// </summary>
        public virtual void PackDeviceSumInternalTs(Theading_device heading_device)
        {
            var summ = heading_device.SumDevice?.summ_TC;
            if (summ != null)
            {
                var addresses = (summ.index_Sequence_internal_TC ?? new List<TSequence_internal_TC>()).Take(summ.num_summ_TC)
                    .Select(p => AddHeapLite(PackDeviceSumInternalTsSetting(p))).ToList();
                heading_device.TC_start_adr = AddHeapStructure((byte)addresses.Count, 8, addresses.SelectMany(a => BitConverter.GetBytes(a)));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceSumInternalTs(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceSumInternalTi(Theading_device heading_device)
        {
            var summ = heading_device.SumDevice?.summ_parameters;
            if (summ != null)
            {
                var addresses = (summ.index_Sequence_internal_parameters ?? new List<TSequence_internal_parameters>()).Take(summ.num_summ_parameters)
                    .Select(p => AddHeapLite(PackDeviceSumInternalTiSetting(p))).ToList();
                heading_device.TI_start_adr = AddHeapStructure((byte)addresses.Count, 6, addresses.SelectMany(a => BitConverter.GetBytes(a)));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceSumInternalTi(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Встроенные входы-выходы: адреса ТУ (структура 10) по адресу ТС
        /// </summary>
        public virtual void PackDeviceInternalDIO(Theading_device heading_device)
        {
            var tu = heading_device.InternalDioDevice?.sequence_internal_TU;
            if (tu != null)
            {
                var addresses = (tu.Adr_element ?? new List<ushort>()).Take(tu.num_internal_TU).ToList();
                heading_device.TC_start_adr = AddHeapStructure((byte)addresses.Count, 10, addresses.SelectMany(a => BitConverter.GetBytes(a)));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        public virtual void UnPackDeviceInternalDIO(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Логика ТУ: пускатели ТУ (структура 12, 4 слова на запись) по адресу ТС, ТС по ТУ с
        /// временами (структура 14) по адресу ТС опроса, ТС по уставкам ТИ (структура 15, 16 байт
        /// на запись) по адресу ТИ
        /// </summary>
        public virtual void PackDeviceLogicDOLogicTuTs(Theading_device heading_device)
        {
            var starter = heading_device.LogicDODeviceIntrnlStarterTU;
            if (starter != null)
            {
                var records = (starter.starterTU ?? new List<TstarterTU>()).Take(starter.num_summ_TC).ToList();
                heading_device.TC_start_adr = AddHeapStructure((byte)records.Count, 12, records.SelectMany(s => new[]
                {
                    (ushort)((s.out_adr_TCdevice & 0x7FFF) | (s.invert_TCdevice & 1) << 15),
                    (ushort)((s.out_adr_TCmust_be & 0x7FFF) | (s.invert_TCmust_be & 1) << 15),
                    TuWord(s.adr_TU_on, s.ignore_TUon, s.use_reserv_table_TUon, s.use_table_TUon_TABLEoff, s.invert_TUon, s.use_ustavka_when_TUon),
                    TuWord(s.adr_TU_off, s.ignore_TUoff, s.use_reserv_table_TUoff, s.use_table_TUoff_TABLEon, s.invert_TUoff, s.use_ustavka_when_TUoff),
                }.SelectMany(w => BitConverter.GetBytes(w))));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TC_start_adr));
        }

        /// <summary>
        /// Слово ТУ пускателя: адрес (биты 0-10), игнорировать, резервная таблица, таблица
        /// ВКЛ/ОТКЛ, инверсия, уставка (биты 11-15)
        /// </summary>
        protected static ushort TuWord(ushort address, ushort ignore, ushort reserve, ushort table, ushort invert, ushort setpoint)
        {
            return (ushort)((address & 0x7FF) | (ignore & 1) << 11 | (reserve & 1) << 12 | (table & 1) << 13 | (invert & 1) << 14 | (setpoint & 1) << 15);
        }

        public virtual void UnPackDeviceLogicDOLogicTuTs(Theading_device heading_device)
        {
            heading_device.TC_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceLogicDOTuTs(Theading_device heading_device)
        {
            var ts = heading_device.LogicDODeviceIntrnlTsFromTU;
            if (ts != null)
            {
                var times = (ts.time_of_set_ts ?? new List<ushort>()).Take(ts.num_TU_TC).ToList();
                heading_device.TCoprosa_start_adr = AddHeapStructure((byte)times.Count, 14, times.SelectMany(t => BitConverter.GetBytes(t)));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TCoprosa_start_adr));
        }

        public virtual void UnPackDeviceLogicDOTuTs(Theading_device heading_device)
        {
            heading_device.TCoprosa_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceLogicDOTiTs(Theading_device heading_device)
        {
            var ti = heading_device.LogicDODeviceIntrnlTiFromTU;
            if (ti != null)
            {
                var configs = (ti.SPConfig ?? new List<TSPConfig>()).Take(ti.num_TI_TC).ToList();
                heading_device.TI_start_adr = AddHeapStructure((byte)configs.Count, 15, configs.SelectMany(c => BitConverter.GetBytes(c.out_adr)
                    .Concat(new[] { (byte)((c.module & 1) | (c.float_group & 1) << 1 | (c.sign & 1) << 2), c.mode })
                    .Concat(new[] { c.thershold_hi, c.thershold, c.histeresis }.SelectMany(f => BitConverter.GetBytes(f)))));
            }
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceLogicDOTiTs(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        public virtual void PackDeviceSnmpTi(Theading_device heading_device)
        {
            _bytes.AddRange(BitConverter.GetBytes(heading_device.TI_start_adr));
        }

        public virtual void UnPackDeviceSnmpTi(Theading_device heading_device)
        {
            heading_device.TI_start_adr = _reader.ReadUInt16();
        }

        #endregion

        #endregion

        #region Heap structures

        /// <summary>
        /// Структура кучи: 0x6405 (тег 5, stat 100), счетчик, вид, данные; адрес в 4-байтных
        /// единицах
        /// </summary>
        protected ushort AddHeapStructure(byte count, byte kind, IEnumerable<byte> data)
        {
            var bytes = new List<byte> { 5, 100, count, kind };
            bytes.AddRange(data);
            return AddHeapLite(bytes);
        }

        protected ushort AddHeapLite(List<byte> data)
        {
            var heap = new HeapStructureLite();
            heap.data.AddRange(data);
            return _heapClass.AddHeap(heap);
        }

        /// <summary>
        /// Данные структуры вида kind по адресу кучи; null, если ее там нет
        /// </summary>
        protected ByteReader HeapStructureReader(ushort heapAddress, byte kind, out byte count)
        {
            var header = (_model.heap ?? new List<byte>()).Skip(heapAddress * 4).Take(4).ToArray();
            count = header.Length == 4 ? header[2] : (byte)0;
            if (header.Length < 4 || header[0] != 5 || header[1] != 100 || header[3] != kind)
                return null;
            return new ByteReader(_model.heap.Skip(heapAddress * 4 + 4).ToArray());
        }

        /// <summary>
        /// Структуры устройств в куче, по адресам из записей устройств
        /// </summary>
        public virtual void UnPackHeapStructures()
        {
            // The heap was read before the sections (UnPackHeap); its area is passed here.
            _reader.ReadBytes(Encm3V5Constants.max_heap_length(Version));
            UnPackHeapStringsDevicesDescription();
            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapInternalDioDevices();
            UnPackHeapLogicalDODevices();
            UnPackHeapIec61850Clients();
            UnPackHeapSnmpDevices();
            UnPackHeapCe30xDevices();
            UnPackHeapCe6850mDevices();
            UnPackHeap_SnmpTraps();
        }

        /// <summary>
        /// Описания устройств, по одному на устройство в их порядке, с позиции, которую дает
        /// последнее слово кучи: код 1251, до 16 байт, с нулем, если короче (the ENMU V02 heap,
        /// written by PackHeap). Erased flash there (0xFF: the stored V15 image) holds none.
        /// </summary>
        public virtual void UnPackHeapStringsDevicesDescription()
        {
            var heap = _model.heap;
            if (heap == null || heap.Count < 8) return;
            int offset = BitConverter.ToInt32(heap.ToArray(), heap.Count - 4);
            foreach (var device in _model.heading_devices)
            {
                if (offset < 0 || offset >= heap.Count - 8 || heap[offset] == 0xFF) break;
                var text = heap.Skip(offset).Take(16).TakeWhile(b => b != 0).ToArray();
                offset += text.Length < 16 ? text.Length + 1 : 16;
                device.Description = Win1251.GetString(text);
            }
        }

        /// <summary>
        /// Подписчик GOOSE: запись подписчика (структура 1) и списки внешних DI и AI (структура 3)
        /// по адресам из записи устройства
        /// </summary>
        public virtual void UnPackHeapGooseSubscribers()
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.GOOSE_SUBSCRIBE))
            {
                var goose = GooseSubscriber(device);
                var reader = HeapStructureReader(goose.GooseSubscriberSetting_HeapIndex, 1, out byte length);
                if (reader != null)
                    UnPackGooseSubscriber(goose, reader, length);
                goose.ExternalDI = UnPackHeapGooseSubscriberExternalParameters(goose.ExternalDI_HeapIndex);
                goose.ExternalAI = UnPackHeapGooseSubscriberExternalParameters(goose.ExternalAI_HeapIndex);
            }
        }

        /// <summary>
        /// Внешний параметр, 4 байта: идентификатор, затем индекс структуры в наборе данных (SPS,
        /// DPC) или индексы stVal (f, i), q и t
        /// </summary>
        public virtual List<TExternalParameter> UnPackHeapGooseSubscriberExternalParameters(ushort heapAddress)
        {
            var parameters = new List<TExternalParameter>();
            var reader = HeapStructureReader(heapAddress, 3, out byte length);
            for (int i = 0; reader != null && i < length / 4; i++)
            {
                var parameter = new TExternalParameter { Id = reader.ReadByte() };
                var indexes = reader.ReadBytes(3);
                if (IsStructureParameter(parameter.Id))
                    parameter.Structure_DataSetParameterIndex = indexes[0];
                else
                {
                    parameter.StVal_DataSetParameterIndex = indexes[0];
                    parameter.q_DataSetParameterIndex = indexes[1];
                    parameter.t_DataSetParameterIndex = indexes[2];
                }
                parameters.Add(parameter);
            }
            return parameters;
        }

        public virtual ushort PackHeapGooseSubscriberExternalParameters(List<TExternalParameter> parameters)
        {
            var heap = new HeapStructure(3);
            foreach (var parameter in parameters ?? new List<TExternalParameter>())
            {
                heap.data.Add(parameter.Id);
                heap.data.AddRange(IsStructureParameter(parameter.Id)
                    ? new byte[] { parameter.Structure_DataSetParameterIndex, 0, 0 }
                    : new[] { parameter.StVal_DataSetParameterIndex, parameter.q_DataSetParameterIndex, parameter.t_DataSetParameterIndex });
            }
            return _heapClass.AddHeap(heap);
        }

        private static bool IsStructureParameter(byte id)
        {
            return id == (byte)IdExternalParameter.idExtDi_SPS || id == (byte)IdExternalParameter.idExtDi_DPC;
        }

        public virtual void UnPackHeapIec103Devices()
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.IEC103))
            {
                var ts = new TASDU_103TC { ASDU103_1_2 = new List<TASDU_103_1_2>() };
                var ti = new TASDU_103TI { ASDU103_3_9 = new List<TASDU_103_3_9>() };
                device.Iec103Device = new TIec103Device { asduTsSettings = ts, asduTiSettings = ti };
                var reader = HeapStructureReader(device.TC_start_adr, 5, out byte count);
                for (int i = 0; reader != null && i < count; i++)
                {
                    var asdu = new TASDU_103_1_2 { ASDU = reader.ReadByte() };
                    reader.ReadByte();
                    asdu.Adr_element = reader.ReadUInt16();
                    ts.ASDU103_1_2.Add(asdu);
                }
                ts.num_ASDU12 = (byte)ts.ASDU103_1_2.Count;
                reader = HeapStructureReader(device.TI_start_adr, 4, out count);
                for (int i = 0; reader != null && i < count; i++)
                {
                    var asdu = new TASDU_103_3_9 { ASDU = reader.ReadByte(), num_TI = reader.ReadByte(), Adr_element = reader.ReadUInt16() };
                    uint mask = reader.ReadUInt32();
                    asdu.mask = Enumerable.Range(0, 32).Select(bit => (byte)(mask >> bit & 1)).ToList();
                    ti.ASDU103_3_9.Add(asdu);
                }
                ti.num_ASDU39 = (byte)ti.ASDU103_3_9.Count;
            }
        }

        public virtual void UnPackHeapSumInternalDevices()
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.SUMINTERNAL))
            {
                var sum = device.SumDevice = new TSumInternalDevice { summ_TC = new Tsumm_TC(), summ_parameters = new Tsumm_parameters() };
                var reader = HeapStructureReader(device.TC_start_adr, 8, out byte count);
                for (int i = 0; reader != null && i < count; i++)
                {
                    var ts = HeapStructureReader(reader.ReadUInt16(), 9, out byte inputs);
                    if (ts != null)
                        sum.summ_TC.index_Sequence_internal_TC.Add(UnPackDeviceSumInternalTsSetting(ts, inputs));
                }
                sum.summ_TC.num_summ_TC = (byte)sum.summ_TC.index_Sequence_internal_TC.Count;
                reader = HeapStructureReader(device.TI_start_adr, 6, out count);
                for (int i = 0; reader != null && i < count; i++)
                    UnPackDeviceSumInternalTiSettings(sum.summ_parameters, reader.ReadUInt16());
                sum.summ_parameters.num_summ_parameters = (byte)sum.summ_parameters.index_Sequence_internal_parameters.Count;
            }
        }

        /// <summary>
        /// Суммируемый ТС (структура 9, счетчик - число входов): признаки (бит 0 начальное
        /// значение, 1 инверсия входов, 2-4 действие, 5 инверсия выхода, 6 ТС опроса, 7 действие
        /// по времени), резервный байт, адреса входов
        /// </summary>
        public virtual List<byte> PackDeviceSumInternalTsSetting(TSequence_internal_TC parameter)
        {
            var bytes = new List<byte> { 5, 100, parameter.num_internal_TC, 9,
                (byte)((parameter.init_TC & 1) | (parameter.invert_input_TC & 1) << 1 | (parameter.deistvie & 7) << 2 | (parameter.invert_output_TC & 1) << 5
                    | (parameter.get_TC_from_TC_oprosa & 1) << 6 | (parameter.time_deistvie & 1) << 7), 0xFF };
            foreach (var address in parameter.Adr_element ?? new List<ushort>())
                bytes.AddRange(BitConverter.GetBytes(address));
            return bytes;
        }

        public virtual TSequence_internal_TC UnPackDeviceSumInternalTsSetting(ByteReader byteReader, byte inputs)
        {
            byte option = byteReader.ReadByte();
            byteReader.ReadByte();
            var parameter = new TSequence_internal_TC
            {
                num_internal_TC = inputs,
                init_TC = (byte)(option & 1),
                invert_input_TC = (byte)(option >> 1 & 1),
                deistvie = (byte)(option >> 2 & 7),
                invert_output_TC = (byte)(option >> 5 & 1),
                get_TC_from_TC_oprosa = (byte)(option >> 6 & 1),
                time_deistvie = (byte)(option >> 7 & 1),
            };
            for (int i = 0; i < inputs; i++)
                parameter.Adr_element.Add(byteReader.ReadUInt16());
            return parameter;
        }

        public virtual void UnPackHeapInternalDioDevices()
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.IO_INTERNAL))
            {
                var reader = HeapStructureReader(device.TC_start_adr, 10, out byte count);
                if (reader == null) continue;
                var tu = new TSequence_internal_TU { num_internal_TU = count };
                for (int i = 0; i < count; i++)
                    tu.Adr_element.Add(reader.ReadUInt16());
                device.InternalDioDevice = new TInternalDioDevice { sequence_internal_TU = tu };
            }
        }

        public virtual void UnPackHeapLogicalDODevices()
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)Encm3V5Constants.c_devicetype.LOGIC_DO))
            {
                var reader = HeapStructureReader(device.TC_start_adr, 12, out byte count);
                if (reader != null)
                    device.LogicDODeviceIntrnlStarterTU = new Tintrnl_starterTU { num_summ_TC = count, starterTU = Enumerable.Range(0, count).Select(_ => UnPackLogicDOStarterTU(reader)).ToList() };
                reader = HeapStructureReader(device.TCoprosa_start_adr, 14, out count);
                if (reader != null)
                    device.LogicDODeviceIntrnlTsFromTU = new Tintrnl_TC_fromTU { num_TU_TC = count, time_of_set_ts = Enumerable.Range(0, count).Select(_ => reader.ReadUInt16()).ToList() };
                reader = HeapStructureReader(device.TI_start_adr, 15, out count);
                if (reader != null)
                    device.LogicDODeviceIntrnlTiFromTU = new Tintrnl_TI_fromTU
                    {
                        num_TI_TC = count,
                        SPConfig = Enumerable.Range(0, count).Select(_ =>
                        {
                            var config = new TSPConfig { out_adr = reader.ReadUInt16() };
                            byte flags = reader.ReadByte();
                            config.module = (byte)(flags & 1);
                            config.float_group = (byte)(flags >> 1 & 1);
                            config.sign = (byte)(flags >> 2 & 1);
                            config.mode = reader.ReadByte();
                            config.thershold_hi = reader.ReadSingle();
                            config.thershold = reader.ReadSingle();
                            config.histeresis = reader.ReadSingle();
                            return config;
                        }).ToList(),
                    };
            }
        }

        protected static TstarterTU UnPackLogicDOStarterTU(ByteReader reader)
        {
            ushort device = reader.ReadUInt16(), mustBe = reader.ReadUInt16(), on = reader.ReadUInt16(), off = reader.ReadUInt16();
            return new TstarterTU
            {
                out_adr_TCdevice = (ushort)(device & 0x7FFF), invert_TCdevice = (ushort)(device >> 15),
                out_adr_TCmust_be = (ushort)(mustBe & 0x7FFF), invert_TCmust_be = (ushort)(mustBe >> 15),
                adr_TU_on = (ushort)(on & 0x7FF), ignore_TUon = (ushort)(on >> 11 & 1), use_reserv_table_TUon = (ushort)(on >> 12 & 1),
                use_table_TUon_TABLEoff = (ushort)(on >> 13 & 1), invert_TUon = (ushort)(on >> 14 & 1), use_ustavka_when_TUon = (ushort)(on >> 15),
                adr_TU_off = (ushort)(off & 0x7FF), ignore_TUoff = (ushort)(off >> 11 & 1), use_reserv_table_TUoff = (ushort)(off >> 12 & 1),
                use_table_TUoff_TABLEon = (ushort)(off >> 13 & 1), invert_TUoff = (ushort)(off >> 14 & 1), use_ustavka_when_TUoff = (ushort)(off >> 15),
            };
        }

        public virtual void UnPackHeapIec61850Clients()
        {
            // No layout: the tree gives the client's control record only, not the record of the
            // client (report, mapping) nor its structure kind; its TS start address stays as read.
        }

        public virtual void UnPackHeapSnmpDevices()
        {
            // No layout: no serializer in the tree reads or writes an SNMP device's TI table.
        }

        public virtual void UnPackHeapCe30xDevices()
        {
            UnPackHeapCeAddresses(Encm3V5Constants.c_devicetype.CE30X);
        }

        public virtual void UnPackHeapCe6850mDevices()
        {
            UnPackHeapCeAddresses(Encm3V5Constants.c_devicetype.CE6850M);
        }

        protected static bool IsCeDevice(Theading_device device)
        {
            return device.type_device == (byte)Encm3V5Constants.c_devicetype.CE6850M || device.type_device == (byte)Encm3V5Constants.c_devicetype.CE30X;
        }

        protected void UnPackHeapCeAddresses(Encm3V5Constants.c_devicetype type)
        {
            foreach (var device in _model.heading_devices.Where(d => d.type_device == (byte)type && d.link_tuning != null))
                device.addressAscii = Win1251.GetString(_model.heap.Skip(device.link_tuning.address_device * 4).Take(20).TakeWhile(b => b != 0).ToArray());
        }

        public virtual void UnPackHeap_SnmpTraps()
        {
            // No layout: the stored V15 image holds one trap record (structure 0x12: IP addresses,
            // community, special code, enterprise OID), but the parts of the trap and the index
            // tables after them can't be told apart; the trap references stay as read.
        }

        /// <summary>
        /// Запись подписчика GOOSE (структура 1): ссылки кучи на строки IED, LD, имени, набора
        /// данных и GoID (в 4-байтных единицах)
        /// </summary>
        public virtual void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
        {
            foreach (var text in new[] { gooseSubscriber.Ied, gooseSubscriber.Ld, gooseSubscriber.Name, gooseSubscriber.DataSet, gooseSubscriber.GoID })
                heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(text)));
        }

        public virtual void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            gooseSubscriber.Ied = UnPackHeapGooseString((ushort)(byteReader.ReadUInt16() * 4));
            gooseSubscriber.Ld = UnPackHeapGooseString((ushort)(byteReader.ReadUInt16() * 4));
            gooseSubscriber.Name = UnPackHeapGooseString((ushort)(byteReader.ReadUInt16() * 4));
            gooseSubscriber.DataSet = UnPackHeapGooseString((ushort)(byteReader.ReadUInt16() * 4));
            gooseSubscriber.GoID = UnPackHeapGooseString((ushort)(byteReader.ReadUInt16() * 4));
        }

        /// <summary>
        /// Расчетный ТИ (структура 7; бит 6 вида - коэффициент float, бит 7 - делитель, счетчик -
        /// число слагаемых): коэффициент, адреса слагаемых
        /// </summary>
        public virtual List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            var bytes = new List<byte> { 5, 100, parameter.num_internal_parameters, (byte)(7 | (parameter.float_group & 1) << 6 | (parameter.delitel & 1) << 7) };
            bytes.AddRange(parameter.float_group == 0 ? BitConverter.GetBytes(parameter.long_koeff) : BitConverter.GetBytes(parameter.float_koeff));
            foreach (var address in parameter.Adr_element ?? new List<ushort>())
                bytes.AddRange(BitConverter.GetBytes(address));
            return bytes;
        }

        public virtual void UnPackDeviceSumInternalTiSetting(ByteReader byteReader, TSequence_internal_parameters parameter)
        {
            if (parameter.float_group == 0)
                parameter.long_koeff = byteReader.ReadInt32();
            else
                parameter.float_koeff = byteReader.ReadSingle();
            parameter.Adr_element = parameter.Adr_element ?? new List<ushort>();
            for (int i = 0; i < parameter.num_internal_parameters; i++)
                parameter.Adr_element.Add(byteReader.ReadUInt16());
        }

        /// <summary>
        /// Расчетный ТИ из кучи по адресу (later versions add the kind with two coefficients)
        /// </summary>
        public virtual void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, UInt16 heapAddress)
        {
            var header = _model.heap.Skip(heapAddress * 4).Take(4).ToArray();
            if (header.Length < 4 || header[0] != 5 || header[1] != 100 || (header[3] & 0x3F) != 7)
                return;
            var parameter = new TSequence_internal_parameters { num_internal_parameters = header[2], float_group = (byte)(header[3] >> 6 & 1), delitel = (byte)(header[3] >> 7) };
            UnPackDeviceSumInternalTiSetting(new ByteReader(_model.heap.Skip(heapAddress * 4 + 4).ToArray()), parameter);
            summ_parameters.index_Sequence_internal_parameters.Add(parameter);
        }

        #endregion

        #region Tables

        public virtual void PackParametersTs()
        {
            PackConvertTable(_model.convert_table_TC, Encm3V5Constants.max_TC_parameters);
        }

        public virtual void UnPackParametersTs()
        {
            _model.convert_table_TC = UnPackConvertTable(Encm3V5Constants.max_TC_parameters);
        }

        /// <summary>
        /// Таблицы ТУ (одна до V03, затем ВКЛ и ОТКЛ)
        /// </summary>
        public virtual void PackParametersTu()
        {
            // From V03 a table for ON and one for OFF, before one table
            if (Version >= Encm3V5Version.V03)
            {
                PackTuTable(_model.convert_table_TU_ON);
                PackTuTable(_model.convert_table_TU_OFF);
            }
            else
                PackTuTable(_model.convert_table_TU);
        }

        public virtual void UnPackParametersTu()
        {
            if (Version >= Encm3V5Version.V03)
            {
                _model.convert_table_TU_ON = UnPackTuTableV2();
                _model.convert_table_TU_OFF = UnPackTuTableV2();
            }
            else
                _model.convert_table_TU = UnPackTuTable();
        }

        public virtual void PackSnmpTraps()
        {
            // MAX_Trap_num heap references of the trap records (0xFFFF: none)
            for (int i = 0; i < Encm3V5Constants.MAX_Trap_num; i++)
                _bytes.AddRange(BitConverter.GetBytes(_model.pnt_snmp_trap_heap != null && i < _model.pnt_snmp_trap_heap.Count ? _model.pnt_snmp_trap_heap[i] : (ushort)0xFFFF));
        }

        public virtual void UnPackSnmpTraps()
        {
            _model.pnt_snmp_trap_heap = new List<ushort>();
            for (int i = 0; i < Encm3V5Constants.MAX_Trap_num; i++)
                _model.pnt_snmp_trap_heap.Add(_reader.ReadUInt16());
        }

        /// <summary>
        /// Индексы коэффициентов ТИ и сами коэффициенты
        /// </summary>
        public virtual void PackCoeff()
        {
            // Coefficient number of each TI (byte), then koeffCount coefficients (float)
            PackByteTable(_model.indexKoeff_TI_parameters, Encm3V5Constants.max_TI_parameters, 0xFF);
            for (int i = 0; i < Encm3V5Constants.koeffCount; i++)
                _bytes.AddRange(_model.Koeff != null && i < _model.Koeff.Count ? BitConverter.GetBytes(_model.Koeff[i]) : new byte[] { 0xFF, 0xFF, 0xFF, 0xFF });
        }

        public virtual void UnPackCoeff()
        {
            _model.indexKoeff_TI_parameters = _reader.ReadBytes(Encm3V5Constants.max_TI_parameters).ToList();
            _model.Koeff = new List<float>();
            for (int i = 0; i < Encm3V5Constants.koeffCount; i++)
                _model.Koeff.Add(_reader.ReadSingle());
        }

        #endregion

        #region IEC 61850

        /// <summary>
        /// Часть МЭК 61850 (the stored V15 image, hardware 6, from offset 209212): the IEC 61850 heap
        /// (IEC61850_MAX_HEAP), common (8), MMS (12), model (LD count and index, then the model heap
        /// of IEC61850_MODEL_HEAP_COUNT), then fixed tables of data sets (IEC61850_MAX_DATASET records
        /// of 8 + 4 per member), reports (IEC61850_MAX_RCB of 24), the four GOOSE timers and the
        /// GoCBs (IEC61850_MAX_GoCB of 24): 560392 bytes, then the image's flash_CRC. The stored
        /// tables are erased (0xFF), so their records' layout is not known: they are kept erased.
        /// </summary>
        public virtual void PackIec61850()
        {
            _iec61850startOffset = _bytes.Count;
            _model.Iec61850.Heap = new List<byte>();
            PackIec61850Common();
            PackIec61850Mms();
            PackIec61850Model();
            PackIec61850DataSets();
            PackIec61850Reports();
            PackIec61850GoosePublishers();
            PackIec61850Heap();
        }

        /// <summary>
        /// The heap comes first: the parts after it name their strings by heap index.
        /// </summary>
        public virtual void UnPackIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            UnPackIec61850Heap();
            UnPackIec61850Common();
            UnPackIec61850Mms();
            UnPackIec61850Model();
            UnPackIec61850DataSets();
            UnPackIec61850Reports();
            UnPackIec61850GoosePublishers();
        }

        /// <summary>
        /// IED and access point names (heap indexes), mode, 3 bytes 0
        /// </summary>
        public virtual void PackIec61850Common()
        {
            var common = _model.Iec61850.Common;
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(common.IedName)));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(common.ApName)));
            _bytes.Add(common.Mode);
            _bytes.AddRange(new byte[3]);
        }

        public virtual void UnPackIec61850Common()
        {
            _model.Iec61850.Common = new TIec61850SettingsCommon
            {
                IedName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encm3V5Constants.IEC61850_MAX_IDENTIFIER),
                ApName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encm3V5Constants.IEC61850_MAX_IDENTIFIER),
                Mode = _reader.ReadByte(),
            };
            _reader.ReadBytes(3);
        }

        /// <summary>
        /// P, S and T selectors, AP title (heap index), AE qualifier
        /// </summary>
        public virtual void PackIec61850Mms()
        {
            var mms = _model.Iec61850.Mms;
            _bytes.AddRange(BitConverter.GetBytes(mms.P_Selector));
            _bytes.AddRange(BitConverter.GetBytes(mms.S_Selector));
            _bytes.AddRange(BitConverter.GetBytes(mms.T_Selector));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(mms.AP_Title)));
            _bytes.AddRange(BitConverter.GetBytes(mms.AE_Qualifer));
        }

        public virtual void UnPackIec61850Mms()
        {
            _model.Iec61850.Mms = new TIec61850SettingsMms
            {
                P_Selector = _reader.ReadUInt32(),
                S_Selector = _reader.ReadUInt16(),
                T_Selector = _reader.ReadUInt16(),
                AP_Title = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encm3V5Constants.IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH),
                AE_Qualifer = _reader.ReadUInt16(),
            };
        }

        /// <summary>
        /// Модель: число LD и индекс их записей в куче МЭК 61850, затем куча модели, стертая за
        /// ее байтами (the ENMU V02 layout, as the sibling ENCS-3M EX V07 writes it; the stored
        /// image: 0 LD). Запись LD, 8 байт: ссылка на имя, число LN, индекс таблицы смещений LN
        /// (по 4 байта, в куче модели); LN: тип, номер, префикс (6 байт), затем его параметры.
        /// </summary>
        public virtual void PackIec61850Model()
        {
            var model = _model.Iec61850.Model ?? (_model.Iec61850.Model = new TIec61850SettingsModel());
            model.ModelHeap = new List<byte>();
            var lds = (model.Ld_Settings ?? new List<TIec61850Model_LogicalDevice>()).Take(Encm3V5Constants.IEC61850_MAX_LD_COUNT(Version)).ToList();
            var records = new List<byte>();
            foreach (var ld in lds)
            {
                var lns = (ld.ListLn ?? new List<TIec61850ModelCDC_NodeLN>()).Take(Encm3V5Constants.IEC61850_MAX_LN_COUNT(Version)).ToList();
                var offsets = new List<byte>();
                foreach (var ln in lns)
                {
                    offsets.AddRange(BitConverter.GetBytes(model.ModelHeap.Count));
                    model.ModelHeap.Add(ln.LN_Type);
                    model.ModelHeap.Add(ln.LN_Index);
                    model.ModelHeap.AddRange(EncodingStringToArray(ln.Prefix, 6, false));
                    PackIec61850ModelHeapLnNodeAllParameters(ln);
                }
                records.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(ld.Name)));
                records.AddRange(BitConverter.GetBytes((ushort)lns.Count));
                records.AddRange(BitConverter.GetBytes((uint)Iec61850HeapAdd(offsets)));
            }
            _bytes.AddRange(BitConverter.GetBytes((ushort)lds.Count));
            _bytes.AddRange(BitConverter.GetBytes(lds.Count == 0 ? (ushort)0 : Iec61850HeapAdd(records)));
            int size = Encm3V5Constants.IEC61850_MODEL_HEAP_COUNT(Version);
            var heap = model.ModelHeap.Take(size).ToList();
            _bytes.AddRange(heap);
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, size - heap.Count));
        }

        public virtual void UnPackIec61850Model()
        {
            int count = _reader.ReadUInt16(), record = _reader.ReadUInt16();
            var model = _model.Iec61850.Model = new TIec61850SettingsModel
            {
                Ld_Settings = new List<TIec61850Model_LogicalDevice>(),
                ModelHeap = _reader.ReadBytes(Encm3V5Constants.IEC61850_MODEL_HEAP_COUNT(Version)).ToList(),
            };
            var heap = _model.Iec61850.Heap.ToArray();
            for (int i = 0; i < count && i < Encm3V5Constants.IEC61850_MAX_LD_COUNT(Version) && record + 8 <= heap.Length; i++, record += 8)
            {
                var ld = new TIec61850Model_LogicalDevice { Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(heap, record), Encm3V5Constants.IEC61850_MAX_IDENTIFIER), ListLn = new List<TIec61850ModelCDC_NodeLN>() };
                int lns = BitConverter.ToUInt16(heap, record + 2), offsets = (int)BitConverter.ToUInt32(heap, record + 4);
                for (int j = 0; j < lns && offsets + 4 * j + 4 <= heap.Length; j++)
                {
                    int index = BitConverter.ToInt32(heap, offsets + 4 * j);
                    if (index >= 0 && index + 8 <= model.ModelHeap.Count)
                        ld.ListLn.Add(UnPackIec61850ModelHeapLn(index));
                }
                model.Ld_Settings.Add(ld);
            }
        }

        /// <summary>
        /// LN в куче модели: тип (класс настроек этого LN, иначе общий), номер, префикс
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLn(int heapIndex)
        {
            var heap = _model.Iec61850.Model.ModelHeap;
            var type = typeof(TIec61850ModelCDC_NodeLN).Assembly.GetType(
                $"{typeof(TIec61850ModelCDC_NodeLN).Namespace}.TIec61850ModelLN_{(PeldeZa.Devices.Encm.Encm3V5.ViewModel.Iec61850.LogicalNodeType)heap[heapIndex]}_Settings");
            var ln = type != null && typeof(TIec61850ModelCDC_NodeLN).IsAssignableFrom(type)
                ? (TIec61850ModelCDC_NodeLN)Activator.CreateInstance(type, _model)
                : new TIec61850ModelCDC_NodeLN(_model);
            ln.LN_Type = heap[heapIndex];
            ln.LN_Index = heap[heapIndex + 1];
            ln.Prefix = GetStingFromList(heap, heapIndex + 2, 6);
            UnPackIec61850ModelHeapLnNodeParameters(heapIndex + 8, ln);
            return ln;
        }

        /// <summary>
        /// Pads the IEC 61850 heap with 0xFF bytes until its length is a multiple of 4. For
        /// example, a length of 13 gets 3 bytes added and ends at 16. A length of 16 gets nothing.
        /// </summary>
        public void Iec61850AlignHeap()
        {
            // Remainder 0 means the heap is already aligned. Adding 4 - 0 bytes here would insert
            // a needless 4-byte gap.
            var remainder = (this._model.Iec61850.Heap.Count % 4);
            if (remainder > 0)
                this._model.Iec61850.Heap.AddRangeMask(4 - remainder, 0xFF);
        }

        /// <summary>
        /// Appends a block to the IEC 61850 heap on a 4-byte boundary and returns the byte index
        /// where the block starts. The caller stores that index as a 16-bit reference in the image.
        /// </summary>
        public ushort Iec61850HeapAdd(List<byte> bytes)
        {
            // Alignment has to happen before the index is taken, so the returned index points at
            // the first byte of the block and not at the padding.
            Iec61850AlignHeap();
            // Convert.ToUInt16 throws OverflowException once the heap passes 65535 bytes.
            // References are 16-bit, so a block beyond that point could not be addressed anyway.
            ushort index = Convert.ToUInt16(_model.Iec61850.Heap.Count);
            _model.Iec61850.Heap.AddRange(bytes);
            return index;
        }

        private int DataSetsTableLength => Encm3V5Constants.IEC61850_MAX_DATASET(Version) * (8 + 4 * Encm3V5Constants.IEC61850_MAX_DATASET_PARAMETERS(Version));

        public virtual void PackIec61850DataSets()
        {
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, DataSetsTableLength));
        }

        public virtual void UnPackIec61850DataSets()
        {
            _reader.ReadBytes(DataSetsTableLength);
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
        }

        public virtual void PackIec61850Reports()
        {
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, Encm3V5Constants.IEC61850_MAX_RCB(Version) * 24));
        }

        public virtual void UnPackIec61850Reports()
        {
            _reader.ReadBytes(Encm3V5Constants.IEC61850_MAX_RCB(Version) * 24);
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();
        }

        /// <summary>
        /// Timers T0-T3 (5000, 1000, 2000, 3000 in the stored image), then the GoCB table
        /// </summary>
        public virtual void PackIec61850GoosePublishers()
        {
            var goose = _model.Iec61850.GoosePublishers;
            foreach (var timer in new[] { goose.TimerT0, goose.TimerT1, goose.TimerT2, goose.TimerT3 })
                _bytes.AddRange(BitConverter.GetBytes(timer));
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, Encm3V5Constants.IEC61850_MAX_GoCB(Version) * 24));
        }

        public virtual void UnPackIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers
            {
                TimerT0 = _reader.ReadUInt32(),
                TimerT1 = _reader.ReadUInt32(),
                TimerT2 = _reader.ReadUInt32(),
                TimerT3 = _reader.ReadUInt32(),
                GoCBs = new List<TIec61850SettingsGooosePublisher>(),
            };
            _reader.ReadBytes(Encm3V5Constants.IEC61850_MAX_GoCB(Version) * 24);
        }

        /// <summary>
        /// Параметры LN в куче модели (V07: the model the V07 parser fills, in the layout of the
        /// sibling ENCS-3M EX V01 reader): общая часть (кроме LPHD), затем узлы LN или группы GGIO
        /// (AnIn, SPCSO, DPCSO, ISCSO, IntIn, Alm, Ind). Каждый список - 32-битная маска выбранных
        /// узлов, затем выбранные узлы: DO - его список (у Pos узла CSWI перед ним ссылки на имена
        /// LN блокировки и переключения и индекс значения), DA - байт настроек (источник, тип
        /// сверху) и значение (4 байта) или ссылка (2 байта, под DPC/DPS еще 2)
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != TIec61850ModelLNTypeEnum.LPHD && ln.Common != null)
                PackIec61850ModelHeapNodes(ln.Common.Parameters, ln.Common.Nodes, ln.Common);
            if (ln is TIec61850ModelLN_GGIO_Settings ggio)
                PackIec61850ModelHeapLnNodeGGIO_Parameters(ggio);
            else
                PackIec61850ModelHeapNodes(ln.Parameters, ln.Nodes, ln);
        }

        public virtual void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != TIec61850ModelLNTypeEnum.LPHD && ln.Common != null)
                ln.Common.Parameters = UnPackIec61850ModelHeapNodes(ref heapIndex, ln.Common.Nodes, ln.Common);
            if (ln is TIec61850ModelLN_GGIO_Settings ggio)
                foreach (var group in GgioGroups)
                    GgioGroupParameters(group).SetValue(ggio, UnPackIec61850ModelHeapNodes(ref heapIndex, ggio.Nodes.Where(n => n.Name == group).ToList(), ggio));
            else
                ln.Parameters = UnPackIec61850ModelHeapNodes(ref heapIndex, ln.Nodes, ln);
        }

        public virtual void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
            foreach (var group in GgioGroups)
                PackIec61850ModelHeapNodes((uint)GgioGroupParameters(group).GetValue(ln), ln.Nodes.Where(n => n.Name == group).ToList(), ln);
        }

        protected static readonly string[] GgioGroups = { "AnIn", "SPCSO", "DPCSO", "ISCSO", "IntIn", "Alm", "Ind" };

        protected static System.Reflection.PropertyInfo GgioGroupParameters(string group)
        {
            return typeof(TIec61850ModelLN_GGIO_Settings).GetProperty(group + "Parameters");
        }

        protected void PackIec61850ModelHeapNodes(uint parameters, List<TIec61850ModelCDC_Node> nodes, TIec61850ModelCDC_Node parent)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));
            for (int i = 0; i < nodes.Count && i < 32; i++)
            {
                if ((parameters >> i & 1) == 0) continue;
                if (nodes[i] is TIec61850ModelCDC_NodeDA da)
                    PackIec61850ModelHeapNode(da, parent);
                else
                {
                    if (IsCswiPos(parent, nodes[i]))
                        PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)nodes[i]);
                    PackIec61850ModelHeapNodes(nodes[i].Parameters, nodes[i].Nodes, nodes[i]);
                }
            }
        }

        protected uint UnPackIec61850ModelHeapNodes(ref int heapIndex, List<TIec61850ModelCDC_Node> nodes, TIec61850ModelCDC_Node parent)
        {
            var heap = _model.Iec61850.Model.ModelHeap;
            uint parameters = (uint)(heap[heapIndex] | heap[heapIndex + 1] << 8 | heap[heapIndex + 2] << 16 | heap[heapIndex + 3] << 24);
            heapIndex += 4;
            for (int i = 0; i < nodes.Count && i < 32; i++)
            {
                if ((parameters >> i & 1) == 0) continue;
                if (nodes[i] is TIec61850ModelCDC_NodeDA da)
                {
                    byte setting = heap[heapIndex++];
                    da.Settings = new TIec61850Mapping_NodeBase { Source = (byte)(setting & 0xF), Type = (byte)(setting >> 4) };
                    da.Value = new TIec61850Mapping_NodeValue();
                    if (da.Settings.Source == (byte)MappingValueTypeEnum.Value)
                    {
                        da.Value.Value = heap.Skip(heapIndex).Take(4).ToList();
                        heapIndex += 4;
                    }
                    else if (da.Settings.Source == (byte)MappingValueTypeEnum.ValueRef)
                    {
                        da.Value.Index = (ushort)(heap[heapIndex] | heap[heapIndex + 1] << 8);
                        heapIndex += 2;
                        if (parent is TIec61850ModelCDC_DPC_Settings || parent is TIec61850ModelCDC_DPS_Settings)
                            heapIndex = UnPackIec61850ModelHeapNodeValue2Ref(heapIndex, da);
                    }
                }
                else
                {
                    if (IsCswiPos(parent, nodes[i]))
                    {
                        var pos = (TIec61850ModelCDC_DPC_Settings)nodes[i];
                        pos.InterlockingLnName = GetStingFromHeapIec61850((ushort)(heap[heapIndex] | heap[heapIndex + 1] << 8), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
                        pos.SwitchingLnName = GetStingFromHeapIec61850((ushort)(heap[heapIndex + 2] | heap[heapIndex + 3] << 8), Encm3V5Constants.IEC61850_MAX_IDENTIFIER);
                        pos.ValueIndex = (ushort)(heap[heapIndex + 4] | heap[heapIndex + 5] << 8);
                        heapIndex += 6;
                    }
                    nodes[i].Parameters = UnPackIec61850ModelHeapNodes(ref heapIndex, nodes[i].Nodes, nodes[i]);
                }
            }
            return parameters;
        }

        private static bool IsCswiPos(TIec61850ModelCDC_Node parent, TIec61850ModelCDC_Node node)
        {
            return parent is TIec61850ModelCDC_NodeLN ln && ln.LN_Type == TIec61850ModelLNTypeEnum.CSWI && node.Name.StartsWith("Pos");
        }

        public virtual void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            _model.Iec61850.Model.ModelHeap.Add((byte)(node.Settings.Source & 0xF | node.Settings.Type << 4));
            if (node.Settings.Source == (byte)MappingValueTypeEnum.Value)
                PackIec61850ModelHeapNodeValue(node);
            else if (node.Settings.Source == (byte)MappingValueTypeEnum.ValueRef)
            {
                _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));
                if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
                    PackIec61850ModelHeapNodeValue2Ref(node);
            }
        }

        public virtual void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange((node.Value.Value ?? new List<byte>()).Concat(new byte[4]).Take(4));
        }

        /// <summary>
        /// Вторая ссылка значения (положение DPC/DPS)
        /// </summary>
        public virtual void PackIec61850ModelHeapNodeValue2Ref(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index2));
        }

        public virtual int UnPackIec61850ModelHeapNodeValue2Ref(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            var heap = _model.Iec61850.Model.ModelHeap;
            node.Value.Index2 = (ushort)(heap[heapIndex] | heap[heapIndex + 1] << 8);
            return heapIndex + 2;
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
            // V07 has no control block before a GGIO control (the V16 layout adds it)
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
            // V07 has no control block before a GGIO control (the V16 layout adds it)
        }

        public virtual void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
            foreach (var value in new[] { SetStringToHeapIec61850(node.InterlockingLnName), SetStringToHeapIec61850(node.SwitchingLnName), node.ValueIndex })
                _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(value));
        }

        #region Client control (one command of an IEC 61850 client device)

        public virtual List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
        {
            var heap = new List<byte>();
            heap.AddRange(PackIec61850Client_ControlLd(control));
            heap.AddRange(PackIec61850Client_ControlName(control));
            heap.Add(PackIec61850Client_ControlOrCat(control));
            heap.AddRange(PackIec61850Client_ControlOrigin(control));
            heap.Add(PackIec61850Client_ControlCheck(control));
            heap.Add(PackIec61850Client_ControlCtlNum(control));
            heap.Add(PackIec61850Client_ControlTest(control));
            heap.Add(PackIec61850Client_ControlType(control));
            return heap;
        }

        public virtual void UnPackIec61850ClientControl(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            UnPackIec61850ClientControl_Ld(reader, control);
            UnPackIec61850ClientControl_Name(reader, control);
            UnPackIec61850ClientControl_Origin(reader, control);
            UnPackIec61850ClientControl_Check(reader, control);
            UnPackIec61850ClientControl_ctlNum(reader, control);
            UnPackIec61850ClientControl_test(reader, control);
            UnPackIec61850ClientControl_type(reader, control);
        }

        /// <summary>
        /// Логическое устройство объекта управления: строка с нулем
        /// </summary>
        public virtual List<byte> PackIec61850Client_ControlLd(TIec61850Settings_ClientControl control)
        {
            return SetStringToArray(control.Ld).ToList();
        }

        public virtual void UnPackIec61850ClientControl_Ld(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Ld = ReadZeroTerminated(reader);
        }

        public virtual List<byte> PackIec61850Client_ControlName(TIec61850Settings_ClientControl control)
        {
            return SetStringToArray(control.Name).ToList();
        }

        public virtual void UnPackIec61850ClientControl_Name(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Name = ReadZeroTerminated(reader);
        }

        public virtual byte PackIec61850Client_ControlOrCat(TIec61850Settings_ClientControl control)
        {
            return control.orCat;
        }

        /// <summary>
        /// orIdent: длина и байты (orCat идет перед ним отдельным байтом)
        /// </summary>
        public virtual List<byte> PackIec61850Client_ControlOrigin(TIec61850Settings_ClientControl control)
        {
            var ident = control.orIdent ?? new List<byte>();
            var bytes = new List<byte> { (byte)ident.Count };
            bytes.AddRange(ident);
            return bytes;
        }

        public virtual void UnPackIec61850ClientControl_Origin(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.orCat = reader.ReadByte();
            int length = reader.ReadByte();
            control.orIdent = reader.ReadBytes(length).ToList();
        }

        /// <summary>
        /// Проверки: бит 0 - синхронизм, бит 1 - блокировки
        /// </summary>
        public virtual byte PackIec61850Client_ControlCheck(TIec61850Settings_ClientControl control)
        {
            byte value = 0;
            if (control.Check?.synchrocheck == true) value |= 1;
            if (control.Check?.interlock_check == true) value |= 2;
            return value;
        }

        public virtual void UnPackIec61850ClientControl_Check(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            byte value = reader.ReadByte();
            if (control.Check == null) control.Check = new TIec61850Settings_ControlCheck();
            control.Check.synchrocheck = (value & 1) != 0;
            control.Check.interlock_check = (value & 2) != 0;
        }

        public virtual byte PackIec61850Client_ControlCtlNum(TIec61850Settings_ClientControl control)
        {
            return control.ctlNum;
        }

        public virtual void UnPackIec61850ClientControl_ctlNum(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.ctlNum = reader.ReadByte();
        }

        public virtual byte PackIec61850Client_ControlTest(TIec61850Settings_ClientControl control)
        {
            return control.Test ? (byte)1 : (byte)0;
        }

        public virtual void UnPackIec61850ClientControl_test(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Test = reader.ReadByte() != 0;
        }

        /// <summary>
        /// Модель управления
        /// </summary>
        public virtual byte PackIec61850Client_ControlType(TIec61850Settings_ClientControl control)
        {
            return control.CtlModel;
        }

        public virtual void UnPackIec61850ClientControl_type(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.CtlModel = reader.ReadByte();
        }

        protected static string ReadZeroTerminated(ByteReader reader)
        {
            var bytes = new List<byte>();
            byte b;
            while (reader.BaseStream.Position < reader.BaseStream.Length && (b = reader.ReadByte()) != 0)
                bytes.Add(b);
            return Win1251.GetString(bytes.ToArray());
        }

        #endregion

        #endregion
    }
}
