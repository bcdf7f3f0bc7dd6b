/*
 * Serializes the IEC 61850 part of the device model into the shared _bytes buffer as a series of
 * fixed-size blocks. The blocks are common identity, MMS addressing, a logical-device table with
 * its own model heap, data sets, report control blocks and GOOSE publishers. PackIec61850 is the
 * entry point and its call order fixes the layout. Each section loops to a version-dependent
 * maximum and fills unused slots with filler bytes, so every field keeps a fixed position. Text
 * fields are stored as the value returned by SetStringToHeapIec61850 rather than inline. The
 * string heap block is built last but inserted back at the section start.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;
using System.Windows;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        #region IEC-61850 Serializer

        #region Common
        public virtual void PackIec61850CommonIedName()
        {
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(_model.Iec61850.Common.IedName)));
        }
        public virtual void PackIec61850CommonApName()
        {
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(_model.Iec61850.Common.ApName)));
        }
        public virtual void PackIec61850CommonMode()
        {
            _bytes.Add(_model.Iec61850.Common.Mode);
        }
        /// <summary>
        /// The common block is the IED name reference, the access-point name reference and one Mode
        /// byte, followed by three zero bytes of padding.
        /// </summary>
        public virtual void PackIec61850Common()
        {
            PackIec61850CommonIedName();
            PackIec61850CommonApName();
            PackIec61850CommonMode();
            _bytes.AddRangeMask(3, 0);
        }
        #endregion
        #region MMS
        public virtual void PackIec61850MmsPSelector()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.P_Selector));
        }
        public virtual void PackIec61850MmsSSelector()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.S_Selector));
        }
        public virtual void PackIec61850MmsTSelector()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.T_Selector));
        }
        public virtual void PackIec61850MmsAPTitle()
        {
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(_model.Iec61850.Mms.AP_Title)));
        }
        public virtual void PackIec61850MmsAEQualifer()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.Mms.AE_Qualifer));
        }
        /// <summary>
        /// Fields are written in a fixed order: the P, S and T selectors as raw numbers, the AP
        /// title as a heap reference, then the AE qualifier. Each field's byte width follows its
        /// model property type.
        /// </summary>
        public virtual void PackIec61850Mms()
        {
            PackIec61850MmsPSelector();
            PackIec61850MmsSSelector();
            PackIec61850MmsTSelector();
            PackIec61850MmsAPTitle();
            PackIec61850MmsAEQualifer();
        }
        #endregion
        #region Model
        /// <summary>
        /// Writes the LN header into ModelHeap: a type byte, an index byte, then a prefix field of
        /// exactly six bytes encoded in code page 1251.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeBase(TIec61850ModelCDC_NodeLN ln)
        {
            _model.Iec61850.Model.ModelHeap.Add(ln.LN_Type);
            _model.Iec61850.Model.ModelHeap.Add(ln.LN_Index);
            byte[] prefixBytes = Encoding.GetEncoding(1251).GetBytes(ln.Prefix);
            // The prefix field is six bytes in every case. "Q1" becomes two bytes plus four zeros,
            // and an empty prefix becomes one zero byte plus five padding zeros. A prefix that
            // encodes to nine bytes keeps only its first six.
            if (prefixBytes.Length <= 6)
            {
                if (prefixBytes.Length == 0) prefixBytes = new byte[1];
                _model.Iec61850.Model.ModelHeap.AddRange(prefixBytes);
                _model.Iec61850.Model.ModelHeap.AddRangeMask(6 - prefixBytes.Length, 0);
            }
            else
            {
                _model.Iec61850.Model.ModelHeap.AddRange(prefixBytes.Take(6));
            }
        }
        /// <summary>
        /// The raw value bytes are appended with no length prefix, so their length comes only from
        /// the array.
        /// </summary>
        public virtual void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(node.Value.Value);
        }
        public virtual void PackIec61850ModelHeapNodeValueRef(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));
        }
        public virtual void PackIec61850ModelHeapNodeValue2Ref(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index2));
        }
        /// <summary>
        /// Writes one DA entry: a header byte with Source in the low nibble and Type in the high
        /// nibble, then a payload chosen by Source.
        /// </summary>
        public virtual void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            byte posByte = node.Settings.Source;
            // Example: Source 1 and Type 2 give 0x01 + 0x20 = 0x21. Convert.ToByte throws
            // OverflowException when Type is 16 or more, because the shifted value exceeds 255.
            // Source is expected to stay below 16 so it does not spill into the Type nibble.
            posByte += Convert.ToByte(node.Settings.Type << 4);
            _model.Iec61850.Model.ModelHeap.Add(posByte);

            // Only Value and ValueRef add a payload. Any other Source leaves the entry as the
            // single header byte, so a reader must decode the header to know the entry length.
            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value:
                    PackIec61850ModelHeapNodeValue(node);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    PackIec61850ModelHeapNodeValueRef(node);
                    // Under DPC or DPS settings a referenced value carries a second index after
                    // the first; under any other parent only Index is written.
                    if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
                    {
                        PackIec61850ModelHeapNodeValue2Ref(node);
                    }
                    break;
            }
        }
        /// <summary>
        /// Writes the extra CSWI position data: the interlocking and switching LN names as heap
        /// references, then ValueIndex. The CSWI packer writes this ahead of the Pos node's own
        /// parameter mask.
        /// </summary>
        public virtual void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.InterlockingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.SwitchingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
        }
        /// <summary>
        /// Recursive walk that writes the node's Parameters mask, then handles each child whose bit
        /// is set. A DO child recurses and a DA child is written as an entry. Bit i refers to
        /// Nodes[i], so a mask of 0b101 packs children 0 and 2 in that order. Cleared bits write
        /// nothing, so the mask alone tells a reader which entries follow.
        /// </summary>
        public virtual void PackIec61850ModelHeapNodeParameters(TIec61850ModelCDC_Node node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Parameters));

            for (int i = 0; i < node.Nodes.Count; i++)
                if (Convert.ToBoolean((node.Parameters >> i) & 1))
                    if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                        PackIec61850ModelHeapNodeParameters(node.Nodes[i]);
                    else if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                        PackIec61850ModelHeapNode((TIec61850ModelCDC_NodeDA)node.Nodes[i], node);
        }
        /// <summary>
        /// Top-level variant for one LN group, using the same mask-then-children layout. Only DO
        /// children are expanded; a DA sitting directly in this list is skipped even if its bit is
        /// set.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeParametersFunction(uint parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));

            for (int i = 0; i < Nodes.Count; i++)
                if (Convert.ToBoolean((parameters >> i) & 1))
                    if (Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                        PackIec61850ModelHeapNodeParameters(Nodes[i]);
        }
        /// <summary>
        /// Works like the generic group packer, except a selected DO whose name contains "Pos" is
        /// preceded by its CSWI position data. That node must be a TIec61850ModelCDC_DPC_Settings,
        /// or the cast throws InvalidCastException.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeCSWI_Parameters(uint parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));

            for (int i = 0; i < Nodes.Count; i++)
                if (Convert.ToBoolean((parameters >> i) & 1))
                    if (Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        if (Nodes[i].Name.Contains("Pos"))
                        {
                            PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)Nodes[i]);
                        }
                        PackIec61850ModelHeapNodeParameters(Nodes[i]);
                    }
        }
        /// <summary>
        /// Packs seven groups in a fixed order, each with its own mask. Each group's list is
        /// filtered by a name substring. Bit i therefore indexes the i-th matching node in ln.Nodes
        /// order, not that node's position in ln.Nodes.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
            PackIec61850ModelHeapLnNodeParametersFunction(ln.AnInParameters, ln.Nodes.Where(n => n.Name.Contains("AnIn")).ToList());
            PackIec61850ModelHeapLnNodeParametersFunction(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.Contains("SPCSO")).ToList());
            PackIec61850ModelHeapLnNodeParametersFunction(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.Contains("DPCSO")).ToList());
            PackIec61850ModelHeapLnNodeParametersFunction(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.Contains("ISCSO")).ToList());
            PackIec61850ModelHeapLnNodeParametersFunction(ln.IntInParameters, ln.Nodes.Where(n => n.Name.Contains("IntIn")).ToList());

            PackIec61850ModelHeapLnNodeParametersFunction(ln.AlmParameters, ln.Nodes.Where(n => n.Name.Contains("Alm")).ToList());
            PackIec61850ModelHeapLnNodeParametersFunction(ln.IndParameters, ln.Nodes.Where(n => n.Name.Contains("Ind")).ToList());
        }
        /// <summary>
        /// Every LN except LN_Type 1 starts with the common group. LN_Type 47 and 45 then take
        /// their specialised packers and return early, and all other types use the generic one. As
        /// a result, one LN-specific group follows the optional common group.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != 1)
            {
                PackIec61850ModelHeapLnNodeParametersFunction(ln.Common.Parameters, ln.Common?.Nodes);
            }

            if (ln.LN_Type == 47)
            {
                // An LN of type 47 must be a TIec61850ModelLN_GGIO_Settings instance, or this cast
                // throws.
                PackIec61850ModelHeapLnNodeGGIO_Parameters((TIec61850ModelLN_GGIO_Settings)ln);
                return;
            }
            if (ln.LN_Type == 45)
            {
                PackIec61850ModelHeapLnNodeCSWI_Parameters(ln.Parameters, ln.Nodes);
                return;
            }

            PackIec61850ModelHeapLnNodeParametersFunction(ln.Parameters, ln.Nodes);
        }
        public virtual void PackIec61850ModelHeapLnNode(TIec61850ModelCDC_NodeLN ln)
        {
            PackIec61850ModelHeapLnNodeBase(ln);
            PackIec61850ModelHeapLnNodeAllParameters(ln);
        }
        /// <summary>
        /// Returns the ModelHeap length before this LN is appended, which is the LN's start offset.
        /// For example, with 120 bytes already in the heap, the LN is written from byte 120 and 120
        /// is returned.
        /// </summary>
        public virtual uint PackIec61850ModelHeapLn(TIec61850ModelCDC_NodeLN ln)
        {
            uint offset = Convert.ToUInt32(_model.Iec61850.Model.ModelHeap.Count);
            PackIec61850ModelHeapLnNode(ln);
            return offset;
        }
        /// <summary>
        /// Writes one LD slot: the name reference, a ushort LN count, then one uint per LN slot up
        /// to IEC61850_MAX_LN_COUNT. Each uint holds the LN's ModelHeap offset, or four 0xFF bytes
        /// for an unused slot. Offsets are taken as each LN is packed, so LNs land in the heap in
        /// list order.
        /// </summary>
        public virtual void PackIec61850ModelLd(TIec61850Model_LogicalDevice ld)
        {
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(ld.Name)));
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(ld.ListLn.Count)));

            for (int j = 0; j < EnmuConstants.IEC61850_MAX_LN_COUNT(Version); j++)
            {
                if (j < ld.ListLn.Count)
                {
                    _bytes.AddRange(BitConverter.GetBytes(PackIec61850ModelHeapLn(ld.ListLn[j])));
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xFF);
                }
            }
        }
        public virtual void PackIec61850ModelLds()
        {
            // Writes exactly IEC61850_MAX_LD_COUNT slots. An unused slot is 4 + 4 × max-LN bytes
            // of 0xFF, where the leading four bytes stand in for the name reference and the LN
            // count.
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LD_COUNT(Version); i++)
            {
                if (i < _model.Iec61850.Model.Ld_Settings.Count)
                {
                    PackIec61850ModelLd(_model.Iec61850.Model.Ld_Settings[i]);
                }
                else
                {
                    _bytes.AddRangeMask(4 + 4 * EnmuConstants.IEC61850_MAX_LN_COUNT(Version), 0xFF);
                }
            }
        }
        /// <summary>
        /// Emits the model heap as a block of IEC61850_MODEL_HEAP_COUNT bytes directly after the LD
        /// table. A shorter heap is padded with 0xFF; for example, a limit of 4096 with 4000 used
        /// bytes adds 96 filler bytes. A longer heap is cut to the limit.
        /// </summary>
        public virtual void PackIec61850ModelHeap()
        {
            if (_model.Iec61850.Model.ModelHeap.Count < EnmuConstants.IEC61850_MODEL_HEAP_COUNT(Version))
            {
                _bytes.AddRange(_model.Iec61850.Model.ModelHeap.ToArray());
                _bytes.AddRangeMask(EnmuConstants.IEC61850_MODEL_HEAP_COUNT(Version) - _model.Iec61850.Model.ModelHeap.Count, 0xFF);
            }
            else
            {
                _bytes.AddRange(_model.Iec61850.Model.ModelHeap.Take(EnmuConstants.IEC61850_MODEL_HEAP_COUNT(Version)).ToArray());
                // The Russian warning says the model does not fit into the settings and part of
                // its elements will be lost. Packing still continues with the cut heap.
                MessageBox.Show($"IEC 61850: Модель не влезает в настройки, часть из элементов модели них будет утеряна.");
            }
        }
        /// <summary>
        /// Starts a fresh ModelHeap so LN offsets count from zero for this pass. The LD table must
        /// be packed before the heap is emitted, because packing the LDs is what fills it.
        /// </summary>
        public virtual void PackIec61850Model()
        {
            _model.Iec61850.Model.ModelHeap = new List<byte>();
            PackIec61850ModelLds();
            PackIec61850ModelHeap();
        }
        #endregion
        #region DataSet
        /// <summary>
        /// A parameter slot is the Ld field followed by the path as a heap reference.
        /// </summary>
        public virtual void PackIec61850DataSetParameter(TIec61850SettingsDataSetParameter parameter)
        {
            _bytes.AddRange(BitConverter.GetBytes(parameter.Ld));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(parameter.Path)));
        }
        /// <summary>
        /// Writes exactly IEC61850_MAX_DATASET_PARAMETERS slots; each unused slot is two 0xFF bytes
        /// followed by two zero bytes.
        /// </summary>
        public virtual void PackIec61850DataSetParameters(TIec61850SettingsDataSet dataSet)
        {
            for (int j = 0; j < EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(Version); j++)
            {
                if (j < dataSet.Parameters.Count)
                {
                    PackIec61850DataSetParameter(dataSet.Parameters[j]);
                }
                else
                {
                    _bytes.AddRangeMask(2, 0xFF);
                    _bytes.AddRangeMask(2, 0x00);
                }
            }
        }
        /// <summary>
        /// The data set header is Enable, Ld, Ln and Ln_i as single bytes, the name reference, then
        /// two 0xFF filler bytes. Convert.ToByte throws above 255 and turns true/false into 1/0.
        /// The parameter slots follow the header.
        /// </summary>
        public virtual void PackIec61850DataSet(TIec61850SettingsDataSet dataSet)
        {
            _bytes.Add(Convert.ToByte(dataSet.Enable));
            _bytes.Add(Convert.ToByte(dataSet.Ld));
            _bytes.Add(Convert.ToByte(dataSet.Ln));
            _bytes.Add(Convert.ToByte(dataSet.Ln_i));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(dataSet.Name)));
            _bytes.AddRangeMask(2, 0xFF);
            PackIec61850DataSetParameters(dataSet);
        }
        public virtual void PackIec61850DataSets()
        {
            for (int s = 0; s < EnmuConstants.IEC61850_MAX_DATASET(Version); s++)
            {
                if (s < _model.Iec61850.DataSets.Count)
                {
                    PackIec61850DataSet(_model.Iec61850.DataSets[s]);
                }
                else
                {
                    // An unused data set is 136 bytes of 0xFF. This literal is not computed from
                    // the layout above, so it must be adjusted whenever that layout changes.
                    _bytes.AddRangeMask(136, 0xFF);
                }
            }
        }
        #endregion
        #region Reports
        /// <summary>
        /// Packs the bit flags into a ushort, one bit per option, from bit 0 (segmentation) to bit
        /// 8 (sequence_number). The bits are distinct, so += acts as a bitwise OR. Example:
        /// segmentation plus sequence_number gives 0x0101.
        /// </summary>
        public virtual void PackIec61850ReportOptFlds(TIec61850SettingsOptFlds optFlds)
        {
            ushort bitOptFlds = 0;
            if (optFlds.segmentation) { bitOptFlds += 0x0001; }
            if (optFlds.conf_revision) { bitOptFlds += 0x0002; }
            if (optFlds.entryID) { bitOptFlds += 0x0004; }
            if (optFlds.buffer_overflow) { bitOptFlds += 0x0008; }
            if (optFlds.data_reference) { bitOptFlds += 0x0010; }
            if (optFlds.data_set_name) { bitOptFlds += 0x0020; }
            if (optFlds.reason_for_inclusion) { bitOptFlds += 0x0040; }
            if (optFlds.report_time_stamp) { bitOptFlds += 0x0080; }
            if (optFlds.sequence_number) { bitOptFlds += 0x0100; }

            // BitConverter writes in machine byte order, which is little-endian on common x86 and
            // ARM platforms.
            _bytes.AddRange(BitConverter.GetBytes(bitOptFlds));
        }
        /// <summary>
        /// Example: integrity plus data_change gives 0x02 + 0x10 = 0x12.
        /// </summary>
        public virtual void PackIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOps)
        {
            byte bitTrgOps = 0;
            if (trgOps.general_interrogation) { bitTrgOps += 0x01; }
            if (trgOps.integrity) { bitTrgOps += 0x02; }
            if (trgOps.data_update) { bitTrgOps += 0x04; }
            if (trgOps.quality_change) { bitTrgOps += 0x08; }
            if (trgOps.data_change) { bitTrgOps += 0x10; }

            _bytes.Add(bitTrgOps);
        }
        /// <summary>
        /// A report slot is the buffered flag, Ld, Ln and Ln_i, the name and RptID references, the
        /// data set byte and one zero pad. Then come OptFlds (2 bytes), TrgOps (1 byte), three zero
        /// bytes, and ConfRev and IntgPd at their own widths.
        /// </summary>
        public virtual void PackIec61850Report(TIec61850SettingsReport report)
        {
            _bytes.Add(Convert.ToByte(report.IsBuffered));
            _bytes.Add(Convert.ToByte(report.Ld));
            _bytes.Add(Convert.ToByte(report.Ln));
            _bytes.Add(Convert.ToByte(report.Ln_i));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.Name)));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.RptID)));
            _bytes.Add(Convert.ToByte(report.DataSet));
            _bytes.AddRangeMask(1, 0x00);
            PackIec61850ReportOptFlds(report.OptFlds);
            PackIec61850ReportTrgOps(report.TrgOps);
            _bytes.AddRangeMask(1, 0x00);
            _bytes.AddRangeMask(2, 0x00);
            _bytes.AddRange(BitConverter.GetBytes(report.ConfRev));
            _bytes.AddRange(BitConverter.GetBytes(report.IntgPd));
        }
        public virtual void PackIec61850Reports()
        {
            // Unused report slots are 24 bytes of 0xFF; this literal has to stay in step with the
            // size of a filled report slot.
            for (int r = 0; r < EnmuConstants.IEC61850_MAX_RCB(Version); r++)
            {
                if (r < _model.Iec61850.Reports.Count)
                {
                    PackIec61850Report(_model.Iec61850.Reports[r]);
                }
                else
                {
                    _bytes.AddRangeMask(24, 0xFF);
                }
            }
        }
        #endregion
        #region GOOSE
        /// <summary>
        /// Only the first two bytes of Addr are written, followed by two 0xFF bytes. The VLAN word
        /// puts VID in bits 0–11, CFI in bit 12 and user priority in bits 13–15, each masked to its
        /// width. Example: VID 100, CFI 0 and priority 4 give 0x0064 + 0x8000 = 0x8064.
        /// </summary>
        public virtual void PackIec61850GoosePublisherDstAddress(TIec61850SettingsDstAddress dstAddress)
        {
            _bytes.Add(dstAddress.Addr[0]);
            _bytes.Add(dstAddress.Addr[1]);
            _bytes.AddRangeMask(2, 0xFF);
            ushort bitVlan = 0;
            bitVlan += Convert.ToUInt16((dstAddress.VLAN.VID) & 0x0FFF);
            bitVlan += Convert.ToUInt16((dstAddress.VLAN.CFI & 0x01) << 12);
            bitVlan += Convert.ToUInt16((dstAddress.VLAN.User_priority & 0x07) << 13);
            _bytes.AddRange(BitConverter.GetBytes(bitVlan));
            _bytes.AddRange(BitConverter.GetBytes(dstAddress.APPID));
        }
        /// <summary>
        /// A GoCB slot is the EthIndex, Ld, Ln and Ln_i bytes, the name and GoID references, and
        /// the Enable and DataSet bytes. Two 0xFF fillers, ConfRev and the destination address
        /// block follow.
        /// </summary>
        public virtual void PackIec61850GoosePublisher(TIec61850SettingsGooosePublisher gooosePublisher)
        {
            _bytes.Add(gooosePublisher.EthIndex);
            _bytes.Add(gooosePublisher.Ld);
            _bytes.Add(gooosePublisher.Ln);
            _bytes.Add(gooosePublisher.Ln_i);
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.Name)));
            _bytes.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.GoID)));
            _bytes.Add(Convert.ToByte(gooosePublisher.Enable));
            _bytes.Add(gooosePublisher.DataSet);
            _bytes.AddRangeMask(2, 0xFF);
            _bytes.AddRange(BitConverter.GetBytes(gooosePublisher.ConfRev));
            PackIec61850GoosePublisherDstAddress(gooosePublisher.DstAddress);
        }
        public virtual void PackIec61850GoosePublishers()
        {
            // Timers T0 to T3 are written once, ahead of the slot table. Unused GoCB slots are 24
            // bytes of 0xFF each.
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT0));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT1));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT2));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT3));

            for (int g = 0; g < EnmuConstants.IEC61850_MAX_GoCB(Version); g++)
            {
                if (g < _model.Iec61850.GoosePublishers.GoCBs.Count)
                {
                    PackIec61850GoosePublisher(_model.Iec61850.GoosePublishers.GoCBs[g]);
                }
                else
                {
                    _bytes.AddRangeMask(24, 0xFF);
                }
            }
        }
        #endregion
        #region IEC-61850
        /// <summary>
        /// Builds the string heap in a local list sized to IEC61850_MAX_HEAP for the firmware
        /// version read from deviceInfo, padding with 0xFF or cutting the excess. It then inserts
        /// the list at the offset saved by PackIec61850. Because the block is inserted rather than
        /// appended, every byte of the other sections moves forward by the block size, and the heap
        /// ends up ahead of the Common block.
        /// </summary>
        public virtual void PackIec61850Heap()
        {
            List<byte> bytes = new List<byte>();
            if (_model.Iec61850.Heap.Count < EnmuConstants.IEC61850_MAX_HEAP((EnmuVersion)_model.deviceInfo.version.ver_proshivka))
            {
                bytes.AddRange(_model.Iec61850.Heap.ToArray());
                bytes.AddRangeMask(EnmuConstants.IEC61850_MAX_HEAP((EnmuVersion)_model.deviceInfo.version.ver_proshivka) - _model.Iec61850.Heap.Count, 0xFF);
            }
            else
            {
                bytes.AddRange(_model.Iec61850.Heap.Take(EnmuConstants.IEC61850_MAX_HEAP((EnmuVersion)_model.deviceInfo.version.ver_proshivka)).ToArray());
                // The Russian warning says not all settings fit and part of them will be lost.
                MessageBox.Show($"IEC 61850: Не все настройки влезают, часть из них будут утеряны.");
            }
            _bytes.InsertRange(_iec61850startOffset, bytes);
        }
        /// <summary>
        /// The order of calls here fixes the byte layout. The start offset must be recorded before
        /// anything is written, because PackIec61850Heap inserts at that offset. Both heaps are
        /// cleared first so entries from an earlier pass do not leak into this one.
        /// PackIec61850Heap must run last, after every section that calls SetStringToHeapIec61850.
        /// </summary>
        public virtual void PackIec61850()
        {
            _iec61850startOffset = _bytes.Count;
            _model.Iec61850.Heap?.Clear();
            _model.Iec61850.Model.ModelHeap?.Clear();
            PackIec61850Common();
            PackIec61850Mms();
            PackIec61850Model();
            PackIec61850DataSets();
            PackIec61850Reports();
            PackIec61850GoosePublishers();
            PackIec61850Heap();
        }
        #endregion

        #endregion
    }
}
