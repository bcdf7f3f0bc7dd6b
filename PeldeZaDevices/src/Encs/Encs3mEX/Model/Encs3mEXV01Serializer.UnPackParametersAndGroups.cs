/*
 * Decodes the device's binary configuration image into _model, reading fixed-layout fields in
 * sequence from the shared _reader and filling device headers, NTP and AVR settings, address
 * conversion tables, group descriptors, reserve address tables, coefficients and, from the byte
 * array _model.heap, GOOSE subscriber strings and external input lists. Each top-level UnPack
 * method creates fresh model collections and then calls smaller virtual helpers, each of which
 * consumes an exact number of bytes, so the reader position after one block is the start of the
 * next and every reserved gap has to be skipped with ReadBytes. Several table decoders rewrite the
 * stored local device number using _model.heading_devices, so UnPackDevices has to run before
 * them. Heap decoders build their own ByteReader from an offset into _model.heap and leave _reader
 * where it is.
 */
using PeldeZa.Devices.Encs.Encs3mEX.Model;
using System;
using PeldeZa.Devices.Bradalia.Common;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using ModelParametr = PeldeZa.Devices.Encs.Encs3mEX.Model.Encs3mEXModel;
using System.Collections.ObjectModel;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV01Serializer  : Encs3mEXSerializer
    {
        /// <summary>
        /// Reads four bytes into the IP of heading_device.EthernetDevice, creating that object only
        /// when it is null, so an existing instance keeps its other members.
        /// </summary>
        public virtual void UnPackDeviceIp(Theading_device heading_device)
        {
            if (heading_device.EthernetDevice == null)
            {
                heading_device.EthernetDevice = new TEthernetDevice();
            }
            heading_device.EthernetDevice.IP = new IpAddress2(_reader.ReadBytes(4));
        }

        public virtual void UnPackDeviceSpecificIp(Theading_device heading_device)
        {
            // Device type 16 hands this field position to UnPackDeviceGooseSubscriberConfRev
            // instead of decoding an IP address, and EthernetDevice is not touched.
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberConfRev(heading_device);
                return;
            }

            UnPackDeviceIp(heading_device);
        }

        public virtual void UnPackDevicePassword(Theading_device heading_device)
        {
            
            // The collection is replaced on each call, so the result is exactly the next eight raw
            // bytes in stream order.
            heading_device.password = new ObservableCollection<byte>();
            for (int i = 0; i < 8; i++)
            {
                heading_device.password.Add(_reader.ReadByte());
            }
        }

        public virtual void UnPackDeviceSpecificPassword(Theading_device heading_device)
        {
            // As with the IP field, device type 16 routes this position to
            // UnPackDeviceGooseSubscriberSrcAddr and no password is stored.
            if (heading_device.type_device == 16)
            {
                UnPackDeviceGooseSubscriberSrcAddr(heading_device);
                return;
            }
            UnPackDevicePassword(heading_device);
        }


        public virtual void UnPackDeviceSelectedParameters(Theading_device heading_device)
        {
            heading_device.select_TC = new ObservableCollection<byte>();
            // Each 64-bit word is expanded into 64 entries of 0 or 1, least significant bit first;
            // a word of 0x5 gives 1, 0, 1 followed by 61 zeros. The TC word comes first in the
            // stream, then the TI word, 16 bytes in all.
            ulong selectedTC = _reader.ReadUInt64();
            for (int i = 0; i < 64; i++)
            {
                heading_device.select_TC.Add((byte)( (selectedTC >> i) & 0x01));
            }
            heading_device.select_TI = new ObservableCollection<byte>();
            ulong selectedTI = _reader.ReadUInt64();
            for (int i = 0; i < 64; i++)
            {
                heading_device.select_TI.Add((byte)((selectedTI >> i) & 0x01));
            }
        }

        /// <summary>
        /// The call order here is the record layout and must not change: each helper advances the
        /// shared reader, so reordering shifts every later field. The two reserved bytes sit
        /// between the address block and the IP or type-specific field.
        /// </summary>
        public virtual void UnPackDevice(Theading_device heading_device)
        {
            UnPackDevicePort(heading_device);
            UnPackDeviceType(heading_device);
            UnPackDeviceSpecificTuning(heading_device);
            UnPackDeviceNameDevice(heading_device);
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            _reader.ReadBytes(2); //reserv
            UnPackDeviceSpecificIp(heading_device);  
            UnPackDeviceSpecificPassword(heading_device);
            UnPackDeviceSelectedParameters(heading_device);
        }

        public virtual void UnPackDevices()
        {

            DebugByteReader(_reader, "UnPackDevices");
            // max_device is the number of populated slots; the loop still walks every slot the
            // version supports so the reader ends after the whole table.
            ushort max_device = _reader.ReadUInt16();
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < Encs3mEXConstants.max_support_device(Version); i++)
            {
                if (i < max_device)
                {
                    Theading_device heading_device = new Theading_device();
                    UnPackDevice(heading_device);
                    _model.heading_devices.Add(heading_device);
                }
                else
                {
                    // Unused slots are skipped as 56 bytes each, which has to match what
                    // UnPackDevice consumes for one populated slot, otherwise every following
                    // block is read at the wrong position. When max_device exceeds the supported
                    // count, the extra devices are never read and heading_devices holds only the
                    // supported number.
                    _reader.ReadBytes(56);
                }
            }
        }

        public virtual void UnPackTsOprosDescripter()
        {
            // Reads two periodic entries, each a 16-bit transmit time followed by a 16-bit channel
            // mask, then the adaptive mask and mask100, 12 bytes in all; each mask is expanded to
            // 16 flags by UnPackChannelMask.
            DebugByteReader(_reader, "UnPackTsOprosDescripter");
            _model.TC_opr_descriptor= new TTC_opr_descriptor();
            _model.TC_opr_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                Tperiodic_algoritm periodic_algoritm = new Tperiodic_algoritm();
                periodic_algoritm.time_transmit = _reader.ReadUInt16();
                periodic_algoritm.mask = new List<byte>();
                ushort mask = _reader.ReadUInt16();
                UnPackChannelMask(periodic_algoritm.mask, mask);
                _model.TC_opr_descriptor.periodic_algoritm.Add(periodic_algoritm);
            }
            _model.TC_opr_descriptor.mask_adaptive = new List<byte>();
            ushort mask_adaptive = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask_adaptive, mask_adaptive);
            _model.TC_opr_descriptor.mask100 = new List<byte>();
            ushort mask100 = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask100, mask100);
        }
   
      
        public virtual void UnPackNtpEnableDisable(TNTPEnableDisable ntp)
        {
            // Only bits 0 to 3 and the byte in bits 8 to 15 are used; bits 4 to 7 and the upper 16
            // bits of the word are ignored.
            ulong word = _reader.ReadUInt32();
            ntp.Send_time_request = (byte)(word & 0x0001);
            ntp.Receive_multicast_NTP_time = (byte)((word >> 1) & 0x0001);
            ntp.Ethernet1Enabled = (byte)((word >> 2) & 0x0001);
            ntp.Overwrite_default_NTP_port = (byte)((word >> 3) & 0x0001);
            // The byte is cast to sbyte, so values above 127 become negative: bits 8 to 15 equal
            // to 0xFD give -3 in the default unchecked context.
            ntp.shift_from_UTC = (sbyte)((word >> 8) & 0xff);
        }
        /// <summary>
        /// Reads two NTP records of 24 bytes each: 4 flag bytes, a 4-byte multicast address, a
        /// 6-byte MAC, a 2-byte request time, a 4-byte server address, a 2-byte port and 2 reserved
        /// bytes.
        /// </summary>
        public virtual void UnPackNtp()
        {
            DebugByteReader(_reader, "UnPackNtp");
            _model.NTPs_adj = new List<NtpAdjustment>();
            for (int i = 0; i < 2; i++)
            {
                NtpAdjustment ntpAdj = new NtpAdjustment();
                ntpAdj.NTPEnableDisable = new TNTPEnableDisable();
                UnPackNtpEnableDisable(ntpAdj.NTPEnableDisable);
                ntpAdj.NTP_multicast = new IpAddress2(_reader.ReadBytes(4));
                ntpAdj.MAC_multicast = new MAC_adr(_reader.ReadBytes(6));
                ntpAdj.time_to_send_time_request = _reader.ReadUInt16();
                ntpAdj.NTP_server = new IpAddress2(_reader.ReadBytes(4));
                ntpAdj.Overwrite_NTP_port = _reader.ReadUInt16();
                _reader.ReadBytes(2); //reserv
                _model.NTPs_adj.Add(ntpAdj);
            }
        }

        /// <summary>
        /// Reads one 4-byte AVR input entry: a device number byte, a channel byte and a 16-bit flag
        /// word whose bits 0 to 3 become Xor, And, Or and UseFlag. The device number is stored in
        /// lokal_adr_device and then lowered once for every preceding header whose name_device is
        /// non-zero and differs from its one-based position.
        /// </summary>
        public virtual AvrTcConfig UnPackAvrTs()
        {
            AvrTcConfig ts_avr = new AvrTcConfig();
            byte number_device = _reader.ReadByte();
            ts_avr.lokal_adr_device = number_device;
            // Example: number_device 3 with headers named 1, 0 and 5 leaves the value alone for 1,
            // skips the 0 and lowers it once for 5, giving 2. A value of 0 skips the loop and
            // stays 0; since each pass lowers it at most once, it cannot go below 0.
            for (int i = 0; i < number_device; i++)
            {
                // When fewer than number_device - 1 headers exist, this fires on the first pass
                // and the device number becomes 0; with exactly number_device - 1 headers the last
                // index is skipped by the next check. This reads _model.heading_devices, so
                // UnPackDevices must already have run.
                if (_model.heading_devices.Count < number_device - 1)
                {
                    ts_avr.lokal_adr_device = 0;
                    break;
                }
                if (i < _model.heading_devices.Count)
                {
                    if (_model.heading_devices[i].name_device != 0)
                    {
                        if (_model.heading_devices[i].name_device != (i + 1))   //model.heading_devices[i + 1] - name_device начинается с 1
                            ts_avr.lokal_adr_device--;
                    }
                }
            }
            ts_avr.lokal_TC_of_device = _reader.ReadByte();
            ushort flags = _reader.ReadUInt16();
            ts_avr.Xor = (byte)(flags & 0x0001);
            ts_avr.And = (byte)((flags >> 1) & 0x0001);
            ts_avr.Or = (byte)((flags >> 2) & 0x0001);
            ts_avr.UseFlag = (byte)((flags >> 3) & 0x0001);
            return ts_avr;
        }

        /// <summary>
        /// Reads one 6-byte AVR output entry: a 16-bit output address, a packed byte, one reserved
        /// byte and a 16-bit timeout. The packed byte holds command in bit 0, DSC in bits 1-2 and
        /// Qualifier in bits 3-7, so 0x2B gives command 1, DSC 1 and Qualifier 5. TU_out_adr is
        /// stored as read, without the heading_devices adjustment used elsewhere.
        /// </summary>
        public virtual AvrTuConfig UnPackAvrTu()
        {
            AvrTuConfig tu_avr = new AvrTuConfig();
            tu_avr.TU_out_adr = _reader.ReadUInt16();
            byte  bytetemp = _reader.ReadByte();
            tu_avr.command = (byte)(bytetemp & 0x01);
            tu_avr.DSC = (byte)((bytetemp >> 1) & 0x03);
            tu_avr.Qualifier = (byte)((bytetemp >> 3) & 0x1F);
            _reader.ReadBytes(1);//reserv
            tu_avr.timeout = _reader.ReadUInt16();
            return tu_avr;
        }

        public virtual void UnPackAvr()
        {
            DebugByteReader(_reader, "UnPackAvr");
            _model.AVR_adj = new TAVR();
            // The block is read in fixed order: a 16-bit mask expanded to 16 flags, five 4-byte
            // input entries and five 6-byte output entries, 52 bytes in all; the order of the
            // property assignments below is the stream order.
            _model.AVR_adj.Mask = new List<byte>();

            UnPackGroupMask(_model.AVR_adj.Mask);
            _model.AVR_adj.TcSvnState = UnPackAvrTs();
            _model.AVR_adj.TcShvnChannelA = UnPackAvrTs();
            _model.AVR_adj.TcShvnChannelB = UnPackAvrTs();
            _model.AVR_adj.TC_avr_not_ready = UnPackAvrTs();
            _model.AVR_adj.TcOvercurrent = UnPackAvrTs();
            _model.AVR_adj.TuSvnDisable = UnPackAvrTu();
            _model.AVR_adj.TuShvnAEnable = UnPackAvrTu();
            _model.AVR_adj.TuShvnBEnable = UnPackAvrTu();
            _model.AVR_adj.TuOvercurrentEnable = UnPackAvrTu();
            _model.AVR_adj.TuOvercurrentDisable = UnPackAvrTu();
        }

        /// <summary>
        /// Reads max_TI_parameters entries of 4 bytes each, a 16-bit address followed by a 16-bit
        /// mask that UnPackChannelMask expands into 16 flags; the address is kept as read, with no
        /// local device adjustment.
        /// </summary>
        public virtual void UnPackParametersTi()
        {
            DebugByteReader(_reader, "UnPackParametersTi");
            _model.convert_table_TI= new Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                Tconvert_adress_mask convert_adress_mask = new Tconvert_adress_mask();
                convert_adress_mask.adress = _reader.ReadUInt16();
                convert_adress_mask.Mask = new List<byte>();
                ushort mask = _reader.ReadUInt16();
                UnPackChannelMask(convert_adress_mask.Mask, mask);
                _model.convert_table_TI.convert_adress_mask.Add(convert_adress_mask);
            }
        }

        /// <summary>
        /// Same 4-byte entry layout as the TI table, repeated max_TC_parameters times into
        /// convert_table_TC.
        /// </summary>
        public virtual void UnPackParametersTs()
        {
            DebugByteReader(_reader, "UnPackParametersTs");
            _model.convert_table_TC = new Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < Encs3mEXConstants.max_TC_parameters; i++)
            {
                Tconvert_adress_mask convert_adress_mask = new Tconvert_adress_mask();
                convert_adress_mask.adress = _reader.ReadUInt16();
                convert_adress_mask.Mask = new List<byte>();
                ushort mask = _reader.ReadUInt16();

                UnPackChannelMask(convert_adress_mask.Mask, mask);
                _model.convert_table_TC.convert_adress_mask.Add(convert_adress_mask);
            }
        }
        /// <summary>
        /// Same entry layout again, max_TC_opr_parameters times into convert_table_TC_opr.
        /// </summary>
        public virtual  void UnPackParametersTsOprosa()
        {
            DebugByteReader(_reader, "UnPackParametersTsOprosa");
            _model.convert_table_TC_opr = new Tconvert_table();
            _model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < Encs3mEXConstants.max_TC_opr_parameters; i++)
            {
                Tconvert_adress_mask convert_adress_mask = new Tconvert_adress_mask();
                convert_adress_mask.adress = _reader.ReadUInt16();
                convert_adress_mask.Mask = new List<byte>();

                ushort mask = _reader.ReadUInt16();

                UnPackChannelMask(convert_adress_mask.Mask, mask);

                _model.convert_table_TC_opr.convert_adress_mask.Add(convert_adress_mask);
            }
        }
        /// <summary>
        /// Reads a 2-byte local device number and a 2-byte address. 65535 marks an unassigned entry
        /// and is stored as is; any other value is lowered once for each header below it whose
        /// name_device is non-zero and not equal to its one-based position, stopping when the
        /// headers run out.
        /// </summary>
        public virtual void UnPackParameterTu(Tconvert_adress_TU convert_adress_TU)
        {
            ushort lokal_adr = _reader.ReadUInt16();

            if (lokal_adr != 65535)
            {
                convert_adress_TU.lokal_adr = lokal_adr;
                // Example: lokal_adr 3 with headers named 1, 0 and 5 gives 2, since only the third
                // header is out of place; with lokal_adr 0 the loop does not run and 0 is kept.
                for (int i = 0; i < lokal_adr; i++)
                {
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0)
                    {
                        if (_model.heading_devices[i].name_device != (i + 1))  //model.heading_devices[i + 1] - name_device начинается с 1
                            convert_adress_TU.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress_TU.lokal_adr = lokal_adr;
            }
            convert_adress_TU.adress_TU = _reader.ReadUInt16();
        }
        /// <summary>
        /// Fills a new collection with max_TU_parameters 4-byte entries of the variant with a
        /// 16-bit local device number.
        /// </summary>
        public virtual void UnPackParametersTu(Tconvert_table_TU convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU>();
            for (int i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU convert_adress_TU = new Tconvert_adress_TU();
                UnPackParameterTu(convert_adress_TU);
                convert_table_TU.convert_adress_TU.Add(convert_adress_TU);
            }
        }
        
        /// <summary>
        /// Bits 0-2 give Time, 0 to 7, and bit 3 gives Inverted; bits 4-7 are ignored. For example
        /// 0x0D yields Time 5 and Inverted 1.
        /// </summary>
        public virtual void UnPackParameterTuOptions(Tconvert_adress_TU_V2 convert_adress_TU)
        {
            byte options = _reader.ReadByte();
            convert_adress_TU.Time = (byte)(options & 0x07);
            convert_adress_TU.Inverted = (byte)((options >> 3) & 0x01);
        }
        /// <summary>
        /// Variant with a one-byte local device number, where 255 rather than 65535 marks an
        /// unassigned entry; the adjustment against heading_devices is the same as in the 16-bit
        /// variant. The entry is 4 bytes: local number, options byte, then the 16-bit address, so
        /// the options must be read between the two.
        /// </summary>
        public virtual void UnPackParameterTu(Tconvert_adress_TU_V2 convert_adress_TU)
        {
            byte lokal_adr = _reader.ReadByte();
            if (lokal_adr != 255)
            {
                convert_adress_TU.lokal_adr = lokal_adr;
                // Because lokal_adr is a byte below 255 here, the loop visits at most 254 headers,
                // and the stored value can only fall, never below 0, since the loop bound is its
                // starting value.
                for (int i = 0; i < lokal_adr; i++)
                {
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0)
                    {
                        if (_model.heading_devices[i].name_device != (i + 1))  //model.heading_devices[i + 1] - name_device начинается с 1
                            convert_adress_TU.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress_TU.lokal_adr = lokal_adr;
            }
            UnPackParameterTuOptions(convert_adress_TU);
            convert_adress_TU.adress_TU = _reader.ReadUInt16();
        }
        public virtual void UnPackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            for (int i = 0; i < Encs3mEXConstants.max_TU_parameters; i++)
            {
                Tconvert_adress_TU_V2 convert_adress_TU = new Tconvert_adress_TU_V2();
                UnPackParameterTu(convert_adress_TU);
                convert_table_TU.convert_adress_TU.Add(convert_adress_TU);
            }
        }
        /// <summary>
        /// Reads the ON table and then the OFF table, each max_TU_parameters entries in the
        /// one-byte local number layout; this ON then OFF order is the stream order.
        /// </summary>
        public virtual void UnPackParametersTu()
        {
            DebugByteReader(_reader, "UnPackParametersTu");
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();
            UnPackParametersTu(_model.convert_table_TU_ON);
            UnPackParametersTu(_model.convert_table_TU_OFF);
        }
        

        /// <summary>
        /// Same layout and local device adjustment as the 16-bit TU entry, with 65535 as the
        /// unassigned marker; the trailing 16-bit address is stored in adress_TU.
        /// </summary>
        public virtual void UnPackParameterSp(Tconvert_adress_SP convert_adress)
        {
            ushort lokal_adr = _reader.ReadUInt16();

            if (lokal_adr != 65535)
            {
                convert_adress.lokal_adr = lokal_adr;
                for (int i = 0; i < lokal_adr; i++)
                {
                    if (_model.heading_devices.Count <= i)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0)
                    {
                        if (_model.heading_devices[i].name_device != (i + 1))  //model.heading_devices[i + 1] - name_device начинается с 1
                            convert_adress.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress.lokal_adr = lokal_adr;
            }
            convert_adress.adress_TU = _reader.ReadUInt16();
        }
        /// <summary>
        /// Creates a fresh collection of max_SP_parameters such 4-byte entries.
        /// </summary>
        public virtual void UnPackParametersSp(Tconvert_table_SP convert_table)
        {
            convert_table.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < Encs3mEXConstants.max_SP_parameters; i++)
            {
                Tconvert_adress_SP convert_adress_SP = new Tconvert_adress_SP();
                UnPackParameterSp(convert_adress_SP);
                convert_table.convert_adress_SP.Add(convert_adress_SP);
            }
        }
        public virtual void UnPackParametersSp()
        {
            DebugByteReader(_reader, "UnPackParametersSp");
            _model.convert_table_SP = new Tconvert_table_SP(); ;
            UnPackParametersSp(_model.convert_table_SP);
        }


        /// <summary>
        /// Expands an already read 16-bit value into 16 entries of 0 or 1, bit 0 first, appending
        /// to groupMask without clearing it, so callers pass a new list; 0x0003 gives 1, 1 and
        /// fourteen zeros.
        /// </summary>
        public virtual void UnPackChannelMask(List<byte> groupMask, ushort mask)
        {
            for (int i = 0; i < 16; i++)
            {
                groupMask.Add(Convert.ToByte((mask >> i) & 0x0001));
            }
        }

        /// <summary>
        /// One group byte per TI parameter, max_TI_parameters bytes in stream order.
        /// </summary>
        public virtual void UnPackGroupTiParameters()
        {
            DebugByteReader(_reader, "UnPackGroupTiParameters");
            _model.groupTI_parameters= new List<byte>();
            for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                _model.groupTI_parameters.Add(_reader.ReadByte());
            }
        }

        /// <summary>
        /// One group byte per TC parameter, max_TC_parameters bytes in stream order.
        /// </summary>
        public virtual void UnPackGroupTsParameters()
        {
            DebugByteReader(_reader, "UnPackGroupTsParameters");
            
            _model.groupTC_parameters= new List<byte>();
            for (int i = 0; i < Encs3mEXConstants.max_TC_parameters; i++)
            {
                _model.groupTC_parameters.Add(_reader.ReadByte());
            }
        }

        public virtual void UnPackGroupFloatForEveryoneParam(TGroup_descriptor group, ushort groupInUse)
        {
            group.float_for_everyone_param = (byte)((groupInUse >> 7) & 0x0001);
        }

        /// <summary>
        /// float_ has to be set before the adaptive algorithms are read, since it picks integer or
        /// float decoding for their four numeric fields.
        /// </summary>
        public virtual void UnPackGroupFloat(TGroup_descriptor group, ushort value)
        {
            group.float_ = (byte)((value >> 8) & 0x0001);
        }

        /// <summary>
        /// Reads the group's 16-bit flag word once and hands the same value to each bit extractor:
        /// type in bits 0-1, sign bit 2, use_float_to_transmit bit 3, not_copmress_algoritm bit 4,
        /// use_2bit_TC bit 5, gruop_in_use bit 6, float_for_everyone_param bit 7 and float_ bit 8;
        /// bits 9-15 are ignored. For example 0x0145 gives type 1, sign 1, gruop_in_use 1 and
        /// float_ 1, the rest 0.
        /// </summary>
        public virtual void UnPackGroupFirstUshort(TGroup_descriptor group)
        {
            ushort value = _reader.ReadUInt16();
            UnPackGroupType(group, value);
            UnPackGroupSign(group, value);
            UnPackGroupUseFloatToTransmit(group, value);
            UnPackGroupNotCopmressAlgoritm(group, value);
            UnPackGroupUse2BitTs(group, value);
            UnPackGroupGroupInUse(group, value);
            UnPackGroupFloatForEveryoneParam(group, value);
            UnPackGroupFloat(group, value);
        }
        /// <summary>
        /// type takes two bits, so its range is 0 to 3.
        /// </summary>
        public virtual void UnPackGroupType(TGroup_descriptor group, ushort type)
        {
            group.type = (byte)((type) & 0x0003);
        }
        public virtual void UnPackGroupSign(TGroup_descriptor group, ushort sign)
        {
            group.sign = (byte)((sign >> 2) & 0x0001);
        }

        public virtual void UnPackGroupUseFloatToTransmit(TGroup_descriptor group, ushort useFloatToTransmit)
        {
            group.use_float_to_transmit = (byte)((useFloatToTransmit >> 3) & 0x0001);
        }

        public virtual void UnPackGroupNotCopmressAlgoritm(TGroup_descriptor group, ushort notCopmressAlgoritm)
        {
            group.not_copmress_algoritm = (byte)((notCopmressAlgoritm >> 4) & 0x0001);
        }
        public virtual void UnPackGroupUse2BitTs(TGroup_descriptor group, ushort use2BitTs)
        {
            group.use_2bit_TC = (byte)((use2BitTs >> 5) & 0x0001);
        }
        public virtual void UnPackGroupGroupInUse(TGroup_descriptor group, ushort groupInUse)
        {
            group.gruop_in_use = (byte)((groupInUse >> 6) & 0x0001);
        }
        

        /// <summary>
        /// Same bit expansion as UnPackChannelMask, but reads the 16-bit value from the stream
        /// itself; it also appends, so the caller supplies a new list.
        /// </summary>
        public virtual void UnPackGroupMask(List<byte> groupMask)
        {
            ushort value = _reader.ReadUInt16();
            for (int i = 0; i < 16; i++)
            {
                groupMask.Add(Convert.ToByte((value >> i) & 0x0001));
            }
        }

        /// <summary>
        /// Only bits 0-2 of the flag byte are used, for the absolute, relative and limit switches;
        /// the other five bits are dropped.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmFirstByte(Tadaptive_algoritm adaptive)
        {
            byte algoritmFlags = _reader.ReadByte();
            adaptive.absolut_adaptiv_algoritm =   (byte)((algoritmFlags) & 0x0001);
            adaptive.relative_adaptiv_algoritm =  (byte)((algoritmFlags >> 1) & 0x0001);
            adaptive.limit_adaptiv_algoritm =  (byte)((algoritmFlags >> 2) & 0x0001);
        }

        /// <summary>
        /// float_ of 0 selects a 32-bit unsigned integer, any other value a 32-bit float; both read
        /// four bytes, so the record length does not depend on the flag, and only the matching _l
        /// or _f member is set. The relative delta and both bounds below follow the same rule.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmDeltaAbsolut(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.float_ == 0)
            {
                adaptive.delta_absolut_l = _reader.ReadUInt32();
                return;
            }
            adaptive.delta_absolut_f = _reader.ReadSingle();
        }
        public virtual void UnPackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.float_ == 0)
            {
                adaptive.delta_relative_l = _reader.ReadUInt32(); ;
                return;
            }
            adaptive.delta_relative_f = _reader.ReadSingle();
        }
        public virtual void UnPackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.float_ == 0)
            {
                adaptive.upper_bound_l = _reader.ReadUInt32();
                return;
            }
            adaptive.upper_bound_f = _reader.ReadSingle();
        }
        public virtual void UnPackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.float_ == 0)
            {
                adaptive.lower_bound_l = _reader.ReadUInt32();
                return;
            }
            adaptive.lower_bound_f = _reader.ReadSingle();
        }
        public virtual void UnPackGroupAdaptiveAlgoritmMask(Tadaptive_algoritm adaptive)
        {
            adaptive.mask = new List<byte>();
            UnPackGroupMask(adaptive.mask);
        }
        /// <summary>
        /// One adaptive entry is 24 bytes: a flag byte, 3 reserved bytes, four 4-byte values in the
        /// order absolute delta, relative delta, upper bound, lower bound, a 16-bit mask and 2
        /// reserved bytes. group.adaptive_algoritm must already exist, which
        /// UnPackGroupAdaptiveAlgoritms ensures.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritm(TGroup_descriptor group)
        {
            Tadaptive_algoritm adaptive = new Tadaptive_algoritm();
            UnPackGroupAdaptiveAlgoritmFirstByte(adaptive);
            _reader.ReadBytes(3);//reserv
            UnPackGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptive);
            UnPackGroupAdaptiveAlgoritmDeltaRelative(group, adaptive);
            UnPackGroupAdaptiveAlgoritmUpperBound(group, adaptive);
            UnPackGroupAdaptiveAlgoritmLowerBound(group, adaptive);
            UnPackGroupAdaptiveAlgoritmMask(adaptive);
            _reader.ReadBytes(2);//reserv
            group.adaptive_algoritm.Add(adaptive);
        }

        public virtual void UnPackGroupAdaptiveAlgoritms(TGroup_descriptor group)
        {
            // Always two entries, replacing any earlier list.
            group.adaptive_algoritm = new List<Tadaptive_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupAdaptiveAlgoritm(group);
            }
        }


        /// <summary>
        /// A periodic entry is 4 bytes, a 16-bit transmit time then a 16-bit mask; it appends to
        /// group.periodic_algoritm, which UnPackGroupPeriodicAlgoritms creates first.
        /// </summary>
        public virtual void UnPackGroupPeriodicAlgoritm(TGroup_descriptor group)
        {
            Tperiodic_algoritm periodic_algoritm = new Tperiodic_algoritm();
            periodic_algoritm.time_transmit = _reader.ReadUInt16();
            periodic_algoritm.mask = new List<byte>();
            UnPackGroupMask(periodic_algoritm.mask);
            group.periodic_algoritm.Add(periodic_algoritm);
        }

        public virtual void UnPackGroupPeriodicAlgoritms(TGroup_descriptor group)
        {
            group.periodic_algoritm = new List<Tperiodic_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupPeriodicAlgoritm(group);
            }
        }

        /// <summary>
        /// Appends exactly five raw bytes; used both for the group indices and for each channel's
        /// telemetry bytes.
        /// </summary>
        public virtual void UnPackGroupTIArray(List<byte> TI)
        {
            for (int i = 0; i < 5; i++)
            {
                TI.Add(_reader.ReadByte());
            }
        }
        public virtual void UnPackGroupTI(TGroup_descriptor group)
        {
            group.InformationIndices= new List<byte>();
            UnPackGroupTIArray(group.InformationIndices);
        }

        public virtual void UnPackGroupChannelTiTI(Tchanel_TI chanel_TI)
        {
            chanel_TI.TelemetryInfo = new List<byte>();
            UnPackGroupTIArray(chanel_TI.TelemetryInfo);
        }

        public virtual void UnPackGroupChannelTiMask(Tchanel_TI chanel_TI)
        {
            chanel_TI.Mask = new List<byte>();
            UnPackGroupMask(chanel_TI.Mask);
        }
        /// <summary>
        /// A channel entry is 8 bytes: five bytes, one reserved byte, then a 16-bit mask; it
        /// appends to group.chanel_TI, created by UnPackGroupChannelsTI.
        /// </summary>
        public virtual void UnPackGroupChannelTI(TGroup_descriptor group)
        {
            Tchanel_TI chanel_TI = new Tchanel_TI();
            UnPackGroupChannelTiTI(chanel_TI);
            _reader.ReadBytes(1); //reserv
            UnPackGroupChannelTiMask(chanel_TI);
            group.chanel_TI.Add(chanel_TI);
        }

        public virtual void UnPackGroupChannelsTI(TGroup_descriptor group)
        {
            group.chanel_TI = new List<Tchanel_TI>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupChannelTI(group);
            }
        }

        public virtual void UnPackGroupMaskBackground(TGroup_descriptor group)
        {
            group.mask_background = new List<byte>();
            UnPackGroupMask(group.mask_background);
        }

        public virtual void UnPackGroupMask100(TGroup_descriptor group)
        {
            group.mask100 = new List<byte>();
            UnPackGroupMask(group.mask100);
        }
        public virtual void UnPackGroupMask101(TGroup_descriptor group)
        {
            group.mask101 = new List<byte>();
            UnPackGroupMask(group.mask101);
        }

        public virtual void UnPackGroupK(TGroup_descriptor group)
        {
            group.Coefficient = _reader.ReadSingle();
        }

        /// <summary>
        /// A field of sixteen 0xFF bytes yields an empty string, which makes UnPackGroups drop the
        /// group; otherwise StringHelper.GetString decodes all 16 bytes.
        /// </summary>
        public virtual void UnPackGroupStringGroupDescriptor(TGroup_descriptor group)
        {
            byte[] bytes = _reader.ReadBytes(16);
            if (bytes.Where(n => n != 0xFF).ToList().Count == 0)
            {
                group.string_group_descriptor = string.Empty;
                return;
            }
            group.string_group_descriptor = StringHelper.GetString(bytes, 16);
        }

        /// <summary>
        /// One group record is 108 bytes in this order: flag word 2, reserved 2, two adaptive
        /// entries 48, two periodic entries 8, two channel entries 16, five index bytes, reserved
        /// 1, three masks 6, coefficient 4, descriptor 16. UnPackGroupFirstUshort must come first
        /// because it sets float_, which the adaptive entries depend on.
        /// </summary>
        public virtual void UnPackGroup(TGroup_descriptor group)
        {
            UnPackGroupFirstUshort(group);
            _reader.ReadBytes(2);//reserv
            UnPackGroupAdaptiveAlgoritms(group);
            UnPackGroupPeriodicAlgoritms(group);
            UnPackGroupChannelsTI(group);
            UnPackGroupTI(group);
            _reader.ReadBytes(1);//reserv
            UnPackGroupMaskBackground(group);
            UnPackGroupMask100(group);
            UnPackGroupMask101(group);
            UnPackGroupK(group);
            UnPackGroupStringGroupDescriptor(group);
        }

        public virtual void UnPackGroups()
        {
            DebugByteReader(_reader, "UnPackGroups");
            _model.Group_descriptor = new List<TGroup_descriptor>();
            // All 128 records are always read so the reader passes the whole group area, but only
            // records with a non-empty descriptor string are kept; list positions therefore need
            // not match record slots, e.g. if only slots 0 and 5 have names, slot 5 ends up at
            // index 1.
            for (int i = 0; i < 128; i++)
            {
                TGroup_descriptor group = new TGroup_descriptor();
                UnPackGroup(group);
                if (!string.IsNullOrEmpty(group.string_group_descriptor))
                {
                    _model.Group_descriptor.Add(group);
                }
            }
        }

        /// <summary>
        /// Appends max raw 16-bit addresses with no local device adjustment; the target list is not
        /// created here, so it must already exist.
        /// </summary>
        public virtual void UnPackReserveParametersAdressing(short max, List<ushort> reserv_adress)
        {
            for (int i = 0; i < max; i++)
            {
                ushort adress = _reader.ReadUInt16();
                reserv_adress.Add(adress);
            }
        }
        public virtual void UnPackReserveParametersAdressingTu()
        {
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();
            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
        }
        public virtual void UnPackReserveParametersAdressingSp()
        {
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP(); ;
            UnPackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
        }
        /// <summary>
        /// Reads 8192 TI, 4096 TC and 1024 TC_opr reserve addresses, 26624 bytes, then reserve TU
        /// ON and OFF tables and the reserve SP table, which use the same layouts and
        /// heading_devices adjustment as the main tables. The address lists passed in rely on the
        /// fresh Tconvert_adress_table having created them.
        /// </summary>
        public virtual void UnPackReserveParametersAdressing()
        {
            DebugByteReader(_reader, "UnPackReserveParametersAdressing");
            _model.convert_adress_table = new Tconvert_adress_table();
            UnPackReserveParametersAdressing(8192, _model.convert_adress_table.reserv_adress_TI);
            UnPackReserveParametersAdressing(4096, _model.convert_adress_table.reserv_adress_TC);
            UnPackReserveParametersAdressing(1024, _model.convert_adress_table.reserv_adress_TC_opr);
            UnPackReserveParametersAdressingTu();
            UnPackReserveParametersAdressingSp();
        }

        /// <summary>
        /// Reads one coefficient index byte per TI parameter, then koeffCount 32-bit floats into
        /// Koeff.
        /// </summary>
        public virtual void UnPackCoeff()
        {
            DebugByteReader(_reader, "UnPackCoeff");
            _model.indexKoeff_TI_parameters = new List<byte>();
            for (int i = 0; i < Encs3mEXConstants.max_TI_parameters; i++)
            {
                _model.indexKoeff_TI_parameters.Add(_reader.ReadByte());
            }
            _model.Koeff = new List<float>();
            for (int i = 0; i < Encs3mEXConstants.koeffCount; i++)
            {
                _model.Koeff.Add(_reader.ReadSingle());
            }
        }

        /// <summary>
        /// heap_index is a byte offset into _model.heap, not a slot number; callers multiply their
        /// 16-bit slot indices by 4. An entry starts with a 2-byte marker, a length byte and a type
        /// byte; a marker other than 0x6405 or a type other than 2 returns an empty string without
        /// reading further.
        /// </summary>
        public virtual string UnPackHeapGooseString(ushort heap_index)
        {
            int index = heap_index;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(index).ToArray());
            ushort identifier=byteReader.ReadUInt16();
            if (identifier != 0x6405) { return string.Empty; }
            byte length = byteReader.ReadByte();
            byte type = byteReader.ReadByte();
            if (type != 0x2)
            {
                return string.Empty;
            }
            // Takes length bytes, cuts them at the first zero byte and decodes the rest with code
            // page 1251.
            string result= System.Text.Encoding.GetEncoding(1251).GetString(byteReader.ReadBytes(length).TakeWhile(x => x != 0).ToArray());
            // The 4 added covers the marker, length and type bytes, so for an entry at offset 40
            // with length 12 the value passed is 56, the first byte after the entry.
            RefreshHeapOffsetFour(index + length + 4);
            return result;
        }

        /// <summary>
        /// Reads five 16-bit slot indices in fixed order, IED name, logical device, name, data set
        /// and GOOSE ID, and resolves each through UnPackHeapGooseString after scaling by 4; an
        /// index whose heap entry fails the checks leaves that property empty.
        /// </summary>
        public virtual void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            ushort IedHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.IedName = UnPackHeapGooseString((ushort)(IedHeapIndex * 4));
            ushort LdHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.LogicalDeviceName = UnPackHeapGooseString((ushort)(LdHeapIndex * 4));
            ushort NameHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.Name = UnPackHeapGooseString((ushort)(NameHeapIndex * 4));
            ushort DataSetHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.DataSet = UnPackHeapGooseString((ushort)(DataSetHeapIndex * 4));
            ushort GoIDHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.GooseId = UnPackHeapGooseString((ushort)(GoIDHeapIndex * 4));
        }

        public virtual void UnPackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
        {
            // The settings entry must carry the same marker and type 1; on a mismatch the method
            // returns early and the subscriber's string properties are left as they were.
            int index = gooseSubscriber.GooseSubscriberSetting_HeapIndex * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(index).ToArray());
            ushort identifier = byteReader.ReadUInt16();
            if (identifier != 0x6405)
            {
                return;
            }
            byte length = byteReader.ReadByte();
            byte type = byteReader.ReadByte();
            if (type != 0x1)
            {
                return;
            }
            UnPackGooseSubscriber(gooseSubscriber, byteReader, length);
            RefreshHeapOffsetFour(index + length + 4);
        }

        /// <summary>
        /// The SPS and DPC layouts use only the first of their three bytes; the other two are read
        /// and dropped so the entry stays 4 bytes.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI_SPS(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.Structure_DataSetParameterIndex = byteReader.ReadByte();
            byteReader.ReadByte();
            byteReader.ReadByte();
        }
        public virtual void UnPackGooseSubscriberExternalDI_DPC(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.Structure_DataSetParameterIndex = byteReader.ReadByte();
            byteReader.ReadByte();
            byteReader.ReadByte();
        }
        /// <summary>
        /// Sqt entries hold three separate data set indices, read in the order stVal, q, t.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI_Sqt(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extDI.q_DataSetParameterIndex = byteReader.ReadByte();
            extDI.t_DataSetParameterIndex = byteReader.ReadByte();
        }
        /// <summary>
        /// Each entry is one id byte plus three payload bytes, and every branch, including unknown
        /// ids, consumes exactly three, keeping the following entries aligned; an unknown id is
        /// still added with only Id set.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            TExternalParameter extDI = new TExternalParameter();
            extDI.Id = byteReader.ReadByte();
            switch ((IdExternalParameter)extDI.Id)
            {
                case IdExternalParameter.idExtDi_SPS:
                    UnPackGooseSubscriberExternalDI_SPS(byteReader, extDI);
                    break;
                case IdExternalParameter.idExtDi_DPC:
                    UnPackGooseSubscriberExternalDI_DPC(byteReader, extDI);
                    break;
                case IdExternalParameter.idExtDi_Sqt:
                    UnPackGooseSubscriberExternalDI_Sqt(byteReader, extDI);
                    break;
                default:
                    byteReader.ReadBytes(3);
                    break;
            }
            gooseSubscriber.ExternalDI.Add(extDI);
        }

        public virtual void UnPackHeapGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber)
        {
            int index = gooseSubscriber.ExternalDI_HeapIndex * 4;
            // ExternalDI is created before the header checks, so it is an empty list rather than
            // null when the marker or type 3 check fails.
            gooseSubscriber.ExternalDI = new List<TExternalParameter>();
            ByteReader byteReader = new ByteReader(_model.heap.Skip(gooseSubscriber.ExternalDI_HeapIndex * 4).ToArray());
            ushort identifier = byteReader.ReadUInt16();
            if (identifier != 0x6405)
            {
                return;
            }
            byte length = byteReader.ReadByte();
            byte type = byteReader.ReadByte();
            if (type != 3)
            {
                return;
            }
            // length counts payload bytes and each entry takes 4, so length 12 gives three
            // entries; leftover bytes when length is not a multiple of 4 are not read.
            for (int i = 0; i < length / 4; i++)
            {
                UnPackGooseSubscriberExternalDI(gooseSubscriber, byteReader);
            }
            RefreshHeapOffsetFour(index + length + 4);
        }

        /// <summary>
        /// Same three-index layout as the Sqt decoder, filling the stVal, q and t indices from
        /// three consecutive bytes.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalAI_fqt(ByteReader byteReader, TExternalParameter extAI)
        {
            extAI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extAI.q_DataSetParameterIndex = byteReader.ReadByte();
            extAI.t_DataSetParameterIndex = byteReader.ReadByte();
        }

    }
}
