/*
 * Reads and writes the V01 byte image of a device configuration, building a BkvModel from a
 * ByteReader or writing one to a ByteWriter. Deserialize and Serialize walk the same blocks in the
 * same order. Each UnPack method must therefore consume exactly the bytes its Pack partner emits,
 * or every later block is misaligned. The class takes the other block handlers and the shared
 * _reader, _writer and _model fields from BkvV00Serializer. It overrides the global flag word,
 * UART and device blocks, and adds the port-configuration and 104-device blocks. Each fixed-size
 * table here has a constant length: missing slots are padded on write and skipped on read.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV01Serializer : BkvV00Serializer
    {
        protected override BkvVersion Version => BkvVersion.V01;

        /// <summary>
        /// Each call stores the reader and a new model in instance fields that the UnPack methods
        /// share. Calls on one instance must therefore not overlap, and this block order must stay
        /// identical to Serialize.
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

        /// <summary>
        /// The whole image is collected in a local list and passed to the writer in one Write at
        /// the end. If any Pack method throws, for example on a null list in the model, nothing
        /// reaches the writer.
        /// </summary>
        public override void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;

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

        /// <summary>
        /// Reads one 32-bit word and takes single bits from it. Bit 0 is select_GPS_104. Bits 1–3
        /// are the DHCP1, NBNS1 and DEFAULT_NAME1 flags, and bits 4–6 the matching …2 flags. Bits
        /// 8, 9, 10 and 13 hold the PPS, IRIG-B, Synh_time_without_Satellite and
        /// synh_ft3_in_local_time flags. Bits 7, 11, 12 and 14–31 are ignored.
        /// </summary>
        public override void UnPackGlobalEnableDisable()
        {
            // For example, 0x2402 sets IP_ENABLE_DHCP1 (bit 1, 0x2), Synh_time_without_Satellite
            // (bit 10, 0x400) and synh_ft3_in_local_time (bit 13, 0x2000).
            uint value32 = _reader.ReadUInt32();

            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            // b0 b1   select_GPS_104
            _model.GlobalEnableDisable.select_GPS_104 = Convert.ToByte(value32 & 0b1);

            // b0 b1    IP_ENABLE_DHCP1
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = Convert.ToBoolean((value32 >> 1) & 0b1);
            // b0 b1    IP_ENABLE_NBNS1
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = Convert.ToBoolean((value32 >> 2) & 0b1);
            // b0 b1    IP_DEFAULT_NAME1
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = Convert.ToBoolean((value32 >> 3) & 0b1);

            // b0 b1    IP_ENABLE_DHCP2
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = Convert.ToBoolean((value32 >> 4) & 0b1);
            // b0 b1    IP_ENABLE_NBNS2
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = Convert.ToBoolean((value32 >> 5) & 0b1);
            // b0 b1    IP_DEFAULT_NAME2
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = Convert.ToBoolean((value32 >> 6) & 0b1);


            //  b0 b1   send_PPS_on485iriga_port
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = Convert.ToByte((value32 >> (8)) & 0b1);
            //  b0 b1   select_IRIGb_on485iriga_port
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = Convert.ToByte((value32 >> 9) & 0b1);
            //  b0 b1   Synh_time_without_Satellite
            _model.GlobalEnableDisable.Synh_time_without_Satellite = Convert.ToByte((value32 >> 10) & 0b1);
            //  b0 b1   synh_ft3_in_local_time
            _model.GlobalEnableDisable.synh_ft3_in_local_time = Convert.ToBoolean((value32 >> 13) & 0b1);
        }

        /// <summary>
        /// Builds the same bit layout that UnPackGlobalEnableDisable reads. Bits are combined with
        /// += rather than |, which gives the same word only while each field lands on its own bit.
        /// select_GPS_104 is masked to its low bit, but the three byte fields shifted to bits 8–10
        /// are added unmasked, so they must hold 0 or 1.
        /// </summary>
        public override void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            uint value32 = 0;
            //  b0 b1   select_GPS_104
            value32 += Convert.ToByte(_model.GlobalEnableDisable.select_GPS_104 & 0b1);

            //  b0 b1   IP_ENABLE_DHCP1
            value32 += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) << 1;
            //  b0 b1   IP_ENABLE_NBNS1
            value32 += ((uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2);
            //  b0 b1   IP_DEFAULT_NAME1
            value32 += ((uint)Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3);

            //  b0 b1   IP_ENABLE_DHCP2
            value32 += ((uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4);
            //  b0 b1   IP_ENABLE_NBNS2
            value32 += ((uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5);
            //  b0 b1   IP_DEFAULT_NAME2
            value32 += ((uint)Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6);


            //  b0 b1   send_PPS_on485iriga_port
            value32 += (Convert.ToUInt32(_model.GlobalEnableDisable.send_PPS_on485iriga_port) << 8);
            //  b0 b1   select_IRIGb_on485iriga_port
            value32 += (Convert.ToUInt32(_model.GlobalEnableDisable.select_IRIGb_on485iriga_port) << 9);
            //  b0 b1   Synh_time_without_Satellite
            value32 += (Convert.ToUInt32(_model.GlobalEnableDisable.Synh_time_without_Satellite) << 10);
            //  b0 b1   synh_ft3_in_local_time
            value32 += (Convert.ToUInt32(_model.GlobalEnableDisable.synh_ft3_in_local_time) << 13);

            // For example, IP_ENABLE_DHCP1 with send_PPS_on485iriga_port = 1 gives 0x102.
            // BitConverter emits this in host byte order, which is 02 01 00 00 on a little-endian
            // machine.
            bytes.AddRange(BitConverter.GetBytes(value32));
        }

        /// <summary>
        /// Always reads three 12-byte entries, 36 bytes in all, and creates every nested object
        /// itself. A slot that was written as 0xFF padding comes back as an entry with both
        /// intervals at 65535 and every flag set.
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
                //bit 0 1 - RMC
                //bit 1 2 - ZDA
                //bit 2 3 - time[0]
                //bit 3 4 - GGA
                uint value32 = _reader.ReadUInt32();
                port.NMEA_option.RMC = Convert.ToBoolean(value32 & 0b1);
                port.NMEA_option.ZDA = Convert.ToBoolean((value32 >> 1) & 0b1);
                port.NMEA_option.time_ver0 = Convert.ToBoolean((value32 >> 2) & 0b1);
                port.NMEA_option.GGA = Convert.ToBoolean((value32 >> 3) & 0b1);

                port.option = new TPORT_config_option();

                // bit0 1 - Send_NMEA_on_port
                // bit1-2 - Send_FT3_synh_on_port
                // bit2-3 - Send_101_broadcast_synh_on_port
                // bit3-4 - broadcast_232_on_port
                uint value32port = _reader.ReadUInt32();
                port.option.Send_NMEA_on_port = Convert.ToBoolean(value32port & 0b1);
                port.option.Send_FT3_synh_on_port = Convert.ToBoolean((value32port >> 1) & 0b1);
                port.option.Send_101_broadcast_synh_on_port = Convert.ToBoolean((value32port >> 2) & 0b1);
                // Only bit 3 is taken for this byte field, so it reads back as 0 or 1.
                port.option.broadcast_232_on_port = Convert.ToByte((value32port >> 3) & 0b1);

                _model.ports_config.Add(port);
            }
        }

        /// <summary>
        /// Missing port entries are filled with 12 bytes of 0xFF so the block always takes 36 bytes.
        /// </summary>
        public virtual void PackPortConfig(ref List<byte> bytes)
        {
            // The loop runs over three slots no matter how many entries ports_config holds.
            for (int i = 0; i < 3; i++)
            {
                // ports_config must not be null. Each present entry must have non-null NMEA_option
                // and option objects, because both are dereferenced without checks.
                if (_model.ports_config.Count > i)
                {
                    bytes.AddRange(BitConverter.GetBytes(_model.ports_config[i].interval_send_broadcast_synh101));
                    bytes.AddRange(BitConverter.GetBytes(_model.ports_config[i].interval_send_NMEA));

                    //bit 0 1 - RMC
                    //bit 1 2 - ZDA
                    //bit 2 3 - time[0]
                    //bit 3 4 - GGA
                    UInt32 value32 = 0;
                    // For example, RMC and GGA set with ZDA and time_ver0 clear give 0b1001 = 9.
                    if (_model.ports_config[i].NMEA_option.RMC) value32 += (0b1); // b0
                    if (_model.ports_config[i].NMEA_option.ZDA) value32 += (0b10); // b1
                    if (_model.ports_config[i].NMEA_option.time_ver0) value32 += (0b100); // b2
                    if (_model.ports_config[i].NMEA_option.GGA) value32 += (0b1000); // b3
                    bytes.AddRange(BitConverter.GetBytes(value32));

                   uint value32port=0;
                    // bit0 1 - Send_NMEA_on_port
                    // bit1-2 - Send_FT3_synh_on_port
                    // bit2-3 - Send_101_broadcast_synh_on_port
                    // bit3-4 - broadcast_232_on_port
                    if (_model.ports_config[i].option.Send_NMEA_on_port) value32port+=(0b1);
                    if (_model.ports_config[i].option.Send_FT3_synh_on_port) value32port+= (0b10);
                    if (_model.ports_config[i].option.Send_101_broadcast_synh_on_port) value32port+= (0b100);
                    // Masking with 1 before the shift keeps a larger broadcast_232_on_port value
                    // out of bit 4 and above. For example, 3 writes only bit 3 (value 8).
                    value32port += ((Convert.ToUInt32(_model.ports_config[i].option.broadcast_232_on_port)&0b1) << 3);
                    bytes.AddRange(BitConverter.GetBytes(value32port));
                }
                else
                {
                    // The padding length equals one entry (2 + 2 + 4 + 4 bytes), which keeps the
                    // reader's fixed three-entry loop aligned.
                    bytes.AddRangeMask(12, 255);
                }
            }
        }

        /// <summary>
        /// Reads four 8-byte entries: baudrate as a ushort, then the RS485_delay and RxTRG bytes,
        /// then a 32-bit option word. Only bits 0 and 1 of the option word are used, for
        /// parity_enable and even_parity.
        /// </summary>
        public override void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();

            for (int i = 0; i < 4; i++)
            {
                TXR16L788_config uart = new TXR16L788_config();
                uart.baudrate = _reader.ReadUInt16();
                uart.RS485_delay = _reader.ReadByte();
                uart.RxTRG = _reader.ReadByte();
                uart.option = new TXR16L788_config_option();
                //bit0 - parity_enable
                //bit1 - event_parity
                uint value32 = _reader.ReadUInt32();
                uart.option.parity_enable = Convert.ToBoolean(value32 & 0b1);
                uart.option.even_parity = Convert.ToBoolean((value32 >> 1) & 0b1);

                _model.uart_roms.Add(uart);
            }
        }

        /// <summary>
        /// Mirrors UnPackUarts. uart_roms must be non-null, and each present entry needs a non-null
        /// option. Entries past the fourth are dropped, and missing slots are padded to the 8-byte
        /// entry size (2 + 1 + 1 + 4), so the block is always 32 bytes.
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

                    //bit0 - parity_enable
                    //bit1 - event_parity
                    UInt32 value32 = 0;
                    if (_model.uart_roms[i].option.parity_enable) value32 += 0b1;
                    if (_model.uart_roms[i].option.even_parity) value32 += 0b10;
                    bytes.AddRange(BitConverter.GetBytes(value32));
                }
                else
                {
                    bytes.AddRangeMask(8, 255);
                }
            }
        }

        /// <summary>
        /// Reads a 16-bit count, then always steps through 32 four-byte slots, so the block is 2 +
        /// 128 bytes whatever the count. Slots at or past the count are skipped and not added. A
        /// count above 32 still yields at most 32 devices, and a count of 0 gives an empty list.
        /// </summary>
        public override void UnPackDevices()
        {
            ushort count = _reader.ReadUInt16();

            _model.heading_devices = new List<Theading_device>();

            for (int i = 0; i < 32; i++)
            {
                if (i < count)
                {
                    Theading_device dev = new Theading_device();
                    ushort name = _reader.ReadUInt16();
                    dev.port = new TDevice();
                    // Word layout: bits 0–3 are the port, bits 4–7 timeout_after_receive, bit 8
                    // disable_opros, bit 10 blockDataStructure and bit 11 local_time. Bit 9 and
                    // bits 12–15 are not read.
                    dev.port.port = Convert.ToByte(name & 0x0F);
                    dev.port.timeout_after_receive = Convert.ToByte((name >> 4) & 0x0F);
                    dev.port.disable_opros = Convert.ToBoolean((name >> 8) & 0b1);
                    dev.port.blockDataStructure = Convert.ToByte((name >> 10) & 0b1);
                    dev.port.local_time = Convert.ToBoolean((name >> 11) & 0b1);                 

                    dev.address_device = _reader.ReadUInt16();

                    _model.heading_devices.Add(dev);
                }
                else
                {
                    _reader.ReadBytes(4);
                }
            }
        }

        /// <summary>
        /// The count is capped at 32 to match the fixed slot loop. With 40 devices, the count is
        /// written as 32 and only the first 32 entries follow.
        /// </summary>
        public override void PackDevices(ref List<byte> bytes)
        {
            ushort count = _model.heading_devices.Count < 32 ? Convert.ToUInt16(_model.heading_devices.Count) : (ushort)32;

            bytes.AddRange(BitConverter.GetBytes(count));

            for (int i = 0; i < 32; i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    // For example, port 3 with timeout 2 and local_time set gives 3 + (2 << 4) +
                    // 0x800 = 0x823. blockDataStructure is shifted without a mask, so it must be 0
                    // or 1 to stay in bit 10.
                    ushort name = 0;
                    name += Convert.ToUInt16(_model.heading_devices[i].port.port & 0x0F);
                    name += Convert.ToUInt16(((_model.heading_devices[i].port.timeout_after_receive & 0x0F) << 4));
                    if (_model.heading_devices[i].port.disable_opros) name += 0x100;
                    name += Convert.ToUInt16(_model.heading_devices[i].port.blockDataStructure << 10);
                    if (_model.heading_devices[i].port.local_time) name += 0x800;
                    bytes.AddRange(BitConverter.GetBytes(name));
                    bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].address_device));

                }
                else
                {
                    // The four bytes of padding per empty slot match the reader's ReadBytes(4), so
                    // the 32-slot block keeps its 130-byte length.
                    bytes.AddRangeMask(4, 255);
                }
            }
        }

        /// <summary>
        /// Has the same count-then-fixed-slots shape as UnPackDevices, but with four 12-byte slots,
        /// each holding an option word, address_device, the IP, tcp_port and Vlan.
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
                    ushort value16 = _reader.ReadUInt16();
                    dev.option.Use_VLAN = Convert.ToBoolean(value16 & 0b1);
                    dev.option.overwrite_default_tcpport = Convert.ToBoolean((value16 >> 1) & 0b1);

                    dev.address_device = _reader.ReadUInt16();
                    dev.IP = new IpAddress2(_reader.ReadBytes(4));
                    dev.tcp_port = _reader.ReadUInt16();
                    dev.Vlan = _reader.ReadUInt16();


                    _model.heading_104_devices.Add(dev);
                }
                else
                {
                    // 4 * 2 + 4 covers the four 16-bit fields plus the 4-byte IP, which is 12
                    // bytes: one entry's size.
                    _reader.ReadBytes(4 * 2 + 4);
                }
            }
        }

        /// <summary>
        /// When the list is null, the count and all four slots are replaced by 4 * 12 + 2 = 50
        /// bytes of padding, the same length as a filled block.
        /// </summary>
        public virtual void PackDevices104(ref List<byte> bytes)
        {
            if (_model.heading_104_devices == null)
            {
                bytes.AddRangeMask(4*12+2, 255);
                return;
            }

            ushort count = _model.heading_104_devices.Count < 32 ? Convert.ToUInt16(_model.heading_104_devices.Count) : (ushort)4;

            bytes.AddRange(BitConverter.GetBytes(count));

            for (int i = 0; i < 4; i++)
            {
                // Each present entry must have non-null option and IP objects, because both are
                // dereferenced without checks.
                if (_model.heading_104_devices.Count > i)
                {
                    ushort value16 = 0;
                    if (_model.heading_104_devices[i].option.Use_VLAN) value16 += 0x1;
                    if (_model.heading_104_devices[i].option.overwrite_default_tcpport) value16 += 0b10;
                    bytes.AddRange(BitConverter.GetBytes(value16));

                    bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].address_device));
                    // IP.GetBytes() must yield exactly four bytes, or the entry stops being 12
                    // bytes and the reader falls out of step.
                    bytes.AddRange(_model.heading_104_devices[i].IP.GetBytes());
                    bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].tcp_port));
                    bytes.AddRange(BitConverter.GetBytes(_model.heading_104_devices[i].Vlan));
                }
                else
                {
                    // The 12 bytes of padding per empty slot match the reader's skip of 4 * 2 + 4
                    // bytes.
                    bytes.AddRangeMask(12, 255);
                }
            }
        }  
    }
}
