/*
 * Reads and writes the V10 binary configuration layout on top of Encs3mV2V9Serializer. Each UnPack
 * method consumes `_reader` in exactly the order its Pack counterpart appends to `_bytes`, so the
 * two sides must always change together. The device port gains a third byte holding
 * GooseSubscriber check flags. The channel enable word gains bit 29 for archiving TI. The group's
 * first ushort gains bit 8 (`float_`), which then decides whether each adaptive algorithm's four
 * 4-byte thresholds are integers or floats. The group header also moves its 2 padding bytes from
 * before K to just after the first ushort.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V10Serializer : Encs3mV2V9Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V10;
    /// <summary>
    /// Bit 0 of the port byte becomes `checkTime` and bit 1 becomes `checkTest`; the other six bits
    /// are ignored. For example, 0x03 sets both to 1 and 0x02 sets only `checkTest`. A subscriber
    /// object is created when missing, so after any V10 read it exists for every device type.
    /// </summary>
    public virtual void UnPackDevicePortGooseSubscriber(Theading_device heading_device, byte value)
    {
        if (heading_device.GooseSubscriber == null)
        {
            heading_device.GooseSubscriber = new TGooseSubscriber();
        }
        heading_device.GooseSubscriber.checkTime = (byte)((value >> 0) & 1);
        heading_device.GooseSubscriber.checkTest = (byte)((value >> 1) & 1);
    }
    public virtual void UnPackDevicePortThirdByte(Theading_device heading_device)
    {
        // This byte is read for every device, because PackDevicePortThirdByte always writes one,
        // even when it holds no flags.
        var port3 = _reader.ReadByte();
        UnPackDevicePortGooseSubscriber(heading_device, port3);
    }
    public override void UnPackDevicePort(Theading_device heading_device)
    {
        UnPackDevicePortFirstByte(heading_device);
        UnPackDevicePortSecondByte(heading_device);
        UnPackDevicePortThirdByte(heading_device);
    }
    /// <summary>
    /// Unlike the Encs3mV2V5Serializer override, no byte is skipped after the type. The 2 bytes
    /// skipped after the address block match the `AddRangeMask(2)` in PackDevice.
    /// </summary>
    public override void UnPackDevice(Theading_device heading_device)
    {
        UnPackDevicePort(heading_device);
        UnPackDeviceType(heading_device);
        UnPackDeviceSpecificTuning(heading_device);
        UnPackDeviceNameDevice(heading_device);
        UnPackDeviceParametersStartAndCountAddress(heading_device);
        _reader.ReadBytes(2);
        UnPackDeviceSpecificIp(heading_device);
        UnPackDeviceSpecificPassword(heading_device);
        UnPackDeviceSelectedParameters(heading_device);
    }

    /// <summary>
    /// The archive flag is bit 29 of the 32-bit enable word, so 0x20000000 yields 1 and any value
    /// without that bit yields 0.
    /// </summary>
    public virtual void UnPackChannelEnabledisableArchiveTi(Thead_chanel head_chanel, uint enabledisable)
    {
        head_chanel.enable.archive_TI_chanel = (enabledisable >> 29) & 1;
    }
    /// <summary>
    /// Each helper reads its own bit range from the same word, so the call order does not change
    /// the result.
    /// </summary>
    public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
    {
        UnPackChannelEnabledisableEnableDirectTU(head_chanel, enabledisable);
        UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel, enabledisable);
        UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel, enabledisable);
        UnPackChannelEnabledisableSelectAdrOutTable(head_chanel, enabledisable);
        UnPackChannelEnabledisableArchiveTi(head_chanel, enabledisable);
    }
    /// <summary>
    /// Bit 8 of the group's first ushort becomes `float_`. For example, 0x0100 gives 1 and 0x00FF
    /// gives 0.
    /// </summary>
    public virtual void UnPackGroupFloat(TGroup_descriptor group, ushort value)
    {
        group.float_ = (byte)((value >> 8) & 1);
    }
    /// <summary>
    /// This must run before the adaptive algorithms are read, because their four values are decoded
    /// according to the `float_` set here.
    /// </summary>
    public override void UnPackGroupFirstUshort(TGroup_descriptor group)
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
    /// <summary>
    /// The integer and float forms are both 4 bytes, so the stream position advances the same way
    /// either way. Only the field matching `float_` is filled; the other keeps its default.
    /// </summary>
    public override void UnPackGroupAdaptiveAlgoritmDeltaAbsolut(TGroup_descriptor group, Tadaptive_algoritm adaptive) 
    {
        if (group.float_ == 0)
        {
            adaptive.delta_absolut_l = _reader.ReadUInt32();
        }
        else
        {
            adaptive.delta_absolut_f = _reader.ReadSingle();
        }
    }
    public override void UnPackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group, Tadaptive_algoritm adaptive) 
    {
        if (group.float_ == 0)
        {
            adaptive.delta_relative_l = _reader.ReadUInt32();
        }
        else
        {
            adaptive.delta_relative_f = _reader.ReadSingle();
        }
    }
    public override void UnPackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
    {
        if (group.float_ == 0)
        {
            adaptive.upper_bound_l = _reader.ReadUInt32();
        }
        else
        {
            adaptive.upper_bound_f = _reader.ReadSingle();
        }
    }
    public override void UnPackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group, Tadaptive_algoritm adaptive)
    {
        if (group.float_ == 0)
        {
            adaptive.lower_bound_l = _reader.ReadUInt32();
        }
        else
        {
            adaptive.lower_bound_f = _reader.ReadSingle();
        }
    }
    /// <summary>
    /// Each entry is one flag byte, 3 skipped bytes, four 4-byte values, a mask and 2 skipped
    /// bytes. These match the padding in PackGroupAdaptiveAlgoritm. The finished entry is appended
    /// to `group.adaptive_algoritm`.
    /// </summary>
    public override void UnPackGroupAdaptiveAlgoritm(TGroup_descriptor group)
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
    /// <summary>
    /// UnPackGroupFirstUshort comes first because it sets `float_`, which the adaptive algorithm
    /// reads depend on. The 2 skipped bytes right after it match the `AddRangeMask(2)` in
    /// PackGroup.
    /// </summary>
    public override void UnPackGroup(TGroup_descriptor group)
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
    /// Flags are added rather than OR-ed. This gives the same result only because the caller starts
    /// from 0 and each flag has its own bit. A null subscriber leaves the value unchanged through
    /// the null-conditional checks.
    /// </summary>
    public virtual void PackDevicePortGooseSubscriber(Theading_device heading_device, ref byte value)
    {
        if (heading_device.GooseSubscriber?.checkTime == 1)
        {
            value += 0x01;
        }
        if (heading_device.GooseSubscriber?.checkTest == 1)
        {
            value += 0x02;
        }
    }
    public virtual void PackDevicePortThirdByte(Theading_device heading_device)
    {
        // Only device type 0x10 gets the subscriber flags. Every other type still emits a zero
        // byte, so the record length stays the same.
        byte portByte3 = 0;
        if (heading_device.type_device == 0x10)
        {
            PackDevicePortGooseSubscriber(heading_device, ref portByte3);
        }
        _bytes.Add(portByte3);
    }
    public override void PackDevicePort(Theading_device heading_device)
    {
        PackDevicePortFirstByte(heading_device);
        PackDevicePortSecondByte(heading_device);
        PackDevicePortThirdByte(heading_device);
    }
    /// <summary>
    /// The write order mirrors UnPackDevice step for step, including 2 filler bytes after the
    /// address block.
    /// </summary>
    public override void PackDevice(Theading_device heading_device)
    {
        PackDevicePort(heading_device);
        PackDeviceType(heading_device);
        PackDeviceSpecificTuning(heading_device);
        PackDeviceNameDevice(heading_device);
        PackDeviceParametersStartAndCountAddress(heading_device);
        _bytes.AddRangeMask(2);
        PackDeviceSpecificIp(heading_device);
        PackDeviceSpecificPassword(heading_device);
        PackDeviceSelectedParameters(heading_device);
    }

    public virtual void PackChannelEnabledisableArchiveTI(Thead_chanel head_chanel, ref uint enabledisable)
    {
        // Convert.ToBoolean is true for any nonzero value, so a stored value of 2 sets the bit
        // just as 1 does.
        if (Convert.ToBoolean(head_chanel.enable.archive_TI_chanel))
        {
            enabledisable += 0x20000000;
        }
    }

    /// <summary>
    /// For example, with only `archive_TI_chanel` set and `select_adr_out_table` equal to 2, the
    /// word becomes 0x20000000 + 0x10000000 = 0x30000000.
    /// </summary>
    public override uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
    {
        uint enabledisable = 0;
        PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTsTi(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTiiTi(head_chanel, ref enabledisable);
        PackChannelEnabledisableSelectAdrOutTable(head_chanel, ref enabledisable);
        PackChannelEnabledisableArchiveTI(head_chanel, ref enabledisable);
        return enabledisable;
    }

    public virtual void PackGroupFloat(TGroup_descriptor group_descriptor, ref ushort value)
    {
        // `float_` = 1 adds 0x0100. Values above 1 would carry into bits 9 and up, because the
        // shift is not masked.
        value += Convert.ToUInt16(group_descriptor.float_ << 8);
    }
    public override void PackGroupFirstUshort(TGroup_descriptor group_descriptor)
    {
        ushort firstUshort = 0;
        PackGroupType(group_descriptor, ref firstUshort);
        PackGroupSign(group_descriptor, ref firstUshort);
        PackGroupUseFloatToTransmit(group_descriptor, ref firstUshort);
        PackGroupNotCopmressAlgoritm(group_descriptor, ref firstUshort);
        PackGroupUse2BitTs(group_descriptor, ref firstUshort);
        PackGroupGroupInUse(group_descriptor, ref firstUshort);
        PackGroupFloatForEveryoneParam(group_descriptor, ref firstUshort);
        PackGroupFloat(group_descriptor, ref firstUshort);
        // BitConverter emits the two bytes in the platform's byte order.
        _bytes.AddRange(BitConverter.GetBytes(firstUshort));
    }

    public override void PackGroupAdaptiveAlgoritmDeltaAbsolute(TGroup_descriptor group_descriptor,
        Tadaptive_algoritm adaptive)
    {
        // The form written follows `float_` at pack time. If `float_` is changed after loading,
        // the other field is written: the integer one when it is 0, the float one otherwise.
        if (group_descriptor.float_ == 0)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_l));
        }
        else
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_absolut_f));
        }
    }
    
    public override void PackGroupAdaptiveAlgoritmDeltaRelative(TGroup_descriptor group_descriptor,
        Tadaptive_algoritm adaptive)
    {
        if (group_descriptor.float_ == 0)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_l));
        }
        else
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.delta_relative_f));
        }
    }
    
    public override void PackGroupAdaptiveAlgoritmUpperBound(TGroup_descriptor group_descriptor,
        Tadaptive_algoritm adaptive)
    {
        if (group_descriptor.float_ == 0)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_l));
        }
        else
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.upper_bound_f));
        }
    }
    
    public override void PackGroupAdaptiveAlgoritmLowerBound(TGroup_descriptor group_descriptor,
        Tadaptive_algoritm adaptive)
    {
        if (group_descriptor.float_ == 0)
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_l));
        }
        else
        {
            _bytes.AddRange(BitConverter.GetBytes(adaptive.lower_bound_f));
        }
    }
    
    /// <summary>
    /// Filler of 3 bytes after the flag byte and 2 after the mask keeps the entry size equal to
    /// what UnPackGroupAdaptiveAlgoritm skips.
    /// </summary>
    public override void PackGroupAdaptiveAlgoritm(TGroup_descriptor group_descriptor, Tadaptive_algoritm adaptive)
    {
        PackGroupAdaptiveAlgoritmFirstByte(group_descriptor, adaptive);
        _bytes.AddRangeMask(3);
        PackGroupAdaptiveAlgoritmDeltaAbsolute(group_descriptor, adaptive);
        PackGroupAdaptiveAlgoritmDeltaRelative(group_descriptor, adaptive);
        PackGroupAdaptiveAlgoritmUpperBound(group_descriptor, adaptive);
        PackGroupAdaptiveAlgoritmLowerBound(group_descriptor, adaptive);
        PackGroupMask(adaptive.mask);
        _bytes.AddRangeMask(2);
    }
    
    public override void PackGroup(TGroup_descriptor group_descriptor)
    {
        // PackGroupFirstUshort runs first so the header matches the read side. The single filler
        // byte after the TI block matches the byte skipped in UnPackGroup.
        PackGroupFirstUshort(group_descriptor);
        _bytes.AddRangeMask(2);
        PackGroupAdaptiveAlgoritms(group_descriptor);
        PackGroupPeriodicAlgoritms(group_descriptor);
        PackGroupChannelTI(group_descriptor);
        PackGroupTI(group_descriptor);
        _bytes.AddRangeMask(1);
        PackGroupMask(group_descriptor.mask_background);
        PackGroupMask(group_descriptor.mask100);
        PackGroupMask(group_descriptor.mask101);
        PackGroupK(group_descriptor);
        PackGroupStringGroupDescriptor(group_descriptor);
    }
}
