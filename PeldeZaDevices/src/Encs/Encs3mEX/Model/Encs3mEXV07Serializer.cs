/*
 * Reads and writes the V07 layout of the IEC 61850 settings, where most records live in a shared
 * byte heap and the main stream holds only counts and 16-bit heap indexes. When packing, each
 * record block goes in through Iec61850HeapAdd, which first pads the heap to a 4-byte boundary, so
 * nested arrays such as dataset parameters or LN offset tables enter the heap before the array
 * that points to them. When unpacking, the code follows those indexes back with BitConverter
 * reads. The data model tree is kept apart in ModelHeap: each node writes bitmask words that
 * select which children follow, and the reader walks the same tree, consuming bytes in exactly the
 * order the writer produced them. UnPackIec61850 loads the heap before any section and the edition
 * before the model, because GGIO decoding branches on the edition; PackIec61850 keeps the same
 * section order and writes the heap after the sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
	public class Encs3mEXV07Serializer : Encs3mEXV06Serializer
	{
		/// <summary>
		/// Passed to every Encs3mEXConstants limit used here (datasets, parameters, RCBs, GoCBs,
		/// LDs, LNs, model heap size), so those caps follow this version.
		/// </summary>
		protected override Encs3mEXVersion Version => Encs3mEXVersion.V07;

		protected override int HeapOffset => 168032;

		/// <summary>
		/// Pads the shared heap with 0xFF filler up to the next multiple of 4. Example: with 10
		/// bytes, 10 % 4 = 2, so 2 bytes are added and the heap ends at 12; at 12 nothing is added.
		/// </summary>
		public void Iec61850AlignHeap()
		{
			var align = _model.Iec61850.Heap.Count % 4;
			if (align > 0)
			{
				_model.Iec61850.Heap.AddRangeMask(4 - align, 0xFF);
			}
		}

		/// <summary>
		/// Appends a block to the shared heap after aligning it and returns the block's start
		/// index, which records then store as their heap reference. Because alignment runs first,
		/// every returned index is a multiple of 4. An empty list still aligns the heap and returns
		/// the current end. Convert.ToUInt16 throws OverflowException once the start passes 65535,
		/// so the heap must stay within 16-bit addressing.
		/// </summary>
		public ushort Iec61850HeapAdd(List<byte> bytes)
		{
			Iec61850AlignHeap();

			var idx = Convert.ToUInt16(_model.Iec61850.Heap.Count);

			_model.Iec61850.Heap.AddRange(bytes);

			return idx;
		}

		/// <summary>
		/// Each of the five string references is stored in 4-byte units and multiplied by 4 to get
		/// a byte index, so a stored 3 becomes 12. The order is IED, LD, name, dataset, GoID, as in
		/// PackGooseSubscriber. Exactly 16 bytes are consumed: 10 for references and 6 for the MAC
		/// address.
		/// </summary>
		public override void UnPackGooseSubscriber(TGooseSubscriber gooseSubscriber, ByteReader byteReader, byte length)
		{
			var uiIED = byteReader.ReadUInt16();
			gooseSubscriber.IedName = UnPackHeapGooseString((ushort) (uiIED*4));

			var uiLD = byteReader.ReadUInt16();
			gooseSubscriber.LogicalDeviceName = UnPackHeapGooseString((ushort) (uiLD*4));

			var uiName = byteReader.ReadUInt16();
			gooseSubscriber.Name = UnPackHeapGooseString((ushort) (uiName*4));

			var uiDataSet = byteReader.ReadUInt16();
			gooseSubscriber.DataSet = UnPackHeapGooseString((ushort) (uiDataSet*4));

			var uiGoId = byteReader.ReadUInt16();
			gooseSubscriber.GooseId = UnPackHeapGooseString((ushort) (uiGoId*4));

			gooseSubscriber.DstAddress.MAC = new MAC_adr(byteReader.ReadBytes(6));
		}

		/// <summary>
		/// The value block is four single bytes (type, padding, on, off), in the same order
		/// PackIec61850Client_Value writes them.
		/// </summary>
		public virtual void UnPackIec61850ClientControl_Value(ByteReader reader, TIec61850Settings_ClientControl control)
		{
			control.valueType = reader.ReadByte();
			control.valuePadding = reader.ReadByte();
			control.valueOn = reader.ReadByte();
			control.valueOff = reader.ReadByte();
		}

		/// <summary>
		/// This is the read order of one client control record, and it must stay in step with
		/// PackIec61850Client_Control. On both sides the 4-byte value block sits right after the
		/// name.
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
		/// Reads the edition byte followed by three padding bytes, the 4-byte block
		/// PackIec61850Standart writes. The edition must be known before the model is decoded,
		/// because the GGIO group readers pick their group order from it.
		/// </summary>
		public virtual void UnPackIec61850Standart()
		{
			DebugByteReader(_reader, "UnPackIec61850Standart");

			_model.Iec61850.Standart = new TIec61850SettingsStandart();

			_model.Iec61850.Standart.Edition = (Iec61850EditionEnum)(_reader.ReadByte());
			// Skips the three padding bytes so the block stays 4 bytes long.
			_reader.ReadBytes(3);
		}

		/// <summary>
		/// Reads node.ParametersCount 32-bit selection masks starting at heapIndex and advances
		/// heapIndex by 4 per mask. Bit n of the masks marks whether child n has data following.
		/// For example, ParametersCount 2 consumes 8 bytes and covers children 0 to 63.
		/// </summary>
		public virtual List<uint> UnPackIec61850ModelHeap_Node_ParametersSelected(ref int heapIndex,
			TIec61850ModelCDC_Node node)
		{
			List<uint> parametersSelectedList = new List<uint>();

			for (int paramIndx = 0; paramIndx < node.ParametersCount; paramIndx++)
			{
				parametersSelectedList.Add(BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex));

				heapIndex += 4;

				DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex - 4,
					$"Parameters - {paramIndx} {parametersSelectedList.Last()}");
			}

			return parametersSelectedList;
		}

		/// <summary>
		/// Decodes an inline value. String types are zero-terminated: the bytes up to the first 0
		/// become the value and the terminator is skipped too, so a 5-character string advances
		/// heapIndex by 6. Every other type is taken as exactly 4 bytes, so non-string values
		/// handed to PackIec61850ModelHeapNodeValue must be 4 bytes long or every later read
		/// shifts.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNodeValue(ref int heapIndex, TIec61850ModelCDC_NodeDA node)
		{
			if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING ||
			    node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
			{
				node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).TakeWhile(x => x != 0).ToList();
				heapIndex += (node.Value.Value.Count + 1);
			}
			else
			{
				node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).Take(4).ToList();
				heapIndex += 4;
			}
		}

		/// <summary>
		/// Decodes a reference value, a 16-bit index. For the stVal attribute under a DPC or DPS
		/// parent, a second reference follows; UnPackIec61850ModelHeapNodeValue2Ref reads it and
		/// returns the new heap position. PackIec61850ModelHeapNodeValueRef applies the same
		/// condition when writing.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNodeValueRef(ref int heapIndex, TIec61850ModelCDC_NodeDA node,
			TIec61850ModelCDC_Node parentNode)
		{
			node.Value.Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
				if (node.Name == "stVal")
					heapIndex = UnPackIec61850ModelHeapNodeValue2Ref(heapIndex, node);
		}

		/// <summary>
		/// Decodes one data attribute from the model heap. orCat, orIdent and ctlNum have no bytes
		/// in the heap, here or in PackIec61850ModelHeapNode. They return before anything is
		/// consumed and keep whatever Value and Settings they already had.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNode(ref int heapIndex, TIec61850ModelCDC_NodeDA node,
			TIec61850ModelCDC_Node parentNode)
		{
			if (node.Name == "orCat" || node.Name == "orIdent" || node.Name == "ctlNum") return;

			node.Value = new TIec61850Mapping_NodeValue();
			node.Settings = new TIec61850Mapping_NodeBase();

			// The settings byte holds Source in the low nibble and Type in the high nibble; for
			// example 0x21 gives Source 1 and Type 2.
			byte settingsUnion = _model.Iec61850.Model.ModelHeap[heapIndex++];
			DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex - 1, $"SettingsUnion - {settingsUnion}");

			node.Settings.Source = Convert.ToByte(settingsUnion & 0xF);
			node.Settings.Type = Convert.ToByte(settingsUnion >> 4 & 0xF);

			// Only the Value and ValueRef sources carry further bytes. For any other source the
			// attribute consumes just the settings byte, and its Value stays the empty object
			// created above.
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
		/// Recursive walk of one node. Its selection masks come first, kept in ParametersList so
		/// the pack side can write them back. Then each selected child is handled in list order: a
		/// DO recurses, and a DA reads its settings and value. A selected child of any other type
		/// consumes nothing.
		/// </summary>
		public virtual void UnPackIec61850ModelHeap_Node_Parameters(ref int heapIndex, TIec61850ModelCDC_Node node)
		{
			node.ParametersList = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, node);

			for (int cdcIndex = 0; cdcIndex < node.Nodes.Count; cdcIndex++)
			{
				// The mask word is cdcIndex/32, and the bit is picked by shifting. A uint shift in
				// C# uses only the low 5 bits of the count, so child 37 reads word 1 shifted by 5,
				// which is bit 5 of the second word.
				if (Convert.ToBoolean((node.ParametersList[cdcIndex/32] >> cdcIndex) & 1))
				{
					if (node.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
					{
						UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, node.Nodes[cdcIndex]);
					}
					else if (node.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
					{
						UnPackIec61850ModelHeapNode(ref heapIndex, (TIec61850ModelCDC_NodeDA) node.Nodes[cdcIndex], node);
					}
				}
			}
		}

		/// <summary>
		/// An SPCSO control block is 8 bytes: ValueIndex and Value2Index as 16-bit values, then
		/// TimeConfirmed as 32 bits, matching PackIec61850ModelHeapNode_GGIO_SPCSO.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref int heapIndex,
			TIec61850ModelCDC_SPC_Settings node)
		{
			node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 4;
		}

		/// <summary>
		/// DPCSO nodes use the same 8-byte layout as the SPCSO block.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref int heapIndex,
			TIec61850ModelCDC_DPC_Settings node)
		{
			node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 4;
		}

		/// <summary>
		/// The CSWI Pos block is 12 bytes. It starts with heap references to the interlocking and
		/// switching LN names, 2 bytes each, with the strings limited to IEC61850_MAX_IDENTIFIER.
		/// Then comes the same 8-byte index and time layout as the GGIO control blocks.
		/// </summary>
		public virtual void UnPackIec61850ModelHeapNode_CSWI_Pos(ref int heapIndex, TIec61850ModelCDC_DPC_Settings node)
		{
			node.InterlockingLnName = GetStingFromHeapIec61850(
				BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
			heapIndex += 2;

			node.SwitchingLnName = GetStingFromHeapIec61850(
				BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
			heapIndex += 2;

			node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.Value2Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 2;

			node.TimeConfirmed = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 4;
		}

		/// <summary>
		/// Decodes one GGIO group, meaning the nodes that share a name prefix. The group has a
		/// single 32-bit mask, so only its first 32 nodes get distinct bits. For each selected
		/// node, any SPCSO or DPCSO control block is read first and the node's generic parameters
		/// after it. The mask is returned so the caller can keep it on the LN.
		/// </summary>
		public virtual uint UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref int heapIndex,
			List<TIec61850ModelCDC_Node> Nodes)
		{
			uint parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
			heapIndex += 4;

			for (int cdcIndex = 0; cdcIndex < Nodes.Count; cdcIndex++)
			{
				if (Convert.ToBoolean((parameters >> cdcIndex) & 1))
				{
					// Nodes whose name starts with SPCSO must be TIec61850ModelCDC_SPC_Settings,
					// and DPCSO ones TIec61850ModelCDC_DPC_Settings; otherwise the cast throws
					// InvalidCastException.
					if (Nodes[cdcIndex].Name.StartsWith("SPCSO"))
					{
						UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(ref heapIndex, (TIec61850ModelCDC_SPC_Settings)Nodes[cdcIndex]);
					}

					if (Nodes[cdcIndex].Name.StartsWith("DPCSO"))
					{
						UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(ref heapIndex, (TIec61850ModelCDC_DPC_Settings) Nodes[cdcIndex]);
					}

					UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, Nodes[cdcIndex]);
				}
			}

			return parameters;
		}

		//Для LN типа GGIO
		public virtual void UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref int heapIndex,
			TIec61850ModelLN_GGIO_Settings ln)
		{
			// Edition 1 stores seven groups and any other edition stores ten, each in a fixed
			// order. The order must match PackIec61850ModelHeapLnNodeGGIO_Parameters exactly,
			// because each group's mask is read where the previous group ended. Groups are picked
			// by name prefix, so a node that fits none of these prefixes is not serialized by this
			// method.
			if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
			{
				ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
				ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
				ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
				ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
				ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
				ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
				ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
			}
			else
			{
				ln.IntInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
				ln.AlmParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
				ln.WrnParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
				ln.IndParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
				ln.AnInParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
				ln.AnOutParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
				ln.CntRsParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
				ln.SPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
				ln.DPCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
				ln.ISCSOParameters = UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ref heapIndex,
					ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
			}
		}

		/// <summary>
		/// Only the Pos DO of a CSWI node has a specific block. It is read before Pos's generic
		/// parameters, matching PackIec61850ModelHeap_LnNode_ParameterSpesific.
		/// </summary>
		public virtual void UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref int heapIndex, TIec61850ModelCDC_NodeLN ln,
			TIec61850ModelCDC_Node node)
		{
			if ((ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.CSWI && node.Name.StartsWith("Pos")))
			{
				UnPackIec61850ModelHeapNode_CSWI_Pos(ref heapIndex, (TIec61850ModelCDC_DPC_Settings)node);
			}
		}

		/// <summary>
		/// Reads the LN's own part: its selection masks, then each selected DO among the nodes with
		/// Index 0, and finally, for GGIO, the prefix groups. Bit n refers to the n-th node of the
		/// Index 0 subset, not the n-th entry of ln.Nodes, so the pack side must apply the
		/// identical filter. A selected node that is not a DO consumes nothing.
		/// </summary>
		public virtual List<uint> UnPackIec61850ModelHeap_LnNode_Parameters(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
		{
			List<uint> parametersIndex = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln);

			List<TIec61850ModelCDC_Node> specificParameters = ln.Nodes.Where(x => x.Index == 0).ToList();
			for (int cdcIndex = 0; cdcIndex < specificParameters.Count; cdcIndex++)
			{
				if (Convert.ToBoolean((parametersIndex[cdcIndex/32] >> cdcIndex) & 1) &&
				    (specificParameters[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO))
				{
					UnPackIec61850ModelHeap_LnNode_ParameterSpesific(ref heapIndex, ln, specificParameters[cdcIndex]);
					UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, specificParameters[cdcIndex]);
				}
			}

			if ((ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.GGIO))
			{
				UnPackIec61850ModelHeap_LnNodeGGIO_Parameters(ref heapIndex, (TIec61850ModelLN_GGIO_Settings) ln);
			}

			return parametersIndex;
		}

		/// <summary>
		/// Reads the common-data part of an LN in the same shape: the masks of ln.Common, then each
		/// selected DO of ln.Common.Nodes.
		/// </summary>
		public virtual List<uint> UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref int heapIndex, TIec61850ModelCDC_NodeLN ln)
		{
			List<uint> parametersIndex = UnPackIec61850ModelHeap_Node_ParametersSelected(ref heapIndex, ln.Common);

			for (int cdcIndex = 0; cdcIndex < ln.Common.Nodes.Count; cdcIndex++)
			{
				if (Convert.ToBoolean((parametersIndex[cdcIndex/32] >> cdcIndex) & 1) &&
				    (ln.Common.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO))
				{
					UnPackIec61850ModelHeap_Node_Parameters(ref heapIndex, ln.Common.Nodes[cdcIndex]);
				}
			}

			return parametersIndex;
		}

		/// <summary>
		/// heapIndex is taken by value and then passed on by ref, so the LN's own part continues
		/// where the common part ended. LPHD nodes and nodes without Common skip the common part.
		/// PackIec61850ModelHeapLnNodeAllParameters writes that part for every non-LPHD node, so
		/// such a node needs a Common object for both sides to agree.
		/// </summary>
		public override void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
		{
			if (ln.LN_Type != (byte)ViewModel.Iec61850.LogicalNodeType.LPHD && ln.Common != null)
			{
				// Common.ParametersList is cleared before it is filled, like ln.ParametersList
				// below.
				ln.Common.ParametersList.Clear();
				ln.Common.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_ParametersCommon(ref heapIndex, ln));
			}

			ln.ParametersList.Clear();
			ln.ParametersList.AddRange(UnPackIec61850ModelHeap_LnNode_Parameters(ref heapIndex, ln));
		}

		/// <summary>
		/// A dataset parameter is 4 bytes in the heap: the Ld value, then a heap reference to the
		/// path string. The path passes through Iec61850_Validation_ObjectRefference before it is
		/// stored.
		/// </summary>
		public virtual TIec61850SettingsDataSetParameter UnPackIec61850DataSetParameterHeap(ref ushort heapIndex)
		{
			TIec61850SettingsDataSetParameter parameter = new TIec61850SettingsDataSetParameter();

			parameter.Ld = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;

			parameter.Path = Encs3mEXFeatures.Iec61850_Validation_ObjectRefference(GetStingFromHeapIec61850(
				BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER));
			heapIndex += 2;

			return parameter;
		}

		/// <summary>
		/// The parameter header is the stored count plus the heap index of a contiguous array of
		/// 4-byte parameters. The header index advances by 4, while the parameters are read through
		/// their own index. At most IEC61850_MAX_DATASET_PARAMETERS(Version) entries are read even
		/// if the count is larger; PackIec61850DataSetParametersHeap writes the full count but only
		/// that many entries.
		/// </summary>
		public virtual List<TIec61850SettingsDataSetParameter> UnPackIec61850DataSetParametersHeap(ref ushort heapIndex)
		{
			var result = new List<TIec61850SettingsDataSetParameter>();

			ushort count = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;

			ushort parametersHeap = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;

			for (int i = 0; i < count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(Version))
				{
					break;
				}

				result.Add(UnPackIec61850DataSetParameterHeap(ref parametersHeap));
			}

			return result;
		}

		/// <summary>
		/// A dataset record is 12 bytes: Enable, LD, LN and LN instance as single bytes, a name
		/// reference, 2 filler bytes, then the 4-byte parameter header. For example, the third
		/// record starts 24 bytes after the first.
		/// </summary>
		public virtual TIec61850SettingsDataSet UnPackIec61850DataSetHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsDataSet();

			result.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
			result.LogicalDevice = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNode = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNodeInstance = _model.Iec61850.Heap[heapIndex++];
			result.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
			heapIndex += 2;

			// Alignment
			heapIndex += 2;

			result.Parameters = UnPackIec61850DataSetParametersHeap(ref heapIndex);

			return result;
		}

		/// <summary>
		/// The stream holds only the dataset count and the heap index of the first record. Records
		/// follow each other in the heap, so heapHeader advances by 12 per dataset. The heap must
		/// already be loaded, which UnPackIec61850 does before any section.
		/// </summary>
		public override void UnPackIec61850DataSets()
		{
			DebugByteReader(_reader, "UnPackIec61850DataSets");

			_model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();

			ushort count = _reader.ReadUInt16();
			ushort heapHeader = _reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_DATASET(Version))
				{
					break;
				}

				_model.Iec61850.DataSets.Add(UnPackIec61850DataSetHeap(ref heapHeader));
			}
		}

		/// <summary>
		/// OptFlds is a 16-bit mask with bit 0 for segmentation through bit 8 for sequence number,
		/// the same bit order PackIec61850ReportOptFldsHeap uses.
		/// </summary>
		public virtual TIec61850SettingsOptFlds UnPackIec61850ReportOptFldsHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsOptFlds();
			var udata = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;
			result.segmentation = Convert.ToBoolean(udata & 1);
			result.conf_revision = Convert.ToBoolean((udata >> 1) & 1);
			result.entryID = Convert.ToBoolean((udata >> 2) & 1);
			result.buffer_overflow = Convert.ToBoolean((udata >> 3) & 1);
			result.data_reference = Convert.ToBoolean((udata >> 4) & 1);
			result.data_set_name = Convert.ToBoolean((udata >> 5) & 1);
			result.reason_for_inclusion = Convert.ToBoolean((udata >> 6) & 1);
			result.report_time_stamp = Convert.ToBoolean((udata >> 7) & 1);
			result.sequence_number = Convert.ToBoolean((udata >> 8) & 1);

			return result;
		}

		/// <summary>
		/// TrgOps is one byte with bits 0 to 4: general interrogation, integrity, data update,
		/// quality change, data change.
		/// </summary>
		public virtual TIec61850SettingsTrgOps UnPackIec61850ReportTrgOpsHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsTrgOps();
			var udata = _model.Iec61850.Heap[heapIndex++];
			result.general_interrogation = Convert.ToBoolean(udata & 1);
			result.integrity = Convert.ToBoolean((udata >> 1) & 1);
			result.data_update = Convert.ToBoolean((udata >> 2) & 1);
			result.quality_change = Convert.ToBoolean((udata >> 3) & 1);
			result.data_change = Convert.ToBoolean((udata >> 4) & 1);

			return result;
		}

		/// <summary>
		/// A report control block record is 24 bytes: four single bytes, then the name and report
		/// ID references (the ID limited to IEC61850_MAX_OBJ_REFERENCE). Next come the dataset
		/// byte, 1 filler byte, the 2-byte OptFlds, the TrgOps byte and 3 filler bytes. ConfRev and
		/// IntgPd follow as 32-bit values at offsets 16 and 20.
		/// </summary>
		public virtual TIec61850SettingsReport UnPackIec61850ReportHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsReport();
			result.IsBuffered = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
			result.LogicalDevice = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNode = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNodeInstance = _model.Iec61850.Heap[heapIndex++];
			result.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
			heapIndex += 2;
			result.ReportId = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE);
			heapIndex += 2;
			result.DataSet = _model.Iec61850.Heap[heapIndex++];

			// Alignment
			heapIndex += 1;

			result.OptFlds = UnPackIec61850ReportOptFldsHeap(ref heapIndex);

			result.TrgOps = UnPackIec61850ReportTrgOpsHeap(ref heapIndex);

			// Alignment
			heapIndex += 1;

			// Alignment
			heapIndex += 2;

			result.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 4;
			result.IntgPd = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 4;

			return result;
		}

		/// <summary>
		/// Follows the dataset pattern: the stream holds the count and the first record's index,
		/// and 24-byte records lie back to back in the heap, read up to IEC61850_MAX_RCB(Version).
		/// </summary>
		public override void UnPackIec61850Reports()
		{
			DebugByteReader(_reader, "UnPackIec61850Reports");

			_model.Iec61850.Reports = new List<TIec61850SettingsReport>();

			ushort count = _reader.ReadUInt16();
			ushort heapHeader = _reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_RCB(Version))
				{
					break;
				}

				_model.Iec61850.Reports.Add(UnPackIec61850ReportHeap(ref heapHeader));
			}
		}

		/// <summary>
		/// The destination address block is 8 bytes: two address bytes, 2 filler bytes, the VLAN
		/// tag word and APPID. The tag word splits into VID (bits 0 to 11), CFI (bit 12) and
		/// priority (bits 13 to 15); for example 0x8005 gives VID 5, CFI 0 and priority 4.
		/// </summary>
		public virtual TIec61850SettingsDstAddress UnPackIec61850GoosePublisherDstAddressHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsDstAddress();

			result.Addr = new List<byte>();
			result.Addr.Add(_model.Iec61850.Heap[heapIndex++]);
			result.Addr.Add(_model.Iec61850.Heap[heapIndex++]);

			// Alignment
			heapIndex += 2;

			ushort tci = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;

			result.VLAN = new TIec61850SettingsVlanTci();

			result.VLAN.VID = Convert.ToUInt16(tci & 0xFFF);
			result.VLAN.CFI = Convert.ToUInt16((tci >> 12) & 1);
			result.VLAN.User_priority = Convert.ToUInt16((tci >> 13) & 7);
			result.APPID = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 2;

			return result;
		}

		/// <summary>
		/// A GoCB record is 24 bytes: four single bytes, the name and GoID references, Enable, the
		/// dataset byte and 2 filler bytes. Then come the 32-bit ConfRev at offset 12 and the
		/// 8-byte destination address block at offset 16.
		/// </summary>
		public virtual TIec61850SettingsGooosePublisher UnPackIec61850GoosePublisherHeap(ref ushort heapIndex)
		{
			var result = new TIec61850SettingsGooosePublisher();
			result.EthIndex = _model.Iec61850.Heap[heapIndex++];
			result.LogicalDevice = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNode = _model.Iec61850.Heap[heapIndex++];
			result.LogicalNodeInstance = _model.Iec61850.Heap[heapIndex++];
			result.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
			heapIndex += 2;
			result.GoID = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
				Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE);
			heapIndex += 2;
			result.Enable = Convert.ToBoolean(_model.Iec61850.Heap[heapIndex++]);
			result.DataSet = _model.Iec61850.Heap[heapIndex++];

			// Alignment
			heapIndex += 2;

			result.ConfRev = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
			heapIndex += 4;

			result.DstAddress = UnPackIec61850GoosePublisherDstAddressHeap(ref heapIndex);

			return result;
		}

		/// <summary>
		/// The four 32-bit timers sit directly in the stream, ahead of the count and record index.
		/// GoCB records lie 24 bytes apart in the heap and are read up to
		/// IEC61850_MAX_GoCB(Version).
		/// </summary>
		public override void UnPackIec61850GoosePublishers()
		{
			DebugByteReader(_reader, "UnPackIec61850GoosePublishers");

			_model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();

			_model.Iec61850.GoosePublishers.TimerT0 = _reader.ReadUInt32();
			_model.Iec61850.GoosePublishers.TimerT1 = _reader.ReadUInt32();
			_model.Iec61850.GoosePublishers.TimerT2 = _reader.ReadUInt32();
			_model.Iec61850.GoosePublishers.TimerT3 = _reader.ReadUInt32();

			_model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();

			ushort count = _reader.ReadUInt16();
			ushort heapHeader = _reader.ReadUInt16();
			for (int i = 0; i < count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_GoCB(Version))
				{
					break;
				}

				_model.Iec61850.GoosePublishers.GoCBs.Add(UnPackIec61850GoosePublisherHeap(ref heapHeader));
			}
		}

		/// <summary>
		/// The model section has no fixed LD table: the LD count and the IEC 61850 heap index of
		/// the LD records, then the model heap (the ENMU layout from its V02).
		/// </summary>
		public override void UnPackIec61850ModelHeap()
		{
			// Loads the fixed-size model heap that follows the 4-byte header, then returns the
			// stream to the header. This leaves the LD count and record index unread, for the two
			// ReadUInt16 calls in UnPackIec61850ModelLds.
			var position = _reader.BaseStream.Position;
			_reader.BaseStream.Position += 4;
			// Used as the base stream position in every DebugByteReaderHeap call in this class
			// that reports a model heap index.
			_iec61850heapModelStartOffset = _reader.BaseStream.Position;
			_model.Iec61850.Model.ModelHeap = _reader.ReadBytes(Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version)).ToList();
			_reader.BaseStream.Position = position;
		}

		/// <summary>
		/// An LD record in the IEC 61850 heap is 8 bytes: name reference, LN count, heap index of
		/// the LN offsets (32 bits each, into the model heap).
		/// </summary>
		public override void UnPackIec61850ModelLds()
		{
			// Each LD record gives a name reference (strings limited to 32 here), an LN count and
			// the index of its LN offset table. The heap is copied to an array once, so it must be
			// loaded before this runs.
			_model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
			var count = _reader.ReadUInt16();
			int record = _reader.ReadUInt16();
			var heap = _model.Iec61850.Heap.ToArray();
			// The loop stops at the stored count, at IEC61850_MAX_LD_COUNT(Version), or when a
			// whole 8-byte record no longer fits in the heap, whichever comes first.
			for (int i = 0; i < count && i < Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version) && record + 8 <= heap.Length; i++, record += 8)
			{
				var ld = new TIec61850Model_LogicalDevice { ListLn = new List<TIec61850ModelCDC_NodeLN>() };
				ld.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(heap, record), 32);
				int lnCount = BitConverter.ToUInt16(heap, record + 2);
				int lnData = (int)BitConverter.ToUInt32(heap, record + 4);
				// LN offsets are 32-bit values stored back to back at lnData, and the loop stops
				// early if one would lie past the heap end. For example, lnData 40 with 3 LNs
				// reads offsets at 40, 44 and 48. A null result from UnPackIec61850ModelHeapLn is
				// dropped without affecting the remaining offsets.
				for (int j = 0; j < lnCount && lnData + 4 * j + 4 <= heap.Length; j++)
				{
					var ln = UnPackIec61850ModelHeapLn(BitConverter.ToInt32(heap, lnData + 4 * j));
					if (ln != null)
						ld.ListLn.Add(ln);
				}
				// An LD whose name comes back null or empty is not added, even though its LNs have
				// already been decoded.
				if (!string.IsNullOrEmpty(ld.Name))
					_model.Iec61850.Model.Ld_Settings.Add(ld);
			}
		}

		/// <summary>
		/// Mirror of UnPackIec61850ModelHeap and UnPackIec61850ModelLds.
		/// </summary>
		public override void PackIec61850Model()
		{
			// Rebuilds ModelHeap from an empty list. For each LD, capped at IEC61850_MAX_LD_COUNT,
			// its LNs (capped at IEC61850_MAX_LN_COUNT) are packed into the model heap and their
			// offsets collected. The offset table goes into the shared heap, and the LD record
			// stores the name reference, the LN count and that table's index widened to 32 bits.
			if (_model.Iec61850.Model == null)
				_model.Iec61850.Model = new TIec61850SettingsModel();
			_model.Iec61850.Model.ModelHeap = new List<byte>();
			var lds = (_model.Iec61850.Model.Ld_Settings ?? new List<TIec61850Model_LogicalDevice>())
				.Take(Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version)).ToList();
			var records = new List<byte>();
			foreach (var ld in lds)
			{
				var lns = (ld.ListLn ?? new List<TIec61850ModelCDC_NodeLN>()).Take(Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Version)).ToList();
				var offsets = new List<byte>();
				foreach (var ln in lns)
					offsets.AddRange(BitConverter.GetBytes(PackIec61850ModelHeapLn(ln)));
				records.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(ld.Name)));
				records.AddRange(BitConverter.GetBytes((ushort)lns.Count));
				// Each offset table enters the heap before the records block, so every record
				// points backwards in the heap. An LD with no LNs still gets an aligned, empty
				// entry at the current heap end.
				records.AddRange(BitConverter.GetBytes((uint)Iec61850HeapAdd(offsets)));
			}
			_bytes.AddRange(BitConverter.GetBytes((ushort)lds.Count));
			// With no LDs, no records block is added and the index is written as 0. Otherwise the
			// records go into the heap after all offset tables. The 16-bit index matches the
			// ReadUInt16 in UnPackIec61850ModelLds.
			_bytes.AddRange(BitConverter.GetBytes(lds.Count == 0 ? (ushort)0 : Iec61850HeapAdd(records)));
			// The model heap is cut to heapSize and topped up with 0xFF to exactly heapSize bytes,
			// the fixed length UnPackIec61850ModelHeap reads back.
			var heapSize = Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version);
			var modelHeap = _model.Iec61850.Model.ModelHeap.Take(heapSize).ToList();
			_bytes.AddRange(modelHeap);
			_bytes.AddRangeMask(heapSize - modelHeap.Count, 0xFF);
		}

		/// <summary>
		/// The shared heap is read before any section, since every later section resolves heap
		/// indexes. The edition comes before the model because the GGIO readers branch on it. The
		/// remaining order must match PackIec61850.
		/// </summary>
		public override void UnPackIec61850()
		{
			DebugByteReader(_reader, "UnPackIec61850");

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
		/// Writes the five string references in the order UnPackGooseSubscriber reads them, then
		/// the 6 MAC bytes. The reader multiplies each reference by 4, so PackHeapGooseString's
		/// result must be in 4-byte units and 2 bytes wide.
		/// </summary>
		public override void PackGooseSubscriber(HeapStructure heapGooseSubscriber, TGooseSubscriber gooseSubscriber)
		{
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.IedName)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.LogicalDeviceName)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.Name)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.DataSet)));
			heapGooseSubscriber.data.AddRange(BitConverter.GetBytes(PackHeapGooseString(gooseSubscriber.GooseId)));
			heapGooseSubscriber.data.AddRange(gooseSubscriber.DstAddress.MAC.GetBytes());
		}

		public virtual List<byte> PackIec61850Client_Value(TIec61850Settings_ClientControl control)
		{
			return new List<byte>
			{
				control.valueType,
				control.valuePadding,
				control.valueOn,
				control.valueOff
			};
		}

		/// <summary>
		/// This is the write order of one client control record; as in UnPackIec61850ClientControl,
		/// the value block follows the name.
		/// </summary>
		public override List<byte> PackIec61850Client_Control(TIec61850Settings_ClientControl control)
		{
			var list = new List<byte>();
			list.AddRange(PackIec61850Client_ControlLd(control));
			list.AddRange(PackIec61850Client_ControlName(control));
			list.AddRange(PackIec61850Client_Value(control));
			list.Add(PackIec61850Client_ControlOrCat(control));
			list.AddRange(PackIec61850Client_ControlOrigin(control));
			list.Add(PackIec61850Client_ControlCheck(control));
			list.Add(PackIec61850Client_ControlCtlNum(control));
			list.Add(PackIec61850Client_ControlTest(control));
			list.Add(PackIec61850Client_ControlType(control));
			return list;
		}

		public virtual void PackIec61850Standart()
		{
			// When Standart is null, the ?. gives null, which Convert.ToByte turns into 0. Three
			// zero bytes follow, which makes the 4-byte block the reader expects.
			_bytes.Add(Convert.ToByte(_model.Iec61850.Standart?.Edition));
			_bytes.AddRangeMask(3, 0);
		}

		/// <summary>
		/// Writes ParametersCount 32-bit masks from ParametersList, so the list must hold at least
		/// that many entries. These masks decide which children the reader expects next.
		/// </summary>
		public virtual void PackIec61850ModelHeap_Node_ParametersSelected(TIec61850ModelCDC_Node node)
		{
			for (int paramIndx = 0; paramIndx < node.ParametersCount; paramIndx++)
			{
				DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count,
					$"node.ParametersList[{paramIndx}]");
				_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ParametersList[paramIndx]));
			}
		}

		/// <summary>
		/// Writes an inline value as its raw bytes. Strings get a 0 terminator, so their bytes must
		/// contain no 0, or the reader stops at the first one. Non-string values must be exactly 4
		/// bytes, the width the reader takes.
		/// </summary>
		public override void PackIec61850ModelHeapNodeValue(TIec61850ModelCDC_NodeDA node)
		{
			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count,
				$"node.Value.Value {node.Value.Value}");

			_model.Iec61850.Model.ModelHeap.AddRange(node.Value.Value);

			if (node.DataType == TIec61850ModelCDC_DataTypeEnum.VISIBLE_STRING ||
			    node.DataType == TIec61850ModelCDC_DataTypeEnum.UNICODE_STRING)
			{
				_model.Iec61850.Model.ModelHeap.Add(0);
			}
		}

		/// <summary>
		/// Writes the 16-bit reference index, and also the second reference for stVal under a DPC
		/// or DPS parent, under the same condition the reader checks.
		/// </summary>
		public virtual void PackIec61850ModelHeapNodeValueRef(TIec61850ModelCDC_NodeDA node,
			TIec61850ModelCDC_Node parentNode)
		{
			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count,
				$"node.Value.Index {node.Value.Index}");
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value.Index));

			if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
				if (node.Name == "stVal")
					PackIec61850ModelHeapNodeValue2Ref(node);
		}

		/// <summary>
		/// orCat, orIdent and ctlNum are skipped before anything is written, as on the read side.
		/// </summary>
		public override void PackIec61850ModelHeapNode(TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
		{
			if ((node.Name == "orCat") || (node.Name == "orIdent") || (node.Name == "ctlNum"))
				return;

			// Puts Source in the low nibble and Type in the high one; for example Source 1 and
			// Type 2 give 1 + 32 = 0x21. Convert.ToByte throws OverflowException for Type 16 or
			// more. A Source above 15 would change the Type nibble the reader sees.
			byte settingsUnion = node.Settings.Source;
			settingsUnion += Convert.ToByte(node.Settings.Type << 4);

			DebugByteReaderHeap(_iec61850heapModelStartOffset, _model.Iec61850.Model.ModelHeap.Count,
				$"settingsUnion {settingsUnion}");
			_model.Iec61850.Model.ModelHeap.Add(settingsUnion);


			switch ((MappingValueTypeEnum)node.Settings.Source)
			{
				case MappingValueTypeEnum.Value:
					PackIec61850ModelHeapNodeValue(node);
					break;
				case MappingValueTypeEnum.ValueRef:
					PackIec61850ModelHeapNodeValueRef(node, parentNode);
					break;
			}
		}

		/// <summary>
		/// Mirrors UnPackIec61850ModelHeap_Node_Parameters: the masks come first, then each
		/// selected child depth-first in list order. The same ParametersList drives both the
		/// written masks and which children are written, so the two agree.
		/// </summary>
		public virtual void PackIec61850ModelHeap_Node_Parameters(TIec61850ModelCDC_Node node)
		{
			PackIec61850ModelHeap_Node_ParametersSelected(node);

			for (int cdcIndex = 0; cdcIndex < node.Nodes.Count; cdcIndex++)
			{
				if (Convert.ToBoolean((node.ParametersList[cdcIndex/32] >> cdcIndex) & 1) == true)
				{
					if (node.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
					{
						PackIec61850ModelHeap_Node_Parameters(node.Nodes[cdcIndex]);
					}
					else if (node.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
					{
						PackIec61850ModelHeapNode((TIec61850ModelCDC_NodeDA) node.Nodes[cdcIndex], node);
					}
				}
			}
		}

		/// <summary>
		/// Writes the 8-byte block that UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control reads: two
		/// 16-bit indexes, then the 32-bit time.
		/// </summary>
		public override void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
		}

		/// <summary>
		/// The DPCSO counterpart, with the same 8-byte layout.
		/// </summary>
		public override void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.Value2Index));
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.TimeConfirmed));
		}

		/// <summary>
		/// The two LN names are turned into heap string references first, and only the references
		/// go into the model heap. The block totals 12 bytes, as
		/// UnPackIec61850ModelHeapNode_CSWI_Pos reads it.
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
		/// Writes one GGIO group: its 32-bit mask, then for each selected node any SPCSO or DPCSO
		/// control block followed by the node's generic parameters. This is the order
		/// UnPackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific reads.
		/// </summary>
		public virtual void PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(uint parameters,
			List<TIec61850ModelCDC_Node> nodes)
		{
			_model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));

			for (int cdcIndex = 0; cdcIndex < nodes.Count; cdcIndex++)
			{
				if (Convert.ToBoolean((parameters >> cdcIndex) & 1) == true)
				{
					if (nodes[cdcIndex].Name.StartsWith("SPCSO"))
					{
						PackIec61850ModelHeapNode_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)nodes[cdcIndex]);
					}

					if (nodes[cdcIndex].Name.StartsWith("DPCSO"))
					{
						PackIec61850ModelHeapNode_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)nodes[cdcIndex]);
					}

					PackIec61850ModelHeap_Node_Parameters(nodes[cdcIndex]);
				}
			}
		}

		// Для LN типа GGIO
		public override void PackIec61850ModelHeapLnNodeGGIO_Parameters(TIec61850ModelLN_GGIO_Settings ln)
		{ // Pack all ParametersLists in order of MMS packing
			// The group sequence for each edition is the same as in
			// UnPackIec61850ModelHeap_LnNodeGGIO_Parameters. Reordering either list alone makes
			// every following group misread.
			if (_model.Iec61850.Standart.Edition == Iec61850EditionEnum.Edition_1)
			{
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
			}
			else
			{
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IntInParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AlmParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.WrnParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("Wrn")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.IndParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnInParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.AnOutParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("AnOut")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.CntRsParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("CntRs")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.SPCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.DPCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
				PackIec61850ModelHeap_LnNodeGGIO_ParametersSpecific(ln.ISCSOParameters,
					ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
			}
		}

		/// <summary>
		/// Writes the 12-byte Pos block for CSWI nodes only; it comes before Pos's generic
		/// parameters.
		/// </summary>
		public virtual void PackIec61850ModelHeap_LnNode_ParameterSpesific(TIec61850ModelCDC_NodeLN ln,
			TIec61850ModelCDC_Node node)
		{
			if ((ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.CSWI) && (node.Name.StartsWith("Pos")))
			{
				PackIec61850ModelHeapNode_CSWI_Pos((TIec61850ModelCDC_DPC_Settings) node);
			}
		}

		/// <summary>
		/// Writes the LN's masks, then each selected DO of the Index 0 subset, the same filter the
		/// reader applies, so bit positions agree. The GGIO groups are written afterwards by the
		/// caller.
		/// </summary>
		public virtual void PackIec61850ModelHeap_LnNode_Parameters(TIec61850ModelCDC_NodeLN ln)
		{
			PackIec61850ModelHeap_Node_ParametersSelected(ln);

			List<TIec61850ModelCDC_Node> specificParameters = ln.Nodes.Where(x => x.Index == 0).ToList();
			for (int cdcIndex = 0; cdcIndex < specificParameters.Count; cdcIndex++)
			{
				// Only DO nodes are written here. A selected node of another type is not
				// written, and the read side skips it the same way.
				if ((Convert.ToBoolean((ln.ParametersList[cdcIndex/32] >> cdcIndex) & 1) == true) &&
				    (specificParameters[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO))
				{
					PackIec61850ModelHeap_LnNode_ParameterSpesific(ln, specificParameters[cdcIndex]);
					PackIec61850ModelHeap_Node_Parameters(specificParameters[cdcIndex]);
				}
			}
		}

		/// <summary>
		/// Mirrors UnPackIec61850ModelHeap_LnNode_ParametersCommon for ln.Common. It dereferences
		/// ln.Common, so the caller must only reach it with Common set.
		/// </summary>
		public virtual void PackIec61850ModelHeap_LnNode_ParametersCommon(TIec61850ModelCDC_NodeLN ln)
		{
			PackIec61850ModelHeap_Node_ParametersSelected(ln.Common);

			for (int cdcIndex = 0; cdcIndex < ln.Common.Nodes.Count; cdcIndex++)
			{
				if ((Convert.ToBoolean((ln.Common.ParametersList[cdcIndex/32] >> cdcIndex) & 1) == true) &&
				    (ln.Common.Nodes[cdcIndex].Type == TIec61850ModelCDC_NodeTypeEnum.DO))
				{
					PackIec61850ModelHeap_Node_Parameters(ln.Common.Nodes[cdcIndex]);
				}
			}
		}

		// Все ParametersLists кроме LPHD.Common
		public override void PackIec61850ModelHeapLnNodeAllParameters(TIec61850ModelCDC_NodeLN ln)
		{
			// The order is common part, own part, then GGIO groups. This matches
			// UnPackIec61850ModelHeapLnNodeParameters, where the GGIO groups are read at the end
			// of UnPackIec61850ModelHeap_LnNode_Parameters.
			if (ln.LN_Type != (byte)ViewModel.Iec61850.LogicalNodeType.LPHD)
			{
				PackIec61850ModelHeap_LnNode_ParametersCommon(ln);
			}

			PackIec61850ModelHeap_LnNode_Parameters(ln);

			if (ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.GGIO)
			{
				PackIec61850ModelHeapLnNodeGGIO_Parameters((TIec61850ModelLN_GGIO_Settings) ln);
			}
		}

		/// <summary>
		/// Builds the 4-byte parameter entry: Ld, then the heap reference of the path string.
		/// </summary>
		public virtual List<byte> PackIec61850DataSetParameterHeap(TIec61850SettingsDataSetParameter parameter)
		{
			var result = new List<byte>();

			result.AddRange(BitConverter.GetBytes(parameter.Ld));
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(parameter.Path)));

			return result;
		}

		/// <summary>
		/// The parameter entries are gathered into one block and added to the heap with a single
		/// call, so they are contiguous. Only the 4-byte header with count and index is returned
		/// for the dataset record. The count is the full list count, while entries stop at
		/// IEC61850_MAX_DATASET_PARAMETERS(Version), matching the reader's cap. An empty list still
		/// adds an aligned empty block.
		/// </summary>
		public virtual List<byte> PackIec61850DataSetParametersHeap(TIec61850SettingsDataSet dataSet)
		{
			var result = new List<byte>();

			List<byte> parametersHeap = new List<byte>();

			for (int i = 0; i < dataSet.Parameters.Count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(Version))
				{
					break;
				}

				parametersHeap.AddRange(PackIec61850DataSetParameterHeap(dataSet.Parameters[i]));
			}

			result.AddRange(BitConverter.GetBytes(Convert.ToUInt16(dataSet.Parameters.Count)));
			result.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(parametersHeap)));

			return result;
		}

		/// <summary>
		/// Builds the 12-byte dataset record, with 0xFF filler. Its parameter block is added to the
		/// heap here, while the record itself is returned for the caller to place.
		/// </summary>
		public virtual List<byte> PackIec61850DataSetHeap(TIec61850SettingsDataSet dataSet)
		{
			var result = new List<byte>();

			result.Add(Convert.ToByte(dataSet.Enable));
			result.Add(Convert.ToByte(dataSet.LogicalDevice));
			result.Add(Convert.ToByte(dataSet.LogicalNode));
			result.Add(Convert.ToByte(dataSet.LogicalNodeInstance));
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(dataSet.Name)));

			// Alignment
			result.AddRangeMask(2, 0xFF);

			result.AddRange(PackIec61850DataSetParametersHeap(dataSet));

			return result;
		}

		/// <summary>
		/// All dataset records are joined into one block and added to the heap after their
		/// parameter blocks; the stream then gets the count and the block's index. The count is the
		/// full list size even beyond IEC61850_MAX_DATASET(Version), and the reader stops at the
		/// same cap.
		/// </summary>
		public override void PackIec61850DataSets()
		{
			List<byte> dataSetsHeap = new List<byte>();

			for (int i = 0; i < _model.Iec61850.DataSets.Count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_DATASET(Version))
				{
					break;
				}

				dataSetsHeap.AddRange(PackIec61850DataSetHeap(_model.Iec61850.DataSets[i]));
			}

			_bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.DataSets.Count)));
			_bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(dataSetsHeap)));
		}

		/// <summary>
		/// Each flag sets its bit by adding its power of two; for example conf_revision and
		/// data_set_name give 2 + 32 = 34.
		/// </summary>
		public virtual List<byte> PackIec61850ReportOptFldsHeap(TIec61850SettingsOptFlds optFlds)
		{
			var result = new List<byte>();

			ushort udata = 0;
			if (optFlds.segmentation)
			{
				udata += 1;
			}
			if (optFlds.conf_revision)
			{
				udata += 2;
			}
			if (optFlds.entryID)
			{
				udata += 4;
			}
			if (optFlds.buffer_overflow)
			{
				udata += 8;
			}
			if (optFlds.data_reference)
			{
				udata += 16;
			}
			if (optFlds.data_set_name)
			{
				udata += 32;
			}
			if (optFlds.reason_for_inclusion)
			{
				udata += 64;
			}
			if (optFlds.report_time_stamp)
			{
				udata += 128;
			}
			if (optFlds.sequence_number)
			{
				udata += 256;
			}

			result.AddRange(BitConverter.GetBytes(udata));

			return result;
		}

		/// <summary>
		/// Uses the same scheme in one byte; for example integrity and data_change give 2 + 16 =
		/// 18.
		/// </summary>
		public virtual List<byte> PackIec61850ReportTrgOpsHeap(TIec61850SettingsTrgOps trgOps)
		{
			var result = new List<byte>();

			byte udata = 0;
			if (trgOps.general_interrogation)
			{
				udata += 1;
			}
			if (trgOps.integrity)
			{
				udata += 2;
			}
			if (trgOps.data_update)
			{
				udata += 4;
			}
			if (trgOps.quality_change)
			{
				udata += 8;
			}
			if (trgOps.data_change)
			{
				udata += 16;
			}

			result.Add(udata);

			return result;
		}

		/// <summary>
		/// Builds the 24-byte report record, placing ConfRev at offset 16 and IntgPd at 20. Its
		/// filler bytes are 0, where the dataset and GoCB records use 0xFF.
		/// </summary>
		public virtual List<byte> PackIec61850ReportHeap(TIec61850SettingsReport report)
		{
			var result = new List<byte>();

			result.Add(Convert.ToByte(report.IsBuffered));
			result.Add(Convert.ToByte(report.LogicalDevice));
			result.Add(Convert.ToByte(report.LogicalNode));
			result.Add(Convert.ToByte(report.LogicalNodeInstance));
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.Name)));
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(report.ReportId)));
			result.Add(Convert.ToByte(report.DataSet));

			// Alignment
			result.AddRangeMask(1, 0);

			result.AddRange(PackIec61850ReportOptFldsHeap(report.OptFlds));

			result.AddRange(PackIec61850ReportTrgOpsHeap(report.TrgOps));

			// Alignment
			result.AddRangeMask(1, 0);

			// Alignment
			result.AddRangeMask(2, 0);

			result.AddRange(BitConverter.GetBytes(report.ConfRev));
			result.AddRange(BitConverter.GetBytes(report.IntgPd));
			return result;
		}

		/// <summary>
		/// Follows the same pattern as PackIec61850DataSets, capped at IEC61850_MAX_RCB(Version).
		/// </summary>
		public override void PackIec61850Reports()
		{
			List<byte> reportsHeap = new List<byte>();

			for (int i = 0; i < _model.Iec61850.Reports.Count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_RCB(Version))
				{
					break;
				}

				reportsHeap.AddRange(PackIec61850ReportHeap(_model.Iec61850.Reports[i]));
			}

			_bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.Reports.Count)));
			_bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(reportsHeap)));
		}

		/// <summary>
		/// Addr must hold at least two bytes. The tag word is built from masked fields: VID in bits
		/// 0 to 11, CFI in bit 12 and priority in bits 13 to 15. For example VID 5, CFI 0 and
		/// priority 4 give 5 + 32768 = 0x8005. The masks keep oversize inputs from spilling into
		/// neighbouring fields.
		/// </summary>
		public virtual List<byte> PackIec61850GoosePublisherDstAddressHeap(TIec61850SettingsDstAddress dstAddress)
		{
			var result = new List<byte>();

			result.Add(dstAddress.Addr[0]);
			result.Add(dstAddress.Addr[1]);

			// Alignment
			result.AddRangeMask(2, 0xFF);

			ushort tci = 0;
			tci += Convert.ToUInt16(dstAddress.VLAN.VID & 0xFFF);
			tci += Convert.ToUInt16((dstAddress.VLAN.CFI & 0x1) << 12);
			tci += Convert.ToUInt16((dstAddress.VLAN.User_priority & 0x7) << 13);

			result.AddRange(BitConverter.GetBytes(tci));
			result.AddRange(BitConverter.GetBytes(dstAddress.APPID));

			return result;
		}

		/// <summary>
		/// Builds the 24-byte GoCB record with 0xFF filler, appending the 8-byte destination block
		/// at offset 16.
		/// </summary>
		public virtual List<byte> PackIec61850GoosePublisherHeap(TIec61850SettingsGooosePublisher gooosePublisher)
		{
			var result = new List<byte>();

			result.Add(gooosePublisher.EthIndex);
			result.Add(gooosePublisher.LogicalDevice);
			result.Add(gooosePublisher.LogicalNode);
			result.Add(gooosePublisher.LogicalNodeInstance);
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.Name)));
			result.AddRange(BitConverter.GetBytes(SetStringToHeapIec61850(gooosePublisher.GoID)));
			result.Add(Convert.ToByte(gooosePublisher.Enable));
			result.Add(gooosePublisher.DataSet);

			// Alignment
			result.AddRangeMask(2, 0xFF);

			result.AddRange(BitConverter.GetBytes(gooosePublisher.ConfRev));

			result.AddRange(PackIec61850GoosePublisherDstAddressHeap(gooosePublisher.DstAddress));

			return result;
		}

		/// <summary>
		/// The timers go directly to the stream. GoCB records are collected into one heap block,
		/// capped at IEC61850_MAX_GoCB(Version).
		/// </summary>
		public override void PackIec61850GoosePublishers()
		{
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT0));
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT1));
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT2));
			_bytes.AddRange(BitConverter.GetBytes(_model.Iec61850.GoosePublishers.TimerT3));

			List<byte> gooscbHeap = new List<byte>();

			for (int i = 0; i < _model.Iec61850.GoosePublishers.GoCBs.Count; i++)
			{
				if (i >= Encs3mEXConstants.IEC61850_MAX_GoCB(Version))
				{
					break;
				}

				gooscbHeap.AddRange(PackIec61850GoosePublisherHeap(_model.Iec61850.GoosePublishers.GoCBs[i]));
			}

			_bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.GoosePublishers.GoCBs.Count)));
			_bytes.AddRange(BitConverter.GetBytes(Iec61850HeapAdd(gooscbHeap)));
		}

		public override void PackIec61850()
		{
			// Records the output length at which this section begins.
			_iec61850heapStartOffset = _bytes.Count;

			// Both heaps are emptied first, so Iec61850HeapAdd hands out indexes counted from the
			// start of this run's heap.
			_model.Iec61850.Heap?.Clear();
			_model.Iec61850.Model.ModelHeap?.Clear();


			// The sections follow the same order as in UnPackIec61850. They fill the heap as they
			// go, so the heap is written after them.
			PackIec61850Standart();
			PackIec61850Common();
			PackIec61850Mms();
			PackIec61850Model();
			PackIec61850DataSets();
			PackIec61850Reports();
			PackIec61850GoosePublishers();

			PackIec61850Heap();
		}
	}
}
