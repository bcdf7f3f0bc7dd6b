/*
 * Reads and writes the V02 layout of the Enmu device configuration, reusing the V01 serializer and
 * overriding only the sections that changed. DeserializeList reads each section in a fixed order
 * from _reader into _model, and SerializeList appends the same sections to _bytes in the same
 * order. Device descriptions and other strings sit in a separate heap; on reading, UnPackHeap
 * fetches it first by absolute offset so that later steps can resolve string positions. IEC 61850
 * logical devices are stored as 8-byte records in _model.Iec61850.Heap, each pointing to a table
 * of logical-node indices in the model heap.
 */
using PeldeZa.Devices.Enmu.ViewModel;
using PeldeZa.Extensions;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;

namespace PeldeZa.Devices.Enmu.Model
{
    public class EnmuV02Serializer : EnmuV01Serializer
    {
        protected override EnmuVersion Version => EnmuVersion.V02;

        /// <summary>
        /// The order here must match SerializeList step for step, because every step consumes bytes
        /// from the shared _reader position. UnPackHeap is the exception: it reads from
        /// DeserializeBytes at HeapOffset without moving _reader, so it can run first and fill the
        /// description buffer that UnPackHeapStructures uses later.
        /// </summary>
        public override void DeserializeList()
        {
            UnPackHeap();
            UnPackDeviceInfo();
            UnPackMyIp();
            UnPackGlobalEnableDisable();
            UnPackPassword();
            UnPackPtp();
            UnPackInfoString();
            UnPackEthernetDefine();
            UnPackRoutingTable();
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

        /// <summary>
        /// PackHeap sits where UnPackHeapStructures reads, so the heap is written in stream order.
        /// Nothing matches UnPackHeap, because that step only peeks at the same bytes by absolute
        /// offset.
        /// </summary>
        public override void SerializeList()
        {
           
            PackDeviceInfo();
            PackMyIp();
            PackGlobalEnableDisable();
            PackPassword();
            PackPtp();
            PackInfoString();
            PackEthernetDefine();
            PackRoutingTable();
            PackGlobal104();
            PackEphemeralPort();
            PackChannels();
            PackUarts();
            PackUdp();
            PackCommonAskTime();
            PackDevices();
            PackTsOprosDescripter();
            PackShiftUtc();
            PackReserve(1);  // Reserve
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

        public virtual void UnPackHeap()
        {
            // Slices the heap straight from the raw input instead of the reader, so the reader
            // position stays unchanged for the sequential sections that follow.
            _model.heap = new List<byte>(DeserializeBytes.Skip(HeapOffset).Take(EnmuConstants.max_heap_length));

            // The two Int32 values at heap bytes 10232 and 10236 are the start of the string area
            // and the start of the device-description area, as PackHeap writes them after its
            // 10232-byte body.
            _heapStringOffset = BitConverter.ToInt32(_model.heap.ToArray(), 10232);
            _heapDeviceDescriptionOffset = BitConverter.ToInt32(_model.heap.ToArray(), 10236);
            _heap = _model.heap.ToList();
            _heapString = _model.heap.Skip(_heapStringOffset).ToList();
            _heapDeviceDescription = _model.heap.Skip(_heapDeviceDescriptionOffset).ToList();
        }

        public virtual void UnPackReserve(int count)
        {
            // Discards the bytes that PackReserve writes, keeping the reader aligned with the
            // packed layout.
            _reader.ReadBytes(count);
        }

        public override void UnPackGlobalEnableDisable()
        {
            // One 32-bit word holds twelve flags in bits 0 to 11, in the same bit order that
            // PackGlobalEnableDisable uses; any higher bits are ignored.
            UInt32 flags = _reader.ReadUInt32();

            _model.EnableDisable = new TGlobalEnableDisable();
            _model.EnableDisable.select_GPS_104 = Convert.ToByte(flags & 0x0001);
            _model.EnableDisable.IP_ENABLE_DHCP1 = Convert.ToByte((flags >> 1) & 0x0001);
            _model.EnableDisable.IP_ENABLE_NBNS1 = Convert.ToByte((flags >> 2) & 0x0001);
            _model.EnableDisable.IP_DEFAULT_NAME1 = Convert.ToByte((flags >> 3) & 0x0001);
            _model.EnableDisable.IP_ENABLE_DHCP2 = Convert.ToByte((flags >> 4) & 0x0001);
            _model.EnableDisable.IP_ENABLE_NBNS2 = Convert.ToByte((flags >> 5) & 0x0001);
            _model.EnableDisable.IP_DEFAULT_NAME2 = Convert.ToByte((flags >> 6) & 0x0001);
            _model.EnableDisable.IP_ENABLE_DHCP3 = Convert.ToByte((flags >> 7) & 0x0001);
            _model.EnableDisable.IP_ENABLE_NBNS3 = Convert.ToByte((flags >> 8) & 0x0001);
            _model.EnableDisable.IP_DEFAULT_NAME3 = Convert.ToByte((flags >> 9) & 0x0001);
            _model.EnableDisable.Enable_PRP = Convert.ToByte((flags >> 10) & 0x0001);
            _model.EnableDisable.Enable_Lan2 = Convert.ToByte((flags >> 11) & 0x0001);
        }

        public override void UnPackShiftUtc()
        {
            // Reinterprets the stored byte as signed, so 0xFD becomes a UTC shift of -3.
            _model.shift_from_UTC = (sbyte)_reader.ReadByte();
        }

        public virtual void UnPackTsStartArchOutAdr()
        {
            _model.TC_start_arch_out_adr = _reader.ReadUInt16();
        }

        /// <summary>
        /// Splits the description area into one zero-terminated Windows-1251 string per device, in
        /// the order of heading_devices. A string that reaches string_device_descriptor_max_length
        /// has no terminator, so the cursor moves by exactly that length. A shorter one also skips
        /// its 0x00, so "ABC" moves the cursor by 4. A device whose slot starts with 0x00 gets an
        /// empty description.
        /// </summary>
        public virtual void UnPackHeapStringsDevicesDescription()
        {
            int heapIndex = 0;

            foreach (var device in _model.heading_devices)
            {
                List<byte> deviceDescriptionBytes = _heapDeviceDescription.Skip(heapIndex).ToList();
                List<byte> neededBytes = deviceDescriptionBytes.TakeWhile(x => x != 0x00).ToList();

                if (neededBytes.Count >= EnmuConstants.string_device_descriptor_max_length)
                {
                    neededBytes = neededBytes.Take(EnmuConstants.string_device_descriptor_max_length).ToList();
                    heapIndex += neededBytes.Count;
                }
                else
                {
                    heapIndex += neededBytes.Count + 1;
                }

                device.Description = Encoding.GetEncoding(1251).GetString(neededBytes.ToArray());
            }
        }

        public override void UnPackHeapStructures()
        {
            // Overwrites the heap that UnPackHeap read with the bytes at the current stream
            // position, which the heap sub-readers below consume. Descriptions still come from
            // _heapDeviceDescription, which UnPackHeap filled earlier.
            _model.heap = new List<byte>(_reader.ReadBytes(EnmuConstants.max_heap_length));

            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapInternalDiDevices();
            UnPackHeapCe6850mDevices();

            UnPackHeapStringsDevicesDescription();
        }

        public override TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLn(int heapIndex)
        {
            // An out-of-range node index yields null, and UnPackIec61850ModelHeapLd skips nulls.
            if (heapIndex < 0 || heapIndex >= EnmuConstants.IEC61850_MODEL_HEAP_COUNT(Version))
            {
                return null;
            }

            return UnPackIec61850ModelHeapLnNode(heapIndex);
        }

        /// <summary>
        /// Reads one 8-byte record at heapIndex: a UInt16 heap index of the name (read as up to 32
        /// characters), a UInt16 logical-node count, and a UInt32 position of an Int32 table of
        /// node indices. heapIndex is passed by ref and moved past the record, so consecutive calls
        /// walk a packed array of records.
        /// </summary>
        public virtual TIec61850Model_LogicalDevice UnPackIec61850ModelHeapLd(ref UInt16 heapIndex)
        {
            TIec61850Model_LogicalDevice ld = new TIec61850Model_LogicalDevice();
            ld.Name = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex), 32);
            heapIndex += 2;
            UInt16 LnCount = BitConverter.ToUInt16(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 2;

            UInt32 HeapIndexLn = BitConverter.ToUInt32(_model.Iec61850.Heap.ToArray(), heapIndex);
            heapIndex += 4;

            ld.ListLn = new List<TIec61850ModelCDC_NodeLN>();
            // Stops at the stored count or at IEC61850_MAX_LN_COUNT, whichever is smaller.
            for (int j = 0; j < EnmuConstants.IEC61850_MAX_LN_COUNT(Version); j++)
            {
                if (j >= LnCount)
                {
                    break;
                }
                TIec61850ModelCDC_NodeLN LnNode = UnPackIec61850ModelHeapLn(BitConverter.ToInt32(_model.Iec61850.Heap.ToArray(), (int)HeapIndexLn));
                HeapIndexLn += 4;

                if (LnNode != null)
                {
                    ld.ListLn.Add(LnNode);
                }
            }

            return ld;
        }

        /// <summary>
        /// Reads the record count and the heap position of the first record from the stream, then
        /// decodes records until the count, the version maximum, or the end of the heap is reached.
        /// A record with an empty name is consumed but not kept.
        /// </summary>
        public override void UnPackIec61850ModelLds()
        {
            _model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            UInt16 LdCount = _reader.ReadUInt16();
            UInt16 HeaponIndexLd = _reader.ReadUInt16();
            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LD_COUNT(Version); i++)
            {
                if (i >= LdCount || HeaponIndexLd >= _model.Iec61850.Heap.Count)
                {
                    break;
                }
                TIec61850Model_LogicalDevice LdNode = UnPackIec61850ModelHeapLd(ref HeaponIndexLd);

                if (!string.IsNullOrEmpty(LdNode.Name))
                {
                    _model.Iec61850.Model.Ld_Settings.Add(LdNode);
                }
                
            }
        }

        /// <summary>
        /// Peeks at the model heap: it skips 4 bytes, reads the heap, then restores the stream
        /// position, so the reader does not advance and a later step reads these bytes again.
        /// </summary>
        public override void  UnPackIec61850ModelHeap()
        {
            _model.Iec61850.Model.ModelHeap = new List<byte>();
            var buf_pos = _reader.BaseStream.Position;
            _reader.BaseStream.Position += 4;
            _model.Iec61850.Model.ModelHeap = _reader.ReadBytes(EnmuConstants.IEC61850_MODEL_HEAP_COUNT(Version)).ToList();
            _reader.BaseStream.Position = buf_pos;
        }

        /// <summary>
        /// Always reads the full IEC61850_MAX_DATASET_PARAMETERS entries of two UInt16 each, to
        /// stay aligned with the stream. It keeps only those whose Ld indexes an existing logical
        /// device; if Ld_Settings is null, the lifted comparison is false and none are kept.
        /// </summary>
        public override void UnPackIec61850DataSetParameters(TIec61850SettingsDataSet  dataSet)
        {
            dataSet.Parameters = new List<TIec61850SettingsDataSetParameter>();
            for (int j = 0; j < EnmuConstants.IEC61850_MAX_DATASET_PARAMETERS(Version); j++)
            {
                var param = new TIec61850SettingsDataSetParameter();
                param.Ld = _reader.ReadUInt16();
                param.Path = EnmuFeatures.Iec61850_Validation_ObjectRefference(GetStingFromHeapIec61850(_reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER));
                if (param.Ld < _model.Iec61850.Model.Ld_Settings?.Count)
                {
                    dataSet.Parameters.Add(param);
                }
            }
        }

        /// <summary>
        /// Appends a zero-terminated string and returns its start index. A new heap begins with a
        /// single 0x00, so index 0 points to an empty string and the first real string starts at 1.
        /// </summary>
        public virtual UInt16 SetStringToHeap(string str)
        {
            if (_heapString == null)
            {
                _heapString = new List<byte>();
                _heapString.Add(0x00);
            }
            UInt16 _heapStringIndex = (UInt16)_heapString.Count();
            _heapString.AddRange(EncodingStringToArray(_heapString, str));
            _heapString.Add(0x00);

            return _heapStringIndex;
        }

        public virtual void PackReserve(int count)
        {
            // Appends count reserve bytes through AddRangeMask with value 0, matching
            // UnPackReserve.
            _bytes.AddRangeMask<byte>(count, 0);
        }

        public override void PackGlobalEnableDisable()
        {
            // Builds the same bit layout that UnPackGlobalEnableDisable reads; for example, DHCP1
            // and PRP set give 0x402, which is 1026.
            UInt32 flags = 0;
            flags += Convert.ToByte(_model.EnableDisable.select_GPS_104);
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1) << 1;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1) << 2;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1) << 3;

            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2) << 4;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2) << 5;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2) << 6;

            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP3) << 7;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS3) << 8;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME3) << 9;

            flags += (UInt32)Convert.ToByte(_model.EnableDisable.Enable_PRP) << 10;
            flags += (UInt32)Convert.ToByte(_model.EnableDisable.Enable_Lan2) << 11;
            _bytes.AddRange(BitConverter.GetBytes(flags));
        }

        public override void PackShiftUtc()
        {
            _bytes.Add((byte)_model.shift_from_UTC);
        }

        public virtual void PackTsStartArchOutAdr()
        {
            _bytes.AddRange(BitConverter.GetBytes(_model.TC_start_arch_out_adr));
        }

        /// <summary>
        /// Mirrors UnPackHeapStringsDevicesDescription: an empty description becomes a lone 0x00,
        /// and a terminator is added only below the maximum length. Windows-1251 uses one byte per
        /// character, so the character length matches the byte count here.
        /// </summary>
        public virtual List<byte> PackHeapStringsDevicesDescription()
        {
            List<byte> bytes = new List<byte>();

            foreach (var device in _model.heading_devices)
            {
                if (string.IsNullOrEmpty(device.Description))
                {
                    bytes.Add(0x00);
                    continue;
                }

                bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(device.Description));

                if (device.Description.Length < EnmuConstants.string_device_descriptor_max_length)
                {
                    bytes.Add(0x00);
                }
            }
            return bytes;
        }

        /// <summary>
        /// Lays out headers, then strings, then descriptions, in a fixed body of 10232 bytes. A
        /// shorter heap is padded with 0xFF; a longer one is cut off and the user is warned that
        /// part of the settings will be lost.
        /// </summary>
        public override void PackHeap()
        {
            _model.heap.Clear();
            List<byte> headersHeapBytes = _heapClass.GetBytes().ToList();
            List<byte> heapDeviceDescriptionBytes = PackHeapStringsDevicesDescription();
            _model.heap.AddRange(_heapClass.GetBytes());

            if (_heapString != null)
            {
                _model.heap.AddRange(_heapString);
            }
            _model.heap.AddRange(heapDeviceDescriptionBytes);
            if (_model.heap.Count < 10232)
            {
                _bytes.AddRange(_model.heap.ToArray());
                _bytes.AddRangeMask<byte>(10232 - _model.heap.Count, 255);
            }
            else
            {
                _bytes.AddRange(_model.heap.Take(10232).ToArray());
                MessageBox.Show("Не все настройки влезают, часть из них будут утеряны.");
            }

            // The two trailing Int32 values are the offsets UnPackHeap reads: the strings start
            // after the headers, and the descriptions start after headers plus strings. With 300
            // header bytes and 50 string bytes, this writes 300 then 350. With no strings, both
            // offsets are the header length.
            _bytes.AddRange(BitConverter.GetBytes(headersHeapBytes.Count));//устройства
            if(_heapString != null)
            {
                _bytes.AddRange(BitConverter.GetBytes(headersHeapBytes.Count + _heapString.Count));//строки
            }
            else
            {
                _bytes.AddRange(BitConverter.GetBytes(headersHeapBytes.Count));
            }
        }

        /// <summary>
        /// Unlike SetStringToHeap, this heap gets no leading 0x00, so the first string starts at
        /// index 0.
        /// </summary>
        public override UInt16 SetStringToHeapIec61850(string str)
        {
            if (_model.Iec61850.Heap == null)
            {
                _model.Iec61850.Heap = new List<byte>();
            }

            UInt16 _heapStringIndex = (UInt16)_model.Iec61850.Heap.Count();
            _model.Iec61850.Heap.AddRange(EncodingStringToArray(_model.Iec61850.Heap, str));
            _model.Iec61850.Heap.Add(0x00);

            return _heapStringIndex;
        }

        /// <summary>
        /// Writes the name into the IEC 61850 heap and builds the 8-byte record that
        /// UnPackIec61850ModelHeapLd reads. The table pointer is the heap length just after the
        /// name. The table is reserved as zeroed 4-byte slots, and each slot is then overwritten
        /// with the current ModelHeap length before that node is packed, which is where the node
        /// will start.
        /// </summary>
        public virtual List<byte> PackIec61850ModelHeapLd(TIec61850Model_LogicalDevice ld)
        {
            List<byte> PackBytes = new List<byte>();

            var ldNameIndex = SetStringToHeapIec61850(ld.Name);

            PackBytes.AddRange(BitConverter.GetBytes(ldNameIndex));
            PackBytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(ld.ListLn.Count)));
            PackBytes.AddRange(BitConverter.GetBytes(((UInt32)_model.Iec61850.Heap.Count)));

            int ldLnHeapPos = _model.Iec61850.Heap.Count;

            _model.Iec61850.Heap.AddRangeMask<byte>(ld.ListLn.Count * 4, 0);

            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LN_COUNT(Version); i++)
            {
                if (i >= ld.ListLn.Count)
                {
                    break;
                }

                _model.Iec61850.Heap.RemoveRange(ldLnHeapPos, 4);
                _model.Iec61850.Heap.InsertRange(ldLnHeapPos, BitConverter.GetBytes((UInt32)_model.Iec61850.Model.ModelHeap.Count));

                PackIec61850ModelHeapLnNode(ld.ListLn[i]);

                ldLnHeapPos += 4;
            }

            return PackBytes;
        }

        /// <summary>
        /// Building all records first appends every name and node table to the heap. The record
        /// array is placed after them, and its start position is written after the count. With no
        /// logical devices, a zero start index is written and no records are appended.
        /// </summary>
        public override void PackIec61850ModelLds()
        {
            List<byte> LdHeapBytes = new List<byte>();

            for (int i = 0; i < EnmuConstants.IEC61850_MAX_LD_COUNT(Version); i++)
            {
                if (i >= _model.Iec61850.Model.Ld_Settings.Count)
                {
                    break;
                }

                LdHeapBytes.AddRange(PackIec61850ModelHeapLd(_model.Iec61850.Model.Ld_Settings[i]));
            }

            _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(_model.Iec61850.Model.Ld_Settings.Count)));
            if (_model.Iec61850.Model.Ld_Settings.Count == 0)
            {
                _bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(0)));
                return;
            }

            _bytes.AddRange(BitConverter.GetBytes((UInt16)_model.Iec61850.Heap.Count));
            _model.Iec61850.Heap.AddRange(LdHeapBytes);
        }
    }
}
