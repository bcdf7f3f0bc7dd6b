/*
 * Decodes the binary configuration image into `_model`: the device table, the TC polling
 * descriptor, the TI/TC/TU/SP address tables, the group descriptors, reserve addressing,
 * coefficients and GOOSE subscriber data. Most methods read fields in stream order from the shared
 * sequential `_reader`, and skip padding so every later field stays aligned, so they must be
 * called in the layout's order. The address decoders and `UnPackAvrTs` index
 * `_model.heading_devices`, so `UnPackDevices` has to run before them. The GOOSE methods instead
 * open a new `ByteReader` over `_model.heap` at an index times four, and check a four-byte entry
 * header before reading. Bit fields are expanded into lists of 0/1 bytes, least significant bit
 * first.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Bradalia.Common;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        /// <summary>
        /// The device type decides what this slot of the device record holds. For type 0xF the
        /// bytes are read as a GOOSE subscriber configuration revision, and for every other type as
        /// the device IP. Both branches start reading at the same stream position.
        /// </summary>
        public virtual void UnPackDeviceSpecificIp(Theading_device heading_device)
        {
            if (heading_device.type_device == 0xF)
            {
                UnPackDeviceGooseSubscriberConfRev(heading_device);
                return;
            }
            UnPackDeviceIp(heading_device);
        }

        /// <summary>
        /// Reads exactly eight raw bytes into a freshly created collection, so a previously loaded
        /// password never carries over.
        /// </summary>
        public virtual void UnPackDevicePassword(Theading_device heading_device)
        {
            heading_device.password = new ObservableCollection<Byte>();
            for (int i = 0; i < 8; i++)
            {
                heading_device.password.Add(_reader.ReadByte());
            }
        }

        /// <summary>
        /// Uses the same type split as `UnPackDeviceSpecificIp` for the next slot. Type 0xF reads
        /// the GOOSE subscriber source address, and any other type reads the eight-byte password.
        /// </summary>
        public virtual void UnPackDeviceSpecificPassword(Theading_device heading_device)
        {
            if (heading_device.type_device == 0xF)
            {
                UnPackDeviceGooseSubscriberSrcAddr(heading_device);
                return;
            }
            UnPackDevicePassword(heading_device);
        }

        /// <summary>
        /// Two 64-bit words, TC first and then TI, are each expanded into a new list of 64 entries
        /// that are 0 or 1, with bit 0 first. For example, a word of 0x5 gives 1, 0, 1, followed by
        /// 61 zeros.
        /// </summary>
        public virtual void UnPackDeviceSelectedParameters(Theading_device heading_device)
        {
            heading_device.select_TC = new ObservableCollection<Byte>();
            UInt64 selectedBits = _reader.ReadUInt64();
            for (int bit = 0; bit < 64; bit++)
            {
                var mask = (UInt64)1 << bit;
                // Masking and then shifting back by the same bit count leaves exactly 0 or 1, so
                // the cast to Byte loses nothing.
                heading_device.select_TC.Add((Byte)((selectedBits & mask) >> bit)); 
            }

            heading_device.select_TI = new ObservableCollection<Byte>();
            selectedBits = _reader.ReadUInt64();
            for (int bit = 0; bit < 64; bit++)
            {
                var mask = (UInt64)1 << bit;
                heading_device.select_TI.Add((Byte)((selectedBits & mask) >> bit));
            }
        }

        /// <summary>
        /// The call order matches the field order of one device record in the stream. Moving any
        /// call shifts every read after it.
        /// </summary>
        public virtual void UnPackDevice(Theading_device heading_device)
        {
            UnPackDevicePort(heading_device);
            UnPackDeviceType(heading_device);
            UnPackDeviceSpecificTuning(heading_device);
            UnPackDeviceNameDevice(heading_device);
            UnPackDeviceParametersStartAndCountAddress(heading_device);
            // Two bytes between the parameter range and the IP slot are consumed and discarded.
            _reader.ReadBytes(2);
            UnPackDeviceSpecificIp(heading_device);
            UnPackDeviceSpecificPassword(heading_device);
            UnPackDeviceSelectedParameters(heading_device);
        }

        /// <summary>
        /// The device table always has `max_support_device(Version)` slots. Slots below the stored
        /// count are decoded into a freshly created `heading_devices` list, and the remaining slots
        /// are skipped. If the stored count exceeds the slot count, only the slots are read, so the
        /// list never grows past that limit.
        /// </summary>
        public virtual void UnPackDevices()
        {
            var deviceCount = _reader.ReadUInt16();
            // Two bytes after the UInt16 count are consumed and discarded.
            _reader.ReadBytes(2);
            _model.heading_devices = new List<Theading_device>();
            for (int i = 0; i < EnmuConstants.max_support_device(Version); i++)
            {

                if (i < deviceCount)
                {
                    var heading_device = new Theading_device();
                    UnPackDevice(heading_device);
                    _model.heading_devices.Add(heading_device);
                }
                else
                {
                    // Each unused slot is skipped as 56 bytes. The reader therefore ends past the
                    // whole table whatever the count is, as long as a decoded device record also
                    // spans 56 bytes.
                    _reader.ReadBytes(56);
                }
            }
        }

        /// <summary>
        /// The TC polling descriptor is two periodic entries, each a UInt16 transmit time plus a
        /// UInt16 channel mask, followed by the adaptive mask and `mask100`: 12 bytes in all. Each
        /// UInt16 mask becomes 16 flags through `UnPackChannelMask`.
        /// </summary>
        public virtual void UnPackTsOprosDescripter()
        {
            _model.TC_opr_descriptor = new TTC_opr_descriptor();
            _model.TC_opr_descriptor.periodic_algoritm = new List<Tperiodic_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                var periodic_algolirm = new Tperiodic_algoritm();
                periodic_algolirm.time_transmit = _reader.ReadUInt16();
                periodic_algolirm.Mask = new List<byte>();
                var periodicMask = _reader.ReadUInt16();
                UnPackChannelMask(periodic_algolirm.Mask, periodicMask);
                _model.TC_opr_descriptor.periodic_algoritm.Add(periodic_algolirm);
            }

            _model.TC_opr_descriptor.mask_adaptive = new List<byte>();
            var adaptiveMask = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask_adaptive, adaptiveMask);

            _model.TC_opr_descriptor.mask100 = new List<byte>();
            var mask100 = _reader.ReadUInt16();
            UnPackChannelMask(_model.TC_opr_descriptor.mask100, mask100);
        }

        /// <summary>
        /// Reads 4 bytes: a device count, a TC number and a flag word. The stored local address
        /// starts at the count and is lowered once for each of the first count devices whose
        /// `name_device` is nonzero and differs from its 1-based position.
        /// </summary>
        public virtual AvrTelecommandConfig UnPackAvrTs()
        {
            var TC_avr = new AvrTelecommandConfig();
            var device_count = _reader.ReadByte();
            TC_avr.lokal_adr_device = device_count;
            // Example: count 3 with device names 1, 0, 5. Device 1 matches its position and device
            // 2 is 0, so neither changes the value. Device 3 has name 5, which is not 3, so the
            // result is 2. A count of 0 leaves the result at 0.
            for (int i = 0; i < device_count; i++)
            {
                // If fewer devices were decoded than the count, the first iteration sets the
                // result to 0 and stops. This differs from the TU/SP decoders, which keep the
                // partial adjustment.
                if(_model.heading_devices.Count < device_count)
                {
                    TC_avr.lokal_adr_device = 0;
                    break;
                }
                if(_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != (i+1))
                {
                    TC_avr.lokal_adr_device--;
                }
            }
            TC_avr.lokal_TC_of_device = _reader.ReadByte();
            var maskFlags = _reader.ReadUInt16();
            // Flag word bits: bit 0 is Xor, bit 1 is And, bit 2 is Or, bit 3 is Use; the higher
            // bits are ignored. For example, 0x0A gives Xor 0, And 1, Or 0, Use 1.
            TC_avr.XorMask = (Byte)(maskFlags & 0x01);
            TC_avr.AndMask = (Byte)((maskFlags >> 1) & 0x01);
            TC_avr.OrMask = (Byte)((maskFlags >> 2) & 0x01);
            TC_avr.UseMask = (Byte)((maskFlags >> 3) & 0x01);
            return TC_avr;
        }

        /// <summary>
        /// Reads a 6-byte telecontrol output: a UInt16 output address, a flag byte, one discarded
        /// byte and a UInt16 timeout.
        /// </summary>
        public virtual AvrTelecontrolOutput UnPackAvrTu()
        {
            var TU_avr = new AvrTelecontrolOutput();
            TU_avr.TU_out_adr = _reader.ReadUInt16();
            var commandFlags = _reader.ReadByte();
            // Flag byte bits: bit 0 is command, bits 1–2 are `DscFlag` (0–3), and bits 3–7 are
            // `QuFlag` (0–31). For example, 0x2B gives command 1, `DscFlag` 1 and `QuFlag` 5.
            TU_avr.command = (Byte)(commandFlags & 0x01);
            TU_avr.DscFlag = (Byte)((commandFlags >> 1) & 0x03);
            TU_avr.QuFlag = (Byte)((commandFlags >> 3) & 0x1F);
            _reader.ReadBytes(1);
            TU_avr.timeout = _reader.ReadUInt16();
            return TU_avr;
        }

        /// <summary>
        /// The UTC shift occupies a 4-byte field. The first byte is reinterpreted as signed, so
        /// 0xFD becomes -3, and the three bytes after it are discarded.
        /// </summary>
        public virtual void UnPackShiftUtc()
        {
            _model.shift_from_UTC = (SByte)_reader.ReadByte();
            _reader.ReadBytes(3);
        }

        /// <summary>
        /// Reads `TC_adj_count` entries of 20 bytes each: four floats followed by a packed UInt32
        /// word. A fresh list replaces any earlier one.
        /// </summary>
        public virtual void UnPackDI()
        {
            _model.TC_adj = new List<TcParameters>();
            for (int i = 0; i < EnmuConstants.TC_adj_count; i++)
            {
                var TC_adj = new TcParameters();
                TC_adj.TC_OFF_Voltage = _reader.ReadSingle();
                TC_adj.TC_ON_Voltage = _reader.ReadSingle();
                TC_adj.Inrush_re_arm_Voltage = _reader.ReadSingle();
                TC_adj.Inrush_current_Voltage = _reader.ReadSingle();
                // Shift binds tighter than &, so each field is shifted down and then masked. Bits
                // 0–1 are duty cycle, 2–5 inrush time, 6–9 inrush current, 10–13 bias, 14 fast
                // mode, and bits 15–31 are ignored. For example, 0x4C5 gives duty 1, time 1,
                // current 3, bias 1, fast 0.
                UInt32 packedWord = _reader.ReadUInt32();
                TC_adj.duty_cycle_inrush_current = Convert.ToByte(packedWord & 0x03);
                TC_adj.Inrush_current_time = Convert.ToByte(packedWord >> 2 & 0x0F);
                TC_adj.Inrush_current = Convert.ToByte(packedWord >> 6 & 0x0F);
                TC_adj.Bias_current = Convert.ToByte(packedWord >> 10 & 0x0F);
                TC_adj.enable_FAST_mode = Convert.ToByte(packedWord >> 14 & 0x01);
                _model.TC_adj.Add(TC_adj);
            }
        }
        /// <summary>
        /// The TI address table always spans `max_TI_parameters` entries of 4 bytes each: a UInt16
        /// address and a UInt16 mask expanded to 16 flags. Unused entries are read like used ones.
        /// </summary>
        public virtual void UnPackParametersTi()
        {
            _model.convert_table_TI = new Tconvert_table();
            _model.convert_table_TI.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                var chanel = new Tconvert_adress_mask();
                chanel.adress = _reader.ReadUInt16();
                chanel.Mask = new List<byte>();
                var mask = _reader.ReadUInt16();
                UnPackChannelMask(chanel.Mask, mask);
                _model.convert_table_TI.convert_adress_mask.Add(chanel);
            }
        }
        /// <summary>
        /// Same 4-byte entry layout as the TI table, repeated `max_TC_parameters` times.
        /// </summary>
        public virtual void UnPackParametersTs()
        {
            _model.convert_table_TC = new Tconvert_table();
            _model.convert_table_TC.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < EnmuConstants.max_TC_parameters; i++)
            {
                var chanel = new Tconvert_adress_mask();
                chanel.adress = _reader.ReadUInt16();
                chanel.Mask = new List<byte>();
                var mask = _reader.ReadUInt16();
                UnPackChannelMask(chanel.Mask, mask);
                _model.convert_table_TC.convert_adress_mask.Add(chanel);
            }
        }
        /// <summary>
        /// Same 4-byte entry layout again, repeated `max_TC_opr_parameters` times for the polled TC
        /// table.
        /// </summary>
        public virtual void UnPackParametersTsOprosa()
        {
            _model.convert_table_TC_opr = new Tconvert_table();
            _model.convert_table_TC_opr.convert_adress_mask = new List<Tconvert_adress_mask>();
            for (int i = 0; i < EnmuConstants.max_TC_opr_parameters; i++)
            {
                var chanel = new Tconvert_adress_mask();
                chanel.adress = _reader.ReadUInt16();
                chanel.Mask = new List<byte>();
                var mask = _reader.ReadUInt16();
                UnPackChannelMask(chanel.Mask, mask);
                _model.convert_table_TC_opr.convert_adress_mask.Add(chanel);
            }
        }
        /// <summary>
        /// Reads a 4-byte TU entry with a 16-bit local device address and a UInt16 TU address. The
        /// local address is lowered once for each of the first `lokal_adr` devices whose
        /// `name_device` is nonzero and differs from its 1-based position.
        /// </summary>
        public virtual void UnPackParameterTu(Tconvert_adress_TU convert_adress_TU)
        {
            var lokal_adr_device = _reader.ReadUInt16();
            // 0xFFFF is stored unchanged and skips the device walk entirely.
            if (lokal_adr_device != 0xFFFF)
            {
                convert_adress_TU.lokal_adr = lokal_adr_device;
                // Example: value 4 with only three devices, named 0, 2 and 7. Devices 1 and 2
                // leave it alone, device 3 (name 7, not 3) lowers it to 3, and the loop stops when
                // it runs out of devices instead of failing.
                for (int i = 0; i < lokal_adr_device; i++)
                {
                    if (i >= _model.heading_devices.Count)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != i + 1)
                    {
                        convert_adress_TU.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress_TU.lokal_adr = lokal_adr_device; 
            }
            convert_adress_TU.adress_TU = _reader.ReadUInt16();
        }
        /// <summary>
        /// Fills `max_TU_parameters` entries of the 16-bit-address layout into a new collection.
        /// Overload resolution picks this method only for a `Tconvert_table_TU` argument.
        /// </summary>
        public virtual void UnPackParametersTu(Tconvert_table_TU convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU>();
            for (int i = 0; i < EnmuConstants.max_TU_parameters; i++)
            {
                var convert_adress_TU = new Tconvert_adress_TU();
                UnPackParameterTu(convert_adress_TU);
                convert_table_TU.convert_adress_TU.Add(convert_adress_TU);
            }
        }

        /// <summary>
        /// Option byte bits: bits 0–2 are `Time` (0–7), bit 3 is `Invert`, and the upper four bits
        /// are ignored. For example, 0x0D gives `Time` 5 and `Invert` 1.
        /// </summary>
        public virtual void UnPackParameterTuOptions(Tconvert_adress_TU_V2 convert_adress_TU)
        {
            var options = _reader.ReadByte();
            convert_adress_TU.Time = Convert.ToByte(options & 0x07);
            convert_adress_TU.Invert = Convert.ToByte((options >> 3) & 0x01);
        }

        /// <summary>
        /// The V2 TU entry also spans 4 bytes: a one-byte local address (0xFF kept unchanged), an
        /// option byte and a UInt16 TU address. The local address gets the same name-based
        /// adjustment as the 16-bit form, and it likewise stops at the end of `heading_devices`.
        /// </summary>
        public virtual void UnPackParameterTu(Tconvert_adress_TU_V2 convert_adress_TU)
        {
            var lokal_adr_device = _reader.ReadByte();
            if (lokal_adr_device != 0xFF)
            {
                convert_adress_TU.lokal_adr = lokal_adr_device;
                for (int i = 0; i < lokal_adr_device; i++)
                {
                    if (i >= _model.heading_devices.Count)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != i + 1)
                    {
                        convert_adress_TU.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress_TU.lokal_adr = lokal_adr_device; 
            }
            UnPackParameterTuOptions(convert_adress_TU);
            convert_adress_TU.adress_TU = _reader.ReadUInt16();
        }

        /// <summary>
        /// Fills `max_TU_parameters` V2 entries into a new collection. Both model TU tables and
        /// both reserve TU tables use this overload.
        /// </summary>
        public virtual void UnPackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
        {
            convert_table_TU.convert_adress_TU = new ObservableCollection<Tconvert_adress_TU_V2>();
            for (int i = 0; i < EnmuConstants.max_TU_parameters; i++)
            {
                var convert_adress_TU = new Tconvert_adress_TU_V2();
                UnPackParameterTu(convert_adress_TU);
                convert_table_TU.convert_adress_TU.Add(convert_adress_TU);
            }
        }

        /// <summary>
        /// The ON table comes before the OFF table in the stream, and both are replaced with new V2
        /// tables.
        /// </summary>
        public virtual void UnPackParametersTu()
        {
            _model.convert_table_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_table_TU_OFF = new Tconvert_table_TU_V2();

            UnPackParametersTu(_model.convert_table_TU_ON);
            UnPackParametersTu(_model.convert_table_TU_OFF);
        }

        /// <summary>
        /// The SP entry has the same 4-byte layout and 0xFFFF rule as the 16-bit TU entry, with the
        /// same device-name adjustment of the local address.
        /// </summary>
        public virtual void UnPackParameterSp(Tconvert_adress_SP convert_adress_SP)
        {
            var lokal_adr_device = _reader.ReadUInt16();
            if (lokal_adr_device != 0xFFFF)
            {
                convert_adress_SP.lokal_adr = lokal_adr_device;
                for (int i = 0; i < lokal_adr_device; i++)
                {
                    if (i >= _model.heading_devices.Count)
                    {
                        break;
                    }
                    if (_model.heading_devices[i].name_device != 0 && _model.heading_devices[i].name_device != i + 1)
                    {
                        convert_adress_SP.lokal_adr--;
                    }
                }
            }
            else
            {
                convert_adress_SP.lokal_adr = lokal_adr_device; 
            }
            convert_adress_SP.adress_TU = _reader.ReadUInt16();
        }
        /// <summary>
        /// Reads `max_SP_parameters` SP entries into a new collection on the given table.
        /// </summary>
        public virtual void UnPackParametersSp(Tconvert_table_SP convert_table)
        {
            convert_table.convert_adress_SP = new ObservableCollection<Tconvert_adress_SP>();
            for (int i = 0; i < EnmuConstants.max_SP_parameters; i++)
            {
                var convert_adress_SP = new Tconvert_adress_SP();
                UnPackParameterSp(convert_adress_SP);
                convert_table.convert_adress_SP.Add(convert_adress_SP);
            }
        }
        /// <summary>
        /// Creates the model SP table and fills it from the stream.
        /// </summary>
        public virtual void UnPackParametersSp()
        {
            _model.convert_table_SP = new Tconvert_table_SP();
            UnPackParametersSp(_model.convert_table_SP);
        }
        /// <summary>
        /// Appends 16 entries of 0 or 1 to the given list, bit 0 first, without clearing it first.
        /// For example, 0x8001 gives a 1 at the first and last positions.
        /// </summary>
        public virtual void UnPackChannelMask(List<byte> groupMask, UInt16 mask)
        {
            for (int bit = 0; bit < 16; bit++)
            {
                var activeGroupMaskBit = mask & (1 << bit);
                groupMask.Add(Convert.ToByte(activeGroupMaskBit >> bit)); 
            }
        }
        /// <summary>
        /// One group number byte per TI parameter, `max_TI_parameters` bytes in all.
        /// </summary>
        public virtual void UnPackGroupTiParameters()
        {
            _model.groupTI_parameters = new List<Byte>();
            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                var groupNumber = _reader.ReadByte();
                _model.groupTI_parameters.Add(groupNumber);
            }
        }
        /// <summary>
        /// One group number byte per TC parameter, `max_TC_parameters` bytes in all.
        /// </summary>
        public virtual void UnPackGroupTsParameters()
        {
            _model.groupTC_parameters = new List<Byte>();
            for (int i = 0; i < EnmuConstants.max_TC_parameters; i++)
            {
                var groupNumber = _reader.ReadByte();
                _model.groupTC_parameters.Add(groupNumber);
            }
        }

        /// <summary>
        /// Bit 7 of the group's first word.
        /// </summary>
        public virtual void UnPackGroupFloatForEveryoneParam(TGroup_descriptor group, UInt16 groupInUse)
        {
            group.float_for_everyone_param = Convert.ToByte((groupInUse >> 7) & 0x01);
        }
        /// <summary>
        /// Bit 8 of the group's first word. It later chooses between integer and float reads for
        /// the adaptive thresholds.
        /// </summary>
        public virtual void UnPackGroupFloat(TGroup_descriptor group, UInt16 value)
        {
            group.FloatFlag = Convert.ToByte((value >> 8) & 0x01);
        }

        /// <summary>
        /// Splits one UInt16 into eight group flags; bits 9–15 are ignored. For example, 0x145
        /// gives type 1, sign 1, in-use 1 and `FloatFlag` 1, with the others 0. This must run
        /// before `UnPackGroupAdaptiveAlgoritms`, because those reads depend on `FloatFlag`.
        /// </summary>
        public virtual void UnPackGroupFirstUshort(TGroup_descriptor group)
        {
            var firstUshort = _reader.ReadUInt16();
            UnPackGroupType(group, firstUshort);
            UnPackGroupSign(group, firstUshort);
            UnPackGroupUseFloatToTransmit(group, firstUshort);
            UnPackGroupNotCopmressAlgoritm(group, firstUshort);
            UnPackGroupUse2BitTs(group, firstUshort);
            UnPackGroupGroupInUse(group, firstUshort);
            UnPackGroupFloatForEveryoneParam(group, firstUshort);
            UnPackGroupFloat(group, firstUshort);
        }

        public virtual void UnPackGroupType(TGroup_descriptor group, UInt16 type)
        {
            // Bits 0–1 give a group type from 0 to 3.
            group.GroupType = (Byte)(type & 0x03);
        }

        public virtual void UnPackGroupSign(TGroup_descriptor group, UInt16 sign)
        {
            group.Sign = (Byte)((sign >> 2) & 0x01);
        }

        public virtual void UnPackGroupUseFloatToTransmit(TGroup_descriptor group, UInt16 useFloatToTransmit)
        {
            group.use_float_to_transmit = (Byte)((useFloatToTransmit >> 3) & 0x01);
        }

        public virtual void UnPackGroupNotCopmressAlgoritm(TGroup_descriptor group, UInt16 notCopmressAlgoritm)
        {
            group.not_copmress_algoritm = (Byte)((notCopmressAlgoritm >> 4) & 0x01);
        }

        public virtual void UnPackGroupUse2BitTs(TGroup_descriptor group, UInt16 use2BitTs)
        {
            group.use_2bit_TC = (Byte)((use2BitTs >> 5) & 0x01);
        }

        public virtual void UnPackGroupGroupInUse(TGroup_descriptor group, UInt16 groupInUse)
        {
            group.gruop_in_use = (Byte)((groupInUse >> 6) & 0x01);
        }

        /// <summary>
        /// Reads one UInt16 and appends its 16 bits to the given list as 0/1 entries, bit 0 first.
        /// </summary>
        public virtual void UnPackGroupMask(List<Byte> groupMask)
        {
            var activeGroupMask = _reader.ReadUInt16();
            for (int bit = 0; bit < 16; bit++)
            {
                groupMask.Add(Convert.ToByte(activeGroupMask >> bit & 0x01)); 
            }
        }
        /// <summary>
        /// Bits 0–2 of the byte are the absolute, relative and limit algorithm switches; the other
        /// bits are ignored.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmFirstByte(Tadaptive_algoritm adaptive)
        {
            var firstByte = _reader.ReadByte();
            adaptive.absolut_adaptiv_algoritm = Convert.ToByte(firstByte & 0x01);
            adaptive.relative_adaptiv_algoritm = Convert.ToByte((firstByte >> 1) & 0x01);
            adaptive.limit_adaptiv_algoritm = Convert.ToByte((firstByte >> 2) & 0x01);
        }

        /// <summary>
        /// Both branches consume 4 bytes, so the stream stays aligned either way. Only the matching
        /// `_l` or `_f` field is set, and the other keeps its default.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmDeltaAbsolut(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.FloatFlag == 0)
            {
                adaptive.delta_absolut_l = _reader.ReadUInt32();
                return;
            }
            adaptive.delta_absolut_f = _reader.ReadSingle();
        }

        /// <summary>
        /// Same `FloatFlag` choice as for the absolute delta: 4 bytes either way.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.FloatFlag == 0)
            {
                adaptive.delta_relative_l = _reader.ReadUInt32();
                return;
            }
            adaptive.delta_relative_f = _reader.ReadSingle();
        }

        /// <summary>
        /// Same 4-byte integer-or-float choice, this time for the upper bound.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.FloatFlag == 0)
            {
                adaptive.upper_bound_l = _reader.ReadUInt32();
                return;
            }
            adaptive.upper_bound_f = _reader.ReadSingle();
        }

        /// <summary>
        /// Same 4-byte integer-or-float choice, this time for the lower bound.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
        {
            if (group.FloatFlag == 0)
            {
                adaptive.lower_bound_l = _reader.ReadUInt32();
                return;
            }
            adaptive.lower_bound_f = _reader.ReadSingle();
        }

        public virtual void UnPackGroupAdaptiveAlgoritmMask(Tadaptive_algoritm adaptive)
        {
            adaptive.Mask = new List<byte>();
            UnPackGroupMask(adaptive.Mask);
        }

        /// <summary>
        /// One adaptive entry spans 24 bytes: a flag byte, 3 discarded bytes, four 4-byte values, a
        /// UInt16 mask and 2 discarded bytes. It appends to `group.adaptive_algoritm`, so that list
        /// must already exist.
        /// </summary>
        public virtual void UnPackGroupAdaptiveAlgoritm(TGroup_descriptor group)
        {
            var adaptive = new Tadaptive_algoritm();
            UnPackGroupAdaptiveAlgoritmFirstByte(adaptive);
            _reader.ReadBytes(3);

            UnPackGroupAdaptiveAlgoritmDeltaAbsolut(group, adaptive);
            UnPackGroupAdaptiveAlgoritmDeltaRelative(group, adaptive);
            UnPackGroupAdaptiveAlgoritmUpperBound(group, adaptive);
            UnPackGroupAdaptiveAlgoritmLowerBound(group, adaptive);
            UnPackGroupAdaptiveAlgoritmMask(adaptive);
            _reader.ReadBytes(2);
            group.adaptive_algoritm.Add(adaptive);
        }

        public virtual void UnPackGroupAdaptiveAlgoritms(TGroup_descriptor group)
        {
            // A fresh list is created before the two entries are appended, which gives every group
            // exactly two adaptive entries.
            group.adaptive_algoritm = new List<Tadaptive_algoritm>();
            for (int i = 0; i < 2; i++)
            {
                UnPackGroupAdaptiveAlgoritm(group);
            }
        }

        /// <summary>
        /// A periodic entry is a UInt16 transmit time plus a UInt16 mask, 4 bytes in all. It
        /// appends to a list that `UnPackGroupPeriodicAlgoritms` creates.
        /// </summary>
        public virtual void UnPackGroupPeriodicAlgoritm(TGroup_descriptor group)
        {
            var periodic = new Tperiodic_algoritm();
            periodic.time_transmit = _reader.ReadUInt16();
            periodic.Mask = new List<byte>();
            UnPackGroupMask(periodic.Mask);
            group.periodic_algoritm.Add(periodic);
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
        /// Appends exactly five raw bytes to the given list.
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
            group.Indications = new List<byte>();
            UnPackGroupTIArray(group.Indications);
        }

        public virtual void UnPackGroupChannelTiTI(Tchanel_TI chanel_TI)
        {
            chanel_TI.Indications = new List<byte>();
            UnPackGroupTIArray(chanel_TI.Indications);
        }
        public virtual void UnPackGroupChannelTiMask(Tchanel_TI chanel_TI)
        {
            chanel_TI.Mask = new List<byte>();
            UnPackGroupMask(chanel_TI.Mask);
        }

        /// <summary>
        /// A TI channel spans 8 bytes: five indication bytes, one discarded byte and a UInt16 mask.
        /// </summary>
        public virtual void UnPackGroupChannelTI(TGroup_descriptor group)
        {
            var chanel_TI = new Tchanel_TI();
            UnPackGroupChannelTiTI(chanel_TI);
            _reader.ReadBytes(1);
            UnPackGroupChannelTiMask(chanel_TI);
            group.chanel_TI.Add(chanel_TI);
        }

        public virtual void UnPackGroupChannelsTI(TGroup_descriptor group)
        {
            // Always two channels per group, in a newly created list.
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
        /// <summary>
        /// The scale factor is a single 4-byte float.
        /// </summary>
        public virtual void UnPackGroupK(TGroup_descriptor group)
        {
            group.ScaleFactor = _reader.ReadSingle();
        }

        /// <summary>
        /// Reads a fixed 16-byte name. If every byte is 0xFF, the name is set to empty. Otherwise
        /// the bytes are passed to `StringHelper.GetString` with length 16.
        /// </summary>
        public virtual void UnPackGroupStringGroupDescriptor(TGroup_descriptor group)
        {
            var nameBytes = _reader.ReadBytes(16);
            if(nameBytes.Where(n => n != 0xFF).ToList().Count()==0)
            {
                group.string_group_descriptor=string.Empty;
                return;
            }
            group.string_group_descriptor = StringHelper.GetString(nameBytes, 16);
        }

        /// <summary>
        /// One group record spans 108 bytes in this fixed order: flag word 2, padding 2, adaptive
        /// 48, periodic 8, channels 16, indications 5, padding 1, three masks 6, scale 4, name 16.
        /// </summary>
        public virtual void UnPackGroup(TGroup_descriptor group)
        {
            UnPackGroupFirstUshort(group);
            _reader.ReadBytes(2);
            UnPackGroupAdaptiveAlgoritms(group);
            UnPackGroupPeriodicAlgoritms(group);
            UnPackGroupChannelsTI(group);
            UnPackGroupTI(group);
            _reader.ReadBytes(1);
            UnPackGroupMaskBackground(group);
            UnPackGroupMask100(group);
            UnPackGroupMask101(group);
            UnPackGroupK(group);
            UnPackGroupStringGroupDescriptor(group);
        }
        /// <summary>
        /// Always reads all `maximum_group` records so the stream passes the whole block. Only
        /// groups with a non-empty name are kept, so a list index need not equal the record's slot
        /// number.
        /// </summary>
        public virtual void UnPackGroups()
        {
            _model.Group_descriptor = new List<TGroup_descriptor>();
            for (int i = 0; i < EnmuConstants.maximum_group; i++)
            {
                var group = new TGroup_descriptor();
                UnPackGroup(group);
                if (!string.IsNullOrEmpty(group.string_group_descriptor))
                {
                    _model.Group_descriptor.Add(group);
                }
            }
        }
        /// <summary>
        /// Appends `max` UInt16 values to the given list, which must already exist; nothing is
        /// cleared first.
        /// </summary>
        public virtual void UnPackReserveParametersAdressing(Int16 max, List<UInt16> reserv_adress)
        {
            for (int i = 0; i < max; i++)
            {
                var reserv_parameter = _reader.ReadUInt16();
                reserv_adress.Add(reserv_parameter);
            }
        }

        /// <summary>
        /// Reserve TU tables use the V2 entry layout, with ON read before OFF.
        /// </summary>
        public virtual void UnPackReserveParametersAdressingTu()
        {
            _model.convert_adress_table.reserv_convert_adress_TU_ON = new Tconvert_table_TU_V2();
            _model.convert_adress_table.reserv_convert_adress_TU_OFF = new Tconvert_table_TU_V2();

            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
            UnPackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
        }
        /// <summary>
        /// The reserve SP table uses the same entry layout as the main SP table.
        /// </summary>
        public virtual void UnPackReserveParametersAdressingSp()
        {
            _model.convert_adress_table.reserv_convert_adress_SP = new Tconvert_table_SP();
            UnPackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
        }
        /// <summary>
        /// Creates a fresh address table, then reads the reserve TI, TC and polled-TC address lists
        /// with fixed counts of 8192, 4096 and 1024, followed by the reserve TU and SP tables. The
        /// lists filled here come from the new `Tconvert_adress_table`.
        /// </summary>
        public virtual void UnPackReserveParametersAdressing()
        {
            _model.convert_adress_table = new Tconvert_adress_table();
            UnPackReserveParametersAdressing(8192, _model.convert_adress_table.reserv_adress_TI);
            UnPackReserveParametersAdressing(4096, _model.convert_adress_table.reserv_adress_TC);
            UnPackReserveParametersAdressing(1024, _model.convert_adress_table.reserv_adress_TC_opr);
            UnPackReserveParametersAdressingTu();
            UnPackReserveParametersAdressingSp();
        }
        /// <summary>
        /// Reads one index byte per TI parameter, then `koeffCount` floats. Each block goes into
        /// its own new list.
        /// </summary>
        public virtual void UnPackCoeff()
        {
            _model.indexKoeff_TI_parameters = new List<byte>();

            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                var koeffIndex = _reader.ReadByte();
                _model.indexKoeff_TI_parameters.Add(koeffIndex);
            }
            _model.Koeff = new List<float>();
            for (int i = 0; i < EnmuConstants.koeffCount; i++)
            {
                var koef = _reader.ReadSingle();
                _model.Koeff.Add(koef);
            }
        }

        /// <summary>
        /// `heap_index` is already a byte offset, since callers multiply the stored index by four.
        /// An entry starts with a UInt16 that must equal 0x6405, then a length byte and a type
        /// byte. A mismatch in either check returns an empty string without touching the heap
        /// offset.
        /// </summary>
        public virtual string UnPackHeapGooseString(UInt16 heap_index)
        {
            int offset = heap_index;
            var heapReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            UInt16 discrimitant = heapReader.ReadUInt16();
            if (discrimitant != 0x6405)
            {
                return string.Empty;
            }
            byte length = heapReader.ReadByte();
            UInt32 heap_type = heapReader.ReadByte();
            if (heap_type != (byte)GooseSubscriberId.GooseString)
            {
                return string.Empty;
            }

            // Reads `length` bytes, cuts them at the first zero byte, and decodes the rest with
            // code page 1251.
            var stringBytes = heapReader.ReadBytes(length).TakeWhile(x => x != 0x00);
            string stringOfGoose = Encoding.GetEncoding(1251).GetString(stringBytes.ToArray());
            // The four header bytes plus the payload mark the end of the entry. For example, an
            // entry at offset 40 with length 12 ends at 56.
            RefreshHeapOffsetFour(offset + length + 4);
            return stringOfGoose;
        }

        /// <summary>
        /// The subscriber payload holds five UInt16 heap indices, read in this order: IED name,
        /// logical device, name, data set and GOOSE ID. Each index is multiplied by four and
        /// resolved as a separate string entry; for example, index 10 reads at byte 40.
        /// </summary>
        public virtual void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            UInt16 GoIedHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.IedName = UnPackHeapGooseString((UInt16)(GoIedHeapIndex * 4));
            UInt16 GoLdHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.LogicalDevice = UnPackHeapGooseString((UInt16)(GoLdHeapIndex * 4));
            UInt16 GoNameHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.Name = UnPackHeapGooseString((UInt16)(GoNameHeapIndex * 4));
            UInt16 GoDataSetHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.DataSet = UnPackHeapGooseString((UInt16)(GoDataSetHeapIndex * 4));
            UInt16 GoIDHeapIndex = byteReader.ReadUInt16();
            gooseSubscriber.GooseId = UnPackHeapGooseString((UInt16)(GoIDHeapIndex * 4));
        }
        /// <summary>
        /// Finds the subscriber entry at its settings index times four. It decodes the entry only
        /// if the header marks it as a GOOSE subscriber, and otherwise leaves the string fields
        /// untouched.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
        {
            int offset = gooseSubscriber.GooseSubscriberSetting_HeapIndex * 4;
            var heapReader = new ByteReader(_model.heap.Skip(offset).ToArray());
            UInt16 discrimitant = heapReader.ReadUInt16();
            if (discrimitant != 0x6405)
            {
                return;
            }
            byte length = heapReader.ReadByte();
            UInt32 heap_type = heapReader.ReadByte();
            if (heap_type != (byte)GooseSubscriberId.GooseSubscriber)
            {
                return;
            }
            UnPackGooseSubscriber(gooseSubscriber, heapReader, length);
            RefreshHeapOffsetFour(offset + length + 4);
        }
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
        public virtual void UnPackGooseSubscriberExternalDI_Sqt(ByteReader byteReader, TExternalParameter extDI)
        {
            extDI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extDI.q_DataSetParameterIndex = byteReader.ReadByte();
            extDI.t_DataSetParameterIndex = byteReader.ReadByte();
        }
        /// <summary>
        /// Each external DI entry is 4 bytes: an id byte and three bytes whose meaning depends on
        /// the id. For SPS and DPC the first byte is the structure index and the other two are
        /// discarded. For Sqt the three bytes are the stVal, q and t indices. Unknown ids skip
        /// three bytes but still add an entry that holds only its id.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            var extDI = new TExternalParameter();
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
            int offset = gooseSubscriber.ExternalDI_HeapIndex * 4;
            // The list is replaced before the header check, so a missing or mismatched entry
            // leaves it empty rather than null.
            gooseSubscriber.ExternalDI = new List<TExternalParameter>();
            var heapReader = new ByteReader(_model.heap.Skip(gooseSubscriber.ExternalDI_HeapIndex * 4).ToArray());
            UInt16 discrimitant = heapReader.ReadUInt16();
            if (discrimitant != 0x6405)
            {
                return;
            }
            byte length = heapReader.ReadByte();
            UInt32 heap_type = heapReader.ReadByte();
            if (heap_type != (byte)GooseSubscriberId.ExternalParameter)
            {
                return;
            }
            // Integer division sets the entry count; for example, a length of 12 gives 3 entries
            // and a length of 10 gives 2.
            for (int i = 0; i < length / 4; i++)
            {
                UnPackGooseSubscriberExternalDI(gooseSubscriber, heapReader);
            }
            RefreshHeapOffsetFour(offset + length + 4);
        }
        public virtual void UnPackGooseSubscriberExternalAI_fqt(ByteReader byteReader, TExternalParameter extAI)
        {
            extAI.StVal_DataSetParameterIndex = byteReader.ReadByte();
            extAI.q_DataSetParameterIndex = byteReader.ReadByte();
            extAI.t_DataSetParameterIndex = byteReader.ReadByte();
        }
        /// <summary>
        /// Each external AI entry is an id byte plus three indices. Both the fqt and iqt ids use
        /// the same three-index layout, and unknown ids skip three bytes.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            var extAI = new TExternalParameter();
            extAI.Id = byteReader.ReadByte();
            switch ((IdExternalParameter)extAI.Id)
            {
                case IdExternalParameter.idExtAi_fqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAI);
                    break;
                case IdExternalParameter.idExtAi_iqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAI);
                    break;
                default:
                    byteReader.ReadBytes(3);
                    break;
            }
            gooseSubscriber.ExternalAI.Add(extAI);
        }
        public virtual void UnPackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            int offset = gooseSubscriber.ExternalAI_HeapIndex * 4;
            // As with DI, the list is reset before the header check, so a failed check yields an
            // empty list.
            gooseSubscriber.ExternalAI = new List<TExternalParameter>();
            var heapReader = new ByteReader(_model.heap.Skip(gooseSubscriber.ExternalAI_HeapIndex * 4).ToArray());
            UInt16 discrimitant = heapReader.ReadUInt16();
            if (discrimitant != 0x6405)
            {
                return;
            }
            byte length = heapReader.ReadByte();
            UInt32 heap_type = heapReader.ReadByte();
            if (heap_type != (byte)GooseSubscriberId.ExternalParameter)
            {
                return;
            }
            for (int i = 0; i < length / 4; i++)
            {
                UnPackGooseSubscriberExternalAI(gooseSubscriber, heapReader);
            }
            RefreshHeapOffsetFour(offset + length + 4);
        }
        /// <summary>
        /// Does nothing for devices without a GOOSE subscriber. Otherwise it decodes the settings,
        /// then the external DI entries, then the external AI entries. Each of the three builds its
        /// own heap reader from its own stored index.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriber(Theading_device gooseSubscriber)
        {
            if (gooseSubscriber.GooseSubscriber == null)
            {
                return;
            }
            UnPackHeapGooseSubscriber(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalDI(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalAI(gooseSubscriber.GooseSubscriber);
        }
    }
}
