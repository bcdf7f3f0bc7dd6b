/*
 * Unpacks the heap areas of a device configuration image into _model. UnPackHeapStructures reads
 * the general heap once. It then locates GOOSE subscriber external analog inputs and Iec103 ASDU
 * tables by word index (times 4), checking each block against a 0x6405 tag and a kind byte. Each
 * accepted block pushes _heapOffset forward as a 4-aligned high-water mark, and device
 * descriptions are then read back to back from that offset. The IEC 61850 common and MMS blocks
 * come from the main _reader, with names stored as UInt16 references into the separately loaded
 * IEC 61850 heap, so UnPackIec61850Heap must run first. Model-heap parsing threads a byte index
 * through return values or ref parameters, and 32-bit presence masks decide which nodes have data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV01Serializer : Encs3mEXSerializer
    {
        #region Protocol IEC61850

        /// <summary>
        /// Reads one external analog-input entry from byteReader: an id byte, then the id-specific
        /// body. For the two known ids the body is read by UnPackGooseSubscriberExternalAI_fqt. Any
        /// other id skips three bytes, so an unknown entry takes four bytes and the reader stays
        /// aligned for the next one. The entry is appended to ExternalAI even when its id is
        /// unknown, carrying only its Id.
        /// </summary>
        public virtual void UnPackGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber, ByteReader byteReader)
        {
            var extAi = new TExternalParameter();
            extAi.Id = byteReader.ReadByte();

            switch ((IdExternalParameter)extAi.Id)
            {
                case IdExternalParameter.idExtAi_fqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAi);
                    break;
                case IdExternalParameter.idExtAi_iqt:
                    UnPackGooseSubscriberExternalAI_fqt(byteReader, extAi);
                    break;
                default:
                    byteReader.ReadBytes(3);
                    break;
            }

            gooseSubscriber.ExternalAI.Add(extAi);
        }

        /// <summary>
        /// Finds the subscriber's external analog-input block in the general heap and fills
        /// ExternalAI from it. ExternalAI_HeapIndex counts 4-byte words, so index 10 starts the
        /// block at byte 40. The block is a 4-byte header (UInt16 tag, payload length j in bytes, a
        /// count byte that must be 3) followed by j / 4 four-byte entries.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriberExternalAI(TGooseSubscriber gooseSubscriber)
        {
            const uint ADDRESS = 0x6405;
            var startHeapAddress = gooseSubscriber.ExternalAI_HeapIndex * 4;

            // The list is replaced before the header checks, so a block with a wrong tag or count
            // leaves ExternalAI empty rather than holding stale entries.
            gooseSubscriber.ExternalAI = new List<TExternalParameter>();
            var reader = new ByteReader(
                _model.heap.Skip(gooseSubscriber.ExternalAI_HeapIndex * 4)
                    .ToArray());
            var protocolId = reader.ReadUInt16();
            if (protocolId != ADDRESS) return;

            var j = reader.ReadByte();
            var count = reader.ReadByte();
            // Both this check and the tag check return without touching _heapOffset, so a rejected
            // block does not move the point where device descriptions are later read.
            if (count != 3) return;

            // Integer division drops a trailing partial entry: j = 10 still reads only two
            // entries.
            for (var i = 0; i < (j / 4); i++)
                UnPackGooseSubscriberExternalAI(gooseSubscriber, reader);

            // Moves the heap high-water mark to the end of the header plus payload, rounded up to
            // 4. A start of 40 with j 8 gives 52; j 10 gives 54, which is rounded to 56.
            RefreshHeapOffsetFour(startHeapAddress + j + 4);
        }

        /// <summary>
        /// Unpacks all heap data of one GOOSE polling device; devices without a GooseSubscriber
        /// object are skipped. The subscriber's own fields, then external digital inputs, then
        /// external analog inputs are read, each from its own heap position.
        /// </summary>
        public virtual void UnPackHeapGooseSubscriber(Theading_device gooseSubscriber)
        {
            if (gooseSubscriber.GooseSubscriber == null) return;

            UnPackHeapGooseSubscriber(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalDI(gooseSubscriber.GooseSubscriber);
            UnPackHeapGooseSubscriberExternalAI(gooseSubscriber.GooseSubscriber);
        }

        /// <summary>
        /// Selects heading devices whose type_device is the Goose polling type and unpacks each in
        /// list order.
        /// </summary>
        public virtual void UnPackHeapGooseSubscribers()
        {
            var gooseSubscribers = _model.heading_devices.Where(d => d.type_device == (int)ViewModel.TypePollingDeviceEnum.Goose).ToList();
            for (var i = 0; i < gooseSubscribers.Count; i++)
            {
                // Logs the main reader's position, not a heap position; the heap reads below use
                // their own readers.
                DebugByteReader(_reader, "UnPackHeapGooseSubscribers");
                UnPackHeapGooseSubscriber(gooseSubscribers[i]);
            }
        }

        #endregion

        #region Iec103

        /// <summary>
        /// Reads one 4-byte entry: the ASDU byte, one ignored byte, then the element address as
        /// UInt16.
        /// </summary>
        public virtual void UnPackIec103AsduTs(ByteReader byteReader, TASDU_103_1_2 ASDU103_1_2)
        {
            ASDU103_1_2.ASDU = byteReader.ReadByte();
            byteReader.ReadByte(); // skip
            ASDU103_1_2.Adr_element = byteReader.ReadUInt16();
        }

        /// <summary>
        /// Replaces Asdu12Entries with num_ASDU12 consecutive 4-byte entries; zero gives an empty
        /// list. num_ASDU12 must be set before the call, as UnPackHeapIec103AsduTsSetting does.
        /// </summary>
        public virtual void UnPackIec103AsduTsSetting(ByteReader byteReader, TASDU_103TC ASDU_103TC)
        {
            ASDU_103TC.Asdu12Entries = new List<TASDU_103_1_2>();
            for (var i = 0; i < ASDU_103TC.num_ASDU12; i++)
            {
                var asduTs = new TASDU_103_1_2();
                UnPackIec103AsduTs(byteReader, asduTs);
                ASDU_103TC.Asdu12Entries.Add(asduTs);
            }
        }

        /// <summary>
        /// Parses a block from the general heap at word address heapAddress, which is byte
        /// heapAddress * 4. The header is a UInt16 tag 0x6405, an entry count, and a link byte that
        /// must be 0x05 for this table. On a mismatch the method returns with num_ASDU12 and
        /// Asdu12Entries left as they were.
        /// </summary>
        public virtual void UnPackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC, ushort heapAddress)
        {
            const uint ADDRESS = 0x6405;

            var startHeapAddress = heapAddress * 4;

            var reader = new ByteReader(
                _model.heap.Skip(startHeapAddress)
                    .ToArray());
            var protocolId = reader.ReadUInt16();
            if (protocolId != ADDRESS) return;

            var count = reader.ReadByte(); // количество поименованных элементов
            var link = reader.ReadByte();
            if (link != 0x05) return;

            ASDU_103TC.num_ASDU12 = count;
            UnPackIec103AsduTsSetting(reader, ASDU_103TC);
            // reader.BaseStream.Position is relative to the block start, so adding
            // startHeapAddress gives the heap byte just past the block. For example, address 3
            // (byte 12) with two entries ends at 12 + 4 + 8 = 24, which is already 4-aligned.
            RefreshHeapOffsetFour((int)(startHeapAddress + reader.BaseStream.Position));
        }

        /// <summary>
        /// Reads one 8-byte entry: the ASDU byte, the num_TI byte, the element address as UInt16
        /// and a 32-bit mask.
        /// </summary>
        public virtual void UnPackIec103AsduTi(ByteReader byteReader, TASDU_103_3_9 ASDU103_3_9)
        {
            ASDU103_3_9.ASDU = byteReader.ReadByte();


            ASDU103_3_9.num_TI = byteReader.ReadByte();


            ASDU103_3_9.Adr_element = byteReader.ReadUInt16();
            var num = byteReader.ReadUInt32();

            ASDU103_3_9.Mask = new List<byte>();
            // Expands the mask into 32 bytes of 0 or 1, lowest bit first: num = 5 gives Mask[0] =
            // 1, Mask[1] = 0, Mask[2] = 1 and zeros for the rest.
            for (var i = 0; i < 32; i++)
                ASDU103_3_9.Mask.Add((byte)(((num >> i) & 1) == 0 ? 0 : 1));
        }

        /// <summary>
        /// Follows the same pattern as the Ts list, reading num_ASDU39 eight-byte entries into a
        /// fresh Asdu39Entries list.
        /// </summary>
        public virtual void UnPackIec103AsduTiSetting(ByteReader byteReader, TASDU_103TI ASDU_103TI)
        {
            ASDU_103TI.Asdu39Entries = new List<TASDU_103_3_9>();
            for (var i = 0; i < ASDU_103TI.num_ASDU39; i++)
            {
                var asduTi = new TASDU_103_3_9();
                UnPackIec103AsduTi(byteReader, asduTi);
                ASDU_103TI.Asdu39Entries.Add(asduTi);
            }
        }

        /// <summary>
        /// Mirrors UnPackHeapIec103AsduTsSetting but accepts only link byte 0x04 and fills the Ti
        /// table. With three entries starting at byte 12, the block ends at 12 + 4 + 24 = 40.
        /// </summary>
        public virtual void UnPackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI, ushort heapAddress)
        {
            const uint ADDRESS = 0x6405;

            var startHeapAddress = heapAddress * 4;

            var reader = new ByteReader(
                _model.heap.Skip(startHeapAddress)
                    .ToArray());
            var protocolId = reader.ReadUInt16();
            if (protocolId != ADDRESS) return;

            var count = reader.ReadByte(); // количество поименованных элементов
            var link = reader.ReadByte();
            if (link != 0x04) return;

            ASDU_103TI.num_ASDU39 = count;
            UnPackIec103AsduTiSetting(reader, ASDU_103TI);
            RefreshHeapOffsetFour((int)(startHeapAddress + reader.BaseStream.Position));
        }

        /// <summary>
        /// TC_start_adr and TI_start_adr are heap word addresses of the device's two tables. Each
        /// call checks its own header, so one table may load while the other is skipped.
        /// Iec103Device and both settings objects must exist, because they are dereferenced without
        /// checks.
        /// </summary>
        public virtual void UnPackDeviceIec103Device(Theading_device device)
        {
            UnPackHeapIec103AsduTsSetting(device.Iec103Device.asduTsSettings, device.TC_start_adr);
            UnPackHeapIec103AsduTiSetting(device.Iec103Device.asduTiSettings, device.TI_start_adr);
        }

        public virtual void UnPackHeapIec103Devices()
        {
            // Only devices typed as Iec103Ied are processed, in heading_devices order.
            var iec103Devices = _model.heading_devices.Where(d => d.type_device == (int)ViewModel.TypePollingDeviceEnum.Iec103Ied).ToList();
            for (var i = 0; i < iec103Devices.Count; i++)
            {
                DebugByteReader(_reader, "UnPackDeviceIec103Device");
                UnPackDeviceIec103Device(iec103Devices[i]);
            }
        }

        #endregion

        /// <summary>
        /// Reads one description per heading device, packed back to back in the heap starting at
        /// _heapOffset, which by now sits past the furthest structure block read before. Each
        /// description ends at a zero byte or after 16 bytes, whichever comes first, and is decoded
        /// with code page 1251.
        /// </summary>
        public virtual void UnPackHeapDeviceDescriptions()
        {
            for (var i = 0; i < _model.heading_devices.Count; i++)
            {
                var startHeapOffset = _heapOffset;
                var data = _model.heap.Skip(startHeapOffset).ToList();
                var heapElementVal = data.TakeWhile(x => x != 0x00).ToList();
                // A shorter string also consumes its terminator: "Feeder1" (7 bytes) moves the
                // offset by 8. An empty tail gives an empty description and moves the offset by 1.
                if (heapElementVal.Count < 16)
                {
                    RefreshHeapOffset(_heapOffset + heapElementVal.Count + 1);
                }
                else
                {
                    // At 16 or more bytes only 16 are kept and the offset moves by exactly 16, so
                    // no terminator is consumed and the next read starts right after these bytes.
                    heapElementVal = heapElementVal.Take(16).ToList();
                    RefreshHeapOffset(_heapOffset + heapElementVal.Count);
                }

                _model.heading_devices[i].Description = Encoding.GetEncoding(1251).GetString(heapElementVal.ToArray());
            }
        }

        /// <summary>
        /// Keeps _heapOffset as a high-water mark: a smaller or equal value is ignored, so blocks
        /// may be read in any order and the offset ends past the furthest one.
        /// </summary>
        private void RefreshHeapOffset(int heap)
        {
            if (_heapOffset < heap)
            {
                _heapOffset = heap;
            }
        }


        /// <summary>
        /// Rounds heap up to the next multiple of 4 before applying it: 13 becomes 3 * 4 + 4 = 16,
        /// and 12 stays 12.
        /// </summary>
        protected void RefreshHeapOffsetFour(int heap)
        {
            var mod4 = heap % 4;
            var div = heap / 4;
            RefreshHeapOffset(mod4 == 0 ? heap : (div * 4 + 4));
        }

        /// <summary>
        /// Applies the same high-water rule as RefreshHeapOffset, but to the separate IEC 61850
        /// heap offset.
        /// </summary>
        private void RefreshIec61850HeapOffset(int heap)
        {
            if (_iec61850heapOffset < heap)
            {
                _iec61850heapOffset = heap;
            }
        }

        /// <summary>
        /// Loads the general heap, then unpacks its contents. The GOOSE and Iec103 blocks run first
        /// because they push _heapOffset forward. UnPackHeapDeviceDescriptions then reads from that
        /// offset, so it depends on this order.
        /// </summary>
        public virtual void UnPackHeapStructures()
        {
            DebugByteReader(_reader, "UnPackHeapStructures");
            // The heap starts at HeapOffset; the space between the fixed sections and it is
            // reserved fill. Its length depends on the firmware version.
            _reader.BaseStream.Position = HeapOffset;
            // The heap length comes from the firmware Version, and every heap index used above is
            // a byte offset into this list.
            _model.heap = new List<byte>(_reader.ReadBytes(Encs3mEXConstants.max_heap_length(Version)));
            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapDeviceDescriptions();
        }        

        #region Protocol IEC61850

        /// <summary>
        /// Reads the IEC 61850 string heap from the main reader's current position. The starting
        /// stream position is kept only so debug output can show absolute offsets. This must run
        /// before any method that resolves names through GetStingFromHeapIec61850, which reads this
        /// list.
        /// </summary>
        public virtual void UnPackIec61850Heap()
        {
            DebugByteReader(_reader, "UnPackIec61850Heap");
            _iec61850heapStartOffset = _reader.BaseStream.Position;
            // The length is chosen from the firmware version stored in deviceInfo.
            _model.Iec61850.Heap = _reader.ReadBytes(Encs3mEXConstants.IEC61850_MAX_HEAP((Encs3mEXVersion)_model.deviceInfo.version.ver_proshivka)).ToList();
        }

        /// <summary>
        /// Returns the zero-terminated string that starts at byte index of the IEC 61850 heap, cut
        /// to maxLength bytes and decoded with code page 1251. An index at or past the end yields
        /// an empty string. With no zero byte, the string runs to the end of the heap or to
        /// maxLength.
        /// </summary>
        public virtual string GetStingFromHeapIec61850(int index, int maxLength)
        {
            if (index >= _model.Iec61850.Heap.Count)
                return string.Empty;

            var data = _model.Iec61850.Heap.Skip(index).ToList();

            var heapElementVal = data.TakeWhile(x => x != 0x00).ToList();
            // Truncation does not need a terminator: bytes "IED1" with maxLength 3 return "IED".
            if (heapElementVal.Count > maxLength)
            {                
                heapElementVal = heapElementVal.Take(maxLength).ToList();
            }

            var result = Encoding.GetEncoding(1251).GetString(heapElementVal.ToArray());

            DebugByteReaderHeap(_iec61850heapStartOffset, index, "GetStingFromHeapIec61850 - " + result);

            return result;
        }

        public virtual void UnPackIec61850CommonIedName()
        {
            // The main stream holds a UInt16 heap index here, not the text itself; the name is
            // then looked up in the IEC 61850 heap.
            _model.Iec61850.Common.IedName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
        }

        public virtual void UnPackIec61850CommonApName()
        {
            _model.Iec61850.Common.ApName = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
        }

        public virtual void UnPackIec61850CommonMode()
        {
            _model.Iec61850.Common.Mode = _reader.ReadByte();
        }

        /// <summary>
        /// Reads the 8-byte common block in stream order: IedName reference (2), ApName reference
        /// (2), Mode (1) and three padding bytes. Changing the call order would shift every later
        /// field.
        /// </summary>
        public virtual void UnPackIec61850Common()
        {
            DebugByteReader(_reader, "UnPackIec61850Common");
            _model.Iec61850.Common = new TIec61850SettingsCommon();

            UnPackIec61850CommonIedName();
            UnPackIec61850CommonApName();
            UnPackIec61850CommonMode();
            _reader.ReadBytes(3); // PADDING
        }
        public virtual void UnPackIec61850MmsPSelector()
        {
            _model.Iec61850.Mms.P_Selector = _reader.ReadUInt32();
        }

        public virtual void UnPackIec61850MmsSSelector()
        {
            _model.Iec61850.Mms.S_Selector = _reader.ReadUInt16();
        }

        public virtual void UnPackIec61850MmsTSelector()
        {
            _model.Iec61850.Mms.T_Selector = _reader.ReadUInt16();
        }

        /// <summary>
        /// AP_Title is also a heap reference, limited to IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH
        /// bytes rather than the identifier limit.
        /// </summary>
        public virtual void UnPackIec61850MmsAPTitle()
        {
            _model.Iec61850.Mms.AP_Title = GetStingFromHeapIec61850(_reader.ReadUInt16(),
                Encs3mEXConstants.IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH);
        }

        public virtual void UnPackIec61850MmsAEQualifer()
        {
            _model.Iec61850.Mms.AE_Qualifer = _reader.ReadUInt16();
        }

        /// <summary>
        /// Reads the 12-byte MMS block in stream order: P selector (4), S selector (2), T selector
        /// (2), AP title heap reference (2) and AE qualifier (2).
        /// </summary>
        public virtual void UnPackIec61850Mms()
        {
            DebugByteReader(_reader, "UnPackIec61850Mms");
            _model.Iec61850.Mms = new TIec61850SettingsMms();
            UnPackIec61850MmsPSelector();
            UnPackIec61850MmsSSelector();
            UnPackIec61850MmsTSelector();
            UnPackIec61850MmsAPTitle();
            UnPackIec61850MmsAEQualifer();
        }

        /// <summary>
        /// Builds a logical node from the model heap at heapIndex: a type byte, an index byte and a
        /// prefix field of up to 6 bytes. heapIndex is passed by value, so the caller's own index
        /// does not move past these bytes.
        /// </summary>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLnNodeBase(int heapIndex)
        {
            TIec61850ModelCDC_NodeLN ln = new TIec61850ModelCDC_NodeLN(_model);

            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, "UnPackIec61850ModelHeapLnNodeBase");
            // The post-increment reads the byte and then steps past it, which is why the debug
            // call logs heapIndex - 1.
            var lnType = _model.Iec61850.Model.ModelHeap[heapIndex++];
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex -1, $"LN_Type - {lnType}");            
            // Types with a dedicated settings class get one. The listed types without a class, and
            // any unknown value, keep the generic node created above.
            switch ((PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType)lnType)
            {
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.LPHD: ln = new TIec61850ModelLN_LPHD_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.LLN0: ln = new TIec61850ModelLN_LLN0_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.PTOC: ln = new TIec61850ModelLN_PTOC_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.PTRC: ln = new TIec61850ModelLN_PTRC_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.RBRF: ln = new TIec61850ModelLN_RBRF_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.CILO: ln = new TIec61850ModelLN_CILO_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.CSWI: ln = new TIec61850ModelLN_CSWI_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.GGIO: ln = new TIec61850ModelLN_GGIO_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.MMTR: ln = new TIec61850ModelLN_MMTR_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.MMXN: ln = new TIec61850ModelLN_MMXN_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.MMXU: ln = new TIec61850ModelLN_MMXU_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.MSQI: ln = new TIec61850ModelLN_MSQI_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.XCBR: ln = new TIec61850ModelLN_XCBR_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.XSWI: ln = new TIec61850ModelLN_XSWI_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.TCTR: ln = new TIec61850ModelLN_TCTR_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.TVTR: ln = new TIec61850ModelLN_TVTR_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.ZAXN: ln = new TIec61850ModelLN_ZAXN_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.ZBAT: ln = new TIec61850ModelLN_ZBAT_Settings(_model); break;
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.CPOW:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.GAPC:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.MSTA:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.SARC:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.SIMG:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.SIML:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.SPDC:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.YEFN:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.YLTC:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.YPSH:
                case PeldeZa.Devices.Encs.Encs3mEX.ViewModel.Iec61850.LogicalNodeType.YPTR:
                    break;
            }
            ln.LN_Type = lnType;
            ln.LN_Index = _model.Iec61850.Model.ModelHeap[heapIndex++];
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex - 1, $"LN_Index - {ln.LN_Index}");

            // The prefix occupies 6 bytes and stops at the first zero inside them, so a
            // 6-character prefix has no terminator.
            ln.Prefix = Encoding.GetEncoding(1251).GetString(
                        _model.Iec61850.Model.ModelHeap
                            .Skip(heapIndex).Take(6)
                            .TakeWhile(x => x != 0x00).ToArray().ToArray());
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, "ln.Prefix - " + ln.Prefix);

            return ln;
        }

        /// <summary>
        /// Copies the next 4 raw bytes as the node's value without interpreting them and returns
        /// the index past them.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNodeValue(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).Take(4).ToList();
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, $"node.Value.Value - {node.Value.Value}");
            heapIndex += 4;
            return heapIndex;
        }

        public virtual int UnPackIec61850ModelHeapNodeValueRef(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            // BitConverter reads the 2 bytes in host byte order; the returned index is 2 further
            // on.
            node.Value.Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, $"node.Value.Index - {node.Value.Index}");
            heapIndex += 2;
            return heapIndex;
        }

        public virtual int UnPackIec61850ModelHeapNodeValue2Ref(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            node.Value.Index2 = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, $"node.Value.Index2 - {node.Value.Index2}");
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// Reads one data-attribute entry and returns the index after it. The first byte packs two
        /// 4-bit fields: 0x21 gives Source 1 and Type 2. Source then decides the size of the rest:
        /// Value adds 4 bytes, ValueRef adds 2 bytes (4 under a DPC or DPS parent), and Internal
        /// adds nothing. Any other Source reads nothing beyond the settings byte.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNode(int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            // Value and Settings are always replaced, so a node read twice keeps only the second
            // reading.
            node.Value = new TIec61850Mapping_NodeValue();
            node.Settings = new TIec61850Mapping_NodeBase();

            var node_settings = _model.Iec61850.Model.ModelHeap[heapIndex++];
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex - 1, $"SettingsUnion - {node_settings}");
            node.Settings.Source = Convert.ToByte(node_settings & 0xF);
            node.Settings.Type = Convert.ToByte((node_settings >> 4) & 0xF);

            switch ((MappingValueTypeEnum)node.Settings.Source)
            {
                case MappingValueTypeEnum.Value: heapIndex = UnPackIec61850ModelHeapNodeValue(heapIndex, node); break;
                case MappingValueTypeEnum.ValueRef:
                    {
                        heapIndex = UnPackIec61850ModelHeapNodeValueRef(heapIndex, node);

                        // В случае DPC, DPS присутствует два ссылки Index и Index2.
                        if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
                        {
                            heapIndex = UnPackIec61850ModelHeapNodeValue2Ref(heapIndex, node);
                        }
                    }; break;
                case MappingValueTypeEnum.Internal: break;
            }

            return heapIndex;
        }

        /// <summary>
        /// Reads the 6-byte CSWI position extension: two UInt16 references into the IEC 61850
        /// string heap (not the model heap) for the interlocking and switching LN names, then a
        /// UInt16 value index.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNode_CSWI_Pos(int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            node.InterlockingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.SwitchingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;
            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;

            return heapIndex;
        }

        /// <summary>
        /// Reads a 32-bit presence mask for node, then walks its children in list order, where bit
        /// i set means child i has data in the heap. DO children carry their own mask and are read
        /// recursively; DA children are read as single entries; a cleared bit consumes no bytes.
        /// For example, Parameters 0b101 reads children 0 and 2 and skips child 1.
        /// </summary>
        public virtual int UnPackIec61850ModelHeapNodeParameters(int heapIndex, TIec61850ModelCDC_Node node)
        {
            node.Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, $"node.Parameters - {node.Parameters}");
            heapIndex += 4;

            // The loop stops at the child count, so mask bits beyond the last child are never
            // examined.
            for (int counter = 0; counter < node.Nodes.Count; counter++)
                if (Convert.ToBoolean(node.Parameters >> counter & 1))
                {
                    if (node.Nodes[counter].Type == TIec61850ModelCDC_NodeTypeEnum.DO)
                        heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, node.Nodes[counter]);
                    else if (node.Nodes[counter].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                        heapIndex = UnPackIec61850ModelHeapNode(heapIndex, (TIec61850ModelCDC_NodeDA)node.Nodes[counter], node);
                }

            return heapIndex;
        }

        /// <summary>
        /// Reads a group-level mask and, for each set bit, the matching node's full parameter tree.
        /// The incoming Parameters value is ignored and replaced by the one read. heapIndex moves
        /// through ref, so successive groups continue where the previous one ended.
        /// </summary>
        public virtual UInt32 UnPackIec61850ModelHeapLnNodeParametersFunction(ref int heapIndex, UInt32 Parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            DebugByteReaderHeap(_iec61850heapModelStartOffset, heapIndex, $"Parameters - {Parameters}");

            heapIndex += 4;
            for (int counter = 0; counter < Nodes.Count; counter++)
                if (Convert.ToBoolean(Parameters >> counter & 1))
                    heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, Nodes[counter]);

            return Parameters;
        }


        /// <summary>
        /// Works like the group reader, except that a present node whose name starts with Pos is
        /// first read as the 6-byte CSWI position extension and then as a normal parameter tree.
        /// Such a node must be a DPC settings object, since it is cast without a check.
        /// </summary>
        public virtual UInt32 UnPackIec61850ModelHeapLnNodeCSWI_Parameters(ref int heapIndex, UInt32 Parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;

            for (int counter = 0; counter < Nodes.Count; counter++)
                if (Convert.ToBoolean(Parameters >> counter & 1))
                {
                    if (Nodes[counter].Name.StartsWith("Pos"))
                    {
                        heapIndex = UnPackIec61850ModelHeapNode_CSWI_Pos(heapIndex, (TIec61850ModelCDC_DPC_Settings)Nodes[counter]);
                    }

                    heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, Nodes[counter]);
                }


            return Parameters;
        }


        /// <summary>
        /// Reads the seven GGIO groups in a fixed order that must match the heap layout, each with
        /// its own mask over nodes selected by name prefix. Filtering keeps ln.Nodes order, so bit
        /// i of a group mask refers to the i-th node with that prefix.
        /// </summary>
        public virtual void UnPackIec61850ModelHeapLnNodeGGIO_Parameters(ref int heapIndex, TIec61850ModelLN_GGIO_Settings ln)
        {
            ln.AnInParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.AnInParameters, ln.Nodes.Where(n => n.Name.StartsWith("AnIn")).ToList());
            ln.SPCSOParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.SPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("SPCSO")).ToList());
            ln.DPCSOParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.DPCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("DPCSO")).ToList());
            ln.ISCSOParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.ISCSOParameters, ln.Nodes.Where(n => n.Name.StartsWith("ISCSO")).ToList());
            ln.IntInParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.IntInParameters, ln.Nodes.Where(n => n.Name.StartsWith("IntIn")).ToList());
            ln.AlmParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.AlmParameters, ln.Nodes.Where(n => n.Name.StartsWith("Alm")).ToList());
            ln.IndParameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.IndParameters, ln.Nodes.Where(n => n.Name.StartsWith("Ind")).ToList());
        }

        #endregion

    }
}
