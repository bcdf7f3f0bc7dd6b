/*
 * Extends the version 20 serializer with the version 21 layout of the IEC 61850 standard block and
 * of the internal device position words. Each position word keeps a 7-bit input address in bits 0
 * to 6 and an invert flag in bit 15. Each Pack method writes exactly the word its UnPack
 * counterpart reads, so both sides stay aligned in the shared stream. The third internal block
 * places a ground position word between its Tu part and a two-byte reserve.
 */
using PeldeZa.Devices.Encm.Encm3V5.Model;
namespace PeldeZa.Devices.Encm.Encm3V5
{
    using System.Collections.Generic;

    using PeldeZa.Extensions;

    using Model;

    public class Encm3V5v21Serializer : Encm3V5v20Serializer
    {
        protected override Encm3V5Version Version
        {
            get
            {
                return Encm3V5Version.V21;
            }
        }



        /// <summary>
        /// The block is four bytes long: edition, corporate-profile byte and two reserve bytes. A
        /// new settings object replaces any existing one.
        /// </summary>
        public override void UnPackIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_reader.ReadByte();
            _model.Iec61850.Standart.IsCorporateProfile = _reader.ReadByte();
            _reader.ReadBytes(2); //резерв
        }

        public override void UnPackDeviceInternalPd_Res1_PosOff(TInternalPdDevice internalPdDevice)
        {
            // Bits 7 to 14 are discarded. Word 0x8005 gives address 5 with the invert flag set.
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.adr_internal_TC_Off = (ushort)(positionWord & 0x007F);
            internalPdDevice.invert_TCdevice_Off = (ushort)(positionWord >> 15 & 0x0001);
        }

        public override void UnPackDeviceInternalPd_Res1_PosOn(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.adr_internal_TC_On = (ushort)(positionWord & 0x007F);
            internalPdDevice.invert_TCdevice_On = (ushort)(positionWord >> 15 & 0x0001);
        }


        public virtual void UnPackDeviceInternalPd_Res3_PosGnd(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.adr_internal_TC_Gnd = (ushort)(positionWord & 0x007F);
            internalPdDevice.invert_TCdevice_Gnd = (ushort)(positionWord >> 15 & 0x0001);
        }

        /// <summary>
        /// The device object is created on demand before the Tu part is read into it.
        /// </summary>
        public override void UnPackDeviceInternalPd_Res3(Theading_device heading_device)
        {
            if (heading_device.InternalPdDevice == null) { heading_device.InternalPdDevice = new TInternalPdDevice(); }
            UnPackDeviceInternalPd_Res3_Tu(heading_device.InternalPdDevice);
            UnPackDeviceInternalPd_Res3_PosGnd(heading_device.InternalPdDevice);
            _reader.ReadUInt16(); // резерв
        }

        /// <summary>
        /// The block position uses invert_TCdevice, the invert field without a suffix.
        /// </summary>
        public override void UnPackDeviceInternalPd_Res4_PosBlk(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = _reader.ReadUInt16();
            internalPdDevice.adr_internal_TC_Blk = (ushort)(positionWord & 0x007F);
            internalPdDevice.invert_TCdevice = (ushort)(positionWord >> 15 & 0x0001);
        }

        public override void PackIec61850Standart()
        {
            // When Standart is null, both conditional accesses yield null and Convert.ToByte turns
            // null into 0, so the block is written as four zero bytes.
            _bytes.Add(System.Convert.ToByte(_model.Iec61850.Standart?.Edition));
            _bytes.Add(System.Convert.ToByte(_model.Iec61850.Standart?.IsCorporateProfile));
            _bytes.AddRangeMask(2, 0);
        }

        public override void PackDeviceInternalPd_Res1_PosOff(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            // Addresses above 127 lose their upper bits, so 130 is written as 2.
            positionWord += (ushort)(internalPdDevice.adr_internal_TC_Off & 0x007F);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice_Off & 0x0001) << 15);
            _bytes.AddRange(System.BitConverter.GetBytes(positionWord));
        }

        public override void PackDeviceInternalPd_Res1_PosOn(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)(internalPdDevice.adr_internal_TC_On & 0x007F);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice_On & 0x0001) << 15);
            _bytes.AddRange(System.BitConverter.GetBytes(positionWord));
        }

        public virtual void PackDeviceInternalPd_Res3_Gnd(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)(internalPdDevice.adr_internal_TC_Gnd & 0x007F);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice_Gnd & 0x0001) << 15);
            _bytes.AddRange(System.BitConverter.GetBytes(positionWord));
        }

        /// <summary>
        /// Unlike the unpack side, this creates no InternalPdDevice, so heading_device must already
        /// hold one before the Tu part, the ground word and the reserve are written.
        /// </summary>
        public override void PackDeviceInternalPd_Res3(Theading_device heading_device)
        {
            PackDeviceInternalPd_Res3_Tu(heading_device.InternalPdDevice);
            PackDeviceInternalPd_Res3_Gnd(heading_device.InternalPdDevice);
            _bytes.AddRangeMask(2, 0);
        }

        public override void PackDeviceInternalPd_Res4_Blk(TInternalPdDevice internalPdDevice)
        {
            ushort positionWord = 0;
            positionWord += (ushort)(internalPdDevice.adr_internal_TC_Blk & 0x007F);
            positionWord += (ushort)((internalPdDevice.invert_TCdevice & 0x0001) << 15);
            _bytes.AddRange(System.BitConverter.GetBytes(positionWord));
        }
    }
}
