using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    /// <summary>
    /// IEC 61850 section, model to bytes: the mirror of UnPackIec61850 (pieces .UnPackHeap and
    /// .UnPackIec61850AndPackGlobal). The section starts with the string heap, but the strings are
    /// only known once the other parts are packed, so the heap is inserted at the section start
    /// last.
    /// </summary>
    public partial class Encs3mEXV01Serializer : Encs3mEXSerializer
    {
        /// <summary>
        /// A string reference that points at no string (reads back as empty).
        /// </summary>
        private const ushort EmptyHeapReference = 0xFFFF;

        private Encs3mEXVersion ImageVersion => (Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka;

        private ushort HeapReference(string str)
        {
            return string.IsNullOrEmpty(str) ? EmptyHeapReference : SetStringToHeapIec61850(str);
        }

        #region Iec61850 heap

        /// <summary>
        /// Puts the string heap, padded with zeros to its fixed size, at the start of the
        /// section.
        /// </summary>
        public virtual void PackIec61850Heap()
        {
            var heap = _model.Iec61850.Heap ?? new List<byte>();
            var size = Encs3mEXConstants.IEC61850_MAX_HEAP(ImageVersion);
            var bytes = heap.Take(size).ToList();
            bytes.AddRangeMask(size - bytes.Count, 0x00);
            _bytes.InsertRange((int)_iec61850heapStartOffset, bytes);
        }

        #endregion

        #region Iec61850 model

        /// <summary>
        /// Writes a logical node into the model heap and returns where it starts.
        /// </summary>
        public virtual int PackIec61850ModelHeapLn(TIec61850ModelCDC_NodeLN ln)
        {
            int heapIndex = _model.Iec61850.Model.ModelHeap.Count;
            PackIec61850ModelHeapLnNodeBase(ln);
            PackIec61850ModelHeapLnNodeAllParameters(ln);
            return heapIndex;
        }

        /// <summary>
        /// Parameters of a logical node in the order UnPackIec61850ModelHeapLnNodeParameters reads
        /// them: the common part (not for LLN0), then the node's own part.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != (byte)ViewModel.Iec61850.LogicalNodeType.LLN0 && ln.Common != null)
            {
                PackIec61850ModelHeapLnNodeParametersFunction(ln.Common.Parameters, ln.Common.Nodes);
            }

            if (ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.GGIO)
            {
                PackIec61850ModelHeapLnNodeGGIO_Parameters((TIec61850ModelLN_GGIO_Settings)ln);
            }
            else if (ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.CSWI)
            {
                PackIec61850ModelHeapLnNodeCSWI_Parameters(ln.Parameters, ln.Nodes);
            }
            else
            {
                PackIec61850ModelHeapLnNodeParametersFunction(ln.Parameters, ln.Nodes);
            }
        }

        /// <summary>
        /// GGIO keeps one parameter mask per group of numbered objects.
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
            PackIec61850ModelHeapLnNodeGGIO_Group(ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
        }

        /// <summary>
        /// One GGIO group: the mask, then each selected object (its command references first for
        /// SPCSO and DPCSO).
        /// </summary>
        public virtual void PackIec61850ModelHeapLnNodeGGIO_Group(uint parameters, List<TIec61850ModelCDC_Node> nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));
            for (int i = 0; i < nodes.Count; i++)
            {
                if (!Convert.ToBoolean((parameters >> i) & 0x01))
                    continue;
                if (nodes[i].Name.StartsWith("SPCSO"))
                    PackIec61850ModelHeapNode_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodes[i]);
                if (nodes[i].Name.StartsWith("DPCSO"))
                    PackIec61850ModelHeapNode_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodes[i]);
                if (nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    PackIec61850ModelHeapNodeParameters(nodes[i]);
            }
        }

        /// <summary>
        /// The first version keeps no command references for the GGIO controls (nothing is read
        /// back for them); later versions write them here.
        /// </summary>
        public virtual void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
        }

        /// <summary>
        /// The table of logical devices (name, number of nodes, a heap index per node slot),
        /// then the model heap of its fixed size.
        /// </summary>
        public virtual void PackIec61850Model()
        {
            if (_model.Iec61850.Model == null)
                _model.Iec61850.Model = new TIec61850SettingsModel();
            _model.Iec61850.Model.ModelHeap = new List<byte>();
            _iec61850heapModelStartOffset = _bytes.Count;

            var lds = _model.Iec61850.Model.Ld_Settings ?? new List<TIec61850Model_LogicalDevice>();
            for (int ldIndex = 0; ldIndex < Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version); ldIndex++)
            {
                var ld = ldIndex < lds.Count ? lds[ldIndex] : null;
                var lns = ld?.ListLn ?? new List<TIec61850ModelCDC_NodeLN>();
                var count = Math.Min(lns.Count, Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Version));
                _bytes.AddRange(BitConverter.GetBytes(HeapReference(ld?.Name)));
                _bytes.AddRange(BitConverter.GetBytes((ushort)count));
                for (int lnIndex = 0; lnIndex < Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Version); lnIndex++)
                {
                    var heapIndex = lnIndex < count ? PackIec61850ModelHeapLn(lns[lnIndex]) : -1;
                    _bytes.AddRange(BitConverter.GetBytes(heapIndex));
                }
            }

            var heapSize = Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version);
            var modelHeap = _model.Iec61850.Model.ModelHeap.Take(heapSize).ToList();
            _bytes.AddRange(modelHeap);
            _bytes.AddRangeMask(heapSize - modelHeap.Count, 0xFF);
        }

        #endregion

        #region Iec61850 data sets, reports, GOOSE

        public virtual void PackIec61850DataSet(TIec61850SettingsDataSet dataSet)
        {
            _bytes.Add(Convert.ToByte(dataSet?.Enable ?? false));
            _bytes.Add(dataSet?.LogicalDevice ?? 0);
            _bytes.Add(dataSet?.LogicalNode ?? 0);
            _bytes.Add(dataSet?.LogicalNodeInstance ?? 0);
            _bytes.AddRange(BitConverter.GetBytes(HeapReference(dataSet?.Name)));
            // align
            _bytes.AddRangeMask(2, 0x00);

            var parameters = dataSet?.Parameters ?? new List<TIec61850SettingsDataSetParameter>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(Version); i++)
            {
                if (i < parameters.Count)
                {
                    _bytes.AddRange(BitConverter.GetBytes(parameters[i].Ld));
                    _bytes.AddRange(BitConverter.GetBytes(HeapReference(parameters[i].Path)));
                }
                else
                {
                    // An unused slot: its logical device is out of range, so it is skipped on read.
                    _bytes.AddRange(BitConverter.GetBytes((ushort)0xFFFF));
                    _bytes.AddRange(BitConverter.GetBytes(EmptyHeapReference));
                }
            }
        }

        public virtual void PackIec61850DataSets()
        {
            var dataSets = _model.Iec61850.DataSets ?? new List<TIec61850SettingsDataSet>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_DATASET(Version); i++)
            {
                PackIec61850DataSet(i < dataSets.Count ? dataSets[i] : null);
            }
        }

        public virtual void PackIec61850ReportOptFlds(TIec61850SettingsOptFlds optFlds)
        {
            ushort flags = 0;
            if (optFlds != null)
            {
                flags |= (ushort)(optFlds.segmentation ? 0x0001 : 0);
                flags |= (ushort)(optFlds.conf_revision ? 0x0002 : 0);
                flags |= (ushort)(optFlds.entryID ? 0x0004 : 0);
                flags |= (ushort)(optFlds.buffer_overflow ? 0x0008 : 0);
                flags |= (ushort)(optFlds.data_reference ? 0x0010 : 0);
                flags |= (ushort)(optFlds.data_set_name ? 0x0020 : 0);
                flags |= (ushort)(optFlds.reason_for_inclusion ? 0x0040 : 0);
                flags |= (ushort)(optFlds.report_time_stamp ? 0x0080 : 0);
                flags |= (ushort)(optFlds.sequence_number ? 0x0100 : 0);
            }
            _bytes.AddRange(BitConverter.GetBytes(flags));
        }

        public virtual void PackIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOps)
        {
            byte flags = 0;
            if (trgOps != null)
            {
                flags |= (byte)(trgOps.general_interrogation ? 0x01 : 0);
                flags |= (byte)(trgOps.integrity ? 0x02 : 0);
                flags |= (byte)(trgOps.data_update ? 0x04 : 0);
                flags |= (byte)(trgOps.quality_change ? 0x08 : 0);
                flags |= (byte)(trgOps.data_change ? 0x10 : 0);
            }
            _bytes.Add(flags);
        }

        public virtual void PackIec61850Report(TIec61850SettingsReport report)
        {
            _bytes.Add(Convert.ToByte(report?.IsBuffered ?? false));
            _bytes.Add(report?.LogicalDevice ?? 0);
            _bytes.Add(report?.LogicalNode ?? 0);
            _bytes.Add(report?.LogicalNodeInstance ?? 0);
            _bytes.AddRange(BitConverter.GetBytes(HeapReference(report?.Name)));
            _bytes.AddRange(BitConverter.GetBytes(HeapReference(report?.ReportId)));
            _bytes.Add(report?.DataSet ?? 0);
            // align
            _bytes.Add(0);
            PackIec61850ReportOptFlds(report?.OptFlds);
            PackIec61850ReportTrgOps(report?.TrgOps);
            // align
            _bytes.Add(0);
            // bufTime: not kept in the model
            _bytes.AddRange(BitConverter.GetBytes((short)0));
            _bytes.AddRange(BitConverter.GetBytes(report?.ConfRev ?? 0));
            _bytes.AddRange(BitConverter.GetBytes(report?.IntgPd ?? 0));
        }

        public virtual void PackIec61850Reports()
        {
            var reports = _model.Iec61850.Reports ?? new List<TIec61850SettingsReport>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_RCB(Version); i++)
            {
                PackIec61850Report(i < reports.Count ? reports[i] : null);
            }
        }

        public virtual void PackIec61850GoosePublisherDstAddress(TIec61850SettingsDstAddress dstAddress)
        {
            _bytes.Add(dstAddress?.Addr?.Count > 0 ? dstAddress.Addr[0] : (byte)0);
            _bytes.Add(dstAddress?.Addr?.Count > 1 ? dstAddress.Addr[1] : (byte)0);
            // align
            _bytes.AddRangeMask(2, 0x00);
            ushort tci = 0;
            if (dstAddress?.VLAN != null)
            {
                tci |= (ushort)(dstAddress.VLAN.VID & 0x0FFF);
                tci |= (ushort)((dstAddress.VLAN.CFI & 0x0001) << 12);
                tci |= (ushort)((dstAddress.VLAN.User_priority & 0x0007) << 13);
            }
            _bytes.AddRange(BitConverter.GetBytes(tci));
            _bytes.AddRange(BitConverter.GetBytes(dstAddress?.APPID ?? 0));
        }

        public virtual void PackIec61850GoosePublisher(TIec61850SettingsGooosePublisher goose)
        {
            _bytes.Add(goose?.EthIndex ?? 0);
            _bytes.Add(goose?.LogicalDevice ?? 0);
            _bytes.Add(goose?.LogicalNode ?? 0);
            _bytes.Add(goose?.LogicalNodeInstance ?? 0);
            _bytes.AddRange(BitConverter.GetBytes(HeapReference(goose?.Name)));
            _bytes.AddRange(BitConverter.GetBytes(HeapReference(goose?.GoID)));
            _bytes.Add(Convert.ToByte(goose?.Enable ?? false));
            _bytes.Add(goose?.DataSet ?? 0);
            // align
            _bytes.AddRangeMask(2, 0x00);
            _bytes.AddRange(BitConverter.GetBytes(goose?.ConfRev ?? 0));
            PackIec61850GoosePublisherDstAddress(goose?.DstAddress);
        }

        public virtual void PackIec61850GoosePublishers()
        {
            var publishers = _model.Iec61850.GoosePublishers ?? new TIec61850SettingsGooosePublishers();
            _bytes.AddRange(BitConverter.GetBytes(publishers.TimerT0));
            _bytes.AddRange(BitConverter.GetBytes(publishers.TimerT1));
            _bytes.AddRange(BitConverter.GetBytes(publishers.TimerT2));
            _bytes.AddRange(BitConverter.GetBytes(publishers.TimerT3));
            var goCBs = publishers.GoCBs ?? new List<TIec61850SettingsGooosePublisher>();
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_GoCB(Version); i++)
            {
                PackIec61850GoosePublisher(i < goCBs.Count ? goCBs[i] : null);
            }
        }

        #endregion

        /// <summary>
        /// The section in the order UnPackIec61850 reads it: heap, common, MMS, model, data sets,
        /// reports, GOOSE.
        /// </summary>
        public virtual void PackIec61850()
        {
            if (_model.Iec61850 == null)
                _model.Iec61850 = new TIec61850Settings();
            if (_model.Iec61850.Common == null)
                _model.Iec61850.Common = new TIec61850SettingsCommon();
            if (_model.Iec61850.Mms == null)
                _model.Iec61850.Mms = new TIec61850SettingsMms();
            _iec61850heapStartOffset = _bytes.Count;
            _model.Iec61850.Heap = new List<byte>();
            PackIec61850Common();
            PackIec61850Mms();
            PackIec61850Model();
            PackIec61850DataSets();
            PackIec61850Reports();
            PackIec61850GoosePublishers();
            PackIec61850Heap();
        }

        #region Iec61850 client control

        // A control of an IEC 61850 client device: logical device (identifier), object
        // reference, originator category and identity, check conditions, control number, test
        // flag and control model. Strings are fixed fields in code page 1251, zero padded.

        private const int ControlOriginLength = 64;

        public virtual List<byte> PackIec61850Client_ControlLd(TIec61850Settings_ClientControl control)
        {
            return EncodingStringToArray(control.Ld, Encs3mEXConstants.IEC61850_MAX_IDENTIFIER + 1, true).ToList();
        }

        public virtual List<byte> PackIec61850Client_ControlName(TIec61850Settings_ClientControl control)
        {
            return EncodingStringToArray(control.Name, Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE + 1, true).ToList();
        }

        public virtual byte PackIec61850Client_ControlOrCat(TIec61850Settings_ClientControl control)
        {
            return control.orCat;
        }

        public virtual List<byte> PackIec61850Client_ControlOrigin(TIec61850Settings_ClientControl control)
        {
            var origin = (control.orIdent ?? new List<byte>()).Take(ControlOriginLength).ToList();
            origin.AddRangeMask(ControlOriginLength - origin.Count, 0x00);
            return origin;
        }

        public virtual byte PackIec61850Client_ControlCheck(TIec61850Settings_ClientControl control)
        {
            byte check = 0;
            if (control.Check != null)
            {
                check |= (byte)(control.Check.synchrocheck ? 0x01 : 0);
                check |= (byte)(control.Check.interlock_check ? 0x02 : 0);
            }
            return check;
        }

        public virtual byte PackIec61850Client_ControlCtlNum(TIec61850Settings_ClientControl control)
        {
            return control.ctlNum;
        }

        public virtual byte PackIec61850Client_ControlTest(TIec61850Settings_ClientControl control)
        {
            return Convert.ToByte(control.Test);
        }

        public virtual byte PackIec61850Client_ControlType(TIec61850Settings_ClientControl control)
        {
            return control.CtlModel;
        }

        public virtual List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
        {
            var list = new List<byte>();
            list.AddRange(PackIec61850Client_ControlLd(control));
            list.AddRange(PackIec61850Client_ControlName(control));
            list.Add(PackIec61850Client_ControlOrCat(control));
            list.AddRange(PackIec61850Client_ControlOrigin(control));
            list.Add(PackIec61850Client_ControlCheck(control));
            list.Add(PackIec61850Client_ControlCtlNum(control));
            list.Add(PackIec61850Client_ControlTest(control));
            list.Add(PackIec61850Client_ControlType(control));
            return list;
        }

        private static string ReadFixedString(ByteReader reader, int length)
        {
            var bytes = reader.ReadBytes(length).TakeWhile(b => b != 0).ToArray();
            return Encoding.GetEncoding(1251).GetString(bytes);
        }

        public virtual void UnPackIec61850ClientControl_Ld(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Ld = ReadFixedString(reader, Encs3mEXConstants.IEC61850_MAX_IDENTIFIER + 1);
        }

        public virtual void UnPackIec61850ClientControl_Name(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Name = ReadFixedString(reader, Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE + 1);
        }

        public virtual void UnPackIec61850ClientControl_Origin(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.orCat = reader.ReadByte();
            control.orIdent = reader.ReadBytes(ControlOriginLength).ToList();
        }

        public virtual void UnPackIec61850ClientControl_Check(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            var check = reader.ReadByte();
            control.Check = new TIec61850Settings_ControlCheck
            {
                synchrocheck = Convert.ToBoolean(check & 0x01),
                interlock_check = Convert.ToBoolean((check >> 1) & 0x01)
            };
        }

        public virtual void UnPackIec61850ClientControl_ctlNum(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.ctlNum = reader.ReadByte();
        }

        public virtual void UnPackIec61850ClientControl_test(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.Test = Convert.ToBoolean(reader.ReadByte());
        }

        public virtual void UnPackIec61850ClientControl_type(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.CtlModel = reader.ReadByte();
        }

        /// <summary>
        /// The mirror of PackIec61850Client_Control (the originator category is read with the
        /// origin).
        /// </summary>
        public virtual void UnPackIec61850ClientControl(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            UnPackIec61850ClientControl_Ld(reader, control);
            UnPackIec61850ClientControl_Name(reader, control);
            UnPackIec61850ClientControl_Origin(reader, control);
            UnPackIec61850ClientControl_Check(reader, control);
            UnPackIec61850ClientControl_ctlNum(reader, control);
            UnPackIec61850ClientControl_test(reader, control);
            UnPackIec61850ClientControl_type(reader, control);
        }

        #endregion

        #region Summation of internal TI

        // A summation of internal TI in the device heap: signature 0x6405, number of terms,
        // a byte with the kind (bit 6 float group, bit 7 divider), the coefficient and the
        // addresses of the terms.

        private const ushort SumInternalSignature = 0x6405;

        public virtual List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            var bytes = new List<byte>();
            var addresses = parameter.Adr_element ?? new List<ushort>();
            bytes.AddRange(BitConverter.GetBytes(SumInternalSignature));
            bytes.Add((byte)addresses.Count);
            byte kind = 0;
            kind |= (byte)((parameter.float_group & 0x1) << 6);
            kind |= (byte)((parameter.delitel & 0x1) << 7);
            bytes.Add(kind);
            bytes.AddRange(parameter.float_group == 0 ? BitConverter.GetBytes(parameter.long_koeff) : BitConverter.GetBytes(parameter.float_koeff));
            foreach (var address in addresses)
                bytes.AddRange(BitConverter.GetBytes(address));
            return bytes;
        }

        public virtual void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, ushort heapAddress)
        {
            var heapOffset = heapAddress * 4;
            var reader = new ByteReader(_model.heap.Skip(heapOffset).ToArray());
            if (reader.ReadUInt16() != SumInternalSignature)
                return;
            var parameter = new TSequence_internal_parameters();
            parameter.num_internal_parameters = reader.ReadByte();
            var kind = reader.ReadByte();
            parameter.float_group = (byte)((kind >> 6) & 0x1);
            parameter.delitel = (byte)((kind >> 7) & 0x1);
            if (parameter.float_group == 0)
                parameter.long_koeff = reader.ReadInt32();
            else
                parameter.float_koeff = reader.ReadSingle();
            parameter.Adr_element = new List<ushort>();
            for (int i = 0; i < parameter.num_internal_parameters; i++)
                parameter.Adr_element.Add(reader.ReadUInt16());
            summ_parameters.index_Sequence_internal_parameters.Add(parameter);
            RefreshHeapOffsetFour(heapOffset + (int)reader.BaseStream.Position);
        }

        #endregion
    }
}
