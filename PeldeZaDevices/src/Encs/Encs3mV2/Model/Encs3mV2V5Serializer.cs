/*
 * Reads and writes the V5 device, channel and group layouts over Encs3mV2V4Serializer. Devices of
 * type 0x10 store an external DI value where other devices store their TS start address, and a
 * padding byte follows the device type. The channel enable word gains two cut-time flags in bits
 * 25 and 26. Each group carries exactly two TI channel blocks, and 2 padding bytes sit before K.
 * Read and write methods mirror each other byte for byte.
 */
using System;
using System.Collections.Generic;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model;

public class Encs3mV2V5Serializer : Encs3mV2V4Serializer
{
    protected override Encs3mV2Version Version => Encs3mV2Version.V05;

    /// <summary>
    /// Only the first slot depends on the device type. All the following addresses and counts are
    /// read in the same order for every device.
    /// </summary>
    public override void UnPackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        if (heading_device.type_device != 0x10) // device GooseSubscriber has no TS
        {
            UnPackDeviceParametersTsStartAddress(heading_device);
        }
        else
        {
            UnPackDeviceGooseSubscriberExternalDI(heading_device);
        }
        UnPackDeviceParametersTsOprosaStartAddress(heading_device);
        UnPackDeviceParametersTiStartAddress(heading_device);
        UnPackDeviceParametersNumTs(heading_device);  
        UnPackDeviceParametersNumTsOprosa(heading_device);
        UnPackDeviceParametersNumTi(heading_device);
        UnPackDeviceParametersNumTu(heading_device);
    }
    public override void UnPackDevice(Theading_device heading_device)
    {
        UnPackDevicePort(heading_device);
        UnPackDeviceType(heading_device);
        // Padding byte after the type, matched by `AddRangeMask(1)` in PackDevice.
        _reader.ReadBytes(1);
        UnPackDeviceSpecificTuning(heading_device);
        UnPackDeviceNameDevice(heading_device);
        UnPackDeviceParametersStartAndCountAddress(heading_device);
        _reader.ReadBytes(2);
        UnPackDeviceSpecificIp(heading_device);
        UnPackDeviceSpecificPassword(heading_device);
        UnPackDeviceSelectedParameters(heading_device);
    }

    public virtual void UnPackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, uint enabledisable)
    {
        // Bit 25 of the enable word. For example, 0x02000000 sets this flag to 1.
        head_chanel.enable.cut_time_from_TC_ti = (enabledisable >> 25) & 1;
    }
    
    public virtual void UnPackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, uint enabledisable)
    {
        // Bit 26 of the enable word. For example, 0x04000000 sets this flag to 1.
        head_chanel.enable.cut_time_from_TII_ti = (enabledisable >> 26) & 1;
    }

    public override void UnPackChannelEnabledisableFourthByte(Thead_chanel head_chanel, uint enabledisable)
    {
        UnPackChannelEnabledisableEnableDirectTU(head_chanel, enabledisable);
        UnPackChannelEnabledisableCutTimeFromTsTi(head_chanel, enabledisable);
        UnPackChannelEnabledisableCutTimeFromTiiTi(head_chanel, enabledisable);
    }

    /// <summary>
    /// A new list is assigned on every call, so values from an earlier load never mix with the new
    /// ones.
    /// </summary>
    public virtual void UnPackGroupChannelTiTI(Tchanel_TI chanel_TI)
    {
        chanel_TI.TiList = new List<byte>();
        UnPackGroupTIArray(chanel_TI.TiList);
    }
    
    public virtual void UnPackGroupChannelTiMask(Tchanel_TI chanel_TI)
    {
        chanel_TI.mask = new List<byte>();
        UnPackGroupMask(chanel_TI.mask);
    }
    
    public virtual void UnPackGroupChannelTI(TGroup_descriptor group)
    {
        // Each block is a TI array, 1 skipped byte and a mask, and the block is appended to the
        // group's list.
        var channel_ti = new Tchanel_TI();
        UnPackGroupChannelTiTI(channel_ti);
        _reader.ReadBytes(1);
        UnPackGroupChannelTiMask(channel_ti);
        group.chanel_TI.Add(channel_ti);
    }
    
    public virtual void UnPackGroupChannelsTI(TGroup_descriptor group)
    {
        // The list is replaced before exactly two blocks are read, so a group always ends up with
        // two TI channels.
        group.chanel_TI = new List<Tchanel_TI>();
        for (int i = 0; i < 2; i++)
        {
            UnPackGroupChannelTI(group);
        }
    }
    
    /// <summary>
    /// Unlike the Encs3mV2V10Serializer layout, no padding follows the first ushort, and the 2
    /// skipped bytes sit between mask101 and K.
    /// </summary>
    public override void UnPackGroup(TGroup_descriptor group)
    {
        UnPackGroupFirstUshort(group);
        UnPackGroupAdaptiveAlgoritms(group);
        UnPackGroupPeriodicAlgoritms(group);
        UnPackGroupChannelsTI(group);
        UnPackGroupTI(group);
        _reader.ReadBytes(1);
        UnPackGroupMaskBackground(group);
        UnPackGroupMask100(group);
        UnPackGroupMask101(group);
        _reader.ReadBytes(2);
        UnPackGroupK(group);
        UnPackGroupStringGroupDescriptor(group);
    }
    
    /// <summary>
    /// Same type 0x10 switch as the read side, so the first slot holds either the TS start address
    /// or the external DI.
    /// </summary>
    public override void PackDeviceParametersStartAndCountAddress(Theading_device heading_device)
    {
        if (heading_device.type_device != 0x10) // device GooseSubscriber has no TS
        {
            PackDeviceParametersTsStartAddress(heading_device);
        }
        else
        {
            PackDeviceGooseSubscriberExternalDI(heading_device);
        }
        PackDeviceParametersTsOprosaStartAddress(heading_device);
        PackDeviceParametersTiStartAddress(heading_device);
        PackDeviceParametersNumTs(heading_device);  
        PackDeviceParametersNumTsOprosa(heading_device);
        PackDeviceParametersNumTi(heading_device);
        PackDeviceParametersNumTu(heading_device);
    }
    
    public override void PackDevice(Theading_device heading_device)
    {
        PackDevicePort(heading_device);
        PackDeviceType(heading_device);
        _bytes.AddRangeMask(1);
        PackDeviceSpecificTuning(heading_device);
        PackDeviceNameDevice(heading_device);
        PackDeviceParametersStartAndCountAddress(heading_device);
        _bytes.AddRangeMask(2);
        PackDeviceSpecificIp(heading_device);
        PackDeviceSpecificPassword(heading_device);
        PackDeviceSelectedParameters(heading_device);
    }

    public virtual void PackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, ref uint enabledisable)
    {
        if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti))
        {
            // Adds bit 25 when the flag is nonzero. This equals an OR only because no other helper
            // sets that bit.
            enabledisable += 0x02000000;
        }
    }
    
    public virtual void PackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, ref uint enabledisable)
    {
        if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti))
        {
            // Adds bit 26 when the flag is nonzero, for example 0x04000000.
            enabledisable += 0x04000000;
        }
    }

    public override uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
    {
        uint enabledisable = 0;
        PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTsTi(head_chanel, ref enabledisable);
        PackChannelEnabledisableCutTimeFromTiiTi(head_chanel, ref enabledisable);
        return enabledisable;
    }

    public virtual void PackGroupChannelTI(TGroup_descriptor group)
    {
        // Entries 0 and 1 are indexed directly. A list with fewer than two throws
        // ArgumentOutOfRangeException, and entries past the second are not written.
        for (int i = 0; i < 2; i++)
        {
            PackGroupTIArray(group, group.chanel_TI[i].TiList);
            _bytes.AddRangeMask(1);
            PackGroupMask(group.chanel_TI[i].mask);
        }
    }

    public override void PackGroup(TGroup_descriptor group_descriptor)
    {
        PackGroupFirstUshort(group_descriptor);
        PackGroupAdaptiveAlgoritms(group_descriptor);
        PackGroupPeriodicAlgoritms(group_descriptor);
        PackGroupChannelTI(group_descriptor);
        PackGroupTI(group_descriptor);
        _bytes.AddRangeMask(1);
        PackGroupMask(group_descriptor.mask_background);
        PackGroupMask(group_descriptor.mask100);
        PackGroupMask(group_descriptor.mask101);
        _bytes.AddRangeMask(2);
        PackGroupK(group_descriptor);
        PackGroupStringGroupDescriptor(group_descriptor);
    }
}
