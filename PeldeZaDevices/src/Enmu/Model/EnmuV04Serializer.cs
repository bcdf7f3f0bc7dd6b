/*
 * Extends the version-3 serializer for version 4, fixing the order in which every configuration
 * section is read and written and defining several section layouts. The global enable/disable
 * flags form a 32-bit word of 13 flags. RSTP settings are a 4-byte bridge block plus two 8-byte
 * port entries. IEC 61850 GGIO control nodes carry a second value index, and CSWI Pos nodes carry
 * two LN name references as well. Because the V03 node-parameter loops call the GGIO control
 * readers and writers virtually, those overrides change the heap layout the loops handle without
 * any edit to the loops.
 */
using System;
using System.Collections.Generic;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV04Serializer : EnmuV03Serializer
    {
        protected override EnmuVersion Version
        {
            get { return EnmuVersion.V04; }
        }

        protected override int HeapOffset
        {
            get { return 165184; }
        }

        #region DeserializeList
        /// <summary>
        /// Sections are read in this exact order, each from where the previous one stopped, and the
        /// list must match SerializeList entry for entry (UnPackHeapStructures sits where PackHeap
        /// does, and the one-byte reserve pairs with PackReserve(1)). Inserting or moving a section
        /// on only one side shifts every later field.
        /// </summary>
        public override void DeserializeList()
        {
            // UnPackHeap runs before every other section, unlike PackHeap, which comes near the
            // end of SerializeList. This puts the heap contents in place before any section that
            // reads from it.
            UnPackHeap();
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();

            UnPackPassword();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();

            UnPackRstp();
            UnPackPtp();
            UnPackGlobal104();
            UnPackEphemeralPort();

            UnPackChannels();
            UnPackUarts();
            UnPackUdp();
            UnPackCommonAskTime();

            UnPackDevices();

            UnPackTsOprosDescripter();
            UnPackShiftUtc();
            UnPackReserve(1);
            UnPackTsStartArchOutAdr();

            UnPackDI();

            UnPackParametersTi();
            UnPackParametersTs();
            UnPackParametersTsOprosa();
            UnPackParametersTu();
            UnPackParametersSp();

            UnPackGroupTiParameters();
            UnPackGroupTsParameters();
            UnPackGroups();

            UnPackReserveParametersAdressing();
            UnPackCoeff();
            UnPackHeapStructures();
            UnPackIec61850();
        }
        #endregion

        #region SerializeList
        /// <summary>
        /// The order mirrors DeserializeList one for one, so any section added here needs its
        /// reader at the same position there.
        /// </summary>
        public override void SerializeList()
        {

            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();

            PackPassword();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();

            PackRstp();
            PackPtp();
            PackGlobal104();
            PackEphemeralPort();

            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();

            PackDevices();

            PackTsOprosDescripter();
            PackShiftUtc();
            PackReserve(1);
            PackTsStartArchOutAdr();

            PackDI();

            PackParametersTi();
            PackParametersTs();
            PackParametersTsOprosa();
            PackParametersTu();
            PackParametersSp();

            PackGroupTiParameters();
            PackGroupTsParameters();
            PackGroups();

            PackReserveParametersAdressing();
            PackCoeff();
            PackHeap();
            PackIec61850();
        }
        #endregion

        #region UnPackGlobalEnableDisable
        public override void UnPackGlobalEnableDisable()
        {
            // Only bits 0–12 are used. Bits 13–31 are ignored on read and are written as 0 by
            // PackGlobalEnableDisable. A new TGlobalEnableDisable replaces any previous object.
            uint data = _reader.ReadUInt32();

            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = Convert.ToByte((data >> 0) & 0x01);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((data >> 1) & 0x01);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((data >> 2) & 0x01);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((data >> 3) & 0x01);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((data >> 4) & 0x01);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((data >> 5) & 0x01);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((data >> 6) & 0x01);
            _model.EnableDisable.IP_ENABLE_DHCP3 = Convert.ToByte((data >> 7) & 0x01);
            _model.EnableDisable.IP_ENABLE_NBNS3 = Convert.ToByte((data >> 8) & 0x01);
            _model.EnableDisable.IP_DEFAULT_NAME3 = Convert.ToByte((data >> 9) & 0x01);
            _model.EnableDisable.Enable_PRP = Convert.ToByte((data >> 10) & 0x01);
            _model.EnableDisable.Enable_Lan2 = Convert.ToByte((data >> 11) & 0x01);
            _model.EnableDisable.MYIP_ENABLE_RSTP = Convert.ToByte((data >> 12) & 0x01);
        }
        #endregion

        #region UnPackRstp

        /// <summary>
        /// Each port entry is 8 bytes: a 4-byte path cost, then a 32-bit word with autoCost in bit
        /// 0, a 4-bit priority in bits 1–4, a 2-bit PointToPoint in bits 5–6, adminEdge in bit 7
        /// and autoEdge in bit 8. Higher bits are ignored. Example: the word 0x50 gives priority 8,
        /// PointToPoint 2 and the other flags 0.
        /// </summary>
        public virtual void UnPackRstpPort(TRSTPPortConfig port)
        {
            port.pathCost = _reader.ReadUInt32();
            uint data_byte = _reader.ReadUInt32();
            port.autoCost = Convert.ToByte((data_byte >> 0) & 0x01);
            port.priority = Convert.ToByte((data_byte >> 1) & 0x0F);
            port.PointToPoint = Convert.ToByte((data_byte >> 5) & 0x03);
            port.adminEdge = Convert.ToByte((data_byte >> 7) & 0x01);
            port.autoEdge = Convert.ToByte((data_byte >> 8) & 0x01);
        }

        /// <summary>
        /// The bridge block is 4 bytes. The first byte holds bridgePriority in its low nibble and
        /// helloTime in its high nibble, followed by forwardingDelay, maxAge and txHoldCount.
        /// Example: 0x2A gives bridgePriority 10 and helloTime 2.
        /// </summary>
        public virtual void UnPackRstp()
        {
            byte data_byte;
            data_byte = _reader.ReadByte();
            _model.rstpcfg = new TRSTPConfig();
            _model.rstpcfg.bridgePriority = Convert.ToByte(((data_byte >> 0) & 0x0F));
            _model.rstpcfg.helloTime = Convert.ToByte(((data_byte >> 4) & 0x0F));
            _model.rstpcfg.forwardingDelay = _reader.ReadByte();
            _model.rstpcfg.maxAge = _reader.ReadByte();
            _model.rstpcfg.txHoldCount = _reader.ReadByte();
            _model.rstpcfg.portConfig = new List<TRSTPPortConfig>();

            // Exactly two port entries are always read, however many the model held when written,
            // and any existing port list is replaced.
            for (int i = 0; i < 2; i++)
            {
                TRSTPPortConfig port = new TRSTPPortConfig();
                UnPackRstpPort(port);
                _model.rstpcfg.portConfig.Add(port);
            }
        }

        #endregion

        #region UnPackIEC61850

        /// <summary>
        /// Control data for an SPCSO node is two 16-bit indexes, ValueIndex then Value2Index, so
        /// the V03 node-parameter loop advances 4 bytes per such node here instead of 2.
        /// </summary>
        public override int UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(int heapIndex,
            TIec61850ModelCDC_SPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// Uses the same 4-byte layout for DPCSO nodes.
        /// </summary>
        public override int UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(int heapIndex,
            TIec61850ModelCDC_DPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// A CSWI Pos record is 8 bytes of the model heap: 2-byte offsets of the interlocking and
        /// switching LN names, each resolved to a string with the IEC61850_MAX_IDENTIFIER limit,
        /// then ValueIndex and Value2Index. Returns the index just past the record.
        /// </summary>
        public override int UnPackIec61850ModelHeapNode_CSWI_Pos(int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.InterlockingLnName = GetStingFromHeapIec61850(
                BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex),
                EnmuConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.SwitchingLnName = GetStingFromHeapIec61850(
                BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex),
                EnmuConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }
        #endregion

        #region PackGlobalEnableDisable
        /// <summary>
        /// Each flag is multiplied by its bit weight and summed, so each must be 0 or 1. Example: a
        /// 2 in IP_ENABLE_DHCP1 adds 4 and reads back as IP_ENABLE_NBNS1 set. Bits 13–31 stay 0.
        /// </summary>
        public override void PackGlobalEnableDisable()
        {
            uint data = 0;

            data += (uint)Convert.ToByte(_model.EnableDisable.select_GPS_104) * 1;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_DHCP1) * 2;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_NBNS1) * 4;
            data += Convert.ToUInt32(_model.EnableDisable.IP_DEFAULT_NAME1) * 8;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_DHCP2) * 16;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_NBNS2) * 32;
            data += Convert.ToUInt32(_model.EnableDisable.IP_DEFAULT_NAME2) * 64;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_DHCP3) * 128;
            data += Convert.ToUInt32(_model.EnableDisable.IP_ENABLE_NBNS3) * 256;
            data += Convert.ToUInt32(_model.EnableDisable.IP_DEFAULT_NAME3) * 512;
            data += Convert.ToUInt32(_model.EnableDisable.Enable_PRP) * 1024;
            data += Convert.ToUInt32(_model.EnableDisable.Enable_Lan2) * 2048;
            data += Convert.ToUInt32(_model.EnableDisable.MYIP_ENABLE_RSTP) * 4096;
            _bytes.AddRange(BitConverter.GetBytes(data));
        }
        #endregion

        #region PackRstp

        /// <summary>
        /// Writes the 8-byte entry UnPackRstpPort reads. Fields are shifted without masking, so
        /// priority must be 0–15 and PointToPoint 0–3. Example: a priority of 16 lands in bit 5 and
        /// reads back as PointToPoint 1 with priority 0.
        /// </summary>
        public virtual void PackRstpPort(TRSTPPortConfig port)
        {
            _bytes.AddRange(BitConverter.GetBytes(port.pathCost));
            uint data_byte = 0;
            data_byte += Convert.ToUInt32(port.autoCost);
            data_byte += Convert.ToUInt32(port.priority) << 1;
            data_byte += Convert.ToUInt32(port.PointToPoint) << 5;
            data_byte += Convert.ToUInt32(port.adminEdge) << 7;
            data_byte += Convert.ToUInt32(port.autoEdge) << 8;
            _bytes.AddRange(BitConverter.GetBytes(data_byte));
        }

        public virtual void PackRstp()
        {
            byte data_byte = 0;
            data_byte += Convert.ToByte(_model.rstpcfg.bridgePriority);
            // bridgePriority and helloTime share one byte, so each must be 0–15. A helloTime above
            // 15 shifts past 255 and Convert.ToByte throws OverflowException, while a
            // bridgePriority above 15 spills into the helloTime nibble.
            data_byte += Convert.ToByte((_model.rstpcfg.helloTime << 4));
            _bytes.Add(data_byte);
            _bytes.Add(_model.rstpcfg.forwardingDelay);
            _bytes.Add(_model.rstpcfg.maxAge);
            _bytes.Add(_model.rstpcfg.txHoldCount);

            // Always writes exactly two port entries to match UnPackRstp, and ports beyond the
            // second are not written.
            for (int i = 0; i < 2; i++)
            {
                if (i < _model.rstpcfg.portConfig.Count)
                {
                    PackRstpPort(_model.rstpcfg.portConfig[i]);
                }
                else
                {
                    // A missing port is filled by this extension call, whose count of 8 matches
                    // the size of the entry PackRstpPort writes, keeping later sections aligned.
                    _bytes.AddRangeMask(8, 255);
                }
            }
        }
        #endregion

        #region IEC61850

        /// <summary>
        /// Writes the two indexes in the order UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control reads
        /// them, and the DPCSO writer below uses the same layout.
        /// </summary>
        public override void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
        }

        public override void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
        }

        /// <summary>
        /// Writes what SetStringToHeapIec61850 returns for each name, which the CSWI Pos reader
        /// takes as a 2-byte offset. The four fields keep the order that reader expects.
        /// </summary>
        public override void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(
                BitConverter.GetBytes(SetStringToHeapIec61850(node.InterlockingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(
                BitConverter.GetBytes(SetStringToHeapIec61850(node.SwitchingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
        }
        #endregion
    }
}
