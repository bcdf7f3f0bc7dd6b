/*
 * Converts the V03 layout of the device settings between the shared _model and a byte stream. It
 * overrides only the sections whose layout changes at this version and inherits the rest from
 * BkvV02Serializer. Each UnPack method reads fields from _reader in exactly the order its Pack
 * twin appends them to the byte list, so a section written by Pack reads back field for field. The
 * flag word packs many settings into one 32-bit integer by bit position, and a PTP port entry is a
 * fixed 12-byte record. Both methods of a pair must change together, since any size or order
 * mismatch shifts every later section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV03Serializer : BkvV02Serializer
    {
        /// <summary>
        /// Identifies this layout as V03; BkvV04Serializer replaces it with its own value.
        /// </summary>
        protected override BkvVersion Version => BkvVersion.V03;

        /// <summary>
        /// Reads 14 bytes: three 32-bit values (12 bytes) followed by two single bytes, the same
        /// layout PackCpuSettings appends.
        /// </summary>
        public override void UnPackCpuSettings()
        {
            //;+ 0x4.3.1.0x280 - shift IRIGa from first gps PPS
            _model.shift_IRIGa_from_gps_PPS = _reader.ReadInt32 ();
            //;+ 0x4.3.2..0x428 added settings
            _model.shift_CPU_PPS_from_gps_PPS = _reader.ReadInt32 ();
            //;+ 0x4.3.3..0x42C added settings
            _model.length_of_CPU_GPS = _reader.ReadInt32 ();
            //;+ 0x4.3.4.0x530 added settings
            _model.CPU_PPS_inverse = _reader.ReadByte ();
            //BYTE    TAI_UTC_offset; TAI_UTC_offset  = 37 ; // TAI - UTC
            _model.TAI_UTC_offset = _reader.ReadByte ();
        }

        /// <summary>
        /// Decodes the 32-bit flag word. Bits 0 to 18 map to the settings listed below and bits 24
        /// to 28 to the satellite constellations, while bits 19 to 23 and 29 to 31 are read but not
        /// kept. Each field takes one bit by shift-and-mask, stored as bool or byte to match the
        /// model's property type. For example, a raw value of 0x01000801 gives select_GPS_PTPslave
        /// 1, enable_PTP 1 and GPS_constellation 1, with all other flags 0.
        /// </summary>
        public override void UnPackGlobalEnableDisable()
        {
            //;+ 0x4.2.1.0x500 - GlobalEnableDisable 32bit
            //
            //        select_GPS_PTPslave
            //        IP_ENABLE_DHCP1
            //        IP_ENABLE_NBNS1
            //        IP_DEFAULT_NAME1
            //        IP_ENABLE_DHCP2
            //        IP_ENABLE_NBNS2
            //        IP_DEFAULT_NAME2
            //        ENABLE_PRP
            //        send_PPS_on485iriga_port
            //        select_IRIGb_on485iriga_port
            //        Synh_time_without_Satellite
            //        enable_PTP
            //        Enable_P2P_ptp
            //        synh_ft3_in_local_time
            //        two_step_PTP
            //        select_PTP_slave
            //        select_cpuPPS_change_second
            //        enable_screenSaver
            //        enable_SimulateGPS
            int value = _reader.ReadInt32();
            // A fresh object is built on every call, so no flag from an earlier read survives, and
            // properties not assigned below keep their defaults.
            _model.GlobalEnableDisable = new TGlobalEnableDisable();

            _model.GlobalEnableDisable.select_GPS_PTPslave =
                Convert.ToByte((value >> 0) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 =
                Convert.ToBoolean((value >> 1) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 =
                Convert.ToBoolean((value >> 2) & 0x01);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 =
                Convert.ToBoolean((value >> 3) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 =
                Convert.ToBoolean((value >> 4) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 =
                Convert.ToBoolean((value >> 5) & 0x01);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 =
                Convert.ToBoolean((value >> 6) & 0x01);
            _model.GlobalEnableDisable.ENABLE_PRP =
                Convert.ToByte((value >> 7) & 0x01);
            _model.GlobalEnableDisable.send_PPS_on485iriga_port =
                Convert.ToByte((value >> 8) & 0x01);
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port =
                Convert.ToByte((value >> 9) & 0x01);
            _model.GlobalEnableDisable.Synh_time_without_Satellite =
                Convert.ToByte((value >> 10) & 0x01);
            _model.GlobalEnableDisable.enable_PTP =
                Convert.ToByte((value >> 11) & 0x01);
            _model.GlobalEnableDisable.Enable_P2P_ptp =
                Convert.ToByte((value >> 12) & 0x01);
            _model.GlobalEnableDisable.synh_ft3_in_local_time =
                Convert.ToBoolean((value >> 13) & 0x01);
            _model.GlobalEnableDisable.two_step_PTP =
                Convert.ToByte((value >> 14) & 0x01);
            _model.GlobalEnableDisable.select_PTP_slave =
                Convert.ToByte((value >> 15) & 0x01);
            _model.GlobalEnableDisable.select_cpuPPS_change_second =
                Convert.ToByte((value >> 16) & 0x01);
            _model.GlobalEnableDisable.enable_screenSaver =
                Convert.ToByte((value >> 17) & 0x01);
            _model.GlobalEnableDisable.enable_SimulateGPS =
                Convert.ToByte((value >> 18) & 0x01);
            // Constellation selections start at bit 24; the bits between 18 and 24 are skipped
            // here.
            _model.GlobalEnableDisable.GPS_constellation =
                 Convert.ToByte((value >> 24) & 0x01);
            _model.GlobalEnableDisable.GLONASS_constellation =
                 Convert.ToByte((value >> 25) & 0x01);
            _model.GlobalEnableDisable.Beidou_constellation =
                 Convert.ToByte((value >> 26) & 0x01);
            _model.GlobalEnableDisable.Galileo_constellation =
                 Convert.ToByte((value >> 27) & 0x01);
            _model.GlobalEnableDisable.QZSS_constellation =
                 Convert.ToByte((value >> 28) & 0x01);
        }

        /// <summary>
        /// Reads one 12-byte PTP port record: four single bytes, the 16-bit VLAN ID, the signed
        /// sync interval, two priorities, the signed announce and delay-request intervals, then one
        /// trailing byte that is read and discarded. This order, not the property order in
        /// TPTP_adj, defines the wire layout.
        /// </summary>
        public override void UnPackPtpPort(TPTP_adj ptp)
        {
            ptp.Domein = _reader.ReadByte();
            ptp.Enable_Unicast_DelReq = _reader.ReadByte();
            ptp.Enable_VLAN = _reader.ReadByte();
            ptp.VLAN_CoS = _reader.ReadByte();
            ptp.VID = _reader.ReadUInt16();
            // The log2 intervals are signed, so a stored 0xFD reads back as -3.
            ptp.log2_Sync_interv = _reader.ReadSByte();
            ptp.Priority1 = _reader.ReadByte();
            ptp.Priority2 = _reader.ReadByte();
            ptp.log2_Annonce_interv = _reader.ReadSByte();
            ptp.logDelayReqInterval = _reader.ReadSByte();
            // Consumes the padding byte so the next record starts at the right offset; PackPtpPort
            // writes it back.
            _= _reader.ReadBytes(1);
        }

        /// <summary>
        /// Appends the same 14 bytes UnPackCpuSettings reads, in the same order: each int as 4
        /// bytes from BitConverter.GetBytes and each byte directly.
        /// </summary>
        public override void PackCpuSettings(ref List<byte> bytes)
        {
            //;+ 0x4.3.1.0x280 - shift IRIGa from first gps PPS
            bytes.AddRange (BitConverter.GetBytes (_model.shift_IRIGa_from_gps_PPS));
            //;+ 0x4.3.2..0x428 added settings
            bytes.AddRange (BitConverter.GetBytes (_model.shift_CPU_PPS_from_gps_PPS));
            //;+ 0x4.3.3..0x42C added settings
            bytes.AddRange (BitConverter.GetBytes (_model.length_of_CPU_GPS));
            //;+ 0x4.3.4.0x530 added settings
            bytes.Add (_model.CPU_PPS_inverse);
            //BYTE    TAI_UTC_offset; TAI_UTC_offset  = 37 ; // TAI - UTC
            bytes.Add (_model.TAI_UTC_offset);
        }

        /// <summary>
        /// Rebuilds the flag word by adding each flag shifted to its bit. Because every position is
        /// distinct, the sum equals a bitwise OR as long as each flag holds 0 or 1. No flag is
        /// assigned to bits 19 to 23 or 29 to 31. For example, enable_PTP = 1 and GPS_constellation
        /// = 1 with everything else off gives 0x800 + 0x1000000 = 0x01000800.
        /// </summary>
        public override void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            int value = 0;

            //;+ 0x4.2.1.0x500 - GlobalEnableDisable 32bit
            //
            //        select_GPS_PTPslave
            //        IP_ENABLE_DHCP1
            //        IP_ENABLE_NBNS1
            //        IP_DEFAULT_NAME1
            //        IP_ENABLE_DHCP2
            //        IP_ENABLE_NBNS2
            //        IP_DEFAULT_NAME2
            //        ENABLE_PRP
            //        send_PPS_on485iriga_port
            //        select_IRIGb_on485iriga_port
            //        Synh_time_without_Satellite
            //        enable_PTP
            //        Enable_P2P_ptp
            //        synh_ft3_in_local_time
            //        two_step_PTP
            //        select_PTP_slave
            //        select_cpuPPS_change_second
            //        enable_screenSaver
            //        enable_SimulateGPS

            value += Convert.ToByte(_model.GlobalEnableDisable.select_GPS_PTPslave & 0x01);
            // Only select_GPS_PTPslave is masked to one bit. Bool flags convert to 0 or 1, but
            // each byte flag below must already hold 0 or 1 for its bit to land alone.
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) << 1);
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2);
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3);
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4);
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5);
            value += (Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6);
            value += (Convert.ToByte(_model.GlobalEnableDisable.ENABLE_PRP) << 7);
            value += (Convert.ToByte(_model.GlobalEnableDisable.send_PPS_on485iriga_port) << 8);
            value += (Convert.ToByte(_model.GlobalEnableDisable.select_IRIGb_on485iriga_port) << 9);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Synh_time_without_Satellite) << 10);
            value += (Convert.ToByte(_model.GlobalEnableDisable.enable_PTP) << 11);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Enable_P2P_ptp) << 12);
            value += (Convert.ToByte(_model.GlobalEnableDisable.synh_ft3_in_local_time) << 13);
            value += (Convert.ToByte(_model.GlobalEnableDisable.two_step_PTP) << 14);
            value += (Convert.ToByte(_model.GlobalEnableDisable.select_PTP_slave) << 15);
            value += (Convert.ToByte(_model.GlobalEnableDisable.select_cpuPPS_change_second) << 16);
            value += (Convert.ToByte(_model.GlobalEnableDisable.enable_screenSaver) << 17);
            value += (Convert.ToByte(_model.GlobalEnableDisable.enable_SimulateGPS) << 18);
            // Constellations jump to bit 24, mirroring UnPackGlobalEnableDisable.
            value += (Convert.ToByte(_model.GlobalEnableDisable.GPS_constellation) << 24);
            value += (Convert.ToByte(_model.GlobalEnableDisable.GLONASS_constellation) << 25);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Beidou_constellation) << 26);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Galileo_constellation) << 27);
            value += (Convert.ToByte(_model.GlobalEnableDisable.QZSS_constellation) << 28);

            // Four bytes from BitConverter, which UnPackGlobalEnableDisable reads back as one
            // Int32.
            bytes.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Writes the 12-byte record UnPackPtpPort reads, field for field in the same order.
        /// </summary>
        public override void PackPtpPort(ref List<byte> bytes, TPTP_adj ptp)
        {
            bytes.Add(ptp.Domein);
            bytes.Add(ptp.Enable_Unicast_DelReq);
            bytes.Add(ptp.Enable_VLAN);
            bytes.Add(ptp.VLAN_CoS);
            // VID takes two bytes; every other field in this record is one byte.
            bytes.AddRange(BitConverter.GetBytes(ptp.VID));
            // Casting the signed interval to byte keeps its bit pattern, so -3 is written as 0xFD
            // and ReadSByte restores -3.
            bytes.Add((byte)ptp.log2_Sync_interv);
            bytes.Add(ptp.Priority1);
            bytes.Add(ptp.Priority2);
            bytes.Add((byte)ptp.log2_Annonce_interv);
            bytes.Add((byte)ptp.logDelayReqInterval);
            // Fills the one trailing byte that UnPackPtpPort skips with 0xFF, keeping the record
            // at 12 bytes.
            bytes.AddRangeMask<byte>(1, 0xff);
        }
    }
}
