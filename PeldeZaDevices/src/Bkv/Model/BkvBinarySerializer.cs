/*
 * Converts a BkvModel configuration to and from a fixed-layout binary image. The byte-array entry
 * points ask BkvDriver for a serializer matching Version and give it a ByteReader or ByteWriter.
 * The reader and writer overloads store that reader or writer, with the model, in shared fields
 * and run the UnPack or Pack steps in one fixed order, which is the wire order. Each Pack step
 * appends to one List<byte> that is written once at the end. Each UnPack step consumes exactly the
 * bytes its Pack counterpart appends, so any change to a field's size or position must be made on
 * both sides. Repeated records have fixed slot counts, unused slots are filled with 0xFF on write,
 * and packed flags are split into single bits or small bit groups of 32- or 16-bit words.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using NtpSettings = PeldeZa.Devices.Bkv.Model.TNtp;

namespace PeldeZa.Devices.Bkv.Model
{
    public abstract class BkvBinarySerializer
    {
        /// <summary>
        /// State shared by the entry points and the Pack/UnPack steps. Each call to
        /// Deserialize(ByteReader) or Serialize(ByteWriter, BkvModel) replaces it, so the
        /// individual steps work only after one of those has set it.
        /// </summary>
        protected BkvModel _model;
        protected ByteReader _reader;
        protected ByteWriter _writer;

        /// <summary>
        /// Set by each derived class and passed to BkvDriver.CreateSerializer and to
        /// BkvConstants.MyIP_count, which sizes the address, NetBIOS name and NTP sections.
        /// </summary>
        protected abstract BkvVersion Version { get; }

        public virtual BkvModel Deserialize(byte[] bytes)
        {
            // The work runs on the serializer BkvDriver returns for this Version, so that
            // instance's fields, not necessarily this one's, receive the reader and model.
            var serializer = BkvDriver.CreateSerializer(Version);

            using (var reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        public virtual byte[] Serialize(BkvModel model)
        {
            var serializer = BkvDriver.CreateSerializer(Version);

            using (var writer = new ByteWriter())
            {
                serializer.Serialize(writer, model);

                return writer.GetBuffer();
            }
        }

        public virtual BkvModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            // A fresh model for each call. The UnPack steps below must run in the same order as
            // Serialize's Pack steps, because reading any section out of order shifts every later
            // field.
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
            UnPackIntervalsSynch101();
            UnPackChannels();
            UnPackUarts();
            UnPackDevices();

            return _model;
        }
        public virtual void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;

            // All sections accumulate here and reach the writer in one Write call. PackPassword
            // depends on this list holding everything packed before it, because its CRC is
            // computed over that content.
            var bytes = new List<byte>();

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
            PackIntervalsSynch101(ref bytes);
            PackChannels(ref bytes);
            PackUarts(ref bytes);
            PackDevices(ref bytes);

            _writer.Write(bytes.ToArray());
        }

        public virtual void UnPackDeviceInfo()
        {
            // Two 32-bit words, 8 bytes in total. PackPassword's CRC skips exactly the first 8
            // bytes.
            _model.deviceInfo = new DeviceInfo(new DeviceVersion(_reader.ReadUInt32()), new DeviceDate(_reader.ReadUInt32()));
        }
        public virtual void UnPackMyIp()
        {
            // One 4-byte address per slot, with the slot count fixed by Version.
            var addresses = new IpAddress2[BkvConstants.MyIP_count(Version)];
            for (var i = 0; i < BkvConstants.MyIP_count(Version); i++)
                addresses[i] = new IpAddress2(_reader.ReadBytes(4));
            _model.MyIP = new List<IpAddress2>(addresses);
        }
        public virtual void UnPackGlobalEnableDisable()
        {
            // Bits 0 to 13 of this word map to the flags below, and higher bits are ignored.
            // PackGlobalEnableDisable writes the same positions.
            var buf = _reader.ReadUInt32();

            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            // select_GPS_104 and the two broadcast_232 fields are one-bit values kept as bytes (0
            // or 1), not booleans.
            _model.GlobalEnableDisable.select_GPS_104 = System.Convert.ToByte(buf & 1);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = System.Convert.ToBoolean((buf >> 1) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = System.Convert.ToBoolean((buf >> 2) & 1);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = System.Convert.ToBoolean((buf >> 3) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = System.Convert.ToBoolean((buf >> 4) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = System.Convert.ToBoolean((buf >> 5) & 1);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = System.Convert.ToBoolean((buf >> 6) & 1);
            _model.GlobalEnableDisable.Send_FT3_synh_on_port1 = System.Convert.ToBoolean((buf >> 7) & 1);
            _model.GlobalEnableDisable.Send_FT3_synh_on_port2 = System.Convert.ToBoolean((buf >> 8) & 1);
            _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port1 = System.Convert.ToBoolean((buf >> 9) & 1);
            _model.GlobalEnableDisable.broadcast_232_on_port1 = System.Convert.ToByte((buf >> 10) & 1);
            _model.GlobalEnableDisable.Send_101_broadcast_synh_on_port2 = System.Convert.ToBoolean((buf >> 11) & 1);
            _model.GlobalEnableDisable.broadcast_232_on_port2 = System.Convert.ToByte((buf >> 12) & 1);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = System.Convert.ToBoolean((buf >> 13) & 1);
        }
        public virtual void UnPackPassword()
        {
            // A length byte comes first, then a fixed 31-byte field. The text ends at that length
            // or at the first zero byte, whichever comes first, so a length of 0 gives an empty
            // password.
            var password_lenth = _reader.ReadByte();

            _model.password = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(31)
                .Take(password_lenth)
                .TakeWhile(x => x != 0)
                .ToArray());

            // Consumes the 2-byte CRC that PackPassword appends after the 31-byte field. The value
            // is not used afterwards.
            var password_crc = _reader.ReadUInt16(); // crc
        }
        public virtual void UnPackInfoString()
        {
            // A fixed-width field of BkvConstants.length_of_info bytes, cut at the first zero
            // byte.
            _model.info_string = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(BkvConstants.length_of_info)
                .TakeWhile(x => x != 0)
                .ToArray());
        }
        public virtual void UnPackNetBiosNames()
        {
            // One 16-byte, zero-terminated name per IP slot.
            var names = new string[BkvConstants.MyIP_count(Version)];
            for (var i = 0; i < BkvConstants.MyIP_count(Version); i++)
                names[i] = System.Text.Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(16)
                    .TakeWhile(x => x != 0)
                    .ToArray());
            _model.nb_name_lan = new List<string>(names);
            // Skips the 2 filler bytes that PackNetBiosNames writes as 0xFF.
            _reader.ReadBytes(2);
        }
        public virtual void UnPackCpuSettings()
        {
            _model.shift_IRIGa_from_gps_PPS = _reader.ReadInt32();
            _model.shift_CPU_PPS_from_gps_PPS = _reader.ReadInt32();
            _model.length_of_CPU_GPS = _reader.ReadInt32();

            _model.CPU_PPS_inverse = _reader.ReadByte();
            // One filler byte keeps this section at 14 bytes: three Int32 values plus two bytes.
            _reader.ReadBytes(1);
        }
        public virtual void UnPackGlobal104()
        {
            _model.global_104eth = new Global104Config();
            _model.global_104eth.WindowSize = _reader.ReadByte();//max k IEC104
            _model.global_104eth.AckWindow = _reader.ReadByte();
            _model.global_104eth.ApduTimeout = _reader.ReadUInt16();
            _model.global_104eth.AckTimeout = _reader.ReadUInt16();
            _model.global_104eth.TestFrameTimeout = _reader.ReadUInt16();
            // Two filler bytes keep this section at 10 bytes.
            _reader.ReadBytes(2);
        }
        public virtual void UnPackTimeZone()
        {
            _model.time_zone = _reader.ReadInt32();//зона умножается на 3600 для получения секунд
        }
        /// <summary>
        /// Reads one 28-byte record: flags 4, multicast IP 4 and MAC 6, multicast interval 2,
        /// anycast IP 4 and MAC 6, and port 2.
        /// </summary>
        public virtual void UnPackNtpItem(NtpSettings ntp, int index)
        {
            // Bits 0 to 3 hold the four NTP flags. PackNtpItem builds the same word by adding 1,
            // 2, 4 and 8.
            var Enable_disable_NTP = _reader.ReadUInt32();
            ntp.NtpEnableDisable = new TNtpEnableDisable();
            ntp.NtpEnableDisable.Enable_NTP_server = System.Convert.ToBoolean(Enable_disable_NTP & 1);
            ntp.NtpEnableDisable.Send_multicast_NTP_time = System.Convert.ToBoolean((Enable_disable_NTP >> 1) & 1);
            ntp.NtpEnableDisable.Recept_anycast_zapros = System.Convert.ToBoolean((Enable_disable_NTP >> 2) & 1);
            ntp.NtpEnableDisable.Overwrite_default_NTP_port = System.Convert.ToBoolean((Enable_disable_NTP >> 3) & 1);

            ntp.NTP_multicast = new IpAddress2(_reader.ReadBytes(4));
            ntp.MAC_multicast = new MAC_adr(_reader.ReadBytes(6));
            ntp.time_to_send_multicast = _reader.ReadUInt16();

            ntp.NTP_anycast = new IpAddress2(_reader.ReadBytes(4));
            ntp.MAC_anycast = new MAC_adr(_reader.ReadBytes(6));
            ntp.Overwrite_NTP_port = _reader.ReadUInt16();
        }
        public virtual void UnPackNtp()
        {
            _model.Ntp = new List<NtpSettings>();
            // One record per IP slot, as given by MyIP_count(Version).
            for (var i = 0; i < BkvConstants.MyIP_count(Version); ++i)
            {
                var ntp = new NtpSettings();
                UnPackNtpItem(ntp, i);
                _model.Ntp.Add(ntp);
            }
        }
        public virtual void UnPackEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }
        public virtual void UnPackIntervalsSynch101()
        {
            _model.interval_send_broadcast_synh101 = new List<ushort>();
            // Exactly two intervals are read. PackIntervalsSynch101 expects the list to hold at
            // least two.
            for (int i = 0; i < 2; ++i)
            {
                _model.interval_send_broadcast_synh101.Add(_reader.ReadUInt16());
            }
        }
        public virtual void UnPackChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            // Each channel slot is 12 bytes: IP 4, port 2, channel address 2, and a 32-bit word of
            // packed settings.
            for (int i = 0; i < BkvConstants.channels_number; ++i)
            {
                var head_chanel = new Thead_chanel();
                head_chanel.IP = new IpAddress2(_reader.ReadBytes(4));
                head_chanel.port = _reader.ReadUInt16();
                head_chanel.chanel_address = _reader.ReadUInt16();
                var chanel_protocol_eth_port = _reader.ReadUInt32();

                head_chanel.enable = new TEnableDisable();
                // Only bit 4, bits 8 to 10, bit 11 and bits 12 to 13 carry data. The other bits
                // are dropped here and written as 0 by PackChannels.
                head_chanel.enable.overwrite_default_port = System.Convert.ToBoolean((chanel_protocol_eth_port >> 4) & 1);
                head_chanel.enable.select_protocol = System.Convert.ToByte((chanel_protocol_eth_port >> 8) & 7);
                head_chanel.enable.disable_socket = System.Convert.ToBoolean((chanel_protocol_eth_port >> 11) & 1);
                head_chanel.enable.Select_eth_port = System.Convert.ToByte((chanel_protocol_eth_port >> 12) & 3);

                _model.head_chanels.Add(head_chanel);
            }
        }
        public virtual void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            // Three fixed UART slots of 6 bytes each: baud rate 2, delay 1, trigger 1, parity
            // flags 1 and filler 1.
            for (int i = 0; i < 3; ++i)
            {
                var uart_conf = new TXR16L788_config();
                uart_conf.baudrate = _reader.ReadUInt16();
                uart_conf.RS485_delay = _reader.ReadByte(); //0..150 x 20btu
                uart_conf.RxTRG = _reader.ReadByte(); //default 4
                // Bit 0 enables parity and bit 1 selects even parity.
                var parity = _reader.ReadByte();
                uart_conf.option = new TXR16L788_config_option();
                uart_conf.option.parity_enable = System.Convert.ToBoolean(parity & 1);
                uart_conf.option.even_parity = System.Convert.ToBoolean((parity >> 1) & 1);

                _reader.ReadBytes(1);

                _model.uart_roms.Add(uart_conf);
            }
        }
        public virtual void UnPackDevices()
        {
            // The count says how many leading slots are live. The table always has
            // max_support_device slots of 10 bytes, and slots at or beyond the count are skipped
            // unread.
            var devices_count = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();

            for (int i = 0; i < BkvConstants.max_support_device; ++i)
            {
                if (i < devices_count)
                {
                    var device = new Theading_device();
                    // Bits 0 to 3 hold the port, bits 4 to 7 the timeout, bit 8 disable_opros, bit
                    // 10 blockDataStructure and bit 11 local_time. Bit 9 and bits above 11 are
                    // ignored.
                    var port_timeout_opros_structure = _reader.ReadUInt16();
                    device.port = new TDevice();
                    device.port.port = System.Convert.ToByte(port_timeout_opros_structure & 15);//0..3 com1, com2, rs485, see
                    device.port.timeout_after_receive = System.Convert.ToByte((port_timeout_opros_structure >> 4) & 15);//0..15 x25ms
                    device.port.disable_opros = System.Convert.ToBoolean((port_timeout_opros_structure >> 8) & 1);//разрешить опрос или нет
                    device.port.blockDataStructure = System.Convert.ToByte((port_timeout_opros_structure >> 10) & 1);
                    device.port.local_time = System.Convert.ToBoolean((port_timeout_opros_structure >> 11) & 1);
                    device.address_device = _reader.ReadUInt16();
                    // Each live slot ends with 6 filler bytes, which keeps it at 10 bytes like the
                    // skipped ones.
                    _reader.ReadBytes(6);
                    _model.heading_devices.Add(device);
                }
                else
                    _reader.ReadBytes(10);
            }
        }

        public virtual void PackDeviceInfo(ref List<byte> bytes)
        {
            // Must produce the 8 bytes that UnPackDeviceInfo reads, because PackPassword's CRC
            // assumes exactly 8 bytes precede the MyIP section.
            bytes.AddRange(_model.deviceInfo.GetBytes());
        }
        public virtual void PackMyIp(ref List<byte> bytes)
        {
            // Writes exactly MyIP_count(Version) slots. Entries missing from MyIP become 4 bytes
            // of 0xFF, and extra entries are not written.
            for (int i = 0; i < BkvConstants.MyIP_count(Version); ++i)
            {
                if (_model.MyIP.Count > i)
                    bytes.AddRange(_model.MyIP[i].GetBytes());
                else
                    bytes.AddRangeMask(4, 0xff);
            }
        }
        public virtual void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            // Each flag lands on its own bit, so adding works like OR-ing. Example: select_GPS_104
            // = 1 with IP_ENABLE_DHCP1 and IP_ENABLE_NBNS1 set gives 1 + 2 + 4 = 7.
            uint buf = 0;
            buf += (uint)_model.GlobalEnableDisable.select_GPS_104 & 1;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) << 1;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Send_FT3_synh_on_port1) << 7;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Send_FT3_synh_on_port2) << 8;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Send_101_broadcast_synh_on_port1) << 9;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.broadcast_232_on_port1) << 10;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Send_101_broadcast_synh_on_port2) << 11;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.broadcast_232_on_port2) << 12;
            buf += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.synh_ft3_in_local_time) << 13;
            bytes.AddRange(System.BitConverter.GetBytes(buf));
        }
        public virtual void PackPassword(ref List<byte> bytes)
        {
            // Capped at 31, the width of the password field. A 40-character password writes length
            // 31 and only its first 31 encoded bytes.
            byte password_lenth = _model.password.Length < 31 ? System.Convert.ToByte(_model.password.Length) : (byte)31;
            bytes.Add(password_lenth);
            bytes.AddRange(System.Text.Encoding.GetEncoding(1251).GetBytes(_model.password).Take(31).ToArray());
            // Example: "abc" writes length 3, then 3 text bytes and 28 zero bytes, filling the
            // 31-byte field.
            if (_model.password.Length < 31)
                bytes.AddRangeMask(31 - _model.password.Length, 0); //выравнивание размера - паддинг. Хотя в документации про него ничего написано не было!!!

            // The CRC covers everything packed so far except the first 8 bytes: the MyIP slots,
            // the flag word, the length byte and the 31-byte password field. UnPackPassword
            // consumes 2 bytes at this position.
            bytes.AddRange(System.BitConverter.GetBytes(DeviceHelper.CalcCRC(bytes.Skip(8).ToArray())));

        }
        public virtual void PackInfoString(ref List<byte> bytes)
        {
            // A null info string is replaced with an empty one on the model itself. The field is
            // then written as all zero padding.
            if (_model.info_string == null)
                _model.info_string = "";
            bytes.AddRange(System.Text.Encoding.GetEncoding(1251).GetBytes(_model.info_string).Take(BkvConstants.length_of_info).ToArray());
            if (_model.info_string.Length < BkvConstants.length_of_info)
                bytes.AddRangeMask(BkvConstants.length_of_info - _model.info_string.Length, 0); //выравнивание размера - паддинг. Хотя в документации про него ничего написано не было!!!
        }
        public virtual void PackNetBiosNames(ref List<byte> bytes)
        {
            // Indexes nb_name_lan directly, so the list needs an entry for every IP slot. Each
            // name is cut or zero-padded to 16 bytes.
            for (int i = 0; i < BkvConstants.MyIP_count(Version); ++i)
            {
                bytes.AddRange(System.Text.Encoding.GetEncoding(1251).GetBytes(_model.nb_name_lan[i])
                    .Take(16).ToArray());
                if (_model.nb_name_lan[i].Length < 16)
                    bytes.AddRangeMask(16 - _model.nb_name_lan[i].Length, 0); //выравнивание размера - паддинг. Хотя в документации про него ничего написано не было!!!
            }

            // Two 0xFF filler bytes close the section, and UnPackNetBiosNames skips them.
            bytes.AddRangeMask(2, 0xff);
        }
        public virtual void PackCpuSettings(ref List<byte> bytes)
        {
            bytes.AddRange(System.BitConverter.GetBytes(_model.shift_IRIGa_from_gps_PPS));
            bytes.AddRange(System.BitConverter.GetBytes(_model.shift_CPU_PPS_from_gps_PPS));
            bytes.AddRange(System.BitConverter.GetBytes(_model.length_of_CPU_GPS));
            bytes.Add(_model.CPU_PPS_inverse);
            bytes.AddRangeMask(1, 0xff);
        }
        public virtual void PackGlobal104(ref List<byte> bytes)
        {
            bytes.Add(_model.global_104eth.WindowSize);
            bytes.Add(_model.global_104eth.AckWindow);
            bytes.AddRange(System.BitConverter.GetBytes(_model.global_104eth.ApduTimeout));
            bytes.AddRange(System.BitConverter.GetBytes(_model.global_104eth.AckTimeout));
            bytes.AddRange(System.BitConverter.GetBytes(_model.global_104eth.TestFrameTimeout));
            bytes.AddRangeMask(2, 0xff);
        }
        public virtual void PackTimeZone(ref List<byte> bytes)
        {
            bytes.AddRange(System.BitConverter.GetBytes(_model.time_zone));
        }
        public virtual void PackNtpItem(ref List<byte> bytes, NtpSettings ntp, int index)
        {
            // Example: with the server enabled and the default port overwritten, the word is 1 + 8
            // = 9.
            uint Enable_disable_NTP = 0;
            if (ntp.NtpEnableDisable.Enable_NTP_server)
                Enable_disable_NTP += 1;
            if (ntp.NtpEnableDisable.Send_multicast_NTP_time)
                Enable_disable_NTP += 2;
            if (ntp.NtpEnableDisable.Recept_anycast_zapros)
                Enable_disable_NTP += 4;
            if (ntp.NtpEnableDisable.Overwrite_default_NTP_port)
                Enable_disable_NTP += 8;
            bytes.AddRange(System.BitConverter.GetBytes(Enable_disable_NTP));
            bytes.AddRange(ntp.NTP_multicast.GetBytes());
            bytes.AddRange(ntp.MAC_multicast.GetBytes());
            bytes.AddRange(System.BitConverter.GetBytes(ntp.time_to_send_multicast));

            bytes.AddRange(ntp.NTP_anycast.GetBytes());
            bytes.AddRange(ntp.MAC_anycast.GetBytes());
            bytes.AddRange(System.BitConverter.GetBytes(ntp.Overwrite_NTP_port));
        }
        public virtual void PackNtp(ref List<byte> bytes)
        {
            for (int i = 0; i < BkvConstants.MyIP_count(Version); ++i)
            {
                // A missing record is replaced by 28 bytes of 0xFF, the size of one record from
                // PackNtpItem, so later sections stay aligned.
                if (_model.Ntp.Count > i)
                    PackNtpItem(ref bytes, _model.Ntp[i], i);
                else
                    bytes.AddRangeMask(28, 0xff);
            }
        }
        public virtual void PackEphemeralPort(ref List<byte> bytes)
        {
            bytes.AddRange(System.BitConverter.GetBytes(_model.EPHEMERAL_PORT_START));
            bytes.AddRange(System.BitConverter.GetBytes(_model.EPHEMERAL_PORT_END));
        }
        public virtual void PackIntervalsSynch101(ref List<byte> bytes)
        {
            for (int i = 0; i < 2; ++i)
            {
                // Indexes the list directly, so interval_send_broadcast_synh101 needs at least two
                // entries.
                bytes.AddRange(System.BitConverter.GetBytes(_model.interval_send_broadcast_synh101[i]));
            }
        }
        public virtual void PackChannels(ref List<byte> bytes)
        {
            for (int i = 0; i < BkvConstants.channels_number; ++i)
            {
                // A channel slot with no model entry is filled with 12 bytes of 0xFF, the size of
                // a written slot.
                if (_model.head_chanels.Count > i)
                {
                    bytes.AddRange(_model.head_chanels[i].IP.GetBytes());
                    bytes.AddRange(System.BitConverter.GetBytes(_model.head_chanels[i].port));
                    bytes.AddRange(System.BitConverter.GetBytes(_model.head_chanels[i].chanel_address));

                    // Example: select_protocol 5, Select_eth_port 2 and disable_socket set give (5
                    // << 8) + 2048 + (2 << 12) = 1280 + 2048 + 8192 = 11520. The protocol is
                    // masked to 3 bits and the eth port to 2 bits.
                    uint chanel_protocol_eth_port = 0;
                    if (_model.head_chanels[i].enable.overwrite_default_port)
                        chanel_protocol_eth_port += 16;
                    chanel_protocol_eth_port += ((uint)_model.head_chanels[i].enable.select_protocol & 7) << 8;
                    if (_model.head_chanels[i].enable.disable_socket)
                        chanel_protocol_eth_port += 2048;
                    chanel_protocol_eth_port += ((uint)_model.head_chanels[i].enable.Select_eth_port & 3) << 12;
                    bytes.AddRange(System.BitConverter.GetBytes(chanel_protocol_eth_port));
                }
                else
                    bytes.AddRangeMask(12, 0xff);
            }
        }
        public virtual void PackUarts(ref List<byte> bytes)
        {
            for (int i = 0; i < 3; ++i)
            {
                // A missing UART entry becomes 6 bytes of 0xFF, the size of a written entry.
                if (_model.uart_roms.Count > i)
                {
                    bytes.AddRange(System.BitConverter.GetBytes(_model.uart_roms[i].baudrate));
                    bytes.Add(_model.uart_roms[i].RS485_delay);
                    bytes.Add(_model.uart_roms[i].RxTRG); //default 4
                    byte parity = 0;
                    if (_model.uart_roms[i].option.parity_enable)
                        parity += 1;
                    if (_model.uart_roms[i].option.even_parity)
                        parity += 2;
                    bytes.Add(parity);
                    bytes.AddRangeMask(1, 0xff);
                }
                else
                    bytes.AddRangeMask(6, 0xff);
            }
        }
        public virtual void PackDevices(ref List<byte> bytes)
        {
            // The header count is capped at 32. The loop writes one 10-byte slot for each of the
            // max_support_device positions, taken from the list where it has an entry and filled
            // with 0xFF otherwise.
            ushort devices_count = _model.heading_devices.Count < 32 ? System.Convert.ToUInt16(_model.heading_devices.Count) : (ushort)32;
            bytes.AddRange(System.BitConverter.GetBytes(devices_count));
            for (int i = 0; i < BkvConstants.max_support_device; ++i)
            {
                if (_model.heading_devices.Count > i)
                {
                    // Example: port 2, timeout_after_receive 3 and local_time set give 2 + (3 <<
                    // 4) + 2048 = 2098, with bit 9 left at 0.
                    ushort port_timeout = 0;
                    port_timeout += System.Convert.ToUInt16(_model.heading_devices[i].port.port & 15);//0..3 com1, com2, rs485, see
                    port_timeout += System.Convert.ToUInt16((_model.heading_devices[i].port.timeout_after_receive & 15) << 4);//0..15 x25ms
                    if (_model.heading_devices[i].port.disable_opros)
                        port_timeout += 256;//disable_opros разрешает опрос или нет
                    port_timeout += System.Convert.ToUInt16(_model.heading_devices[i].port.blockDataStructure << 10);
                    if (_model.heading_devices[i].port.local_time)
                        port_timeout += 2048;
                    bytes.AddRange(System.BitConverter.GetBytes(port_timeout));
                    bytes.AddRange(System.BitConverter.GetBytes(_model.heading_devices[i].address_device));
                    bytes.AddRangeMask(6, 0xff);
                }
                else
                    bytes.AddRangeMask(10, 0xff);
            }
        }
    }
}
