/*
 * Serializes the model into a fixed-layout byte image appended to the shared _bytes list. The
 * image holds device headers, TS/TI/TU/SP address tables, group descriptors, reserve addressing,
 * coefficients and a heap region. Each table is written for its full maximum count, and slots past
 * the end of the model's list get placeholder bytes, so every offset stays the same however many
 * entries exist. Bit fields are built by adding shifted values into an integer, which BitConverter
 * then writes in host byte order. Strings go through _heapClass.AddHeap, which returns a ushort
 * handle, and PackHeap copies whatever the heap holds at that moment, so heap entries must be
 * added before it runs.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        /// <summary>
        /// Writes the address part of a device record in a fixed order. The TS start slot comes
        /// first, then the TS-oprosa start, then the TI start, and last the four counts for TS,
        /// TS-oprosa, TI and TU. Device types 15, 20, 24 and 27 replace the TS start slot with a
        /// type-specific packer.
        /// </summary>
        public virtual void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
        {
            if (heading_device.type_device == 15)
                PackDeviceGooseSubscriberExternalDI(heading_device);
            else if (heading_device.type_device == 20)
                PackDeviceIec103AsduTs(heading_device);
            else if (heading_device.type_device == 24)
                PackDeviceSumInternalTs(heading_device);
            else if (heading_device.type_device == 27)
                PackDeviceInternalDIO(heading_device);
            else
                PackDeviceParametersTsStartAddress(heading_device);

            PackDeviceParametersTsOprosaStartAddress(heading_device);

            // Type 27 is not in this chain, so it falls through to the ordinary TI start address.
            // Only types 15, 20 and 24 replace the TI slot.
            if (heading_device.type_device == 15)
                PackDeviceGooseSubscriberExternalAI(heading_device);
            else if (heading_device.type_device == 20)
                PackDeviceIec103AsduTi(heading_device);
            else if (heading_device.type_device == 24)
                PackDeviceSumInternalTi(heading_device);
            else
                PackDeviceParametersTiStartAddress(heading_device);

            // The counts always follow all three start slots, whatever the device type.
            PackDeviceParametersNumTs(heading_device);
            PackDeviceParametersNumTsOprosa(heading_device);
            PackDeviceParametersNumTi(heading_device);
            PackDeviceParametersNumTu(heading_device);
        }

        public virtual void PackDeviceIp(Theading_device heading_device)
        {
            // Appends whatever the IP GetBytes extension produces. The device record's total size
            // depends on that length.
            _bytes.AddRange(heading_device.IP.GetBytes());
        }

        public virtual void PackDeviceSpecificIp(Theading_device heading_device)
        {
            // For type 15, the GOOSE configuration revision occupies the slot that other devices
            // use for the IP.
            if (heading_device.type_device == 15)
                PackDeviceGooseSubscriberConfRev(heading_device);
            else
                PackDeviceIp(heading_device);
        }

        public virtual void PackDevicePassword(Theading_device heading_device)
        {
            // Always emits exactly 8 bytes. A 3-byte password is followed by five 0xFF bytes, and
            // any bytes beyond the eighth are dropped.
            for (int i = 0; i < 8; i++)
            {
                if (heading_device.password.Count > i)
                    _bytes.Add(heading_device.password[i]);
                else
                    _bytes.AddRangeMask(1, 0xFF);
            }
        }

        public virtual void PackDeviceSpecificPassword(Theading_device heading_device)
        {
            // For type 15, the GOOSE source address takes the place of the 8-byte password slot.
            if (heading_device.type_device == 15)
                PackDeviceGooseSubscriberSrcAddr(heading_device);
            else
                PackDevicePassword(heading_device);
        }

        public virtual void PackDeviceSelectedParameters(Theading_device heading_device)
        {
            // Builds two 64-bit masks in which bit i is set only when the entry at index i equals
            // exactly 1. Entries past index 63 are ignored, and a shorter list leaves the higher
            // bits clear. For example, select_TC = [1,0,1] gives mask 5, written as 8 bytes.
            ulong tcMask = 0;
            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TC.Count <= i)
                    break;
                if (heading_device.select_TC[i] == 1)
                    tcMask += (ulong)(1L << i);
            }
            _bytes.AddRange(BitConverter.GetBytes(tcMask));

            ulong tiMask = 0;
            for (int i = 0; i < 64; i++)
            {
                if (heading_device.select_TI.Count <= i)
                    break;
                if (heading_device.select_TI[i] == 1)
                    tiMask += (ulong)(1L << i);
            }
            _bytes.AddRange(BitConverter.GetBytes(tiMask));
        }

        public virtual void PackDevice(Theading_device heading_device)
        {
            // Record order: port, type, tuning, name, addresses and counts, 2 zero bytes, the IP
            // or conf-rev slot, the 8-byte password slot, then the 16-byte selection masks. Unused
            // slots in PackDevices are padded with 56 bytes, so a packed device is expected to
            // take the same 56 bytes.
            PackDevicePort(heading_device);
            PackDeviceType(heading_device);
            PackDeviceSpecificTuning(heading_device);
            PackDeviceNameDevice(heading_device);
            PackDeviceParametersStartAndCountAddress(heading_device);

            _bytes.AddRangeMask(2, 0);
            PackDeviceSpecificIp(heading_device);
            PackDeviceSpecificPassword(heading_device); // 8 byte
            PackDeviceSelectedParameters(heading_device); // 16 byte
        }

        public virtual void PackDevices()
        {
            // Writes the smaller of the model's device count and max_support_device(Version).
            // Devices past that limit are neither counted nor packed.
            ushort devicesCount = (ushort)(_model.heading_devices.Count < EnmuConstants.max_support_device(Version) ?
                Convert.ToUInt16(_model.heading_devices.Count) : EnmuConstants.max_support_device(Version));

            _bytes.AddRange(BitConverter.GetBytes(devicesCount));
            _bytes.AddRangeMask(2, 0);

            // Always writes max_support_device(Version) slots. With 3 devices and a limit of 8,
            // that is three packed records followed by five 56-byte 0xFF slots.
            for (int i = 0; i < EnmuConstants.max_support_device(Version); i++)
            {
                if (_model.heading_devices.Count > i)
                {
                    PackDevice(_model.heading_devices[i]);
                }
                else
                {
                    _bytes.AddRangeMask(56, 0xFF);
                }
            }
        }

        public virtual void PackTsOprosDescripter()
        {
            // Writes two periodic entries, each a transmit time followed by a 16-bit mask, then
            // the adaptive mask and mask100. periodic_algoritm must hold at least 2 items, or the
            // indexing throws.
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(BitConverter.GetBytes(_model.TC_opr_descriptor.periodic_algoritm[i].time_transmit));
                PackChannelMask(_model.TC_opr_descriptor.periodic_algoritm[i].mask);
            }
            PackChannelMask(_model.TC_opr_descriptor.mask_adaptive);
            PackChannelMask(_model.TC_opr_descriptor.mask100);
        }

        public virtual void PackAvrTs(AvrTelecommandConfig ts)
        {
            // The local device address is remapped through PackLokalAdr and then truncated to a
            // single byte.
            _bytes.Add((byte)PackLokalAdr(ts.lokal_adr_device));
            _bytes.Add(ts.lokal_TC_of_device);

            // Attribute bits: XorMask is bit 0, AndMask bit 1, OrMask bit 2 and UseMask bit 3.
            // With Xor and Use set, the value is 1 + 8 = 9. A flag value above 1 would spill into
            // the next bit.
            ushort attribute = 0;
            attribute += Convert.ToByte(ts.XorMask);
            attribute += (ushort)(Convert.ToByte(ts.AndMask) << 1);
            attribute += (ushort)(Convert.ToByte(ts.OrMask) << 2);
            attribute += (ushort)(Convert.ToByte(ts.UseMask) << 3);
            _bytes.AddRange(BitConverter.GetBytes(attribute));
        }

        public virtual void PackAvrTu(AvrTelecontrolOutput tu)
        {
            _bytes.AddRange(BitConverter.GetBytes(tu.TU_out_adr));
            // The flag byte holds command at bit 0, DscFlag from bit 1 and QuFlag at bit 3. It is
            // followed by one zero byte and then the timeout.
            byte block = 0;
            block += Convert.ToByte(tu.command);
            block += (byte)(Convert.ToByte(tu.DscFlag) << 1);
            block += (byte)(Convert.ToByte(tu.QuFlag) << 3);
            _bytes.Add(block);
            _bytes.AddRangeMask(1, 0);
            _bytes.AddRange(BitConverter.GetBytes(tu.timeout));
        }

        public virtual void PackShiftUtc()
        {
            // The cast keeps only the low byte, so a shift of -3 is written as 253. Three zero
            // bytes then pad the field to 4 bytes.
            _bytes.Add((byte)_model.shift_from_UTC);
            _bytes.AddRangeMask(3, 0);
        }

        public virtual void PackDI()
        {
            // Writes TC_adj_count slots. A slot whose list entry is missing, or every slot when
            // TC_adj is null (the null-conditional comparison is then false), is filled with 20
            // zero bytes. A filled slot is four voltage values followed by a 32-bit word, so the
            // voltages are expected to total 16 bytes.
            for (int i = 0; i < EnmuConstants.TC_adj_count; i++)
            {
                if (_model.TC_adj?.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.TC_adj[i].TC_OFF_Voltage));
                    _bytes.AddRange(BitConverter.GetBytes(_model.TC_adj[i].TC_ON_Voltage));
                    _bytes.AddRange(BitConverter.GetBytes(_model.TC_adj[i].Inrush_re_arm_Voltage));
                    _bytes.AddRange(BitConverter.GetBytes(_model.TC_adj[i].Inrush_current_Voltage));

                    // Packed word: duty cycle in bits 0-1, inrush time in bits 2-5, inrush current
                    // in bits 6-9, bias in bits 10-13 and FAST mode in bit 14. The masks drop any
                    // extra high bits. For example, duty 2, time 5, current 3, bias 1 and fast 1
                    // give 2+20+192+1024+16384 = 17622.
                    uint inrush = 0;
                    inrush += Convert.ToUInt32(_model.TC_adj[i].duty_cycle_inrush_current & 0x3);
                    inrush += Convert.ToUInt32((_model.TC_adj[i].Inrush_current_time & 0xf) << 2);
                    inrush += Convert.ToUInt32((_model.TC_adj[i].Inrush_current & 0xf) << 6);
                    inrush += Convert.ToUInt32((_model.TC_adj[i].Bias_current & 0xf) << 10);
                    inrush += Convert.ToUInt32((_model.TC_adj[i].enable_FAST_mode & 0x1) << 14);
                    _bytes.AddRange(BitConverter.GetBytes(inrush));
                }
                else
                {
                    _bytes.AddRangeMask(20, 0);
                }
            }
        }

        public virtual void PackParametersTi()
        {
            // Each of the max_TI_parameters entries is an address followed by a 16-bit channel
            // mask. Empty entries are 4 bytes of 0xFF, so the address is expected to take 2 bytes.
            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                if (_model.convert_table_TI.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TI.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TI.convert_adress_mask[i].mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xFF);
                }
            }
        }

        public virtual void PackParametersTs()
        {
            // Same entry layout as the TI table, sized by max_TC_parameters.
            for (int i = 0; i < EnmuConstants.max_TC_parameters; i++)
            {
                if (_model.convert_table_TC.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC.convert_adress_mask[i].mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xFF);
                }
            }
        }

        public virtual void PackParametersTsOprosa()
        {
            // Same entry layout as the TI table, sized by max_TC_opr_parameters.
            for (int i = 0; i < EnmuConstants.max_TC_opr_parameters; i++)
            {
                if (_model.convert_table_TC_opr.convert_adress_mask.Count > i)
                {
                    _bytes.AddRange(BitConverter.GetBytes(_model.convert_table_TC_opr.convert_adress_mask[i].adress));
                    PackChannelMask(_model.convert_table_TC_opr.convert_adress_mask[i].mask);
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xFF);
                }
            }
        }

        /// <summary>
        /// Reverses the read-time adjustment of a local device address: every reserve slot
        /// (IsReserving) up to the address raises it by one, so it points at the same slot again.
        /// </summary>
        protected int PackLokalAdr(int adress)
        {
            // The bound i <= adress is re-checked after each increment, so reserve slots just past
            // the original address are counted too. The scan also stops at the device count. With
            // reserve slots at 1 and 3 and an address of 2, the address becomes 3 at i=1 and 4 at
            // i=3, giving 4.
            for (int i = 0; i <= adress && i < _model.heading_devices.Count; i++)
            {
                if (_model.heading_devices[i].IsReserving(i))
                {
                    adress++;
                }
            }
            return adress;
        }

        public virtual void PackParameterTu(Tconvert_adress_TU convert_adress)
        {
            // The value 0xFFFF is written as is rather than remapped. Any other value is remapped
            // and then truncated to 16 bits, followed by the TU address.
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.lokal_adr == 0xFFFF ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr)));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        public virtual void PackParameterTu(Tconvert_adress_TU_V2 convert_adress)
        {
            // The V2 entry is a 1-byte local address (0xFF is not remapped), a flag byte and the
            // TU address. When adress_TU is 16-bit, this adds up to the same 4 bytes as an empty
            // slot.
            _bytes.Add(convert_adress.lokal_adr == 0xFF ? convert_adress.lokal_adr : (byte)PackLokalAdr(convert_adress.lokal_adr));
            // An entry with local address 0xFF and TU address 0xFFFF gets a 0xFF flag byte, so it
            // comes out identical to the empty-slot filler.
            if (convert_adress.lokal_adr == 0xFF && convert_adress.adress_TU == 0xFFFF)
                _bytes.Add(0xFF);
            else
            {
                // Time keeps its low 3 bits and Invert goes to bit 3. For example, Time 5 with
                // Invert 1 gives 5 + 8 = 13.
                byte value = 0;
                value += Convert.ToByte(convert_adress.Time & 0x07); // длительность
                value += Convert.ToByte((convert_adress.Invert & 0x01) << 3); //инверсность
                _bytes.Add(value);
            }
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        public virtual void PackParametersTu(Tconvert_table_TU_V2 convert_table_TU)
        {
            // Always writes max_TU_parameters entries, with missing entries written as 4 bytes of
            // 0xFF.
            for (int i = 0; i < EnmuConstants.max_TU_parameters; i++)
            {
                if (convert_table_TU.convert_adress_TU.Count > i)
                    PackParameterTu(convert_table_TU.convert_adress_TU[i]);
                else
                    _bytes.AddRangeMask(4, 0xFF);
            }
        }

        public virtual void PackParametersTu()
        {
            // The ON table is written before the OFF table. Each is a full table of
            // max_TU_parameters entries.
            PackParametersTu(_model.convert_table_TU_ON);
            PackParametersTu(_model.convert_table_TU_OFF);
        }

        public virtual void PackParameterSp(Tconvert_adress_SP convert_adress)
        {
            // Same encoding as the V1 TU entry: 0xFFFF is kept as is, and other values are
            // remapped through PackLokalAdr.
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.lokal_adr == 0xFFFF ? convert_adress.lokal_adr : (ushort)PackLokalAdr(convert_adress.lokal_adr)));
            _bytes.AddRange(BitConverter.GetBytes(convert_adress.adress_TU));
        }

        public virtual void PackParametersSp(Tconvert_table_SP convert_table)
        {
            // Always writes max_SP_parameters entries, with missing entries written as 4 bytes of
            // 0xFF.
            for (int i = 0; i < EnmuConstants.max_SP_parameters; i++)
            {
                if (convert_table.convert_adress_SP.Count > i)
                    PackParameterSp(convert_table.convert_adress_SP[i]);
                else
                    _bytes.AddRangeMask(4, 0xFF);
            }
        }

        public virtual void PackParametersSp()
        {
            PackParametersSp(_model.convert_table_SP);
        }

        public virtual void PackChannelMask(List<byte> Mask)
        {
            // Entry i of the first 16 becomes bit i, so Mask = [1,0,1,1,0,...] gives 13. The list
            // needs at least 16 items, or the indexing throws. Entries are expected to be 0 or 1,
            // since larger values add into neighbouring bits.
            ushort maskBits = 0;
            for (int i = 0; i < 16; i++)
            {
                maskBits += Convert.ToUInt16(Mask[i] << i);
            }
            _bytes.AddRange(BitConverter.GetBytes(maskBits));
        }

        public virtual void PackGroupTiParameters()
        {
            // One group byte per TI parameter slot, padded with 0xFF up to max_TI_parameters.
            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                if (_model.groupTI_parameters.Count > i)
                    _bytes.Add(_model.groupTI_parameters[i]);
                else
                    _bytes.AddRangeMask(1, 0xFF);
            }
        }

        public virtual void PackGroupTsParameters()
        {
            // One group byte per TC parameter slot, padded with 0xFF up to max_TC_parameters.
            for (int i = 0; i < EnmuConstants.max_TC_parameters; i++)
            {
                if (_model.groupTC_parameters.Count > i)
                    _bytes.Add(_model.groupTC_parameters[i]);
                else
                    _bytes.AddRangeMask(1, 0xFF);
            }
        }

        public virtual void PackGroupFloatForEveryoneParam(TGroup_descriptor group_descriptor, ref ushort value)
        {
            // Places float_for_everyone_param at bit 7 of the first group word.
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.float_for_everyone_param << 7));
        }

        public virtual void PackGroupFloat(TGroup_descriptor group_descriptor, ref ushort value)
        {
            // Places FloatFlag at bit 8 of the first group word. The same flag also selects
            // between integer and float thresholds in the adaptive blocks.
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.FloatFlag << 8));
        }

        public virtual void PackGroupFirstUshort(TGroup_descriptor group_descriptor)
        {
            // Word layout: GroupType in bits 0-1, then Sign, use-float, not-compress, 2-bit TS,
            // in-use, float-for-everyone and FloatFlag in bits 2 through 8. GroupType 1 with
            // in-use and FloatFlag set gives 1+64+256 = 321. The parts are combined by addition,
            // so a flag value above 1 overlaps its neighbour.
            ushort value = 0;
            PackGroupType(group_descriptor, ref value);
            PackGroupSign(group_descriptor, ref value);
            PackGroupUseFloatToTransmit(group_descriptor, ref value);
            PackGroupNotCopmressAlgoritm(group_descriptor, ref value);
            PackGroupUse2BitTs(group_descriptor, ref value);
            PackGroupGroupInUse(group_descriptor, ref value);
            PackGroupFloatForEveryoneParam(group_descriptor, ref value);
            PackGroupFloat(group_descriptor, ref value);
            _bytes.AddRange(BitConverter.GetBytes(value));
        }

        public virtual void PackGroupType(TGroup_descriptor group_descriptor, ref ushort value)
        {
            // GroupType is added unshifted. Sign starts at bit 2, which leaves GroupType bits 0-1.
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.GroupType));
        }

        public virtual void PackGroupSign(TGroup_descriptor group_descriptor, ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.Sign << 2));
        }

        public virtual void PackGroupUseFloatToTransmit(TGroup_descriptor group_descriptor, ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.use_float_to_transmit << 3));
        }

        public virtual void PackGroupNotCopmressAlgoritm(TGroup_descriptor group_descriptor, ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.not_copmress_algoritm << 4));
        }

        public virtual void PackGroupUse2BitTs(TGroup_descriptor group_descriptor, ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.use_2bit_TC << 5));
        }

        public virtual void PackGroupGroupInUse(TGroup_descriptor group_descriptor, ref ushort value)
        {
            value = (ushort)(value + Convert.ToUInt16(group_descriptor.gruop_in_use << 6));
        }

        public virtual void PackGroupMask(List<byte> Mask)
        {
            // Uses the same 16-bit encoding as PackChannelMask, with the same requirement of at
            // least 16 entries.
            ushort maskBits = 0;
            for (int i = 0; i < 16; i++)
            {
                maskBits += Convert.ToUInt16(Mask[i] << i);
            }
            _bytes.AddRange(BitConverter.GetBytes(maskBits));
        }

        public virtual void PackGroupAdaptiveAlgoritmFirstByte(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Flag byte: absolute at bit 0, relative at bit 1 and limit at bit 2.
            byte value = 0;
            value += Convert.ToByte(adaptive.absolut_adaptiv_algoritm);
            value += Convert.ToByte(adaptive.relative_adaptiv_algoritm << 1);
            value += Convert.ToByte(adaptive.limit_adaptiv_algoritm << 2);
            _bytes.Add(value);
        }

        public virtual void PackGroupAdaptiveAlgoritmDeltaAbsolute(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Целые значения - тут все легко - пакуем как есть..
            if (group_descriptor.FloatFlag == 0)
                _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_l));
            else // вещественные - тут тоже все легко - пакуем как есть..
                _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_f));
        }

        public virtual void PackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Same integer-or-float choice as the absolute delta, keyed on FloatFlag.
            if (group_descriptor.FloatFlag == 0)
                _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_l));
            else
                _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_f));
        }

        public virtual void PackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Same integer-or-float choice as the absolute delta, keyed on FloatFlag.
            if (group_descriptor.FloatFlag == 0)
                _bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_l));
            else
                _bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_f));
        }

        public virtual void PackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Same integer-or-float choice as the absolute delta, keyed on FloatFlag.
            if (group_descriptor.FloatFlag == 0)
                _bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_l));
            else
                _bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_f));
        }

        public virtual void PackGroupAdaptiveAlgoritm(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
        {
            // Block layout: flag byte, 3 zero bytes, absolute delta, relative delta, upper bound,
            // lower bound, 16-bit mask, then 2 zero bytes.
            PackGroupAdaptiveAlgoritmFirstByte(group_descriptor, adaptive);
            _bytes.AddRangeMask(3, 0);

            PackGroupAdaptiveAlgoritmDeltaAbsolute(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmDeltaRelative(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmUpperBound(group_descriptor, adaptive);
            PackGroupAdaptiveAlgoritmLowerBound(group_descriptor, adaptive);
            PackGroupMask(adaptive.Mask);
            _bytes.AddRangeMask(2, 0);
        }

        public virtual void PackGroupAdaptiveAlgoritms(TGroup_descriptor group_descriptor)
        {
            // Always packs two adaptive blocks, so adaptive_algoritm must hold at least 2 items.
            for (int i = 0; i < 2; i++)
            {
                PackGroupAdaptiveAlgoritm(group_descriptor, group_descriptor.adaptive_algoritm[i]);
            }
        }

        public virtual void PackGroupPeriodicAlgoritms(TGroup_descriptor group_descriptor)
        {
            // Two periodic entries, each a transmit time followed by a 16-bit mask.
            // periodic_algoritm needs at least 2 items.
            for (int i = 0; i < 2; i++)
            {
                _bytes.AddRange(BitConverter.GetBytes(group_descriptor.periodic_algoritm[i].time_transmit));
                PackGroupMask(group_descriptor.periodic_algoritm[i].mask);
            }
        }

        public virtual void PackGroupTIArray(TGroup_descriptor group_descriptor, List<byte> TI)
        {
            // Always writes 5 bytes. For GroupType 0 they are zeros and TI is never read, so the
            // list may be shorter. For any other type, TI must hold at least 5 items.
            for (int i = 0; i < 5; i++)
            {
                if (group_descriptor.GroupType != 0)
                    _bytes.Add(TI[i]);
                else
                    _bytes.Add(0);
            }
        }

        public virtual void PackGroupChannelTI(TGroup_descriptor group)
        {
            // Two channel entries, each 5 TI bytes, 1 zero byte and a 16-bit mask, for 8 bytes
            // apiece.
            for (int i = 0; i < 2; i++)
            {
                PackGroupTIArray(group, group.chanel_TI[i].TI);
                _bytes.AddRangeMask(1, 0);
                PackGroupMask(group.chanel_TI[i].mask);
            }
        }

        public virtual void PackGroupTI(TGroup_descriptor group_descriptor)
        {
            // Indications go out as one more 5-byte array under the same GroupType rule.
            PackGroupTIArray(group_descriptor, group_descriptor.Indications);
        }

        public virtual void PackGroupK(TGroup_descriptor group_descriptor)
        {
            _bytes.AddRange(BitConverter.GetBytes(group_descriptor.ScaleFactor));
        }

        public virtual void PackGroupStringGroupDescriptor(TGroup_descriptor group_descriptor)
        {
            _bytes.AddRange(Bradalia.Common.StringHelper.GetBytes(group_descriptor.string_group_descriptor, 16));
        }

        public virtual void PackGroup(TGroup_descriptor group_descriptor)
        {
            // Unused group slots are filled with TGroup_descriptor_length(Version) bytes, so this
            // sequence must produce exactly that many bytes for the slots to line up.
            PackGroupFirstUshort(group_descriptor);
            _bytes.AddRangeMask(2, 0);

            PackGroupAdaptiveAlgoritms(group_descriptor);
            PackGroupPeriodicAlgoritms(group_descriptor);
            PackGroupChannelTI(group_descriptor);
            PackGroupTI(group_descriptor);
            _bytes.AddRangeMask(1, 0);

            PackGroupMask(group_descriptor.mask_background);
            PackGroupMask(group_descriptor.mask100);
            PackGroupMask(group_descriptor.mask101);

            PackGroupK(group_descriptor);

            PackGroupStringGroupDescriptor(group_descriptor);
        }

        public virtual void PackGroups()
        {
            // Always writes maximum_group slots, with missing groups filled with 0xFF.
            for (int i = 0; i < EnmuConstants.maximum_group; i++)
            {
                if (i < _model.Group_descriptor.Count)
                    PackGroup(_model.Group_descriptor[i]);
                else
                    _bytes.AddRangeMask(EnmuConstants.TGroup_descriptor_length(Version), 0xFF);
            }
        }

        public virtual void PackReserveParametersAdressing(short max, List<ushort> reserv_adress)
        {
            // Writes exactly max 2-byte entries, padding with 0xFF. List entries beyond max are
            // dropped.
            for (int i = 0; i < max; i++)
            {
                if (reserv_adress.Count > i)
                    _bytes.AddRange(BitConverter.GetBytes(reserv_adress[i]));
                else
                    _bytes.AddRangeMask(2, 0xFF);
            }
        }

        public virtual void PackReserveParametersAdressingTu()
        {
            // The reserve TU ON and OFF tables use the same full-size table packer as the main TU
            // tables.
            PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_ON);
            PackParametersTu(_model.convert_adress_table.reserv_convert_adress_TU_OFF);
        }

        public virtual void PackReserveParametersAdressingSp()
        {
            PackParametersSp(_model.convert_adress_table.reserv_convert_adress_SP);
        }

        public virtual void PackReserveParametersAdressing()
        {
            // The TI, TC and TC-oprosa reserve tables have fixed counts of 8192, 4096 and 1024
            // two-byte slots, which is 16384, 8192 and 2048 bytes.
            PackReserveParametersAdressing(8192, _model.convert_adress_table.reserv_adress_TI);
            PackReserveParametersAdressing(4096, _model.convert_adress_table.reserv_adress_TC);
            PackReserveParametersAdressing(1024, _model.convert_adress_table.reserv_adress_TC_opr);
            PackReserveParametersAdressingTu();
            PackReserveParametersAdressingSp();
        }

        public virtual void PackCoeff()
        {
            // One coefficient-index byte is written per TI parameter slot, before the coefficient
            // values.
            for (int i = 0; i < EnmuConstants.max_TI_parameters; i++)
            {
                if (i < _model.indexKoeff_TI_parameters.Count)
                    _bytes.Add(_model.indexKoeff_TI_parameters[i]);
                else
                    _bytes.AddRangeMask(1, 0xFF);
            }

            // koeffCount coefficient slots follow, each missing one written as 4 bytes of 0xFF.
            for (int i = 0; i < EnmuConstants.koeffCount; i++)
            {
                if (i < _model.Koeff.Count)
                    _bytes.AddRange(BitConverter.GetBytes(_model.Koeff[i]));
                else
                    _bytes.AddRangeMask(4, 0xFF);
            }
        }

        public virtual ushort PackHeapGooseString(string str)
        {
            // Stores the string as Windows-1251 bytes plus a terminating zero. A null or empty
            // string becomes a single zero byte. The return value is the handle from AddHeap.
            var heap_ = new Devices.Common.HeapStructure((byte)GooseSubscriberId.GooseString);
            heap_.data.AddRange(Encoding.GetEncoding(1251).GetBytes(string.IsNullOrEmpty(str) ? "" : str));
            heap_.data.Add(0x00);
            return _heapClass.AddHeap(heap_);
        }

        public virtual void PackGooseSubscriber(Devices.Common.HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
        {
            // Appends five 2-byte handles in order: IED name, logical device, name, data set and
            // GOOSE id. Each string becomes its own heap entry at the time of its call.
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.IedName)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.LogicalDevice)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GooseId)));
        }

        public virtual ushort PackHeapGooseSubscriber(TGooseSubscriber gooseSubscriber)
        {
            // The string entries are added to the heap inside PackGooseSubscriber, before the
            // subscriber entry itself is added.
            var heap = new Devices.Common.HeapStructure((byte)GooseSubscriberId.GooseSubscriber);
            PackGooseSubscriber(heap, gooseSubscriber);
            return _heapClass.AddHeap(heap);
        }

        public virtual List<byte> PackGooseSubscriberExternalDI_SPS(TExternalParameter extDI)
        {
            // Entry body: the structure's data-set index followed by two zero bytes, 3 bytes in
            // all.
            var entryBytes = new List<byte>();
            entryBytes.Add(extDI.Structure_DataSetParameterIndex);
            entryBytes.Add(0);
            entryBytes.Add(0);
            return entryBytes;
        }

        public virtual List<byte> PackGooseSubscriberExternalDI_DPC(TExternalParameter extDI)
        {
            // Uses the same 3-byte body as the SPS case.
            var entryBytes = new List<byte>();
            entryBytes.Add(extDI.Structure_DataSetParameterIndex);
            entryBytes.Add(0);
            entryBytes.Add(0);
            return entryBytes;
        }

        public virtual List<byte> PackGooseSubscriberExternalDI_Sqt(TExternalParameter extDI)
        {
            // Entry body: the data-set indexes of stVal, q and t, one byte each.
            var entryBytes = new List<byte>();
            entryBytes.Add(extDI.StVal_DataSetParameterIndex);
            entryBytes.Add(extDI.q_DataSetParameterIndex);
            entryBytes.Add(extDI.t_DataSetParameterIndex);
            return entryBytes;
        }

        public virtual List<byte> PackGooseSubscriberExternalDI(TExternalParameter extDI)
        {
            // Each entry is the Id byte plus a 3-byte body, 4 bytes in all. An unrecognised Id
            // gets a body of three 0xFF bytes.
            var entryBytes = new List<byte>();
            entryBytes.Add(extDI.Id);

            switch ((IdExternalParameter)extDI.Id)
            {
                case IdExternalParameter.idExtDi_SPS:
                    entryBytes.AddRange(PackGooseSubscriberExternalDI_SPS(extDI));
                    break;
                case IdExternalParameter.idExtDi_DPC:
                    entryBytes.AddRange(PackGooseSubscriberExternalDI_DPC(extDI));
                    break;
                case IdExternalParameter.idExtDi_Sqt:
                    entryBytes.AddRange(PackGooseSubscriberExternalDI_Sqt(extDI));
                    break;
                default:
                    entryBytes.AddRangeMask(3, 0xFF);
                    break;
            }
            return entryBytes;
        }

        public virtual ushort PackHeapGooseSubscriberExternalDI(TGooseSubscriber gooseSubscriber)
        {
            // All DI entries are concatenated into one heap entry. An empty ExternalDI list still
            // adds an entry, with no data.
            var heap = new Devices.Common.HeapStructure((byte)GooseSubscriberId.ExternalParameter);
            foreach (var extDI in gooseSubscriber.ExternalDI)
            {
                heap.data.AddRange(PackGooseSubscriberExternalDI(extDI));
            }
            return _heapClass.AddHeap(heap);
        }

        public virtual void PackHeapDeviceDescriptions()
        {
            // Descriptions are appended directly to _model.heap after the _heapClass bytes, one
            // per device in list order. A null or empty description contributes a single zero
            // byte.
            foreach (var device in _model.heading_devices)
            {
                if (string.IsNullOrEmpty(device.Description))
                {
                    _model.heap.Add(0);
                    continue;
                }
                // Windows-1251 uses one byte per character, so Length matches the byte count. A
                // description at or over the limit is cut to the limit and stored without a
                // terminating zero.
                _model.heap.AddRange(Encoding.GetEncoding(1251).GetBytes(device.Description).Take(EnmuConstants.string_device_descriptor_max_length));
                if (device.Description.Length < EnmuConstants.string_device_descriptor_max_length)
                    _model.heap.Add(0);
            }
        }

        public virtual void PackHeap()
        {
            // The heap is rebuilt from scratch on every call, so repeated packing does not
            // accumulate old bytes.
            _model.heap.Clear();
            _model.heap.AddRange(_heapClass.GetBytes());
            PackHeapDeviceDescriptions();
            // The region is always exactly max_heap_length bytes: a short heap is padded with
            // 0xFF, and a full one is cut off and reported in a WPF message box.
            if (_model.heap.Count < EnmuConstants.max_heap_length)
            {
                _bytes.AddRange(_model.heap.ToArray());
                _bytes.AddRangeMask(EnmuConstants.max_heap_length - _model.heap.Count, 0xFF);
            }
            else
            {
                _bytes.AddRange(_model.heap.Take(EnmuConstants.max_heap_length).ToArray());
                System.Windows.MessageBox.Show("Не все настройки влезают, часть из них будут утеряны.");
            }
        }

        public virtual int GetSettingsLength(int startCount)
        {
            // Returns the number of bytes appended since startCount and rolls _bytes back to that
            // mark. For example, a start of 100 with 340 bytes now gives 240, and _bytes is left
            // holding 100 bytes.
            int settingsLength = _bytes.Count - startCount;
            _bytes = _bytes.Take(startCount).ToList();
            return settingsLength;
        }

        public virtual ushort SetStringToHeapIec61850(string str)
        {
            // Creates the IEC 61850 heap on first use.
            if (_model.Iec61850.Heap == null)
                _model.Iec61850.Heap = new List<byte>();

            if (string.IsNullOrEmpty(str))
                str = string.Empty;

            // The return value is the offset where the string starts. With 10 bytes already in the
            // heap, "AB" returns 10 and the heap grows to 13 bytes, the zero terminator included.
            // The offset is cast to 16 bits.
            var result = (ushort)_model.Iec61850.Heap.Count;
            _model.Iec61850.Heap.AddRange(Encoding.GetEncoding(1251).GetBytes(str));
            _model.Iec61850.Heap.Add(0);
            return result;
        }
    }
}
