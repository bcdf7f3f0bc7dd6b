/*
 * Reads and writes version 0.3 binary settings by overriding the layout of the global flag word
 * and of each port's PTP block, while the V2 base handles the rest. Unpack methods pull values
 * from the shared _reader into _model, and Pack methods append the same values to a byte list.
 * Each pair must therefore keep the same field order and sizes for a saved map to load back
 * unchanged.
 */
namespace PeldeZa.Devices.Bkv.Model
{
    using System.Collections.Generic;
    using System.Text;
    using System;
    using PeldeZa.Encs.Common;
    using PeldeZa.Extensions;

    /// <summary>
    /// Класс для преобразования объекта модели внешних параметров BkvModel в карту байт
    /// </summary>
    public class BkvV3Serializer : BkvV2Serializer
    {
        /// <summary>
        /// Версия устройства
        /// </summary>
        protected override BkvVersion Version
        {
            // Reports V03 to the base serializer.
            get { return BkvVersion.V03; }
        }

        public override void UnPackGlobalEnableDisable()
        {
            // All global flags share one 32-bit word, with one flag per bit from bit 0 to bit 18,
            // and bits 19 to 31 are ignored. For example, 0x00000803 sets select_GPS_PTPslave to
            // 1, IP_ENABLE_DHCP1 to true and enable_PTP to 1.
            UInt32 bools = this._reader.ReadUInt32();

            // A new flags object replaces the previous one before it is filled.
            this._model.GlobalEnableDisable = new TGlobalEnableDisable();
            // Each flag is shifted down to bit 0 and masked, so the stored values are only 0 or 1,
            // or false or true, depending on the field's type.
            this._model.GlobalEnableDisable.select_GPS_PTPslave = Convert.ToByte(bools & 0x00000001);
            this._model.GlobalEnableDisable.IP_ENABLE_DHCP1 = Convert.ToBoolean((bools >> 1) & 0x00000001);
            this._model.GlobalEnableDisable.IP_ENABLE_NBNS1 = Convert.ToBoolean((bools >> 2) & 0x00000001);
            this._model.GlobalEnableDisable.IP_DEFAULT_NAME1 = Convert.ToBoolean((bools >> 3) & 0x00000001);
            this._model.GlobalEnableDisable.IP_ENABLE_DHCP2 = Convert.ToBoolean((bools >> 4) & 0x00000001);
            this._model.GlobalEnableDisable.IP_ENABLE_NBNS2 = Convert.ToBoolean((bools >> 5) & 0x00000001);
            this._model.GlobalEnableDisable.IP_DEFAULT_NAME2 = Convert.ToBoolean((bools >> 6) & 0x00000001);
            this._model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte((bools >> 7) & 0x00000001);
            this._model.GlobalEnableDisable.send_PPS_on485iriga_port = Convert.ToByte((bools >> 8) & 0x00000001);
            this._model.GlobalEnableDisable.select_IRIGb_on485iriga_port = Convert.ToByte((bools >> 9) & 0x00000001);
            this._model.GlobalEnableDisable.Synh_time_without_Satellite = Convert.ToByte((bools >> 10) & 0x00000001);
            this._model.GlobalEnableDisable.enable_PTP = Convert.ToByte((bools >> 11) & 0x00000001);
            this._model.GlobalEnableDisable.Enable_P2P_ptp = Convert.ToByte((bools >> 12) & 0x00000001);
            this._model.GlobalEnableDisable.synh_ft3_in_local_time = Convert.ToBoolean((bools >> 13) & 0x00000001);
            this._model.GlobalEnableDisable.two_step_PTP = Convert.ToByte((bools >> 14) & 0x00000001);
            this._model.GlobalEnableDisable.select_PTP_slave = Convert.ToByte((bools >> 15) & 0x00000001);
            this._model.GlobalEnableDisable.select_cpuPPS_change_second = Convert.ToByte((bools >> 16) & 0x00000001);
            this._model.GlobalEnableDisable.enable_screenSaver = Convert.ToByte((bools >> 17) & 0x00000001);
            this._model.GlobalEnableDisable.enable_SimulateGPS = Convert.ToByte((bools >> 18) & 0x00000001);
        }

        public override void UnPackPtpPort(TPTP_adj ptp)
        {
            // The block reads 12 bytes in a fixed order. The trailing numbers give each field's
            // position, and VID takes two bytes at positions 12 and 13.
            ptp.Domein = this._reader.ReadByte(); //8	
            ptp.Enable_Unicast_DelReq = this._reader.ReadByte(); //9
            ptp.Enable_VLAN = this._reader.ReadByte(); //10
            ptp.VLAN_CoS = this._reader.ReadByte(); //11
            ptp.VID = this._reader.ReadUInt16(); //12
            // The interval fields are signed, so a byte of 0xFD reads as -3.
            ptp.log2_Sync_interv = this._reader.ReadSByte(); //14
            ptp.Priority1 = this._reader.ReadByte(); //15
            ptp.Priority2 = this._reader.ReadByte(); //16
            ptp.log2_Annonce_interv = this._reader.ReadSByte(); //17
            ptp.logDelayReqInterval = this._reader.ReadSByte(); //18
            // Position 19 is read and discarded.
            this._reader.ReadBytes(1);	//19
        }

        public override void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            // Each flag is shifted into its own bit and added. Because no two terms share a bit,
            // the sum equals a bitwise OR as long as the byte flags hold 0 or 1. Only
            // select_GPS_PTPslave is masked to bit 0 here.
            UInt32 bools = 0;
            bools += Convert.ToByte(this._model.GlobalEnableDisable.select_GPS_PTPslave & 0x00000001);
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_ENABLE_DHCP1)) << 1;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_ENABLE_NBNS1)) << 2;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_DEFAULT_NAME1)) << 3;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_ENABLE_DHCP2)) << 4;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_ENABLE_NBNS2)) << 5;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.IP_DEFAULT_NAME2)) << 6;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.ENABLE_PRP)) << 7;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.send_PPS_on485iriga_port)) << 8;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.select_IRIGb_on485iriga_port)) << 9;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.Synh_time_without_Satellite)) << 10;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.enable_PTP)) << 11;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.Enable_P2P_ptp)) << 12;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.synh_ft3_in_local_time)) << 13;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.two_step_PTP)) << 14;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.select_PTP_slave)) << 15;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.select_cpuPPS_change_second)) << 16;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.enable_screenSaver)) << 17;
            bools += Convert.ToUInt32(Convert.ToByte(this._model.GlobalEnableDisable.enable_SimulateGPS)) << 18;
            // BitConverter writes the four bytes in the machine's byte order. With IP_ENABLE_DHCP1
            // true and enable_PTP 1, the word is 0x802.
            bytes.AddRange(BitConverter.GetBytes(bools));        
        }

        public override void PackPtpPort(ref List<byte> bytes, TPTP_adj ptp)
        {
            // Writes the same 12 positions that UnPackPtpPort reads, in the same order.
            bytes.Add(ptp.Domein); //8	
            bytes.Add(ptp.Enable_Unicast_DelReq); //9
            bytes.Add(ptp.Enable_VLAN); //10
            bytes.Add(ptp.VLAN_CoS); //11
            bytes.AddRange(BitConverter.GetBytes(ptp.VID)); //12
            // Casting a signed interval to byte keeps its bit pattern: -3 is written as 0xFD and
            // reads back as -3.
            bytes.Add((Byte)ptp.log2_Sync_interv); //14
            bytes.Add(ptp.Priority1); //15
            bytes.Add(ptp.Priority2); //16
            bytes.Add((Byte)ptp.log2_Annonce_interv); //17
            bytes.Add((Byte)ptp.logDelayReqInterval); //18
            // Fills position 19, which UnPackPtpPort skips.
            bytes.AddRangeMask(1, 0xFF); //19
        }        
    }
}
