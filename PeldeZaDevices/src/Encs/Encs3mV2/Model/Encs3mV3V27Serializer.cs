/*
 * Reads and writes the IEC 61850 part of a device configuration image for format V27, overriding
 * the V26 serializer it derives from. Fixed-size headers (the edition, the GOOSE timers, and a
 * count plus a heap offset for each table) go through the shared _reader and _bytes streams. Table
 * records, strings and node parameters live in two separate byte heaps, _model.Iec61850.Heap and
 * _model.Iec61850.Model.ModelHeap. Each Pack method has an UnPack twin that must consume exactly
 * the bytes it wrote, in the same order, because the records carry no length fields and one
 * misplaced field shifts every later read. Both directions are driven from PackIec61850 and
 * UnPackIec61850, whose section order must match.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel.Iec61850;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mV2.ViewModel;

namespace PeldeZa.Devices.Encs.Encs3mV2.Model
{
    public partial class Encs3mV3V27Serializer : Encs3mV3V26Serializer
    {
        /// <summary>
        /// Passed to the Encs3mV3Constants limit functions below, so the maximum numbers of data
        /// sets, data set members, report control blocks and GOOSE control blocks are those of V27.
        /// </summary>
        protected override Encs3mV2Version Version => Encs3mV2Version.V27;
        protected override int HeapOffset => 177356;

        /// <summary>
        /// Pads the shared heap so that the next block starts on a 4-byte boundary. For example,
        /// with 10 bytes in the heap, rest is 2 and two 0xFF filler bytes are appended, so the next
        /// block starts at 12. A heap that is already aligned, including an empty one, is left as
        /// it is.
        /// </summary>
        public void Iec61850AlignHeap()
        {
            int rest = _model.Iec61850.Heap.Count % 4;
            if (rest > 0)
            {
                _model.Iec61850.Heap.AddRangeMask(4 - rest, 0xFF);
            }
        }
        /// <summary>
        /// Appends a finished block to the shared heap and returns its starting byte offset, which
        /// the caller writes into the fixed part as a ushort. Alignment runs first, so the returned
        /// offset is always a multiple of 4. Convert.ToUInt16 throws OverflowException once the
        /// heap holds more than 65535 bytes, so the whole heap must stay within a 16-bit offset
        /// range.
        /// </summary>
        public ushort Iec61850HeapAdd(List<byte> bytes)
        {
            Iec61850AlignHeap();
            // The count after alignment is the position where the new bytes will begin.
            ushort bytesIndex = Convert.ToUInt16(_model.Iec61850.Heap.Count);
            _model.Iec61850.Heap.AddRange(bytes);
            return bytesIndex;
        }

        /// <summary>
        /// Reads a 16-byte subscriber record made of five 16-bit string references followed by a
        /// 6-byte MAC. Each reference counts in 4-byte units, so it is multiplied by 4 to get a
        /// byte position: a stored 7 resolves the string at heap byte 28. The field order must stay
        /// the same as in PackGooseSubscriber.
        /// </summary>
        public override void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
        {
            var ied = byteReader.ReadUInt16();
            gooseSubscriber.Ied = UnPackHeapGooseString((ushort)(ied * 4));
            var ld = byteReader.ReadUInt16();
            gooseSubscriber.LogicalDevice = UnPackHeapGooseString((ushort)(ld * 4));
            var name = byteReader.ReadUInt16();
            gooseSubscriber.Name = UnPackHeapGooseString((ushort)(name * 4));
            var dataSet = byteReader.ReadUInt16();
            gooseSubscriber.DataSet = UnPackHeapGooseString((ushort)(dataSet * 4));
            var gooseId = byteReader.ReadUInt16();
            gooseSubscriber.GooseId = UnPackHeapGooseString((ushort)(gooseId * 4));
            gooseSubscriber.DstAddress.MAC = new MAC_adr(byteReader.ReadBytes(6));
        }

        /// <summary>
        /// Reads the four single-byte value fields of a client control in stream order: the type, a
        /// padding byte kept as read, the on value and the off value.
        /// </summary>
        public virtual void UnPackIec61850ClientControl_Value(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            control.valueType = reader.ReadByte();
            control.valuePadding = reader.ReadByte();
            control.valueOn = reader.ReadByte();
            control.valueOff = reader.ReadByte();
        }
        /// <summary>
        /// The value block sits between the name and the origin, and the remaining steps are
        /// inherited. This order must mirror PackIec61850Client_Control, or every later field is
        /// read from the wrong byte.
        /// </summary>
        public override void UnPackIec61850ClientControl(ByteReader reader, TIec61850Settings_ClientControl control)
        {
            UnPackIec61850ClientControl_Ld(reader, control);
            UnPackIec61850ClientControl_Name(reader, control);
            UnPackIec61850ClientControl_Value(reader, control);
            UnPackIec61850ClientControl_Origin(reader, control);
            UnPackIec61850ClientControl_Check(reader, control);
            UnPackIec61850ClientControl_ctlNum(reader, control);
            UnPackIec61850ClientControl_test(reader, control);
            UnPackIec61850ClientControl_type(reader, control);
        }

        /// <summary>
        /// The edition takes one byte and is followed by three filler bytes that are read and
        /// dropped, keeping the field 4 bytes long. It must be read before the model, because the
        /// GGIO parameter layout read later depends on the edition.
        /// </summary>
        public virtual void UnPackIec61850Standart()
        {
            _model.Iec61850.Standart = new TIec61850SettingsStandart();
            _model.Iec61850.Standart.Edition = (Iec61850EditionEnum)_reader.ReadByte();
            _reader.ReadBytes(3);
        }

        /// <summary>
        /// Reads node.ParametersCount 32-bit words, each a bitmask of which child nodes have stored
        /// parameters, and advances heapIndex by 4 per word. Bit j % 32 of word j / 32 stands for
        /// child j, so child 37 is bit 5 of the second word.
        /// </summary>
        public virtual List<uint> UnPackIec61850ModelHeap_Node_ParametersSelected(ref int heapIndex, TIec61850ModelCDC_Node node)
        {
            var parameters = new List<uint>();
            for (int j = 0; j < node.ParametersCount; j++)
            {
                // BitConverter reads in the machine byte order, the same order
                // BitConverter.GetBytes uses on the write side.
                parameters.Add(BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex));
                heapIndex += 4;
            }
            return parameters;
        }
        /// <summary>
        /// Reads a directly stored value. String types are zero-terminated, so heapIndex moves past
        /// the bytes and the terminator: a 5-character string advances it by 6. Every other data
        /// type takes exactly 4 bytes, so the write side must store 4-byte values for them or all
        /// later reads shift.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNodeValue(ref int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
                || node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
            {
                // TakeWhile stops at the first zero byte; if no zero follows, the value runs to
                // the end of the heap.
                node.Value.Value = _model.Iec61850.Model.ModelHeap
                    .Skip(heapIndex)
                    .TakeWhile(x => x != 0).ToList();
                heapIndex += node.Value.Value.Count + 1;
            }
            else
            {
                node.Value.Value = _model.Iec61850.Model.ModelHeap
                    .Skip(heapIndex)
                    .Take(4).ToList();
                heapIndex += 4;
            }
        }
        /// <summary>
        /// Reads a 16-bit reference index. For the stVal attribute of a DPC or DPS data object a
        /// second reference follows; it is read by the inherited
        /// UnPackIec61850ModelHeapNodeValue2Ref, which returns the advanced position. The same
        /// condition decides whether PackIec61850ModelHeapNodeValueRef writes it.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNodeValueRef(ref int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            node.Value.Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
            {
                if (node.Name == "stVal")
                {
                    heapIndex = UnPackIec61850ModelHeapNodeValue2Ref (heapIndex, node);
                }
            }
        }
        /// <summary>
        /// Reads one data attribute: a binding byte whose low nibble is the source and high nibble
        /// the type, then a payload chosen by the source. A binding byte of 0x21 gives source 1 and
        /// type 2. Sources other than Value and ValueRef carry no payload, so for them only the
        /// binding byte is consumed.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode(ref int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            // These three attributes have nothing stored in the heap, not even a binding byte, and
            // keep whatever Value and Settings they already had; the write side skips the same
            // names.
            if (node.Name == "orCat"
                || node.Name == "orIdent"
                || node.Name == "ctlNum") return;//Skip unused

            // Fresh Value and Settings objects replace any earlier ones before they are filled.
            node.Value = new TIec61850Mapping_NodeValue();
            node.Settings = new TIec61850Mapping_NodeBase();
            byte binding = this._model.Iec61850.Model.ModelHeap[heapIndex++];
            node.Settings.Source = Convert.ToByte(binding & 0x0F);
            node.Settings.Type = Convert.ToByte(binding >> 4 & 0x0F);
            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value:
                    UnPackIec61850ModelHeapNodeValue(ref heapIndex, node);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    UnPackIec61850ModelHeapNodeValueRef(ref heapIndex, node, parentNode);
                    break;
            }
        }

        /// <summary>
        /// Reads a data object's block: its bitmask words, then, in child order, the stored data of
        /// each selected child. DO children recurse with their own bitmask, DA children are read as
        /// single attributes, and any other child type consumes nothing even when its bit is set.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_Node_Parameters(ref int heapIndex, TIec61850ModelCDC_Node node)
        {
            node.ParametersList = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, node);
            for (int j = 0; j < node.Nodes.Count; j++)
            {
                // ParametersList must hold a word for every 32 children, which holds when
                // ParametersCount words cover node.Nodes.Count; otherwise indexing the list
                // throws.
                if (Convert.ToBoolean(node.ParametersList[j / 32] >> j % 32 & 0x1))
                {
                    if (node.Nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, node.Nodes[j]);
                    }
                    else if (node.Nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        UnPackIec61850ModelHeapNode(ref heapIndex, (TIec61850ModelCDC_NodeDA)node.Nodes[j], node);
                    }
                }
            }
        }

        /// <summary>
        /// An SPCSO control block is 8 bytes: two 16-bit value indices and a 32-bit confirmation
        /// time, in the order PackIec61850ModelHeapNode_GGIO_SPCSO writes them.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref int heapIndex, TIec61850ModelCDC_SPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }
        /// <summary>
        /// Same 8-byte layout as the SPCSO block, stored on a DPC settings node.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }

        /// <summary>
        /// The CSWI Pos block is 12 bytes: two 16-bit string references for the interlocking and
        /// switching LN names, resolved through the inherited GetStingFromHeapIec61850 with the
        /// identifier length limit, then the same 8-byte index and time block as the GGIO controls.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapNode_CSWI_Pos(ref int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.InterlockingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.SwitchingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;

            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
        }

        /// <summary>
        /// Reads one GGIO group: a single 32-bit mask where bit j selects the j-th node of the
        /// filtered list. For SPCSO and DPCSO nodes the 8-byte control block comes first, then the
        /// node's generic parameter block. The mask is returned so it can be kept on the LN and
        /// written back unchanged.
        /// </summary>
        public virtual uint UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref int heapIndex, List<TIec61850ModelCDC_Node> Nodes)
        {
            uint parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;

            for (int j = 0; j < Nodes.Count; j++)
            {
                if (Convert.ToBoolean(parameters >> j & 0x1))
                {
                    // Names are tested by prefix, so each node is cast to the settings type of its
                    // group; the caller passes one group per call.
                    if (Nodes[j].Name.StartsWith("SPCSO"))
                    {
                        UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref heapIndex, (TIec61850ModelCDC_SPC_Settings)Nodes[j]);
                    }
                    if (Nodes[j].Name.StartsWith("DPCSO"))
                    {
                        UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref heapIndex, (TIec61850ModelCDC_DPC_Settings)Nodes[j]);
                    }
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, Nodes[j]);
                }
            }
            return parameters;
        }
        /// <summary>
        /// Reads the GGIO groups in a fixed order that depends on the edition read earlier: seven
        /// groups for Edition1, ten in a different order otherwise. Each group is one mask plus its
        /// selected nodes. The order must match PackIec61850ModelHeapLnNodeGGIO_Parameters exactly.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref int heapIndex, TIec61850ModelLN_GGIO_Settings ln)
        {
            if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition1)
            {
                ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
                ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
            }
            else
            {
                ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                ln.WrnParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
                ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
                ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                ln.AnOutParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
                ln.CntRsParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
                ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            }
        }

        /// <summary>
        /// Only the Pos data object of a CSWI node has an extra block, read before its generic
        /// parameters; other LN types and data objects add nothing here.
        /// </summary>
        public virtual void UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref int heapIndex, TIec61850ModelCDC_NodeLN ln, TIec61850ModelCDC_Node node)
        {
            //LN: CSWI
            if (ln.LN_Type == (byte)Encs3mV2ModelCDC_LnType.CSWI && node.Name.StartsWith("Pos"))
            {
                UnPackIec61850ModelHeapNode_CSWI_Pos(ref heapIndex, (TIec61850ModelCDC_DPC_Settings)node);
            }
        }
        /// <summary>
        /// Reads an LN's own block: the bitmask words, then each selected node, then for GGIO the
        /// group masks. Bits count positions within the nodes whose Index is 0, not within all of
        /// ln.Nodes, so the first node with Index 0 is bit 0 even if other nodes precede it.
        /// </summary>
        public virtual List<uint> UnPackIec61850ModelHeap_LnNode_Parameters(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            var parameters = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln);
            var nodes = ln.Nodes.Where(x => x.Index == 0).ToList();
            for (int j = 0; j < nodes.Count; j++)
            {
                if (Convert.ToBoolean(parameters[j / 32] >> j % 32 & 0x1))
                {
                    UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref heapIndex, ln, nodes[j]);
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, nodes[j]);
                }
            }
            //LN: GGIO
            if (ln.LN_Type == (byte)Encs3mV2ModelCDC_LnType.GGIO)
            {
                UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref heapIndex, (TIec61850ModelLN_GGIO_Settings)ln);
            }
            return parameters;
        }

        /// <summary>
        /// Reads the common data block of the LN: the bitmask words of ln.Common, then the generic
        /// parameters of each selected child of ln.Common. The caller checks ln.Common for null
        /// first.
        /// </summary>
        public virtual List<uint> UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            var parameters = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln.Common);
            for (int j = 0; j < ln.Common.Nodes.Count; j++)
            {
                if (Convert.ToBoolean(parameters[j / 32] >> j % 32 & 0x1))
                {
                    UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, ln.Common.Nodes[j]);
                }
            }
            return parameters;
        }

        /// <summary>
        /// Reads one LN starting at heapIndex: the common block comes first, except for LLN0 or
        /// when Common is null, then the LN's own block. heapIndex is taken by value, so the
        /// position reached is not returned to the caller; each LN is read from its own starting
        /// offset.
        /// </summary>
        public override void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            //Common
            if (ln.LN_Type != (byte)Encs3mV2ModelCDC_LnType.LLN0)
            {
                if (ln.Common != null)
                {
                    ln.Common.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref heapIndex, ln));
                }
            }
            // ParametersList is cleared before it is filled so that a repeated read does not
            // append to an older mask.
            ln.ParametersList.Clear();
            ln.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_Parameters(ref heapIndex, ln));
        }

        /// <summary>
        /// Reads one 4-byte data set member: a 16-bit Ld value, then a 16-bit string reference
        /// whose string goes through Encs3mV2Features.Iec61850_Validation_ObjectRefference before
        /// it is stored as the path.
        /// </summary>
        public virtual TIec61850SettingsDataSetParameter UnPackIec61850DataSetParameterHeap(ref ushort heapIndex)
        {
            TIec61850SettingsDataSetParameter parameter = new TIec61850SettingsDataSetParameter();
            parameter.Ld = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            parameter.Path = Encs3mV2Features.Iec61850_Validation_ObjectRefference(GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER));
            heapIndex += 2;
            return parameter;
        }
        /// <summary>
        /// A data set entry holds a member count and the heap offset of a separate block of 4-byte
        /// members. The members are read from that offset, while the caller's heapIndex only moves
        /// past these 4 bytes.
        /// </summary>
        public virtual List<TIec61850SettingsDataSetParameter> UnPackIec61850DataSetParametersHeap(ref ushort heapIndex)
        {
            var parameters = new List<TIec61850SettingsDataSetParameter>();
            ushort parametersCount = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            ushort parametersData = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            for (int i = 0; i < parametersCount; i++)
            {
                // Reading stops at the per-version maximum even if the stored count is larger, the
                // same limit the write side applies.
                if (i >= Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(this.Version)) break;
                parameters.Add(UnPackIec61850DataSetParameterHeap(ref parametersData));
            }
            return parameters;
        }

        /// <summary>
        /// A data set entry is 12 bytes: the enable, Ld, Ln and Ln_i bytes, a 16-bit name
        /// reference, two filler bytes, then the member count and offset.
        /// </summary>
        public virtual TIec61850SettingsDataSet UnPackIec61850DataSetHeap(ref ushort heapIndex)
        {
            TIec61850SettingsDataSet dataSet = new TIec61850SettingsDataSet();
            // Any non-zero byte reads as enabled; the write side stores 1 or 0.
            dataSet.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            dataSet.Ld = _model.Iec61850.Heap[heapIndex++];
            dataSet.Ln = _model.Iec61850.Heap[heapIndex++];
            dataSet.Ln_i = _model.Iec61850.Heap[heapIndex++];
            dataSet.Name=GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            // Skips the two 0xFF filler bytes written by PackIec61850DataSetHeap.
            heapIndex += 2;

            dataSet.Parameters = UnPackIec61850DataSetParametersHeap(ref heapIndex);
            return dataSet;
        }
        /// <summary>
        /// The main stream holds only the count and the heap offset of the data set table. The
        /// 12-byte entries sit one after another in the heap, so dataSetsData walks from one entry
        /// to the next.
        /// </summary>
        public override void UnPackIec61850DataSets()
        {
            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();
            ushort dataSetsCount = _reader.ReadUInt16();
            ushort dataSetsData = _reader.ReadUInt16();
            for (int i = 0; i < dataSetsCount; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_DATASET(this.Version)) break;
                _model.Iec61850.DataSets.Add(UnPackIec61850DataSetHeap(ref dataSetsData));
            }
        }

        /// <summary>
        /// Bits 0 to 8 of a 16-bit word map to the nine optional-field flags, in the order
        /// PackIec61850ReportOptFldsHeap sets them; higher bits are ignored.
        /// </summary>
        public virtual TIec61850SettingsOptFlds UnPackIec61850ReportOptFldsHeap(ref ushort heapIndex)
        {
            TIec61850SettingsOptFlds optFlds = new TIec61850SettingsOptFlds();
            var uOptFlds = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            optFlds.segmentation = Convert.ToBoolean(uOptFlds >> 0 & 0x1);
            optFlds.conf_revision = Convert.ToBoolean(uOptFlds >> 1 & 0x1);
            optFlds.entryID = Convert.ToBoolean(uOptFlds >> 2 & 0x1);
            optFlds.buffer_overflow = Convert.ToBoolean(uOptFlds >> 3 & 0x1);
            optFlds.data_reference = Convert.ToBoolean(uOptFlds >> 4 & 0x1);
            optFlds.data_set_name = Convert.ToBoolean(uOptFlds >> 5 & 0x1);
            optFlds.reason_for_inclusion = Convert.ToBoolean(uOptFlds >> 6 & 0x1);
            optFlds.report_time_stamp = Convert.ToBoolean(uOptFlds >> 7 & 0x1);
            optFlds.sequence_number = Convert.ToBoolean(uOptFlds >> 8 & 0x1);
            return optFlds;
        }
        /// <summary>
        /// One byte whose bits 0 to 4 map to the five trigger options; bits 5 to 7 are ignored.
        /// </summary>
        public virtual TIec61850SettingsTrgOps UnPackIec61850ReportTrgOpsHeap(ref ushort heapIndex)
        {
            TIec61850SettingsTrgOps trgOps = new TIec61850SettingsTrgOps();
            var uTrgOps = _model.Iec61850.Heap[heapIndex++];
            trgOps.general_interrogation = Convert.ToBoolean(uTrgOps >> 0 & 0x1);
            trgOps.integrity = Convert.ToBoolean(uTrgOps >> 1 & 0x1);
            trgOps.data_update = Convert.ToBoolean(uTrgOps >> 2 & 0x1);
            trgOps.quality_change = Convert.ToBoolean(uTrgOps >> 3 & 0x1);
            trgOps.data_change = Convert.ToBoolean(uTrgOps >> 4 & 0x1);
            return trgOps;
        }
        /// <summary>
        /// A report control entry is 24 bytes: four single-byte fields, the name and RptID
        /// references, the data set index and a pad byte, 2 bytes of optional fields, 1 byte of
        /// trigger options, 3 pad bytes, then ConfRev and IntgPd as 32-bit values. RptID is
        /// resolved with the object-reference length limit instead of the identifier limit.
        /// </summary>
        public virtual TIec61850SettingsReport UnPackIec61850ReportHeap(ref ushort heapIndex)
        {
            TIec61850SettingsReport report = new TIec61850SettingsReport();
            report.IsBuffered = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            report.Ld = _model.Iec61850.Heap[heapIndex++];
            report.Ln = _model.Iec61850.Heap[heapIndex++];
            report.Ln_i = _model.Iec61850.Heap[heapIndex++];
            report.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            report.RptID = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_OBJ_REFERENCE);
            heapIndex += 2;
            report.DataSet = _model.Iec61850.Heap[heapIndex++];
            heapIndex += 1;
            report.OptFlds = UnPackIec61850ReportOptFldsHeap(ref heapIndex);
            report.TrgOps = UnPackIec61850ReportTrgOpsHeap(ref heapIndex);
            // These three skipped pad bytes put ConfRev at offset 16 of the entry, a 4-byte
            // boundary.
            heapIndex += 1;
            heapIndex += 2;
            report.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            report.IntgPd = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            return report;
        }
        /// <summary>
        /// Same count-and-offset scheme as the data sets, with 24-byte entries and the per-version
        /// RCB limit.
        /// </summary>
        public override void UnPackIec61850Reports()
        {
            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();
            ushort reportsCount = _reader.ReadUInt16();
            ushort reportsData = _reader.ReadUInt16();
            for (int i = 0; i < reportsCount; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_RCB(this.Version)) break;
                _model.Iec61850.Reports.Add(UnPackIec61850ReportHeap(ref reportsData));
            }
        }

        /// <summary>
        /// Reads an 8-byte destination block: two address bytes, two filler bytes, the VLAN tag
        /// control word and the APPID. The tag word holds VID in bits 0 to 11, CFI in bit 12 and
        /// user priority in bits 13 to 15, so 0x8064 gives VID 100, CFI 0 and priority 4.
        /// </summary>
        public virtual TIec61850SettingsDstAddress UnPackIec61850GoosePublisherDstAddressHeap(ref ushort heapIndex)
        {
            TIec61850SettingsDstAddress dstaddr = new TIec61850SettingsDstAddress();
            dstaddr.Addr = new List<byte>();
            dstaddr.Addr.Add(_model.Iec61850.Heap[heapIndex++]);
            dstaddr.Addr.Add(_model.Iec61850.Heap[heapIndex++]);
            // Skips the two 0xFF filler bytes written after the address bytes.
            heapIndex += 2;

            var uVlanTci = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            dstaddr.VLAN = new TIec61850SettingsVlanTci();
            dstaddr.VLAN.VID = Convert.ToUInt16(uVlanTci & 0xFFF);
            dstaddr.VLAN.CFI = Convert.ToUInt16(uVlanTci >> 12 & 0x1);
            dstaddr.VLAN.User_priority = Convert.ToUInt16(uVlanTci >> 13 & 0x7);

            dstaddr.APPID = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            return dstaddr;
        }
        /// <summary>
        /// A publisher entry is 24 bytes: EthIndex, Ld, Ln and Ln_i, the name and GoID references,
        /// the enable and data set bytes, two filler bytes, ConfRev, then the 8-byte destination
        /// block.
        /// </summary>
        public virtual TIec61850SettingsGooosePublisher UnPackIec61850GoosePublisherHeap(ref ushort heapIndex)
        {
            TIec61850SettingsGooosePublisher gooose = new TIec61850SettingsGooosePublisher();
            gooose.EthIndex = _model.Iec61850.Heap[heapIndex++];
            gooose.Ld = _model.Iec61850.Heap[heapIndex++];
            gooose.Ln = _model.Iec61850.Heap[heapIndex++];
            gooose.Ln_i = _model.Iec61850.Heap[heapIndex++];
            gooose.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            gooose.GoID = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mV3Constants.IEC61850_MAX_OBJ_REFERENCE);
            heapIndex += 2;
            gooose.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
            gooose.DataSet = _model.Iec61850.Heap[heapIndex++];
            // The two skipped filler bytes put ConfRev at offset 12 of the entry, a 4-byte
            // boundary.
            heapIndex += 2;
            gooose.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;

            gooose.DstAddress = UnPackIec61850GoosePublisherDstAddressHeap(ref heapIndex);
            return gooose;
        }
        /// <summary>
        /// The four GOOSE timers are stored inline in the main stream, ahead of the control block
        /// count and heap offset; the read order must match PackIec61850GoosePublishers.
        /// </summary>
        public override void UnPackIec61850GoosePublishers()
        {
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.TimerT0 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT1 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT2 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT3 = _reader.ReadUInt32();

            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            ushort goosesCount = _reader.ReadUInt16();
            ushort goosesData = _reader.ReadUInt16();
            for (int i = 0; i < goosesCount; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_GoCB(this.Version)) break;
                _model.Iec61850.GoosePublishers.GoCBs.Add(UnPackIec61850GoosePublisherHeap(ref goosesData));
            }
        }

        /// <summary>
        /// The heap is read first because every later section resolves its records and strings from
        /// it, and Standart is read before Model because the GGIO layout depends on the edition.
        /// The other sections follow the order of PackIec61850, where the heap call comes last
        /// instead of first.
        /// </summary>
        public override void UnPackIec61850()
        {
            _model.Iec61850 = new TIec61850Settings();
            UnPackIec61850Heap();
            UnPackIec61850Standart();
            UnPackIec61850Common();
            UnPackIec61850Mms();
            UnPackIec61850Model();
            UnPackIec61850DataSets();
            UnPackIec61850Reports();
            UnPackIec61850GoosePublishers();
        }

        /// <summary>
        /// Writes the 16-byte subscriber record in the order UnPackGooseSubscriber reads it. The
        /// references come from the inherited PackHeapGooseString, and the reader multiplies each
        /// one by 4 to get a byte position.
        /// </summary>
        public override void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
        {
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Ied)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.LogicalDevice)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
            heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GooseId)));
            heapGooseSubscriber.data.AddRange(gooseSubscriber.DstAddress.MAC.GetBytes());
        }

        /// <summary>
        /// Four bytes in the order UnPackIec61850ClientControl_Value reads them.
        /// </summary>
        public virtual List<byte> PackIec61850Client_Value(TIec61850Settings_ClientControl control)
        {
            return new List<byte> { control.valueType, control.valuePadding, control.valueOn, control.valueOff };
        }
        /// <summary>
        /// Builds the control record field by field: orCat, check, ctlNum, test and type are single
        /// bytes, and the other parts are byte lists from their own packers.
        /// </summary>
        public override List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
        {
            var data = new List<byte>();
            data.AddRange(PackIec61850Client_ControlLd(control));
            data.AddRange(PackIec61850Client_ControlName(control));
            data.AddRange(PackIec61850Client_Value(control));
            data.Add(PackIec61850Client_ControlOrCat(control));
            data.AddRange(PackIec61850Client_ControlOrigin(control));
            data.Add(PackIec61850Client_ControlCheck(control));
            data.Add(PackIec61850Client_ControlCtlNum(control));
            data.Add(PackIec61850Client_ControlTest(control));
            data.Add(PackIec61850Client_ControlType(control));
            return data;
        }

        /// <summary>
        /// Writes the edition byte and three zero filler bytes. The null-conditional turns a
        /// missing Standart into a zero byte, since Convert.ToByte of a null object returns 0.
        /// </summary>
        public virtual void PackIec61850Standart()
        {
            _bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.Edition));
            _bytes.AddRangeMask(3, 0);
        }

        /// <summary>
        /// Writes the first ParametersCount words of ParametersList as 32-bit values.
        /// ParametersList must hold at least that many words, and any extra words are not written.
        /// </summary>
        public virtual void PackIec61850ModelHeap_Node_ParametersSelected(TIec61850ModelCDC_Node node)
        {
            for (int j = 0; j < node.ParametersCount; j++)
            {
                _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ParametersList[j]));
            }
        }
        /// <summary>
        /// Writes the stored bytes as they are and, for string types, a zero terminator. Non-string
        /// values must already be 4 bytes long, because the reader takes exactly 4.
        /// </summary>
        public override void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(node.Value.Value);
            if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING
                || node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
            {
                _model.Iec61850.Model.ModelHeap.Add(0);
            }
        }
        /// <summary>
        /// Writes the 16-bit reference index and, for stVal under a DPC or DPS object, the second
        /// reference through the inherited PackIec61850ModelHeapNodeValue2Ref.
        /// </summary>
        public virtual void PackIec61850ModelHeapNodeValueRef(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));
            if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
            {
                if (node.Name == "stVal")
                {
                    this.PackIec61850ModelHeapNodeValue2Ref(node);
                }
            }
        }
        /// <summary>
        /// Writes the binding byte and then the payload of one data attribute. Source and Type must
        /// each be 0 to 15: a Type of 16 or more makes Convert.ToByte throw, and a Source above 15
        /// spills into the type nibble. Source 1 with Type 2 gives 0x21.
        /// </summary>
        public override void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            if (node.Name == "orCat"
                || node.Name == "orIdent"
                || node.Name == "ctlNum") return;//Skip unused

            byte binding = node.Settings.Source;
            binding += Convert.ToByte(node.Settings.Type << 4);
            _model.Iec61850.Model.ModelHeap.Add(binding);

            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value:
                    this.PackIec61850ModelHeapNodeValue(node);
                    break;
                case MappingValueTypeEnum.ValueRef:
                    this.PackIec61850ModelHeapNodeValueRef(node, parentNode);
                    break;
            }
        }


        /// <summary>
        /// Mirrors UnPackIec61850ModelHeap_Node_Parameters: the bitmask words, then each selected
        /// DO recursively and each selected DA as one attribute.
        /// </summary>
        public virtual void PackIec61850ModelHeap_Node_Parameters(TIec61850ModelCDC_Node node)
        {
            this.PackIec61850ModelHeap_Node_ParametersSelected(node);
            for (int j = 0; j < node.Nodes.Count; j++)
            {
                if (Convert.ToBoolean(node.ParametersList[j / 32] >> j % 32 & 0x1))
                {
                    if (node.Nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                    {
                        this.PackIec61850ModelHeap_Node_Parameters(node.Nodes[j]);
                    }
                    else if (node.Nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        this.PackIec61850ModelHeapNode((TIec61850ModelCDC_NodeDA)node.Nodes[j], node);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the 8-byte SPCSO control block in the layout the reader expects.
        /// </summary>
        public override void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }
        public override void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }
        /// <summary>
        /// Both LN names become 16-bit references through the inherited SetStringToHeapIec61850,
        /// ahead of the 8-byte index and time block.
        /// </summary>
        public override void PackIec61850ModelHeapNode_CSWI_Pos(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.InterlockingLnName)));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(node.SwitchingLnName)));

            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
        }

        /// <summary>
        /// Writes the mask first, then the blocks of the nodes whose bit is set, in node order. The
        /// mask comes from the LN as it was read or set, not from the nodes themselves.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(uint parameters, List<TIec61850ModelCDC_Node> nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));
            for (int j = 0; j < nodes.Count; j++)
            {
                if (Convert.ToBoolean(parameters >> j & 0x1))
                {
                    if (nodes[j].Name.StartsWith("SPCSO"))
                    {
                        PackIec61850ModelHeapNode_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodes[j]);
                    }
                    if (nodes[j].Name.StartsWith("DPCSO"))
                    {
                        PackIec61850ModelHeapNode_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodes[j]);
                    }
                    PackIec61850ModelHeap_Node_Parameters(nodes[j]);
                }
            }
        }
        /// <summary>
        /// The group order for each edition must be identical to
        /// UnPackIec61850ModelHeap_LnNodeGGIO_Parameters. Standart must be set, which PackIec61850
        /// ensures.
        /// </summary>
        public override void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
        {
            if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition1)
            {
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
            }
            else
            {
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.WrnParameters, ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnOutParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.CntRsParameters, ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
                PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            }
        }

        /// <summary>
        /// Writes the extra CSWI Pos block ahead of that object's generic parameters, as the reader
        /// expects.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_ParameterSpesific(TIec61850ModelCDC_NodeLN ln, TIec61850ModelCDC_Node node)
        {
            //LN: CSWI
            if (ln.LN_Type == (byte)Encs3mV2ModelCDC_LnType.CSWI && node.Name.StartsWith("Pos"))
            {
                this.PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings)node);
            }
        }
        /// <summary>
        /// Writes the LN's bitmask words, then the selected nodes with Index 0 whose type is DO.
        /// Bit positions follow the filtered Index 0 list, as on the read side. The GGIO groups are
        /// written afterwards by PackIec61850ModelHeapLnNodeAllParameters.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_Parameters(TIec61850ModelCDC_NodeLN ln)
        {
            this.PackIec61850ModelHeap_Node_ParametersSelected(ln);
            var nodes = ln.Nodes.Where(x => x.Index == 0).ToList();
            for (int j = 0; j < nodes.Count; j++)
            {
                if (Convert.ToBoolean(ln.ParametersList[j / 32] >> j % 32 & 0x1) &&
                    nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                {
                    this.PackIec61850ModelHeap_LnNode_ParameterSpesific(ln, nodes[j]);
                    this.PackIec61850ModelHeap_Node_Parameters(nodes[j]);
                }
            }
        }
        /// <summary>
        /// Writes the mask words of ln.Common and the blocks of its selected DO children; ln.Common
        /// must not be null here.
        /// </summary>
        public virtual void PackIec61850ModelHeap_LnNode_ParametersCommon(TIec61850ModelCDC_NodeLN ln)
        {
            this.PackIec61850ModelHeap_Node_ParametersSelected(ln.Common);
            for (int j = 0; j < ln.Common.Nodes.Count; j++)
            {
                if (Convert.ToBoolean(ln.Common.ParametersList[j / 32] >> j % 32 & 0x1) &&
                    ln.Common.Nodes[j].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                {
                    PackIec61850ModelHeap_Node_Parameters(ln.Common.Nodes[j]);
                }
            }
        }

        /// <summary>
        /// Writes one LN in the order the reader expects: the common block unless the LN is LLN0,
        /// then the LN's own block, then the GGIO groups for GGIO nodes. The reader reaches the
        /// GGIO groups from inside its own-block method, so the byte order is the same.
        /// </summary>
        public override void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
        {
            if (ln.LN_Type != (byte)Encs3mV2ModelCDC_LnType.LLN0)
            {
                this.PackIec61850ModelHeap_LnNode_ParametersCommon(ln);
            }
            this.PackIec61850ModelHeap_LnNode_Parameters(ln);
            if (ln.LN_Type == (byte)Encs3mV2ModelCDC_LnType.GGIO)
            {
                this.PackIec61850ModelHeapLnNodeGGIO_Parameters((TIec61850ModelLN_GGIO_Settings)ln);
            }
        }

        /// <summary>
        /// A 4-byte member: the Ld value, then the path reference, in the layout
        /// UnPackIec61850DataSetParameterHeap reads.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetParameterHeap(TIec61850SettingsDataSetParameter parameter)
        {
            List<byte> list = new List<byte>();
            list.AddRange(BitConverter.GetBytes(parameter.Ld));
            list.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(parameter.Path)));
            return list;
        }
        /// <summary>
        /// Members are gathered into their own block, and the entry keeps only the count and that
        /// block's offset. The count written is the full list count, while members past the
        /// per-version limit are dropped; the reader stops at the same limit.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetParametersHeap(TIec61850SettingsDataSet dataSet)
        {
            List<byte> entry = new List<byte>();
            List<byte> list = new List<byte>();
            for (int i = 0; i < dataSet.Parameters.Count; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_DATASET_PARAMETERS(this.Version)) break;
                list.AddRange(PackIec61850DataSetParameterHeap(dataSet.Parameters[i]));
            }
            entry.AddRange(BitConverter.GetBytes(Convert.ToUInt16(dataSet.Parameters.Count)));
            // Iec61850HeapAdd runs while the table is still being built, so each member block
            // lands in the heap ahead of the data set table that points to it.
            entry.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(list)));
            return entry;
        }

        /// <summary>
        /// Builds the 12-byte entry in reader order; the two 0xFF bytes after the name fill the
        /// slot the reader skips.
        /// </summary>
        public virtual List<byte> PackIec61850DataSetHeap(TIec61850SettingsDataSet dataSet)
        {
            List<byte> list = new List<byte>();
            list.Add(Convert.ToByte(dataSet.Enable));
            list.Add(Convert.ToByte(dataSet.Ld));
            list.Add(Convert.ToByte(dataSet.Ln));
            list.Add(Convert.ToByte(dataSet.Ln_i));
            list.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(dataSet.Name)));
            list.AddRangeMask(2, 0xFF);
            list.AddRange(PackIec61850DataSetParametersHeap(dataSet));
            return list;
        }
        /// <summary>
        /// The entries are joined into one block that is added to the heap as a whole, so they stay
        /// one after another; the main stream gets the count and the block offset.
        /// </summary>
        public override void PackIec61850DataSets()
        {
            List<byte> data = new List<byte>();
            for (int i = 0; i < _model.Iec61850.DataSets.Count; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_DATASET(this.Version)) break;
                data.AddRange(PackIec61850DataSetHeap(_model.Iec61850.DataSets[i]));
            }
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.DataSets.Count)));
            _bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(data)));
        }

        /// <summary>
        /// Sets bit n for the n-th flag, from 0x0001 to 0x0100; data_set_name together with
        /// report_time_stamp gives 0x00A0.
        /// </summary>
        public virtual List<byte> PackIec61850ReportOptFldsHeap(TIec61850SettingsOptFlds optFlds)
        {
            List<byte> entry = new List<byte>();
            ushort uOptFlds = 0;
            if (optFlds.segmentation) uOptFlds += 0x0001;
            if (optFlds.conf_revision) uOptFlds += 0x0002;
            if (optFlds.entryID) uOptFlds += 0x0004;
            if (optFlds.buffer_overflow) uOptFlds += 0x0008;
            if (optFlds.data_reference) uOptFlds += 0x0010;
            if (optFlds.data_set_name) uOptFlds += 0x0020;
            if (optFlds.reason_for_inclusion) uOptFlds += 0x0040;
            if (optFlds.report_time_stamp) uOptFlds += 0x0080;
            if (optFlds.sequence_number) uOptFlds += 0x0100;
            entry.AddRange(BitConverter.GetBytes(uOptFlds));
            return entry;
        }
        /// <summary>
        /// One byte with bits 0 to 4 for the trigger options; general_interrogation together with
        /// data_change gives 0x11.
        /// </summary>
        public virtual List<byte> PackIec61850ReportTrgOpsHeap(TIec61850SettingsTrgOps trgOps)
        {
            List<byte> entry = new List<byte>();
            byte uTrgOps = 0;
            if (trgOps.general_interrogation) uTrgOps += 0x1;
            if (trgOps.integrity) uTrgOps += 0x2;
            if (trgOps.data_update) uTrgOps += 0x4;
            if (trgOps.quality_change) uTrgOps += 0x8;
            if (trgOps.data_change) uTrgOps += 0x10;
            entry.Add(uTrgOps);
            return entry;
        }
        /// <summary>
        /// Builds the 24-byte entry in reader order; the zero bytes after DataSet and after the
        /// trigger options are the pads the reader skips.
        /// </summary>
        public virtual List<byte> PackIec61850ReportHeap(TIec61850SettingsReport report)
        {
            List<byte> list = new List<byte>();
            list.Add(Convert.ToByte(report.IsBuffered));
            list.Add(Convert.ToByte(report.Ld));
            list.Add(Convert.ToByte(report.Ln));
            list.Add(Convert.ToByte(report.Ln_i));
            list.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.Name)));
            list.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.RptID)));
            list.Add(Convert.ToByte(report.DataSet));
            list.AddRangeMask(1, 0);
            list.AddRange(PackIec61850ReportOptFldsHeap(report.OptFlds));
            list.AddRange(PackIec61850ReportTrgOpsHeap(report.TrgOps));
            list.AddRangeMask(1, 0);
            list.AddRangeMask(2, 0);
            list.AddRange(BitConverter.GetBytes(report.ConfRev));
            list.AddRange(BitConverter.GetBytes(report.IntgPd));
            return list;
        }
        /// <summary>
        /// Same count-and-offset pattern as the data sets, capped at the per-version RCB maximum.
        /// </summary>
        public override void PackIec61850Reports()
        {
            List<byte> data = new List<byte>();
            for (int i = 0; i < _model.Iec61850.Reports.Count; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_RCB(this.Version)) break;
                data.AddRange(PackIec61850ReportHeap(_model.Iec61850.Reports[i]));
            }
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.Reports.Count)));
            _bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(data)));
        }

        /// <summary>
        /// Addr must hold at least two bytes, and only the first two are written. Each VLAN field
        /// is masked before it is shifted, so a value out of range loses its high bits instead of
        /// running into the next field.
        /// </summary>
        public virtual List<byte> PackIec61850GoosePublisherDstAddressHeap(TIec61850SettingsDstAddress dstAddress)
        {
            var entry = new List<byte>();
            entry.Add(dstAddress.Addr[0]);
            entry.Add(dstAddress.Addr[1]);
            entry.AddRangeMask(2, 0xFF);
            ushort uVlanTci = 0;
            uVlanTci += Convert.ToUInt16(dstAddress.VLAN.VID & 0xFFF);
            uVlanTci += Convert.ToUInt16((dstAddress.VLAN.CFI & 0x1) << 12);
            uVlanTci += Convert.ToUInt16((dstAddress.VLAN.User_priority & 0x7) << 13);
            entry.AddRange(BitConverter.GetBytes(uVlanTci));
            entry.AddRange(BitConverter.GetBytes(dstAddress.APPID));
            return entry;
        }
        /// <summary>
        /// Builds the 24-byte entry that UnPackIec61850GoosePublisherHeap reads, with the
        /// destination block appended last.
        /// </summary>
        public virtual List<byte> PackIec61850GoosePublisherHeap(TIec61850SettingsGooosePublisher gooosePublisher)
        {
            var entry = new List<byte>();
            entry.Add(gooosePublisher.EthIndex);
            entry.Add(gooosePublisher.Ld);
            entry.Add(gooosePublisher.Ln);
            entry.Add(gooosePublisher.Ln_i);
            entry.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.Name)));
            entry.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.GoID)));
            entry.Add(Convert.ToByte(gooosePublisher.Enable));
            entry.Add(gooosePublisher.DataSet);
            entry.AddRangeMask(2, 0xFF);
            entry.AddRange(BitConverter.GetBytes(gooosePublisher.ConfRev));
            entry.AddRange(PackIec61850GoosePublisherDstAddressHeap(gooosePublisher.DstAddress));
            return entry;
        }
        /// <summary>
        /// The timers go straight into the main stream, followed by the count and heap offset of
        /// the publisher entries.
        /// </summary>
        public override void PackIec61850GoosePublishers()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT0));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT1));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT2));
            _bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT3));

            List<byte> goosesData = new List<byte>();
            for (int i = 0; i < _model.Iec61850.GoosePublishers.GoCBs.Count; i++)
            {
                if (i >= Encs3mV3Constants.IEC61850_MAX_GoCB(this.Version)) break;
                goosesData.AddRange(PackIec61850GoosePublisherHeap(_model.Iec61850.GoosePublishers.GoCBs[i]));
            }
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.GoosePublishers.GoCBs.Count)));
            _bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(goosesData)));
        }

        public override void PackIec61850()
        {
            // A model of a version whose IEC 61850 part is not read (a configuration carried over
            // from version 26 or lower) is written with an empty one.
            _model.Iec61850 ??= new TIec61850Settings();
            _model.Iec61850.Standart ??= new TIec61850SettingsStandart();
            _model.Iec61850.Model ??= new TIec61850SettingsModel { Ld_Settings = new List<TIec61850Model_LogicalDevice>() };
            _model.Iec61850.DataSets ??= new List<TIec61850SettingsDataSet>();
            _model.Iec61850.Reports ??= new List<TIec61850SettingsReport>();
            _model.Iec61850.GoosePublishers ??= new TIec61850SettingsGooosePublishers();
            _model.Iec61850.GoosePublishers.GoCBs ??= new List<TIec61850SettingsGooosePublisher>();
            // Records where the IEC 61850 part begins in the output, before any of it is written.
            _iec61850startOffset = _bytes.Count;
            // Both heaps are emptied so that the offsets handed out in this pass start from zero
            // and no blocks from an earlier pack or read remain.
            _model.Iec61850.Heap?.Clear();
            _model.Iec61850.Model.ModelHeap?.Clear();
            // The sections are written in the same order UnPackIec61850 reads them.
            PackIec61850Standart();
            PackIec61850Common();
            PackIec61850Mms();
            PackIec61850Model();
            PackIec61850DataSets();
            PackIec61850Reports();
            PackIec61850GoosePublishers();
            // The heap is written last, after every section has added its blocks and received
            // their offsets.
            PackIec61850Heap();
        }
    }
}
