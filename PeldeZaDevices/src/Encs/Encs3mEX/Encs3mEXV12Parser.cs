/*
 * Copies group thresholds between the device model and the view model for this parser version, and
 * otherwise reuses the inherited group-field converters. Each group is converted by one ordered
 * call per field, in both directions. Threshold values cross the boundary as raw byte arrays made
 * by BitConverter, so their byte order is the host machine's.
 */
using System;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mEX
{
    /// <summary>
    /// Пороги выводятся для групп которые уже имеют минимальный и максимальный порог.
    /// </summary>
    public class Encs3mEXV12Parser : Encs3mEXV11Parser
    {
        /// <summary>
        /// Turns each bound into the byte array BitConverter.GetBytes makes for the bound field's
        /// type, in the host machine's byte order.
        /// </summary>
        public virtual void ModelToVModelGroupThresholds(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group.UpperThresholdBytes = BitConverter.GetBytes(group_descriptor.gr_upper_bound);
            group.LowerThresholdBytes = BitConverter.GetBytes(group_descriptor.gr_lower_bound);
        }
        /// <summary>
        /// Runs the field converters in a fixed order, with the threshold step placed after the
        /// float-conversion and merge-algorithm flags and before kadr types and algorithms.
        /// </summary>
        public override void ModelToVModelGroup(Group group, Model.TGroup_descriptor group_descriptor)
        {
            ModelToVModelGroupName(group, group_descriptor);
            ModelToVModelGroupType(group, group_descriptor);
            ModelToVModelGroupTitType(group, group_descriptor);
            ModelToVModelGroupSign(group, group_descriptor);
            ModelToVModelGroupCoefTransformation(group, group_descriptor);

            ModelToVModelGroupConvertToFloat(group, group_descriptor);
            ModelToVModelGroupNotMergeAlgoritm(group, group_descriptor);
            ModelToVModelGroupThresholds(group, group_descriptor);

            ModelToVModelGroupKadrTypes(group, group_descriptor);
            ModelToVModelGroupAlgoritms(group, group_descriptor);
        }

        /// <summary>
        /// Reads each bound as a UInt32 from offset 0, so each byte array must hold at least four
        /// bytes; BitConverter throws on a null or shorter array.
        /// </summary>
        public virtual void VModelToModelGroupThresholds(Group group, Model.TGroup_descriptor group_descriptor)
        {
            group_descriptor.gr_upper_bound = BitConverter.ToUInt32(group.UpperThresholdBytes, 0);
            group_descriptor.gr_lower_bound = BitConverter.ToUInt32(group.LowerThresholdBytes, 0);
        }
        /// <summary>
        /// Writes the view-model group back in fixed order; the threshold step runs between the
        /// double-position TS step and kadr types.
        /// </summary>
        public override void VModelToModelGroup(Group group, Model.TGroup_descriptor group_descriptor)
        {
            VModelToModelGroupName(group, group_descriptor);
            VModelToModelGroupType(group, group_descriptor);
            VModelToModelGroupSign(group, group_descriptor);
            VModelToModelGroupCoefTransformation(group, group_descriptor);
            VModelToModelGroupConvertToFloat(group, group_descriptor);
            VModelToModelGroupNotMergeAlgoritm(group, group_descriptor);
            VModelToModelGroupDoublePosTs(group, group_descriptor);
            VModelToModelGroupThresholds(group, group_descriptor);
            VModelToModelGroupKadrTypes(group, group_descriptor);
            VModelToModelGroupAlgoritms(group, group_descriptor);
        }
    }
}
