/*
 * Extends the V11 group record with two trailing 32-bit bounds and sets the heap position for V12
 * images. UnPackGroup and PackGroup walk the same field sequence, so each read step has a write
 * step at the same position. Reordering or resizing one side without the other shifts every later
 * field in the image.
 */
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public class Encs3mEXV12Serializer : Encs3mEXV11Serializer
    {
        protected override Encs3mEXVersion Version => Encs3mEXVersion.V12;
        /// <summary>
        /// Byte position of the heap in a V12 image, 169268 decimal.
        /// </summary>
        protected override int HeapOffset => 0x29534;        

        public virtual void UnPackGroupUpperBound(TGroup_descriptor group) 
            => group.gr_upper_bound = _reader.ReadUInt32(); 

        public virtual void UnPackGroupLowerBound(TGroup_descriptor group) 
            => group.gr_lower_bound = _reader.ReadUInt32();

        public override void UnPackGroup(TGroup_descriptor group)
        {
            UnPackGroupFirstUshort(group);
            // Two padding bytes follow the first ushort. They are skipped, and PackGroup writes
            // zeros there, so their read content is not kept.
            _reader.ReadBytes(2);
            UnPackGroupAdaptiveAlgoritms(group);
            UnPackGroupPeriodicAlgoritms(group);
            UnPackGroupChannelsTI(group);
            UnPackGroupTI(group);            
            // One padding byte after the TI block, matched by the zero byte PackGroup writes.
            _reader.ReadBytes(1);
            UnPackGroupMaskBackground(group);
            UnPackGroupMask100(group);
            UnPackGroupMask101(group);
            UnPackGroupK(group);
            UnPackGroupStringGroupDescriptor(group);
            // The bounds are the last two fields, four bytes each, read upper first and then
            // lower.
            UnPackGroupUpperBound(group);
            UnPackGroupLowerBound(group);
        }

        public virtual void PackGroupUpperBound(TGroup_descriptor group_descriptor) 
            => _bytes.AddRange(BitConverter.GetBytes(group_descriptor.gr_upper_bound));

        public virtual void PackGroupLowerBound(TGroup_descriptor group_descriptor)
            => _bytes.AddRange(BitConverter.GetBytes(group_descriptor.gr_lower_bound));

        public override void PackGroup(TGroup_descriptor group_descriptor)
        {
            PackGroupFirstUshort(group_descriptor);
            _bytes.AddRangeMask<byte>(2, 0); 
            PackGroupAdaptiveAlgoritms(group_descriptor); 
            PackGroupPeriodicAlgoritms(group_descriptor);
            PackGroupChannelTI(group_descriptor);
            PackGroupTI(group_descriptor);
            _bytes.AddRangeMask<byte>(1, 0);                
            PackGroupMask(group_descriptor.mask_background);
            PackGroupMask(group_descriptor.mask100); 
            PackGroupMask(group_descriptor.mask101);
            PackGroupK(group_descriptor);
            PackGroupStringGroupDescriptor(group_descriptor);
            PackGroupUpperBound(group_descriptor);
            PackGroupLowerBound(group_descriptor);
        }
    }
}
