/*
 * Reads and writes the V02 binary layout of a BkvModel, overriding the global flag word and adding
 * PTP port sections. Deserialize and Serialize walk the same fixed sequence of sections, so the
 * byte stream stays readable only while both orders match. Both entry points first store the
 * reader or writer and the model in shared fields. Every UnPack and Pack step uses those fields,
 * so the steps can only run after that. Serialize collects all sections in one byte list and hands
 * it to the writer once.
 */
using System;
using PeldeZa.Extensions;
using Belvovex.Common.Extensions;
using Es.IO.Extensions;

namespace PeldeZa.Devices.Bkv.Model
{
    public class BkvV2Serializer : BkvV1Serializer
    {
        /// <summary>
        /// V02 also sets how many PTP port blocks are read and written, through
        /// BkvConstants.MyIP_count.
        /// </summary>
        protected override BkvVersion Version => BkvVersion.V02;

        public override BkvModel Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new BkvModel();

            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            // PTP blocks sit between the password and the info string; moving this call shifts
            // every later field.
            UnPackPtp();
            UnPackInfoString();
            UnPackNetBiosNames();
            UnPackCpuSettings();
            UnPackGlobal104();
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

        public override void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;

            // Sections are appended in the same order Deserialize reads them, and the writer
            // receives the whole buffer in one Write call.
            var buff = new System.Collections.Generic.List<byte>();

            PackDeviceInfo(ref buff);
            PackMyIp(ref buff);
            PackGlobalEnableDisable(ref buff);
            PackPassword(ref buff);
            PackPtp(ref buff);
            PackInfoString(ref buff);
            PackNetBiosNames(ref buff);
            PackCpuSettings(ref buff);
            PackGlobal104(ref buff);
            PackTimeZone(ref buff);
            PackNtp(ref buff);
            PackEphemeralPort(ref buff);
            PackPortConfig(ref buff);
            PackChannels(ref buff);
            PackUarts(ref buff);
            PackDevices(ref buff);
            PackDevices104(ref buff);

            _writer.Write(buff.ToArray());
        }

        public override void UnPackGlobalEnableDisable()
        {
            // Bits 0 to 14 of one 32-bit word hold the flags; higher bits are ignored. Example:
            // 0x802 has bits 1 and 11 set, giving IP_ENABLE_DHCP1 true and enable_PTP 1, with
            // every other flag 0 or false.
            var dw = _reader.ReadUInt32();
            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            _model.GlobalEnableDisable.select_GPS_104 = Convert.ToByte(dw & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = Convert.ToBoolean((dw >> 1) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = Convert.ToBoolean((dw >> 2) & 0x01);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = Convert.ToBoolean((dw >> 3) & 0x01);

            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = Convert.ToBoolean((dw >> 4) & 0x01);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = Convert.ToBoolean((dw >> 5) & 0x01);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = Convert.ToBoolean((dw >> 6) & 0x01);
            _model.GlobalEnableDisable.ENABLE_PRP = Convert.ToByte((dw >> 7) & 0x01);
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = Convert.ToByte((dw >> 8) & 0x01);
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = Convert.ToByte((dw >> 9) & 0x01);
            _model.GlobalEnableDisable.Synh_time_without_Satellite = Convert.ToByte((dw >> 10) & 0x01);
            _model.GlobalEnableDisable.enable_PTP = Convert.ToByte((dw >> 11) & 0x01);
            _model.GlobalEnableDisable.Enable_P2P_ptp = Convert.ToByte((dw >> 12) & 0x01);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = Convert.ToBoolean((dw >> 13) & 0x01);
            _model.GlobalEnableDisable.two_step_PTP = Convert.ToByte((dw >> 14) & 0x01);
        }

        public virtual void UnPackPtpPort(TPTP_adj ptp)
        {
            ptp.Domein = _reader.ReadByte();
            // The log2 intervals are signed, so a byte 0xFD reads as -3.
            ptp.log2_Annonce_interv = _reader.ReadSByte();
            ptp.Enable_VLAN = _reader.ReadByte();
            ptp.VLAN_CoS = _reader.ReadByte();
            ptp.VID = _reader.ReadUInt16();
            ptp.log2_Sync_interv = _reader.ReadSByte();
            ptp.Priority1 = _reader.ReadByte();
            ptp.Priority2 = _reader.ReadByte();
            // Skipping three reserved bytes brings each port block to 12 bytes, the same size
            // PackPtpPort writes.
            _reader.ReadBytes(3); //reserved
        }

        public virtual void UnPackPtp()
        {
            // One block is read for each of the MyIP_count(Version) slots into a new list.
            _model.PTP_adj = new System.Collections.Generic.List<TPTP_adj>();
            var count = BkvConstants.MyIP_count(Version);

            for (var i = 0; i < count; i++)
            {
                var ptp = new TPTP_adj();
                UnPackPtpPort(ptp);
                _model.PTP_adj.Add(ptp);
            }
        }

        public override void PackGlobalEnableDisable(ref System.Collections.Generic.List<byte> bytes)
        {
            // Each flag lands on the bit UnPackGlobalEnableDisable reads it from, so the two
            // methods must change together. Booleans convert to 0 or 1 before shifting; e.g. DHCP1
            // true and enable_PTP 1 give 2 + 2048 = 2050 (0x802).
            uint dw = 0;

            dw += Convert.ToByte(_model.GlobalEnableDisable.select_GPS_104 & 0x01);
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) << 1;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.ENABLE_PRP) << 7;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.send_PPS_on485iriga_port) << 8;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.select_IRIGb_on485iriga_port) << 9;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.Synh_time_without_Satellite) << 10;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.enable_PTP) << 11;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.Enable_P2P_ptp) << 12;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.synh_ft3_in_local_time) << 13;
            dw += (uint)Convert.ToByte(_model.GlobalEnableDisable.two_step_PTP) << 14;

            // BitConverter emits the four bytes in the platform's byte order.
            bytes.AddRange(BitConverter.GetBytes(dw));
        }

        public virtual void PackPtpPort(ref System.Collections.Generic.List<byte> bytes, TPTP_adj ptp)
        {
            bytes.Add(ptp.Domein);
            // Casting the signed interval to byte keeps its bit pattern, so -3 is written as 0xFD
            // and reads back as -3.
            bytes.Add((byte)ptp.log2_Annonce_interv);
            bytes.Add(ptp.Enable_VLAN);
            bytes.Add(ptp.VLAN_CoS);
            bytes.AddRange(BitConverter.GetBytes(ptp.VID));
            bytes.Add((byte)ptp.log2_Sync_interv);
            bytes.Add(ptp.Priority1);
            bytes.Add(ptp.Priority2);
            // The reserved bytes are filled through AddRangeMask with 0xFF, making
            // 1+1+1+1+2+1+1+1+3 = 12 bytes per port.
            bytes.AddRangeMask(3, (byte)0xFF);
        }

        /// <summary>
        /// Writes a 12-byte block of 0xFF, the same length as a filled port, so later slot offsets
        /// stay fixed.
        /// </summary>
        public virtual void PackPtpPortEmpty(ref System.Collections.Generic.List<byte> bytes)
            => bytes.AddRangeMask(12, (byte)0xFF);

        public virtual void PackPtp(ref System.Collections.Generic.List<byte> bytes)
        {
            // Exactly MyIP_count(Version) blocks are written: missing list entries become empty
            // 0xFF blocks and entries past the count are dropped. PTP_adj must not be null.
            var count = BkvConstants.MyIP_count(Version);

            for (var i = 0; i < count; i++)
            {
                if (_model.PTP_adj.Count > i)
                {
                    var port = _model.PTP_adj[i];
                    PackPtpPort(ref bytes, port);
                }
                else
                {
                    PackPtpPortEmpty(ref bytes);
                }
            }
        }
    }
}
