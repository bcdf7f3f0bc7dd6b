/*
 * Defines the V04 layout of the device settings and drives a complete read or write of it.
 * Deserialize and Serialize call the section methods in one fixed order, which is the order of the
 * sections in the stream, so both lists must stay in step. Serialize gathers every section into
 * one list and hands it to the writer in a single call. Beyond what BkvV03Serializer handles, the
 * flag word gains three bits, and a new section carries the UDP target for GPS debugging. Each NTP
 * entry carries a 10-byte reserved area that only the first entry uses for fixed coordinates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV04Serializer : BkvV03Serializer
    {
        /// <summary>
        /// Marks this layout as V04.
        /// </summary>
        protected override BkvVersion Version => BkvVersion.V04;

        /// <summary>
        /// Starts each call with a new model so nothing from an earlier read leaks in; every UnPack
        /// method reads through the shared _reader and fills the shared _model set here.
        /// </summary>
        public override BkvModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new BkvModel();

            // This call order is the stream layout: each section begins where the previous one
            // ended, so inserting, removing or swapping a call shifts every later field. Serialize
            // uses the identical order.
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackPtp();
            UnPackInfoString();
            UnPackNetBiosNames();
            UnPackCpuSettings();
            UnPackGlobal104();
            // UnPackDebugGps is declared in this class, so its six-byte section appears only in
            // this layout and layouts built on it.
            UnPackDebugGps();
            UnPackTimeZone();
            UnPackNtp();
            UnPackEphemeralPort();
            UnPackPortConfig();
            UnPackChannels();
            UnPackUarts();
            UnPackDevices();
            UnPackDevices104();
            return _model;
        }

        /// <summary>
        /// The Pack methods read straight from the model passed in. Sections they dereference, such
        /// as GlobalEnableDisable, global_104eth and DebugGPS_IP, must be non-null, or the call
        /// throws before anything is written.
        /// </summary>
        public override void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;

            // Sections accumulate here and reach the writer in one Write call at the end, so an
            // exception in any Pack method leaves the writer untouched.
            var bytes = new List<byte>();

            PackDeviceInfo(ref bytes);
            PackMyIp(ref bytes);
            PackGlobalEnableDisable(ref bytes);
            PackPassword(ref bytes);
            PackPtp(ref bytes);
            PackInfoString(ref bytes);
            PackNetBiosNames(ref bytes);
            PackCpuSettings(ref bytes);
            PackGlobal104(ref bytes);
            PackDebugGps(ref bytes);
            PackTimeZone(ref bytes);
            PackNtp(ref bytes);
            PackEphemeralPort(ref bytes);
            PackPortConfig(ref bytes);
            PackChannels(ref bytes);
            PackUarts(ref bytes);
            PackDevices(ref bytes);
            PackDevices104(ref bytes);
            _writer.Write(bytes.ToArray());
        }

        /// <summary>
        /// Uses the same decoding as BkvV03Serializer plus bits 19, 20 and 21 for the debug GPS UDP
        /// settings and the PPS option; bits 22, 23 and 29 to 31 stay unread. For example,
        /// 0x00180000 sets enable_DebugGPSudp and LAN_DebugGPSudp to 1 and everything else to 0.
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
            //        enable_DebugGPSudp   
            //        LAN_DebugGPSudp 
            //        disable_PPS_t2ch3_on_gps_failure     
            int value = _reader.ReadInt32();
            // Built fresh on each call, so properties not assigned below keep their defaults.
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
            // These three bits are new in this layout; the V03 decoder reads past them without
            // keeping them.
            _model.GlobalEnableDisable.enable_DebugGPSudp =
                Convert.ToByte((value >> 19) & 0x01);
            _model.GlobalEnableDisable.LAN_DebugGPSudp =
                Convert.ToByte((value >> 20) & 0x01);
            _model.GlobalEnableDisable.disable_PPS_t2ch3_on_gps_failure =
                Convert.ToByte((value >> 21) & 0x01);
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
        /// Reads the 8-byte global_104eth section: two single bytes, then three 16-bit values.
        /// PackGlobal104 writes them in the same order.
        /// </summary>
        public override void UnPackGlobal104()
        {
            // ;+ 0x4.3.5.0x54A added settings pr1
            _model.global_104eth = new Global104Config();
            _model.global_104eth.WindowSize = _reader.ReadByte();
            _model.global_104eth.AckWindow = _reader.ReadByte();
            _model.global_104eth.ApduTimeout = _reader.ReadUInt16();
            _model.global_104eth.AckTimeout = _reader.ReadUInt16();
            _model.global_104eth.TestFrameTimeout = _reader.ReadUInt16();
        }

        /// <summary>
        /// Reads six bytes: a 4-byte address for the GPS debug output, then its 16-bit UDP port.
        /// </summary>
        public virtual void UnPackDebugGps()
        {
            // ;+ 0x5.3.1.0x550 - IP for DebugGps udp
            _model.DebugGPS_IP = new IpAddress2(_reader.ReadBytes(4));

            // ;+ 0x5.3.2.0x554 - port for DebugGps udp
            _model.DebugGPS_udp_port = _reader.ReadUInt16();
        }

        /// <summary>
        /// Consumes exactly 10 bytes so every NTP entry has the same size. Entry 0 reads two 4-byte
        /// floats and a 16-bit value into the fixed-coordinate fields, while every other entry
        /// skips the area. An override must keep the 10-byte length.
        /// </summary>
        public virtual void UnPackNtpItem_Reserve(TNtp ntp, int index)
        {
            if (index == 0)
            {
                ntp.fix_latitude = _reader.ReadSingle();
                ntp.fix_longitude = _reader.ReadSingle();
                ntp.fix_delta = _reader.ReadUInt16();
            }
            else
            {
                _reader.ReadBytes(10);
            }
        }

        /// <summary>
        /// Reads one 28-byte NTP entry: a 32-bit flag word, a 4-byte multicast IP, a 6-byte MAC,
        /// the 16-bit send interval, the 10-byte reserved area and the 16-bit port override. index
        /// is the entry's position and only decides how the reserved area is read.
        /// </summary>
        public override void UnPackNtpItem(TNtp ntp, int index)
        {
            //BYTE    Enable_NTP_server            : 1;
            //BYTE    Send_multicast_NTP_time      : 1;
            //BYTE    Overwrite_default_NTP_port   : 1;
            //BYTE    Fix_koordinates_actual       : 1;

            int value = _reader.ReadInt32();
            // Only bits 0, 1, 3 and 4 are decoded; bit 2 and bits 5 to 31 are not kept.
            // Fix_koordinates_actual is stored as a byte, the others as bool.
            ntp.NtpEnableDisable = new TNtpEnableDisable();

            ntp.NtpEnableDisable.Enable_NTP_server =
                Convert.ToBoolean((value >> 0) & 0x01);
            ntp.NtpEnableDisable.Send_multicast_NTP_time =
                Convert.ToBoolean((value >> 1) & 0x01);
            ntp.NtpEnableDisable.Overwrite_default_NTP_port =
                Convert.ToBoolean((value >> 3) & 0x01);
            ntp.NtpEnableDisable.Fix_koordinates_actual =
                Convert.ToByte((value >> 4) & 0x01);

            // ;+ 0x0015 - IP multicast for send time
            ntp.NTP_multicast = new IpAddress2(_reader.ReadBytes(4));

            // ; + 0x0019 : MAC multicast for send time
            ntp.MAC_multicast = new MAC_adr(_reader.ReadBytes(6));

            // ; + 0x001f : (WORD)time to send multicast(sec / 16)
            ntp.time_to_send_multicast = _reader.ReadUInt16();

            // Must come after the send interval and before the port override to match PackNtpItem.
            UnPackNtpItem_Reserve(ntp, index);

            // 0x002d: (WORD)overwrite NTP port
            ntp.Overwrite_NTP_port = _reader.ReadUInt16();
        }

        /// <summary>
        /// Uses the same encoding as BkvV03Serializer with bits 19 to 21 added. Bits 0 to 18 and 24
        /// to 28 keep their positions, and the sums act as a bitwise OR while each flag holds 0 or
        /// 1.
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
            //        enable_DebugGPSudp
            //        LAN_DebugGPSudp
            //        disable_PPS_t2ch3_on_gps_failure

            value += Convert.ToByte(_model.GlobalEnableDisable.select_GPS_PTPslave & 0x01);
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
            // These are the new bits 19 to 21. Like the other byte flags, they are added unmasked
            // and must be 0 or 1.
            value += (Convert.ToByte(_model.GlobalEnableDisable.enable_DebugGPSudp) << 19);
            value += (Convert.ToByte(_model.GlobalEnableDisable.LAN_DebugGPSudp) << 20);
            value += (Convert.ToByte(_model.GlobalEnableDisable.disable_PPS_t2ch3_on_gps_failure) << 21);
            value += (Convert.ToByte(_model.GlobalEnableDisable.GPS_constellation) << 24);
            value += (Convert.ToByte(_model.GlobalEnableDisable.GLONASS_constellation) << 25);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Beidou_constellation) << 26);
            value += (Convert.ToByte(_model.GlobalEnableDisable.Galileo_constellation) << 27);
            value += (Convert.ToByte(_model.GlobalEnableDisable.QZSS_constellation) << 28);

            bytes.AddRange(BitConverter.GetBytes(value));
        }

        /// <summary>
        /// Appends the 8 bytes UnPackGlobal104 reads; a null global_104eth throws here.
        /// </summary>
        public override void PackGlobal104(ref List<byte> bytes)
        {
            //;+ 0x4.3.5.0x54A added settings pr1
            bytes.Add(_model.global_104eth.WindowSize);
            bytes.Add(_model.global_104eth.AckWindow);
            bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.ApduTimeout));
            bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.AckTimeout));
            bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.TestFrameTimeout));
        }

        /// <summary>
        /// Writes the 4 address bytes from GetBytes, then the 2-byte port: the six bytes
        /// UnPackDebugGps expects.
        /// </summary>
        public virtual void PackDebugGps(ref List<byte> bytes)
        {
            // ;+ 0x5.3.1.0x550 - IP for DebugGps udp
            bytes.AddRange(_model.DebugGPS_IP.GetBytes());

            // ;+ 0x5.3.2.0x554 - port for DebugGps udp
            bytes.AddRange(BitConverter.GetBytes(_model.DebugGPS_udp_port));
        }

        /// <summary>
        /// Writes exactly 10 bytes for every entry. Entry 0 stores its coordinates, and every other
        /// entry gets zeros whatever its fix_* fields hold, so those values never reach the stream.
        /// </summary>
        public virtual void
            PackNtpItem_Reserve(ref List<byte> bytes, TNtp ntp, int index)
        {
            if (index == 0)
            {
                bytes.AddRange(BitConverter.GetBytes(ntp.fix_latitude));
                bytes.AddRange(BitConverter.GetBytes(ntp.fix_longitude));
                bytes.AddRange(BitConverter.GetBytes(ntp.fix_delta));
            }
            else
            {
                // Ten bytes of 0 keep later entries aligned even though the reader skips them.
                bytes.AddRangeMask<byte>(10, 0);
            }
        }

        /// <summary>
        /// Builds the entry in the order UnPackNtpItem reads it. The flags go into a uint at bits
        /// 0, 1, 3 and 4, leaving bit 2 clear. For example, an entry with the server enabled and
        /// the port override on gives 1 + 8 = 9.
        /// </summary>
        public override void PackNtpItem(ref List<byte> bytes, TNtp ntp,
            int index)
        {
            //BYTE    Enable_NTP_server            : 1;
            //BYTE    Send_multicast_NTP_time      : 1;
            //BYTE    Overwrite_default_NTP_port   : 1;
            //BYTE    Fix_koordinates_actual       : 1;

            uint value = 0;
            if (ntp.NtpEnableDisable.Enable_NTP_server)
                value += 1;
            if (ntp.NtpEnableDisable.Send_multicast_NTP_time)
                value += 1 << 1;
            if (ntp.NtpEnableDisable.Overwrite_default_NTP_port)
                value += 1 << 3;
            // Masking keeps only the low bit, so a value of 2 writes 0 at bit 4 and a value of 3
            // writes 1.
            value += (uint)((ntp.NtpEnableDisable.Fix_koordinates_actual & 0x01) << 4);

            // The uint gives four bytes, matching the ReadInt32 on the reading side.
            bytes.AddRange(BitConverter.GetBytes(value));
            bytes.AddRange(ntp.NTP_multicast.GetBytes());
            bytes.AddRange(ntp.MAC_multicast.GetBytes());
            bytes.AddRange(BitConverter.GetBytes(ntp.time_to_send_multicast));
            PackNtpItem_Reserve(ref bytes, ntp, index);

            bytes.AddRange(BitConverter.GetBytes(ntp.Overwrite_NTP_port));
        }
    }
}
