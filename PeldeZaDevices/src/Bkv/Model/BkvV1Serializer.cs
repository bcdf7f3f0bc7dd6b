/*
 * Converts a device configuration model to and from a fixed-layout binary image for format version
 * V01. Deserialize and Serialize walk the same sections in the same order, keeping the active
 * reader or writer and the model in inherited fields that every UnPack and Pack method uses.
 * Reading consumes the stream field by field. Writing appends each section to one list that is
 * flushed at the end. Bit flags are packed into 16- and 32-bit words, and lists are stored as
 * fixed numbers of slots, with filler for slots that have no entry.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Bkv.Model
{
    /// <summary>
    /// Overrides the sections whose V01 layout differs and adds the port-config and IEC 104 device
    /// sections. The remaining steps come from BkvV0Serializer.
    /// </summary>
    public class BkvV1Serializer : BkvV0Serializer
    {
        /// <summary>
        /// Identifies the format version this serializer handles.
        /// </summary>
        protected override BkvVersion Version
        {
            get {  return BkvVersion.V01;}
        }

        /// <summary>
        /// Each UnPack call reads from where the previous one stopped and stores its result in
        /// _model. A fresh model is created per call. This sequence must stay step-for-step
        /// identical to Serialize, or every later field is read from the wrong offset.
        /// </summary>
        public override BkvModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new BkvModel();
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackNetBiosNames();
            UnPackCpuSettings();
            UnPackGlobal104();
            UnPackTimeZone();
            UnPackNtp();
            UnPackEphemeralPort();
            UnPackPortConfig();
            UnPackChannels();
            UnPackUarts();
            UnPackDevices();
            UnPackDevices104();
            return _model;
        }

        public override void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;
            // Sections are built in memory and passed to the writer in one call. If any Pack step
            // throws, nothing reaches the writer.
            List<byte> bytes = new List<byte>();
            PackDeviceInfo(ref bytes);
            PackMyIp(ref bytes);
            PackGlobalEnableDisable(ref bytes);
            PackPassword(ref bytes);
            PackInfoString(ref bytes);
            PackNetBiosNames(ref bytes);
            PackCpuSettings(ref bytes);
            PackGlobal104(ref bytes);
            PackTimeZone(ref bytes);
            PackNtp(ref bytes);
            PackEphemeralPort(ref bytes);
            PackPortConfig(ref bytes);
            PackChannels(ref bytes);
            PackUarts(ref bytes);
            PackDevices(ref bytes);
            PackDevices104(ref bytes);
            _writer.Write(bytes.ToArray());
        }

        public override void UnPackGlobalEnableDisable()
        {
            // Bit layout of the 32-bit word: bit 0 GPS/104 select, bits 1–3 DHCP, NBNS and default
            // name for interface 1, and bits 4–6 the same for interface 2. Bits 8–10 hold the PPS,
            // IRIG-B and no-satellite options, and bit 13 FT3 local time. Bits 7, 11, 12 and 14–31
            // are not read.
            var tmp = _reader.ReadUInt32();
            _model.GlobalEnableDisable = new TGlobalEnableDisable
                {
                    select_GPS_104 = Convert.ToByte ( tmp & 0x0001),
                    IP_ENABLE_DHCP1 = Convert.ToBoolean((tmp >> 1) & 0x0001),
                    IP_ENABLE_NBNS1 = Convert.ToBoolean((tmp >> 2) & 0x0001),
                    IP_DEFAULT_NAME1 = Convert.ToBoolean((tmp >> 3) & 0x0001),
                    IP_ENABLE_DHCP2 = Convert.ToBoolean((tmp >> 4) & 0x0001),
                    IP_ENABLE_NBNS2 = Convert.ToBoolean((tmp >> 5) & 0x0001),
                    IP_DEFAULT_NAME2 = Convert.ToBoolean((tmp >> 6) & 0x0001),
                    send_PPS_on485iriga_port = Convert.ToByte((tmp >> 8) & 0x0001),
                    select_IRIGb_on485iriga_port = Convert.ToByte((tmp >> 9) & 0x0001),
                    Synh_time_without_Satellite = Convert.ToByte((tmp >> 10) & 0x0001),
                    synh_ft3_in_local_time = Convert.ToBoolean((tmp >> 13) & 0x0001)
                };   
        }

        public override void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            // Builds the same layout PackGlobalEnableDisable's counterpart reads. For example,
            // DHCP1 and NBNS2 set with all else clear gives 2 + 32 = 34. That is written as the
            // four BitConverter bytes of the value, 22 00 00 00 on a little-endian machine.
            UInt32 b = 0;
            b += Convert.ToByte(_model.GlobalEnableDisable.select_GPS_104 & 0x01);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) <<1);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5);
            b += (UInt32)(Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6);
            b += (UInt32)(Convert.ToByte((_model.GlobalEnableDisable.send_PPS_on485iriga_port)) << 8);
            b += (UInt32)(Convert.ToByte((_model.GlobalEnableDisable.select_IRIGb_on485iriga_port)) << 9);
            b += (UInt32)(Convert.ToByte((_model.GlobalEnableDisable.Synh_time_without_Satellite)) << 10);
            b += (UInt32)(Convert.ToByte((_model.GlobalEnableDisable.synh_ft3_in_local_time)) << 13);
            bytes.AddRange(BitConverter.GetBytes(b));
        }

        /// <summary>
        /// Always reads exactly three 12-byte port records (2 + 2 + 4 + 4), whatever they contain.
        /// So the model always ends with three entries, including any written as filler.
        /// </summary>
        public virtual void UnPackPortConfig()
        {
            _model.ports_config = new List<TPORT_config>();
            for (int i = 0; i < 3; i++)
            {
                TPORT_config port = new TPORT_config();
                port.interval_send_broadcast_synh101 = _reader.ReadUInt16();
                port.interval_send_NMEA = _reader.ReadUInt16();

                port.NMEA_option = new TPORT_config_NMEA_option();
                // Only bits 0–2 of the NMEA option word are used: RMC, ZDA, time_ver0.
                var tmp = _reader.ReadUInt32();
                port.NMEA_option.RMC = Convert.ToBoolean(tmp & 0x001);
                port.NMEA_option.ZDA = Convert.ToBoolean((tmp >> 1) & 0x001);
                port.NMEA_option.time_ver0 = Convert.ToBoolean((tmp >> 2) & 0x001);

                port.option = new TPORT_config_option();
                // Port option bits: 0 NMEA, 1 FT3 sync, 2 broadcast 101 sync, 3 the 232 broadcast
                // flag kept as a byte.
                var tmp2 = _reader.ReadUInt32();
                port.option.Send_NMEA_on_port = Convert.ToBoolean(tmp2 & 0x01);
                port.option.Send_FT3_synh_on_port = Convert.ToBoolean((tmp2 >> 1) & 0x01);
                port.option.Send_101_broadcast_synh_on_port = Convert.ToBoolean((tmp2 >> 2) & 0x01);
                port.option.broadcast_232_on_port = (Byte)((tmp2 >> 3) & 0x01);
                _model.ports_config.Add(port);
            }
        }

        /// <summary>
        /// Writes three records in the field order UnPackPortConfig reads. Flags are summed as
        /// powers of two, so RMC plus time_ver0 gives 1 + 4 = 5.
        /// </summary>
        public virtual void PackPortConfig(ref List<byte> bytes)
        {
            for (int i = 0; i < 3; i++)
            {
                // Missing entries are padded to a full 12-byte record, and entries past the third
                // are ignored.
                if (_model.ports_config.Count > i)
                {
                    bytes.AddRange(BitConverter.GetBytes(_model.ports_config[i].interval_send_broadcast_synh101));
                    bytes.AddRange(BitConverter.GetBytes(_model.ports_config[i].interval_send_NMEA));
                    UInt32 t = 0;
                    if  (_model.ports_config[i].NMEA_option.RMC) t++;
                    if (_model.ports_config[i].NMEA_option.ZDA) t = t + 2;
                    if (_model.ports_config[i].NMEA_option.time_ver0) t = t + 4;
                    bytes.AddRange(BitConverter.GetBytes(t));

                    UInt32 r = 0;
                    if (_model.ports_config[i].option.Send_NMEA_on_port) r++;
                    if (_model.ports_config[i].option.Send_FT3_synh_on_port) r = r + 2;
                    if (_model.ports_config[i].option.Send_101_broadcast_synh_on_port) r = r + 4;
                    // Masking to bit 0 keeps a larger byte value from spilling into higher option
                    // bits.
                    r += ((UInt32)(_model.ports_config[i].option.broadcast_232_on_port & 0x01) << 3);
                    bytes.AddRange(BitConverter.GetBytes(r));
                }
                else
                {
                    bytes.AddRangeMask(12, 0xFF);
                }
            }
        }

        /// <summary>
        /// Reads four 8-byte UART records: 16-bit baud rate, RS-485 delay byte, receive trigger
        /// byte, then an option word with parity enable in bit 0 and even parity in bit 1.
        /// </summary>
        public override void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            for (int i = 0; i < 4; i++)
            {
                TXR16L788_config quart = new TXR16L788_config();
                quart.baudrate = _reader.ReadUInt16();
                quart.RS485_delay = _reader.ReadByte();
                quart.RxTRG = _reader.ReadByte();
                var tmp = _reader.ReadUInt32();
                quart.option = new TXR16L788_config_option();
                quart.option.parity_enable = Convert.ToBoolean(tmp & 0x001);
                quart.option.even_parity = Convert.ToBoolean((tmp >> 1) & 0x001);
                _model.uart_roms.Add(quart);
            }
        }

        /// <summary>
        /// Mirrors UnPackUarts. Absent entries are replaced by 8 filler bytes so the section keeps
        /// its four-record size.
        /// </summary>
        public override void PackUarts(ref List<byte> bytes)
        {
            for (int i = 0; i < 4; i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    bytes.AddRange(BitConverter.GetBytes(_model.uart_roms[i].baudrate));
                    bytes.Add(_model.uart_roms[i].RS485_delay);
                    bytes.Add(_model.uart_roms[i].RxTRG);
                    UInt32 t = 0;
                    if (_model.uart_roms[i].option.parity_enable) t++;
                    if (_model.uart_roms[i].option.even_parity) t = t + 2;
                    bytes.AddRange(BitConverter.GetBytes(t));
                }
                else
                {
                    // Eight bytes matches one record: 2 + 1 + 1 + 4.
                    bytes.AddRangeMask(8, 0xFF);
                }
            }
        }

        public override void UnPackDevices()
        {
            // The section is a 16-bit count followed by 32 fixed 4-byte slots. Slots at or beyond
            // count are skipped, not parsed. A count above 32 still yields at most 32 devices.
            ushort count = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < 32; i++)
            {
                if (i < count)
                {
                    Theading_device dev = new Theading_device();
                    // Packed port word: bits 0–3 port, bits 4–7 receive timeout, bit 8
                    // disable_opros, bit 10 blockDataStructure, bit 11 local time. Bit 9 and bits
                    // 12–15 are ignored.
                    ushort tmp = _reader.ReadUInt16();
                    dev.port = new TDevice();
                    dev.port.port = (byte)((tmp) & 0x0F);
                    dev.port.timeout_after_receive = (byte)((tmp >> 4) & 0x0F);
                    dev.port.disable_opros = Convert.ToBoolean((tmp >> 8) & 0x0001);
                    dev.port.blockDataStructure = (byte)((tmp >> 10) & 0x0001);
                    dev.port.local_time = Convert.ToBoolean((tmp >> 11) & 0x0001);
                    dev.address_device = _reader.ReadUInt16();
                    _model.heading_devices.Add(dev);
                }
                else
                {
                    _reader.ReadBytes(4);
                }
            }
        }

        public override void PackDevices(ref List<byte> bytes)
        {
            // The count is capped at 32 to match the number of slots, so extra list entries are
            // neither counted nor written.
            var count = _model.heading_devices.Count < 32 ? Convert.ToUInt16(_model.heading_devices.Count) : (ushort)32;
            bytes.AddRange(BitConverter.GetBytes(count));
            for (int i = 0; i < 32; i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    UInt16 p = 0;
                    // Example: port 3, timeout 5 and local_time set give 3 + 0x50 + 0x800 = 0x853.
                    // The 4-bit masks stop port and timeout from overlapping each other.
                    p += (Convert.ToUInt16((_model.heading_devices[i].port.port & 0x0F)));
                    p += (Convert.ToUInt16((_model.heading_devices[i].port.timeout_after_receive & 0x0F) << 4));
                    if (_model.heading_devices[i].port.disable_opros) p += 0x100;
                    // blockDataStructure is shifted unmasked into bit 10.
                    p += Convert.ToUInt16((_model.heading_devices[i].port.blockDataStructure << 10));
                    if (_model.heading_devices[i].port.local_time) p += 0x0800;
                    bytes.AddRange(BitConverter.GetBytes(p));
                    bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].address_device));
                }
                else
                {
                    bytes.AddRangeMask(4, 0xFF);
                }
            }
        }

         
        /// <summary>
        /// Layout: 16-bit count, then four 12-byte slots. Each slot holds an option word (bit 0
        /// VLAN, bit 1 custom TCP port), device address, 4-byte IP, TCP port and VLAN id. Slots
        /// past count are skipped.
        /// </summary>
        public virtual void UnPackDevices104()
        {
            ushort count = _reader.ReadUInt16();
            _model.heading_104_devices = new List<Theading_104_device>();
            for (int i = 0; i < 4; i++)
            {
                if (i < count)
                {
                    Theading_104_device dev = new Theading_104_device();
                    dev.option = new Theading_104_device_option();
                    ushort tmp = _reader.ReadUInt16();
                    dev.option.Use_VLAN = Convert.ToBoolean(tmp & 0x01);
                    dev.option.overwrite_default_tcpport = Convert.ToBoolean((tmp >> 1) & 0x01);
                    dev.address_device = _reader.ReadUInt16();
                    // The IP is taken as exactly four raw bytes, so PackDevices104 must emit four
                    // bytes from IP.GetBytes for the offsets to line up.
                    dev.IP = new IP_adr(_reader.ReadBytes(4));
                    dev.tcp_port = _reader.ReadUInt16();
                    dev.Vlan = _reader.ReadUInt16();
                    _model.heading_104_devices.Add(dev);
                }
                else
                {
                    _reader.ReadBytes(12);
                }
            }
        }

        public virtual void PackDevices104(ref List<byte> bytes)
        {
            // A missing list is written as 50 filler bytes, the full section size: the 2-byte
            // count plus 4 × 12-byte slots. This keeps the image length unchanged.
            if (_model.heading_104_devices == null)
            {
                bytes.AddRangeMask(50, 0xFF);
            }
            else
            {

                // Capped at four, the number of slots the reader walks.
                var count = _model.heading_104_devices.Count < 4 ? Convert.ToUInt16(_model.heading_104_devices.Count) : (ushort)4;
                bytes.AddRange(BitConverter.GetBytes(count));
                for (int i = 0; i < 4; i++)
                {
                    if (_model.heading_104_devices.Count > i)
                    {
                        UInt16 p = 0;
                        if (_model.heading_104_devices[i].option.Use_VLAN) p++;
                        if (_model.heading_104_devices[i].option.overwrite_default_tcpport) p += 2;
                        bytes.AddRange(BitConverter.GetBytes(p));
                        bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].address_device));
                        bytes.AddRange(_model.heading_104_devices[i].IP.GetBytes());
                        bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].tcp_port));
                        bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].Vlan));
                    }
                    else
                    {
                        bytes.AddRangeMask(12, 0xFF);
                    }
                }
            }
        }
    }
}
