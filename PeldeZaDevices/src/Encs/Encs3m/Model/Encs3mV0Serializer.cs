/*
 * Converts an Encs3m configuration image to and from an Encs3mModel using the V0 layout.
 * Deserialize runs a fixed sequence of UnPack steps. Each step consumes its block from the shared
 * _reader and fills the shared _model. Serialize runs the matching Pack steps in the same order,
 * appends to the _bytes buffer, and hands the whole buffer to the writer once at the end. Both
 * directions depend on that order, because fields carry no tags and each step starts where the
 * previous one stopped. Unused fixed slots are skipped on read and written as 0xFF filler, and
 * every step is virtual so a subclass can replace a single block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3m.Model
{
    /// <summary>
    /// Each UnPack method has a Pack twin that must emit exactly as many bytes as it consumes, or
    /// every later block shifts.
    /// </summary>
    public class Encs3mV0Serializer : Encs3mBinarySerializer
    {
        /// <summary>
        /// Passed to Encs3mConstants.max_support_device, so the number of device slots follows
        /// whichever subclass is in use.
        /// </summary>
        protected override Encs3mVersion Version
        {
            get { return Encs3mVersion.V0; }
        }

        #region Read

        public override Encs3mModel Deserialize(ByteReader reader)
        {
            // Resets the shared state so one serializer instance can be reused; every UnPack step
            // below reads from _reader and writes into this fresh _model.
            _reader = reader;
            _model = new Encs3mModel();

            // The call order mirrors the byte order of the image and matches Serialize step for
            // step; swapping any two calls misaligns every block after them.
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackInfoString();
            UnPackNetBiosNames();
            UnPackGlobal104();
            UnPackTuWaitRingModem();
            UnPackEphemeralPort();
            UnPackChannels();
            UnPackUarts();
            UnPackCommonAskTime();
            UnPackDevices();
            UnPackAddressingTI();
            UnPackAddressingTS();

            return _model;
        }

        public virtual void UnPackDeviceInfo()
        {
            // The image opens with two 32-bit words, version then date, which PackPassword later
            // skips as its first eight bytes.
            _model.deviceInfo = new DeviceInfo(
                new DeviceVersion(_reader.ReadUInt32()),
                new DeviceDate(_reader.ReadUInt32()));
        }

        public virtual void UnPackMyIp()
        {
            // Two 4-byte IPv4 addresses; PackMyIp writes absent entries as 255.255.255.255.
            var myIps = new[]
                {
                    new IpAddress2(_reader.ReadBytes(4)),
                    new IpAddress2(_reader.ReadBytes(4))
                };
            _model.MyIP = new List<IpAddress2>(myIps);
        }

        public virtual void UnPackGlobalEnableDisable()
        {
            // Each shift pair isolates one bit: shifting left by 31-n drops the bits above n, then
            // shifting right by 31 keeps only bit n. So select_GPS_104 is bit 0 and
            // IP_DEFAULT_NAME2 is bit 6. For example, 0x05 gives select_GPS_104 = 1,
            // IP_ENABLE_DHCP1 = false and IP_ENABLE_NBNS1 = true; bits 7 to 31 are ignored.
            var enDis = _reader.ReadUInt32();
            _model.EnableDisable = new TGlobalEnableDisable
            {
                select_GPS_104 = Convert.ToByte(enDis << 31 >> 31),
                IP_ENABLE_DHCP1 = Convert.ToBoolean(enDis << 30 >> 31),
                IP_ENABLE_NBNS1 = Convert.ToBoolean(enDis << 29 >> 31),
                IP_DEFAULT_NAME1 = Convert.ToBoolean(enDis << 28 >> 31),
                IP_ENABLE_DHCP2 = Convert.ToBoolean(enDis << 27 >> 31),
                IP_ENABLE_NBNS2 = Convert.ToBoolean(enDis << 26 >> 31),
                IP_DEFAULT_NAME2 = Convert.ToBoolean(enDis << 25 >> 31),
            };
        }

        public virtual void UnPackPassword()
        {
            // The length byte limits how many of the 31 password bytes count, and the first zero
            // byte ends the text earlier; a length above 31 simply takes the whole field.
            var length = _reader.ReadByte();
            _model.password = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(31).Take(length).TakeWhile(x => x != 0).ToArray());
            // The two bytes after the password field are the checksum that PackPassword writes;
            // reading them here puts the info string at the right offset.
            ushort crc16 = _reader.ReadUInt16();
        }

        public virtual void UnPackInfoString()
        {
            // The info field always spans length_of_info bytes; the text ends at the first zero
            // byte, and code page 1251 maps each byte to one character.
            _model.info_string = Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(Encs3mConstants.length_of_info).TakeWhile(x => x != 0).ToArray());
        }

        public virtual void UnPackNetBiosNames()
        {
            // Two fixed-width NetBIOS names, each cut at its first zero byte.
            var names = new[]
                {
                    Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(Encs3mConstants.nb_name_lan_maxLength).TakeWhile(x => x != 0).ToArray()),
                    Encoding.GetEncoding(1251).GetString(_reader.ReadBytes(Encs3mConstants.nb_name_lan_maxLength).TakeWhile(x => x != 0).ToArray())
                };
            _model.nb_name_lan = new List<string>(names);
        }

        public virtual void UnPackGlobal104()
        {
            // The Ethernet and GPRS settings share one 8-byte layout: k and w as single bytes,
            // then T1, T2 and T3 as 16-bit values.
            _model.global_104eth = new Global104Settings
            {
                k = _reader.ReadByte(),
                w = _reader.ReadByte(),
                T1 = _reader.ReadUInt16(),
                T2 = _reader.ReadUInt16(),
                T3 = _reader.ReadUInt16()
            };

            _model.global_104gprs = new Global104Settings
            {
                k = _reader.ReadByte(),
                w = _reader.ReadByte(),
                T1 = _reader.ReadUInt16(),
                T2 = _reader.ReadUInt16(),
                T3 = _reader.ReadUInt16()
            };

            // Two reserved bytes close the block; PackGlobal104 writes them as 0xFF.
            _reader.ReadBytes(2);
        }

        public virtual void UnPackTuWaitRingModem()
        {
            _model.TU_wait_ring_modem = _reader.ReadUInt32();
        }

        public virtual void UnPackEphemeralPort()
        {
            _model.EPHEMERAL_PORT_START = _reader.ReadUInt16();
            _model.EPHEMERAL_PORT_END = _reader.ReadUInt16();
        }

        public virtual void UnPackChannels()
        {
            _model.head_chanels = new List<Thead_chanel>();
            // All channel_number slots are read, used or not. Each is 20 bytes: IP, port, address,
            // flag word and the two start addresses.
            for (int i = 0; i < Encs3mConstants.channel_number; i++)
            {
                var chan = new Thead_chanel();
                chan.IP = new IpAddress2(_reader.ReadBytes(4));
                chan.port = _reader.ReadUInt16();
                chan.chanel_address = _reader.ReadUInt16();

                var options = (chan.enable = new TEnableDisable());
                // Flag word layout: bits 0 to 3 are enable_TU, enable_programming,
                // enable_synh_time and enable_sverhadaptive; bit 4 is overwrite_default_port; bit
                // 5 is active_socket; bits 6 and 7 are NT and IV; bits 8 to 10 are
                // select_protocol; bit 11 is disable_socket; bits 12 and 13 are Select_eth_port;
                // bits 16 to 19 are the background, compression and select121 flags. Bits 14, 15
                // and 20 upward are ignored. Example: 0x00000301 gives enable_TU true and
                // select_protocol 3.
                var flagWord = _reader.ReadUInt32();

                options.overwrite_default_port = Convert.ToBoolean(flagWord >> 4 & 1);
                options.active_socket = Convert.ToByte(flagWord >> 5 & 1);
                options.NT = Convert.ToBoolean(flagWord >> 6 & 1);
                options.IV = Convert.ToBoolean(flagWord >> 7 & 1);

                // A three-bit field, so values 0 to 7.
                options.select_protocol = Convert.ToByte(flagWord >> 8 & 7);

                options.disable_socket = Convert.ToBoolean(flagWord >> 11 & 1);

                options.Select_eth_port = Convert.ToByte(flagWord >> 12 & 3);

                options.enable_TU = Convert.ToBoolean(flagWord >> 0 & 1);
                options.enable_programming = Convert.ToBoolean(flagWord >> 1 & 1);
                options.enable_synh_time = Convert.ToBoolean(flagWord >> 2 & 1);
                options.enable_sverhadaptive = Convert.ToBoolean(flagWord >> 3 & 1);

                options.Disable_background_TI = Convert.ToBoolean(flagWord >> 16 & 1);
                options.Disable_background_TC = Convert.ToBoolean(flagWord >> 17 & 1);
                options.Enable_compress_tx_algoritm = Convert.ToBoolean(flagWord >> 18 & 1);
                options.select121 = Convert.ToBoolean(flagWord >> 19 & 1);

                chan.start_adress_TI = _reader.ReadUInt32();
                chan.start_adress_TC = _reader.ReadUInt32();

                _model.head_chanels.Add(chan);
            }
        }

        public virtual void UnPackUarts()
        {
            _model.uart_roms = new List<TXR16L788_config>();
            // Each UART slot is 6 bytes in V0: a 16-bit baud rate, RS485 delay, RxTRG, an option
            // byte and one padding byte.
            for (int i = 0; i < Encs3mConstants.uart_rom_count; i++)
            {
                var uart = new TXR16L788_config
                {
                    baudrate = _reader.ReadUInt16(),
                    RS485_delay = _reader.ReadByte(),
                    RxTRG = _reader.ReadByte()
                };
                // Option bits: 0 is parity_enable, 1 is even_parity, 2 is send_synh_on_port. The
                // shift binds tighter than the AND, so each test masks a single bit.
                var options = _reader.ReadByte();
                uart.option = new TXR16L788_config_option
                {
                    parity_enable = Convert.ToBoolean(options & 1 << 0),
                    even_parity = Convert.ToBoolean(options & 1 << 1),
                    send_synh_on_port = Convert.ToBoolean(options & 1 << 2)
                };
                // Padding byte; PackUarts writes it as 0xFF.
                _reader.ReadBytes(1);
                _model.uart_roms.Add(uart);
            }
        }

        public virtual void UnPackCommonAskTime()
        {
            _model.common_ask_time = _reader.ReadUInt16();
        }

        public virtual void UnPackDevices()
        {
            // The count word says how many leading slots hold devices. The table itself always has
            // max_support_device(Version) slots, so a count above that limit just parses the full
            // table.
            var activeDeviceCount = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < Encs3mConstants.max_support_device(Version); i++)
            {
                // Active devices are taken to fill the first slots. A slot past the count is
                // skipped whole, 24 bytes here, which must equal what UnPackDevice consumes.
                if (i < activeDeviceCount)
                {
                    UnPackDevice();
                }
                else
                {
                    _reader.ReadBytes(24);
                }
            }
        }

        public virtual void UnPackDevice()
        {
            var dev = new Theading_device();

            // Option word: bits 0 to 3 are port, bits 4 to 7 timeout_after_receive, bit 8
            // disable_opros, bit 9 enable101, bit 10 blockDataStructure. For 0x0213 this gives
            // port 3, timeout 1 and enable101 true.
            var opt = _reader.ReadUInt16();

            dev.port = new TDevice
            {
                port = Convert.ToByte(opt & 15),
                timeout_after_receive = Convert.ToByte(opt >> 4 & 15),
                disable_opros = Convert.ToBoolean(opt >> 8 & 1),
                enable101 = Convert.ToBoolean(opt >> 9 & 1),
                blockDataStructure = Convert.ToByte(opt >> 10 & 1)
            };

            dev.address_device = _reader.ReadUInt16();
            dev.name_device = _reader.ReadUInt16();

            dev.TC_start_adr = _reader.ReadUInt16();
            dev.TI_start_adr = _reader.ReadUInt16();
            dev.TU_start_adr = _reader.ReadUInt16();

            dev.num_TC = _reader.ReadUInt16();
            dev.num_TI = _reader.ReadUInt16();
            dev.num_TU = _reader.ReadUInt16();
            dev.IP = new IpAddress2(_reader.ReadBytes(4));

            // The option word, eight 16-bit fields and the IP come to 22 bytes. This virtual hook
            // consumes the remaining 2 bytes of the V0 record, and a layout without them overrides
            // it to read nothing.
            UnPackDeviceVlan();

            _model.heading_devices.Add(dev);
        }

        public virtual void UnPackDeviceVlan()
        {
            // Skips the 2-byte tail of each V0 device record without storing it.
            _reader.ReadBytes(2);
        }

        public virtual void UnPackAddressingTI()
        {
            // The TI table is read in full: max_TI_parameters pairs of 16-bit address and mask,
            // including slots left as 0xFF filler. After reading, the list therefore always has
            // the maximum length.
            _model.convert_table_TI = new Tconvert_table
            {
                convert_adress_mask = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_mask>()
            };
            for (int i = 0; i < Encs3mConstants.max_TI_parameters; i++)
            {
                var addresMask = new Tconvert_adress_mask();

                addresMask.adress = _reader.ReadUInt16();
                addresMask.mask = _reader.ReadUInt16();

                _model.convert_table_TI.convert_adress_mask.Add(addresMask);
            }
        }

        public virtual void UnPackAddressingTS()
        {
            // Same layout as the TI table, sized by max_TC_parameters.
            _model.convert_table_TC = new Tconvert_table
            {
                convert_adress_mask = new System.Collections.ObjectModel.ObservableCollection<Tconvert_adress_mask>()
            };
            for (int i = 0; i < Encs3mConstants.max_TC_parameters; i++)
            {
                var addresMask = new Tconvert_adress_mask();

                addresMask.adress = _reader.ReadUInt16();
                addresMask.mask = _reader.ReadUInt16();

                _model.convert_table_TC.convert_adress_mask.Add(addresMask);
            }
        }

        #endregion

        #region Write


        public override void Serialize(ByteWriter writer, Encs3mModel model)
        {
            // Output is gathered in _bytes because PackPassword computes its checksum over bytes
            // already appended; the buffer goes to the writer in one call once every block is
            // built.
            _writer = writer;
            _model = model;
            _bytes = new List<byte>();
            // Same order as Deserialize; PackPassword relies on PackDeviceInfo having appended
            // exactly eight bytes first.
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackInfoString();
            PackNetBiosNames();
            PackGlobal104();
            PackTuWaitRingModem();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackCommonAskTime();
            PackDevices();
            PackAddressingTI();
            PackAddressingTS();

            _writer.Write(_bytes.ToArray());
        }

        public virtual void PackDeviceInfo()
        {
            _bytes.AddRange(_model.deviceInfo.GetBytes());
        }

        public virtual void PackMyIp()
        {
            for (int i = 0; i < Encs3mConstants.MyIP_count; i++)
            {
                if (_model.MyIP.Count > i)
                {
                    _bytes.AddRange(_model.MyIP[i].GetBytes());
                }
                else
                {
                    _bytes.AddRangeMask<byte>(4, 255);
                }
            }
        }

        public virtual void PackGlobalEnableDisable()
        {
            // Sets bits 0 to 6 in the order UnPackGlobalEnableDisable reads them; the higher bits
            // stay zero.
            uint options = 0;
            options += Convert.ToByte(_model.EnableDisable.select_GPS_104);
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1) << 1;
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1) << 2;
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1) << 3;
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2) << 4;
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2) << 5;
            options += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2) << 6;

            _bytes.AddRange(BitConverter.GetBytes(options));
        }

        public virtual void PackPassword()
        {
            // The length byte is capped at 31 to match the fixed field. Example: "abc" yields 3,
            // then the three encoded bytes and 28 zero bytes; a 40-character password yields 31
            // and its first 31 bytes with no padding.
            var passCount = _model.password.Length < 31
                ? Convert.ToByte(_model.password.Length)
                : (byte) 31;
            _bytes.Add(passCount);
            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.password).Take(31));
            // Padding uses the character count, which equals the byte count because code page 1251
            // encodes one byte per character.
            if (_model.password.Length < 31)
            {
                _bytes.AddRangeMask<byte>(31 - _model.password.Length, 0);
            }

            // The CRC covers every byte appended after the first eight: the MyIP block, the
            // enable/disable word, the length byte and the 31-byte password field. It is appended
            // straight after them, where UnPackPassword reads two bytes.
            _bytes.AddRange(BitConverter.GetBytes(DeviceHelper.CalcCRC(_bytes.Skip(8).ToArray())));
        }

        public virtual void PackInfoString()
        {
            // A null info string is replaced with an empty one on the caller's model itself; an
            // empty string becomes length_of_info zero bytes.
            if (_model.info_string == null)
            {
                _model.info_string = "";
            }

            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.info_string).Take(Encs3mConstants.length_of_info));
            if (_model.info_string.Length < Encs3mConstants.length_of_info)
            {
                _bytes.AddRangeMask<byte>(Encs3mConstants.length_of_info - _model.info_string.Length, 0);
            }
        }

        public virtual void PackNetBiosNames()
        {
            // Exactly two names are written, so nb_name_lan must hold at least two entries; each
            // is cut or zero-padded to nb_name_lan_maxLength bytes.
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.nb_name_lan[i]).Take(Encs3mConstants.nb_name_lan_maxLength).ToArray());
                if (_model.nb_name_lan[i].Length < Encs3mConstants.nb_name_lan_maxLength)
                {
                    _bytes.AddRangeMask<byte>(Encs3mConstants.nb_name_lan_maxLength - _model.nb_name_lan[i].Length, 0);
                }
            }
        }

        public virtual void PackGlobal104()
        {
            _bytes.Add(_model.global_104eth.k);
            _bytes.Add(_model.global_104eth.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.T1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.T2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.T3));

            _bytes.Add(_model.global_104gprs.k);
            _bytes.Add(_model.global_104gprs.w);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.T1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.T2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.T3));

            // The two reserved bytes that UnPackGlobal104 skips.
            _bytes.AddRangeMask<byte>(2, 255);
        }

        public virtual void PackTuWaitRingModem()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.TU_wait_ring_modem));
        }

        public virtual void PackEphemeralPort()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_START));
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_END));
        }

        public virtual void PackChannelEmpty()
        {
            // An empty channel is 20 bytes of 0xFF, the size of one filled channel record.
            _bytes.AddRangeMask<byte>(20, 255);
        }

        public virtual void PackChannels()
        {
            for (int i = 0; i < Encs3mConstants.channel_number; i++)
            {
                if (i < _model.head_chanels.Count && !_model.head_chanels[i].enable.disable_socket)
                {
                    _bytes.AddRange(_model.head_chanels[i].IP.GetBytes());
                    _bytes.AddRange(BitConverter.GetBytes(_model.head_chanels[i].port));
                    _bytes.AddRange(BitConverter.GetBytes(_model.head_chanels[i].chanel_address));

                    uint options = 0;
                    options += Convert.ToByte(_model.head_chanels[i].enable.enable_TU);
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.enable_programming) << 1;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.enable_synh_time) << 2;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.enable_sverhadaptive) << 3;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.overwrite_default_port) << 4;
                    // The multi-bit fields are masked to their widths of 1, 3 and 2 bits, so
                    // larger values cannot spill into neighbouring flags.
                    options += (_model.head_chanels[i].enable.active_socket & 1u) << 5;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.NT) << 6;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.IV) << 7;
                    options += (_model.head_chanels[i].enable.select_protocol & 7u) << 8;
                    // Always zero here, since disabled channels take the empty branch.
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.disable_socket) << 11;
                    options += (_model.head_chanels[i].enable.Select_eth_port & 3u) << 12;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.Disable_background_TI) << 16;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.Disable_background_TC) << 17;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.Enable_compress_tx_algoritm) << 18;
                    options += (uint)Convert.ToByte(_model.head_chanels[i].enable.select121) << 19;

                    _bytes.AddRange(BitConverter.GetBytes(options));
                    _bytes.AddRange(BitConverter.GetBytes(_model.head_chanels[i].start_adress_TI));
                    _bytes.AddRange(BitConverter.GetBytes(_model.head_chanels[i].start_adress_TC));
                }
                else
                {
                    PackChannelEmpty();
                }
            }
        }

        public virtual void PackUarts()
        {
            for (int i = 0; i < Encs3mConstants.uart_rom_count; i++)
            {
                if (_model.uart_roms.Count > i)
                {
                    // V0 stores the baud rate in 16 bits, hence the cast to ushort before
                    // encoding.
                    _bytes.AddRange(BitConverter.GetBytes((ushort) _model.uart_roms[i].baudrate));
                    _bytes.Add(_model.uart_roms[i].RS485_delay);
                    _bytes.Add(_model.uart_roms[i].RxTRG);
                    byte options = 0;
                    if (_model.uart_roms[i].option.parity_enable)
                        options += 1;
                    if (_model.uart_roms[i].option.even_parity)
                        options += 2;
                    if (_model.uart_roms[i].option.send_synh_on_port)
                        options += 4;
                    _bytes.Add(options);
                    _bytes.AddRangeMask<byte>(1, 255);
                }
                else
                {
                    // A missing UART slot is six 0xFF bytes, the V0 record size.
                    _bytes.AddRangeMask<byte>(6, 255);
                }
            }
        }

        public virtual void PackCommonAskTime()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.common_ask_time));
        }

        public virtual void PackDevices()
        {
            // The count word is the list length clamped to max_support_device(Version); devices
            // beyond that limit are not written. With two devices the word is 2, slots 0 and 1
            // hold them, and the remaining slots are 24-byte 0xFF fillers.
            var activeDeviceCount = _model.heading_devices.Count < Encs3mConstants.max_support_device(Version)
                ? Convert.ToUInt16(_model.heading_devices.Count)
                : (ushort) Encs3mConstants.max_support_device(Version);

            _bytes.AddRange(BitConverter.GetBytes(activeDeviceCount));

            for (int i = 0; i < Encs3mConstants.max_support_device(Version); i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    PackDevice(i);
                }
                else
                {
                    _bytes.AddRangeMask<byte>(24, 255);
                }
            }
        }

        public virtual void PackDevice(int i)
        {
            // Builds the option word with the bit layout UnPackDevice reads; port and timeout are
            // masked to four bits each.
            ushort options = 0;
            options += Convert.ToUInt16(_model.heading_devices[i].port.port & 0x0F);
            options += Convert.ToUInt16((_model.heading_devices[i].port.timeout_after_receive & 0x0F) << 4);
            if (_model.heading_devices[i].port.disable_opros) options += 256;
            if (_model.heading_devices[i].port.enable101) options += 512;
            options += Convert.ToUInt16(_model.heading_devices[i].port.blockDataStructure << 10);

            _bytes.AddRange(BitConverter.GetBytes(options));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].address_device));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].name_device));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].TC_start_adr));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].TI_start_adr));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].TU_start_adr));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].num_TC));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].num_TI));
            _bytes.AddRange(BitConverter.GetBytes(_model.heading_devices[i].num_TU));
            _bytes.AddRange(_model.heading_devices[i].IP.GetBytes());
            // Virtual hook for the 2-byte tail of the V0 device record, written here as 0xFF.
            PackDeviceVlan();
        }

        public virtual void PackDeviceVlan()
        {
            _bytes.AddRangeMask<byte>(2, 255);
        }

        public virtual void PackAddressingTI()
        {
            // Missing entries become 4 bytes of 0xFF, so a table read by UnPackAddressingTI is
            // written back at full length.
            for (int i = 0; i < Encs3mConstants.max_TI_parameters; i++)
            {
                if (_model.convert_table_TI.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TI.convert_adress_mask[i].adress));
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TI.convert_adress_mask[i].mask));
                }
                else
                {
                    _bytes.AddRangeMask<byte>(4, 255);
                }
            }
        }

        public virtual void PackAddressingTS()
        {
            // Same scheme for the TC table, sized by max_TC_parameters.
            for (int i = 0; i < Encs3mConstants.max_TC_parameters; i++)
            {
                if (_model.convert_table_TC.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC.convert_adress_mask[i].adress));
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC.convert_adress_mask[i].mask));
                }
                else
                {
                    _bytes.AddRangeMask<byte>(4, 255);
                }
            }
        }

        #endregion
    }
}
