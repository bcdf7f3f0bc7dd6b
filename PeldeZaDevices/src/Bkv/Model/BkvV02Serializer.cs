/*
 * Reads and writes the version-02 device state as one flat byte block, reusing the version-01
 * section routines but adding a block of per-address PTP settings and a wider flag word.
 * Deserialize and Serialize walk the same fixed sequence of sections, sharing the reader or writer
 * and the model through inherited fields. Each UnPack call consumes exactly the bytes its Pack
 * counterpart emits, so both sequences must stay in the same order or every later field shifts.
 * Serialize gathers every section in a list and hands it to the writer in a single call.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Bkv.Model
{
    /// <summary>
    /// Структура описывающая внутреннее состояние БКВ 02 версии.
    /// Отличается от БКВ 01 использованием двойной метки времени(PTP) для совместимости со специальным ПО.
    /// Полный список отличий:
    /// Bit: 1024
    /// SW: 4.1
    /// CPU: 4.6
    /// Channel: 4.5
    /// PTP_adj (только для bkv 2.0)
    /// </summary>
    public class BkvV02Serializer : BkvV01Serializer
    {        
        /// <summary>
        /// Passed to BkvConstants.MyIP_count, so the number of PTP records written and read follows
        /// the V02 layout.
        /// </summary>
        protected override BkvVersion Version => BkvVersion.V02;                

        /// <summary>
        /// Чтение внутреннего состояния из массива байт
        /// </summary>
        public override BkvModel Deserialize(ByteReader reader)
        {
            // Both fields must be set before any UnPack call, because the section methods read
            // from _reader and fill _model instead of taking parameters.
            _reader = reader;
            _model = new BkvModel();

            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            // The PTP block sits between the password and the info string; moving this call (or
            // PackPtp below) would misalign every section after it.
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

        /// <summary>
        /// Завернуть внутренне состояние в массив байт
        /// </summary>
        public override void Serialize(ByteWriter writer, BkvModel model)
        {
            _writer = writer;
            _model = model;

            // Sections are collected here and passed to the writer only at the end, so if a Pack
            // method throws, nothing reaches the writer.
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
        /// Разбор битовых переменных(флаги)
        /// </summary>
        public override void UnPackGlobalEnableDisable()
        {
            // Only bits 0 to 14 of this 32-bit word are read; higher bits are ignored. Example:
            // 0x0802 sets IP_ENABLE_DHCP1 (bit 1) and enable_PTP (bit 11), and leaves every other
            // flag at 0 or false.
            var boolinteger = _reader.ReadUInt32();
            _model.GlobalEnableDisable = new TGlobalEnableDisable();
            _model.GlobalEnableDisable.select_GPS_104 = System.Convert.ToByte(boolinteger & 1);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP1 = System.Convert.ToBoolean((boolinteger >> 1) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS1 = System.Convert.ToBoolean((boolinteger >> 2) & 1);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME1 = System.Convert.ToBoolean((boolinteger >> 3) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_DHCP2 = System.Convert.ToBoolean((boolinteger >> 4) & 1);
            _model.GlobalEnableDisable.IP_ENABLE_NBNS2 = System.Convert.ToBoolean((boolinteger >> 5) & 1);
            _model.GlobalEnableDisable.IP_DEFAULT_NAME2 = System.Convert.ToBoolean((boolinteger >> 6) & 1);
            // Byte-typed flags receive 0 or 1 here, since each value is masked with & 1 before
            // conversion.
            _model.GlobalEnableDisable.ENABLE_PRP = System.Convert.ToByte((boolinteger >> 7) & 1);
            _model.GlobalEnableDisable.send_PPS_on485iriga_port = System.Convert.ToByte((boolinteger >> 8) & 1);
            _model.GlobalEnableDisable.select_IRIGb_on485iriga_port = System.Convert.ToByte((boolinteger >> 9) & 1);
            _model.GlobalEnableDisable.Synh_time_without_Satellite = System.Convert.ToByte((boolinteger >> 10) & 1);
            _model.GlobalEnableDisable.enable_PTP = System.Convert.ToByte((boolinteger >> 11) & 1);
            _model.GlobalEnableDisable.Enable_P2P_ptp = System.Convert.ToByte((boolinteger >> 12) & 1);
            _model.GlobalEnableDisable.synh_ft3_in_local_time = System.Convert.ToBoolean((boolinteger >> 13) & 1);
            _model.GlobalEnableDisable.two_step_PTP = System.Convert.ToByte((boolinteger >> 14) & 1);
        }

        public virtual void UnPackPtpPort(TPTP_adj ptp)
        {
            // One PTP record is 12 bytes: eight single-byte fields, the 2-byte VID and 3 trailing
            // bytes.
            ptp.Domein = _reader.ReadByte();
            // Read as signed so negative values survive; PackPtpPort casts back to byte, so -3 is
            // written as 0xFD and reads back as -3.
            ptp.log2_Annonce_interv = _reader.ReadSByte();
            ptp.Enable_VLAN = _reader.ReadByte();
            ptp.VLAN_CoS = _reader.ReadByte();
            ptp.VID = _reader.ReadUInt16();
            ptp.log2_Sync_interv = _reader.ReadSByte();
            ptp.Priority1 = _reader.ReadByte();
            ptp.Priority2 = _reader.ReadByte();
            // Skips the 3 trailing bytes without storing them, keeping the reader aligned with the
            // 12-byte record that PackPtpPort produces.
            _reader.ReadBytes(3);
        }

        public virtual void UnPackPtp()
        {
            // Replaces any previous list; after the loop it holds exactly MyIP_count(Version)
            // entries.
            _model.PTP_adj = new List<TPTP_adj>();
            for (int i = 0; i < BkvConstants.MyIP_count(Version); i++)
            {
                TPTP_adj ptp = new TPTP_adj();
                UnPackPtpPort(ptp);
                _model.PTP_adj.Add(ptp);
            }
        }

        /// <summary>
        /// Запаковка битовых переменных(флаги)
        /// </summary>
        public override void PackGlobalEnableDisable(ref List<byte> bytes)
        {
            uint boolinteger = 0;
            // Bit 0 takes only the lowest bit of select_GPS_104; Convert.ToByte turns each bool
            // below into 0 or 1, and each term is shifted to the bit position
            // UnPackGlobalEnableDisable reads.
            boolinteger += System.Convert.ToByte((_model.GlobalEnableDisable.select_GPS_104) & 1);
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP1) << 1;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS1) << 2;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME1) << 3;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_DHCP2) << 4;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_ENABLE_NBNS2) << 5;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.IP_DEFAULT_NAME2) << 6;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.ENABLE_PRP) << 7;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.send_PPS_on485iriga_port) << 8;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.select_IRIGb_on485iriga_port) << 9;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Synh_time_without_Satellite) << 10;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.enable_PTP) << 11;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.Enable_P2P_ptp) << 12;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.synh_ft3_in_local_time) << 13;
            boolinteger += (uint)System.Convert.ToByte(_model.GlobalEnableDisable.two_step_PTP) << 14;

            // BitConverter.GetBytes yields the 4 bytes of the uint in the machine's byte order.
            bytes.AddRange(System.BitConverter.GetBytes(boolinteger));
        }

        public virtual void PackPtpPort(ref List<byte> bytes, TPTP_adj ptp)
        {
            bytes.Add(ptp.Domein);
            bytes.Add((byte)ptp.log2_Annonce_interv);
            bytes.Add(ptp.Enable_VLAN);
            bytes.Add(ptp.VLAN_CoS);
            bytes.AddRange(System.BitConverter.GetBytes(ptp.VID));
            bytes.Add((byte)ptp.log2_Sync_interv);
            bytes.Add(ptp.Priority1);
            bytes.Add(ptp.Priority2);
            // Fills the 3 trailing bytes with 255, completing the 12-byte record that
            // UnPackPtpPort skips over.
            bytes.AddRangeMask<byte>(3, 255);
        }

        public virtual void PackPtpPortEmpty(ref List<byte> bytes)
        {
            // Writes 12 bytes of 255, the size of one PackPtpPort record, so a missing entry still
            // keeps later sections aligned.
            bytes.AddRangeMask<byte>(12, 255);
        }

        public virtual void PackPtp(ref List<byte> bytes)
        {
            for (int i = 0; i < BkvConstants.MyIP_count(Version); i++)
            {
                // If the model holds fewer entries than MyIP_count, the rest are written as filler
                // records; entries beyond the count are not written. Example: with a count of 2
                // and one entry, this writes one real record plus one filler record, 24 bytes in
                // total.
                if (_model.PTP_adj.Count > i)
                {
                    TPTP_adj ptp = _model.PTP_adj[i];
                    PackPtpPort(ref bytes, ptp);
                }
                else
                {
                    PackPtpPortEmpty(ref bytes);
                }
            }
        }
    }
}
