/*
 * Converts device, channel and group settings between the stored model records (Theading_device,
 * Thead_chanel, TGroup_descriptor) and their view-model objects, in both directions, on top of the
 * V9 parser. The ModelToVModel methods read model fields into view-model properties on load, and
 * the VModelToModel methods write them back on save, mostly as mirror images. The Main and Group
 * methods run per-field steps in a fixed order, and the steps added here are virtual so a later
 * parser can replace one of them. The GOOSE subscriber mapping rebuilds a MAC from a stored
 * address word and splits a packed VLAN word into id and priority. An integrated-sum group is
 * stored as a type plus a float flag.
 */
using PeldeZa.Devices.Encs.Encs3mV2.Model;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;
using System;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class Encs3mV2V10Parser : Encs3mV2V9Parser
    {
        //----------------------------------------------------------------------------------------
        public override void ModelToVModelDeviceGooseSubscriber(GooseDevice device, Theading_device heading_device)
        {
            // With no GOOSE subscriber block in the model, the method returns at once and every
            // property of the view-model device keeps its current value.
            if (heading_device.GooseSubscriber == null)
                return;
            device.Ied = heading_device.GooseSubscriber.Ied;
            device.Ld = heading_device.GooseSubscriber.LogicalDevice;
            device.GoCBName = heading_device.GooseSubscriber.Name;
            device.DataSet = heading_device.GooseSubscriber.DataSet;
            device.GoID = heading_device.GooseSubscriber.GooseId;
            device.ConfRev = heading_device.GooseSubscriber.ConfRev;
            // The destination MAC is built from this fixed four-byte prefix followed by the bytes
            // BitConverter gives for the stored Addr, in machine byte order. For a 16-bit Addr of
            // 0x0201 on a little-endian machine the bytes are 01 0C CD 01 01 02. The save path
            // reads bytes 4 and 5 back with ToUInt16, so the prefix itself is never stored.
            byte[] mac_prefix = { 0x01, 0x0C, 0xCD, 0x01 };
            device.DstAddressAddr.MACstring =
                new MAC_adr(mac_prefix.Concat(
                    System.BitConverter.GetBytes(heading_device.GooseSubscriber.DstAddress.Addr)).ToArray()).MACstring;
            // The VLAN word holds the VLAN id in bits 0-11 and the priority in bits 13-15, and bit
            // 12 is not read. Example: 0xA064 gives id 0x064 (100) and priority (0xA064 >> 13) & 7
            // = 5.
            device.DstAddressVLAN = (ushort)(heading_device.GooseSubscriber.DstAddress.VLAN & 0xFFF);
            device.DstAddressPriority = (byte)((heading_device.GooseSubscriber.DstAddress.VLAN >> 13) & 7);
            device.DstAddressAPPID = heading_device.GooseSubscriber.DstAddress.APPID;
            // The stored flags are bytes, and Convert.ToBoolean turns any nonzero value into true
            // and 0 into false. The same holds for the flags that follow.
            device.IgnoreVlan = Convert.ToBoolean(heading_device.GooseSubscriber.ignorVLAN);
            device.UseSrcAddr = Convert.ToBoolean(heading_device.GooseSubscriber.useSrcAddr);
            device.SrcAddr.MACstring = heading_device.GooseSubscriber.SrcAddr.MACstring;
            device.EnableTestMode = Convert.ToBoolean(heading_device.GooseSubscriber.enableTestMode);
            device.CheckTime = Convert.ToBoolean(heading_device.GooseSubscriber.checkTime);
            device.CheckTest = Convert.ToBoolean(heading_device.GooseSubscriber.checkTest);
        }
        //----------------------------------------------------------------------------------------
        public virtual void ModelToVModelChannelArchiveTi(Channel Channel, Thead_chanel head_chanel)
        {
            // Any nonzero archive_TI_chanel byte reads as true, and the save path writes it back
            // as 1.
            Channel.ArchiveTi = Convert.ToBoolean(head_chanel.enable.archive_TI_chanel);
        }

        //----------------------------------------------------------------------------------------
        public override void ModelToVModelChannelMain(Channel Channel, Thead_chanel head_chanel)
        {
            // The base per-field steps run first in this order, and the three steps below run
            // after them.
            ModelToVModelChannelEthernet(Channel, head_chanel);
            ModelToVModelChannelIec101(Channel, head_chanel);
            ModelToVModelChannelAllow(Channel, head_chanel);
            ModelToVModelChannelInterface(Channel, head_chanel);
            ModelToVModelChannelProtocol(Channel, head_chanel);
            ModelToVModelChannelAlgoritms(Channel, head_chanel);
            ModelToVModelChannelAddressing(Channel, head_chanel);
            ModelToVModelChannelFar(Channel, head_chanel);
            ModelToVModelChannelModbus(Channel, head_chanel);
            ModelToVModelChannelCutTime(Channel, head_chanel);
            ModelToVModelChannelSelectAdrOutTable(Channel, head_chanel);

            ModelToVModelChannelArchiveTi(Channel, head_chanel);
            ModelToVModelChannelGroupAlgoritm(Channel, head_chanel);
            ModelToVModelChannelGroupKadrType(Channel, head_chanel);
        }
        //----------------------------------------------------------------------------------------
        public virtual void ModelToVModelGroupTitType(Group group, TGroup_descriptor group_descriptor)
        {
            // Only a group whose type enum index is 3 gets a TitType here, and any other group
            // keeps its current TitType. On save, VModelToModelGroupType turns index 3 with
            // TitType 1 or 2 into an IntegrSumm type plus the float_ flag.
            if (group.GroupType.EnumIndex == 3)
            {
                group.TitType = Encs3mV2Features.GetGroupTitType(_viewModel, group_descriptor);
            }
        }
        //------------------------------------------------------------------------
        public override void ModelToVModelGroupAlgoritmAdaptiveDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            // IsFloat picks the float field (_f) or the integer field (_l). The integer value goes
            // through Convert.ToUInt32, which throws OverflowException for a value outside the
            // uint range. UpperBound and LowerBound below follow the same split.
            if (group.IsFloat)
                adaptiveAlgoritm.DeltaAbsolut = adaptive_algoritm.delta_absolut_f;
            else
                adaptiveAlgoritm.DeltaAbsolut = System.Convert.ToUInt32(adaptive_algoritm.delta_absolut_l);
        }
        //------------------------------------------------------------------------
        public override void ModelToVModelGroupAlgoritmAdaptiveDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            // A float relative delta is reduced with % 65535 before Convert.ToUInt16, which rounds
            // to the nearest integer. An integer delta keeps only its low 16 bits through & 65535.
            // Example: 70000 becomes 4465 in the float branch and 4464 in the integer branch.
            if (group.IsFloat)
                adaptiveAlgoritm.DeltaRelative = System.Convert.ToUInt16(adaptive_algoritm.delta_relative_f % 65535);
            else
                adaptiveAlgoritm.DeltaRelative = System.Convert.ToUInt16(adaptive_algoritm.delta_relative_l & 65535);
        }
        //------------------------------------------------------------------------
        public override void ModelToVModelGroupAlgoritmAdaptiveUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
                adaptiveAlgoritm.UpperBound = adaptive_algoritm.upper_bound_f;
            else
                adaptiveAlgoritm.UpperBound = System.Convert.ToUInt32(adaptive_algoritm.upper_bound_l);
        }
        //------------------------------------------------------------------------
        public override void ModelToVModelGroupAlgoritmAdaptiveLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveAlgoritm, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
                adaptiveAlgoritm.LowerBound = adaptive_algoritm.lower_bound_f;
            else
                adaptiveAlgoritm.LowerBound = System.Convert.ToUInt32(adaptive_algoritm.lower_bound_l);
        }
        //------------------------------------------------------------------------
        public override void ModelToVModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            // ModelToVModelGroupTitType reads group.GroupType, so it has to run after
            // ModelToVModelGroupType has set that property.
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupTitType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);
            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
        }
        //----------------------------------------------------------------------------------------
        public override void VModelToModelDeviceGooseSubscriber(Theading_device heading_device, GooseDevice Device)
        {
            // A new subscriber object replaces any existing one, so the stored block holds only
            // the fields assigned below.
            heading_device.GooseSubscriber = new TGooseSubscriber();
            heading_device.GooseSubscriber.Ied = Device.Ied;
            heading_device.GooseSubscriber.LogicalDevice = Device.Ld;
            heading_device.GooseSubscriber.Name = Device.GoCBName;
            heading_device.GooseSubscriber.DataSet = Device.DataSet;
            heading_device.GooseSubscriber.GooseId = Device.GoID;
            heading_device.GooseSubscriber.ConfRev = Device.ConfRev;
            heading_device.GooseSubscriber.DstAddress = new TDstAddress();
            // Only bytes 4 and 5 of the MAC are kept, read with BitConverter.ToUInt16 in machine
            // byte order, which mirrors the load path. ToUInt16 throws if the MAC has fewer than
            // six bytes.
            heading_device.GooseSubscriber.DstAddress.Addr = System.BitConverter.ToUInt16(Device.DstAddressAddr.MAC.ToArray(), 4);
            // The VLAN id is packed into bits 0-11 and the priority into bits 13-15, the same
            // layout the load path reads back.
            heading_device.GooseSubscriber.DstAddress.VLAN = (ushort)((Device.DstAddressVLAN & 0xFFF) | ((Device.DstAddressPriority & 7) << 13));
            heading_device.GooseSubscriber.DstAddress.APPID = Device.DstAddressAPPID;
            // Each boolean is stored as the byte 1 or 0, and the load path reads it back with
            // Convert.ToBoolean.
            heading_device.GooseSubscriber.ignorVLAN = Convert.ToByte(Device.IgnoreVlan);
            heading_device.GooseSubscriber.useSrcAddr = Convert.ToByte(Device.UseSrcAddr);
            // SrcAddr gets a fresh MAC_adr and then takes only the string form of the view-model
            // address.
            heading_device.GooseSubscriber.SrcAddr = new MAC_adr();
            heading_device.GooseSubscriber.SrcAddr.MACstring = Device.SrcAddr.MACstring;
            heading_device.GooseSubscriber.enableTestMode = Convert.ToByte(Device.EnableTestMode);
            heading_device.GooseSubscriber.checkTime = Convert.ToByte(Device.CheckTime);
            heading_device.GooseSubscriber.checkTest = Convert.ToByte(Device.CheckTest);
        }
        //----------------------------------------------------------------------------------------
        public virtual void VModelToModelChannelArchiveTi(Thead_chanel head_chanel, Channel Channel) 
        {
            // True is saved as 1 and false as 0.
            head_chanel.enable.archive_TI_chanel = Convert.ToByte(Channel.ArchiveTi);
        }
        //----------------------------------------------------------------------------------------
        public override void VModelToModelChannelMain(Thead_chanel head_chanel, Channel Channel )
        {
            // The save steps follow the same order as the load steps, with ArchiveTi last.
            VModelToModelChannelEthernet(head_chanel, Channel);
            VModelToModelChannelIec101(head_chanel, Channel);
            VModelToModelChannelAllow(head_chanel, Channel);
            VModelToModelChannelInterface(head_chanel, Channel);
            VModelToModelChannelProtocol(head_chanel, Channel);
            VModelToModelChannelAlgoritms(head_chanel, Channel);
            VModelToModelChannelAddressing(head_chanel, Channel);
            VModelToModelChannelFar(head_chanel, Channel);
            VModelToModelChannelModbus(head_chanel, Channel);
            VModelToModelChannelCutTime(head_chanel, Channel);
            VModelToModelChannelSelectAdrOutTable(head_chanel, Channel);
            VModelToModelChannelArchiveTi(head_chanel, Channel);
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroupType(Group group, TGroup_descriptor group_descriptor)
        {
            // The type index comes straight from the GroupType enum, and float_ is cleared so that
            // only the type-3 branch below can set it to 1.
            group_descriptor.type = Encs3mV2Features.GetGroupTypeIndex((GroupTypeEnum)(group.GroupType.EnumIndex));
            group_descriptor.float_ = 0;
            // For type index 3, TitType 1 is saved as IntegrSumm with float_ 0 and TitType 2 as
            // IntegrSumm with float_ 1. Any other TitType keeps the type mapped above with float_
            // 0.
            if (group.GroupType.EnumIndex == 3)
            {
                if(group.TitType.EnumIndex == 1)
                {
                    group_descriptor.type = Encs3mV2Features.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm);
                    group_descriptor.float_ = 0;
                }
                else if (group.TitType.EnumIndex == 2)
                {
                    group_descriptor.type = Encs3mV2Features.GetGroupTypeIndex(GroupTypeEnum.IntegrSumm);
                    group_descriptor.float_ = 1;
                }
            }
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroupAdaptiveAlgoritmDeltaAbsolut(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // Only one field of the pair is written: the float value for a float group, or the
            // Uint form of the value otherwise. The other field keeps whatever it held before.
            // UpperBound and LowerBound below work the same way.
            if (group.IsFloat)
                adaptive_algoritm.delta_absolut_f = adaptiveSettings.DeltaAbsolut;
            else
                adaptive_algoritm.delta_absolut_l = adaptiveSettings.DeltaAbsolutUint;
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroupAdaptiveAlgoritmDeltaRelative(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            // DeltaRelative has no separate Uint form, so the same value goes into either field.
            if (group.IsFloat)
                adaptive_algoritm.delta_relative_f = adaptiveSettings.DeltaRelative;
            else
                adaptive_algoritm.delta_relative_l = adaptiveSettings.DeltaRelative;
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroupAdaptiveAlgoritmUpperBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
                adaptive_algoritm.upper_bound_f = adaptiveSettings.UpperBound;
            else
                adaptive_algoritm.upper_bound_l = adaptiveSettings.UpperBoundUint;
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroupAdaptiveAlgoritmLowerBound(Group group, GroupAlgoritmAdaptiveSettings adaptiveSettings, Tadaptive_algoritm adaptive_algoritm)
        {
            if (group.IsFloat)
                adaptive_algoritm.lower_bound_f = adaptiveSettings.LowerBound;
            else
                adaptive_algoritm.lower_bound_l = adaptiveSettings.LowerBoundUint;
        }
        //------------------------------------------------------------------------
        public override void VModelToModelGroup(Group group, TGroup_descriptor group_descriptor)
        {
            // The save order matches the load order, except that no TitType step runs, because
            // VModelToModelGroupType folds TitType into the type and float_ fields.
            VModelToModelGroupName(group, group_descriptor);
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            // DoublePosTs is read back on load as part of the group type (GetGroupType). Saving has
            // no subtype step of its own, because VModelToModelGroupType already covers the subtype.
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            // The kadr-type and algorithm steps run last, in the same order as on load.
            VModelToModelGroupKadrTypes(group, group_descriptor);
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }


    }
}
