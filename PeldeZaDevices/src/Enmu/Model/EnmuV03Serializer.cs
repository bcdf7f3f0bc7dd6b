/*
 * Converts version-3 device configuration between the model and its byte form, covering a 7-bit
 * channel enable mask and the IEC 61850 section. Logical devices are read as 8-byte records from
 * the shared Iec61850 heap, while per-node settings sit in a separate model heap. Each unpack
 * method reads at a caller-supplied index and returns or advances the next index, so every read
 * must consume exactly what the matching pack method appended. The GGIO control readers and
 * writers are virtual and are reached through the node-parameter loops, so a derived version can
 * change their record size without touching the loops.
 */
using System;
using System.Collections.Generic;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV03Serializer : EnmuV02Serializer
    {
        protected override EnmuVersion Version
        {
            get { return EnmuVersion.V03; }
        }

        #region UnPackChannelEnabledisableFirstByte
        /// <summary>
        /// Each of bits 0–6 becomes one 0/1 field, and higher bits are ignored. Example: 0x21 sets
        /// enable_TU and active_socket and clears the rest.
        /// </summary>
        public override void UnPackChannelEnabledisableFirstByte(Thead_chanel head_chanel, uint enabledisable)
        {
            head_chanel.enable.enable_TU = (enabledisable >> 0) & 0x01;
            head_chanel.enable.enable_programming = (enabledisable >> 1) & 0x01;
            head_chanel.enable.enable_synh_time = (enabledisable >> 2) & 0x01;
            head_chanel.enable.enable_sverhadaptive = (enabledisable >> 3) & 0x01;
            head_chanel.enable.overwrite_default_port = (enabledisable >> 4) & 0x01;
            head_chanel.enable.active_socket = (enabledisable >> 5) & 0x01;
            head_chanel.enable.enable_keep_alive = (enabledisable >> 6) & 0x01;

        }
        #endregion

        #region IEC61850

        /// <summary>
        /// Reads one 16-bit value index from the model heap at heapIndex and returns the position
        /// just after it. Here, control data for an SPCSO node is these two bytes only.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(int heapIndex,
            TIec61850ModelCDC_SPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// Uses the same two-byte layout as the SPCSO reader, for double-point nodes.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(int heapIndex,
            TIec61850ModelCDC_DPC_Settings node)
        {
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// The incoming Parameters argument is replaced by a 32-bit mask read from the model heap
        /// at heapIndex, where bit n says whether Nodes[n] has stored settings. For each set bit,
        /// the node's SPCSO or DPCSO control data is read first and its generic parameters after,
        /// which is the order the pack side writes them. Example: mask 0x5 reads node 0 and node 2
        /// and skips node 1. heapIndex ends just past the last node read, and the method returns
        /// the mask.
        /// </summary>
        public override uint UnPackIec61850ModelHeapLnNodeParametersFunction(ref int heapIndex, uint Parameters,
            List<TIec61850ModelCDC_Node> Nodes)
        {
            Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;
            for (int nodeIndex = 0; nodeIndex < Nodes.Count; nodeIndex++)
            {
                if (Convert.ToBoolean((Parameters >> nodeIndex) & 0x01))
                {
                    // The match is made on the name, so a node whose name contains SPCSO must
                    // really be a TIec61850ModelCDC_SPC_Settings, or the cast throws
                    // InvalidCastException.
                    if (Nodes[nodeIndex].Name.Contains("SPCSO"))
                    {
                        heapIndex =
                            UnPackIec61850ModelHeapNode_GGIO_SPCSO_Control(heapIndex, (TIec61850ModelCDC_SPC_Settings)Nodes[nodeIndex]);
                    }
                    if (Nodes[nodeIndex].Name.Contains("DPCSO"))
                    {
                        heapIndex =
                            UnPackIec61850ModelHeapNode_GGIO_DPCSO_Control(heapIndex, (TIec61850ModelCDC_DPC_Settings)Nodes[nodeIndex]);
                    }
                    heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, Nodes[nodeIndex]);
                }
            }

            return Parameters;
        }

        /// <summary>
        /// Reads one 8-byte logical-device record from the shared heap: a 2-byte offset of the name
        /// string (read with a limit argument of 32), a 2-byte LN count, and a 4-byte offset of a
        /// table of 4-byte LN offsets. heapIndex is passed by ref and ends 8 bytes further on,
        /// which is how UnPackIec61850ModelLds steps to the next record.
        /// </summary>
        public override TIec61850Model_LogicalDevice UnPackIec61850ModelHeapLd(ref ushort heapIndex)
        {
            var ld = new TIec61850Model_LogicalDevice();
            ld.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex),
                32);
            heapIndex += 2;
            var countLnLds = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;
            var LnIndexesHeapIndex = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;
            ld.ListLn = new List<TIec61850ModelCDC_NodeLN>();
            // The loop is capped by both the version's LN maximum and the record's own count.
            // Example: a count of 3 with the table at 100 reads LN offsets at 100, 104 and 108.
            for (var countLn = 0; countLn < EnmuConstants.IEC61850_MAX_LN_COUNT(Version); countLn++)
            {
                if (countLn >= countLnLds)
                {
                    break;
                }

                var ln = UnPackIec61850ModelHeapLn(BitConverter.ToInt32(_model.Iec61850.Heap.ToArray(), (int)LnIndexesHeapIndex));
                LnIndexesHeapIndex += 4;
                // An LN that unpacks to null is left out, so ListLn can be shorter than the stored
                // count while the table pointer still moves past that entry.
                if (ln != null)
                {
                    ld.ListLn.Add(ln);
                }
            }

            return ld;
        }

        /// <summary>
        /// The LD list header comes from the main stream as a 2-byte count and a 2-byte heap offset
        /// of the first record. The records are then read back to back from the heap, which must
        /// already be filled because offsets are checked against its size.
        /// </summary>
        public override void UnPackIec61850ModelLds()
        {
            _model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            var CountLd = _reader.ReadUInt16();
            var LdIndexHeap = _reader.ReadUInt16();
            for (var countLd = 0; countLd < EnmuConstants.IEC61850_MAX_LD_COUNT(Version); countLd++)
            {
                // Stops at the smaller of the stored count and the version's LD maximum, or as
                // soon as the next record offset falls outside the heap.
                if ((countLd >= CountLd) || (LdIndexHeap >= _model.Iec61850.Heap.Count))
                {
                    break;
                }
                var ld = UnPackIec61850ModelHeapLd(ref LdIndexHeap);
                // A record whose name comes back null or empty is dropped, though its 8 bytes have
                // still been consumed.
                if (!string.IsNullOrEmpty(ld.Name))
                {
                    _model.Iec61850.Model.Ld_Settings.Add(ld);
                }
            }
        }
        #endregion

        #region PackChannelEnabledisableFirstByte
        /// <summary>
        /// Inverse of UnPackChannelEnabledisableFirstByte: any nonzero field sets its bit, so a
        /// field holding 2 still packs as 1.
        /// </summary>
        public override uint PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            uint enable_disable = 0x00;

            if (Convert.ToBoolean(head_chanel.enable.enable_TU))
                enable_disable += 0x01;

            if (Convert.ToBoolean(head_chanel.enable.enable_programming))
                enable_disable += 0x02;

            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time))
                enable_disable += 0x04;

            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive))
                enable_disable += 0x08;

            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port))
                enable_disable += 0x10;

            // Unlike the other fields, active_socket contributes only its lowest bit, so an even
            // nonzero value packs as 0 here.
            enable_disable += (uint)(head_chanel.enable.active_socket & 0x01) << 5;

            if (Convert.ToBoolean(head_chanel.enable.enable_keep_alive))
                enable_disable += 0x40;

            return enable_disable;
        }
        #endregion

        #region IEC61850

        /// <summary>
        /// The unpack side reads two bytes for this index, so it must serialize to exactly two.
        /// </summary>
        public virtual void PackIec61850ModelHeapNode_GGIO_SPCSO(TIec61850ModelCDC_SPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
        }

        public virtual void PackIec61850ModelHeapNode_GGIO_DPCSO(TIec61850ModelCDC_DPC_Settings node)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(node.ValueIndex));
        }

        /// <summary>
        /// Writes the caller's mask first, then, for each set bit in ascending node order, the
        /// node's control data followed by its generic parameters. Data is written only for nodes
        /// whose Type is TYPE_VAL, so a set bit on any other node adds nothing after the mask.
        /// </summary>
        public override void PackIec61850ModelHeapLnNodeParametersFunction(uint parameters,
            List<TIec61850ModelCDC_Node> Nodes)
        {
            _model.Iec61850.Model.ModelHeap.AddRange(BitConverter.GetBytes(parameters));
            for (int nodeIndex = 0; nodeIndex < Nodes.Count; nodeIndex++)
            {
                if (Convert.ToBoolean((parameters >> nodeIndex) & 0x01))
                {
                    if (Nodes[nodeIndex].Type == TIec61850ModelCDC_Type.TYPE_VAL)
                    {
                        if (Nodes[nodeIndex].Name.Contains("SPCSO"))
                        {
                            PackIec61850ModelHeapNode_GGIO_SPCSO((TIec61850ModelCDC_SPC_Settings)Nodes[nodeIndex]);
                        }
                        if (Nodes[nodeIndex].Name.Contains("DPCSO"))
                        {
                            PackIec61850ModelHeapNode_GGIO_DPCSO((TIec61850ModelCDC_DPC_Settings)Nodes[nodeIndex]);
                        }
                        PackIec61850ModelHeapNodeParameters(Nodes[nodeIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// All LD records are built in a separate buffer so they can be appended to the heap as one
        /// contiguous block once the header offset is known. The unpacker walks them back to back
        /// from that offset.
        /// </summary>
        public override void PackIec61850ModelLds()
        {
            List<byte> ldsHeap = new List<byte>();
            for (int countLds = 0; countLds < EnmuConstants.IEC61850_MAX_LD_COUNT(Version); countLds++)
            {
                if (countLds >= _model.Iec61850.Model.Ld_Settings.Count)
                {
                    break;
                }
                ldsHeap.AddRange(PackIec61850ModelHeapLd(_model.Iec61850.Model.Ld_Settings[countLds]));
            }
            // The header count is the full list size, and the reader caps it again at the
            // version's LD maximum, the same cap applied above.
            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.Model.Ld_Settings.Count)));
            // With no LDs, the offset is written as 0 and the heap is left untouched.
            if (_model.Iec61850.Model.Ld_Settings.Count == 0)
            {
                _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(0)));
                return;
            }
            // The offset is the heap size before the records are added, which is where the first
            // record lands. It is stored in 16 bits, so the heap must be under 65536 bytes at this
            // point for the reader to find the records.
            _bytes.AddRange(BitConverter.GetBytes(((ushort)_model.Iec61850.Heap.Count)));
            _model.Iec61850.Heap.AddRange(ldsHeap);
        }
        #endregion
    }
}
