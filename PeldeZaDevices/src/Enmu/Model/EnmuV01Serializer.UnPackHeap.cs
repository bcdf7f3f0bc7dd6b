/*
 * Parses the device configuration heap and the IEC 61850 heaps from the binary stream into _model.
 * UnPackHeapStructures loads a fixed-size byte heap, then walks the device headers by type_device
 * and decodes records found at heap addresses stored in those headers, where an address counts
 * 4-byte words. Most records start with a 16-bit value that must be 0x6405, a count byte and a
 * type byte, and a record is skipped when these don't match. Each record decoder reports where it
 * ended through RefreshHeapOffsetFour, so _heapOffset becomes the farthest 4-byte-aligned end
 * seen, and device descriptions are then read as consecutive strings from that point. The IEC
 * 61850 part reads its own heap and its common and MMS settings straight from _reader, and decodes
 * logical-node and data-attribute records from ModelHeap by passing a byte index through the
 * methods, with 32-bit presence masks choosing which child nodes carry data.
 */
using PeldeZa.Devices.Enmu.ViewModel.Iec61850;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Enmu.Model
{
    public partial class EnmuV01Serializer : EnmuSerializer
    {
        #region [GooseSubscribers]

        /// <summary>
        /// Each device header whose type_device is 15 is passed, in list order, to
        /// UnPackHeapGooseSubscriber.
        /// </summary>
        public virtual void UnPackHeapGooseSubscribers()
        {
            var galvanics = _model.heading_devices.Where(d => d.type_device == 15).ToList();

            foreach (var galvanic in galvanics)
            {
                UnPackHeapGooseSubscriber(galvanic);
            }
        }

        #endregion

        #region [Iec103 Send]

        /// <summary>
        /// Reads one 4-byte entry: the ASDU byte, one byte that is read and discarded, and a 16-bit
        /// element address. The discarded byte must still be consumed so that the next entry starts
        /// at the right position.
        /// </summary>
        public virtual void UnPackIec103AsduTs(ByteReader byteReader, TASDU_103_1_2 ASDU103_1_2)
        {
            ASDU103_1_2.ASDU = byteReader.ReadByte();
            byteReader.ReadByte(); //num_TC
            ASDU103_1_2.Adr_element = byteReader.ReadUInt16();
        }

        /// <summary>
        /// Reads num_ASDU12 consecutive entries from the reader's current position into a new list
        /// that replaces any earlier one, so num_ASDU12 must be set first, as
        /// UnPackHeapIec103AsduTsSetting does. With a count of 0 the list stays empty and nothing
        /// is read.
        /// </summary>
        public virtual void UnPackIec103AsduTsSetting(ByteReader byteReader, TASDU_103TC ASDU_103TC)
        {
            ASDU_103TC.ASDU103_1_2 = new List<TASDU_103_1_2>();
            for (int j = 0; j < ASDU_103TC.num_ASDU12; j++)
            {
                TASDU_103_1_2 ASDU103_1_2 = new TASDU_103_1_2();
                UnPackIec103AsduTs(byteReader, ASDU103_1_2);
                ASDU_103TC.ASDU103_1_2.Add(ASDU103_1_2);
            }
        }

        //сложный распаковщик, который считывает структуру и меняет размер кучи
        public virtual void UnPackHeapIec103AsduTsSetting(TASDU_103TC ASDU_103TC, UInt16 heapAddress)
        {
            // heapAddress counts 4-byte words, so address 3 gives byte offset 12. The reader works
            // on a copy of the heap from that offset, so its Position is relative to
            // parameterOffset.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            // The 4-byte header holds this 16-bit value, the entry count and a heap type that must
            // be 5 here; on any mismatch the method returns before touching ASDU_103TC or the heap
            // offset.
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_ASDU12 = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 5)
                return;

            ASDU_103TC.num_ASDU12 = num_ASDU12;

            UnPackIec103AsduTsSetting(byteReader, ASDU_103TC);

            // Absolute end is parameterOffset plus the bytes consumed, rounded up to 4. Example:
            // offset 12 and two entries read 4 + 2*4 = 12 bytes, so the end is 24; since the
            // header and each entry are multiples of 4 bytes, the rounding never changes the value
            // for this record.
            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// Reads one 8-byte entry: ASDU, num_TI, 16-bit address and a 32-bit mask. The mask is
        /// expanded into 32 list items of 0 or 1, bit 0 first, so mask 0x5 gives 1, 0, 1 followed
        /// by 29 zeros.
        /// </summary>
        public virtual void UnPackIec103AsduTi(ByteReader byteReader, TASDU_103_3_9 ASDU103_3_9)
        {
            ASDU103_3_9.ASDU = byteReader.ReadByte();
            ASDU103_3_9.num_TI = byteReader.ReadByte();
            ASDU103_3_9.Adr_element = byteReader.ReadUInt16();
            UInt32 mask = byteReader.ReadUInt32();
            ASDU103_3_9.mask = new List<byte>();
            for (int j = 0; j < 32; j++)
            {
                ASDU103_3_9.mask.Add((byte)(((mask >> j) & 0x1) != 0 ? 1 : 0));
            }
        }

        /// <summary>
        /// Reads num_ASDU39 entries into a new list; the count must be set by the caller before
        /// this runs.
        /// </summary>
        public virtual void UnPackIec103AsduTiSetting(ByteReader byteReader, TASDU_103TI ASDU_103TI)
        {
            ASDU_103TI.ASDU103_3_9 = new List<TASDU_103_3_9>();
            for (int j = 0; j < ASDU_103TI.num_ASDU39; j++)
            {
                TASDU_103_3_9 ASDU103_3_9 = new TASDU_103_3_9();
                UnPackIec103AsduTi(byteReader, ASDU103_3_9);
                ASDU_103TI.ASDU103_3_9.Add(ASDU103_3_9);
            }
        }

        //сложный распаковщик, который считывает структуру и меняет размер кучи
        public virtual void UnPackHeapIec103AsduTiSetting(TASDU_103TI ASDU_103TI, UInt16 heapAddress)
        {
            // Same layout as the TS record but the heap type must be 4; example: offset 40 with
            // three entries reads 4 + 3*8 = 28 bytes and ends at 68.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_ASDU39 = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 4)
                return;

            ASDU_103TI.num_ASDU39 = num_ASDU39;

            UnPackIec103AsduTiSetting(byteReader, ASDU_103TI);

            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// Each block is decoded only when the header's count is positive, but the number of
        /// entries actually read comes from the count byte in the heap record. TC_start_adr and
        /// TI_start_adr are word addresses.
        /// </summary>
        public virtual void UnPackDeviceIec103Device(Theading_device device)
        {
            if (device.num_TC > 0)
            {
                UnPackHeapIec103AsduTsSetting(device.asduTsSettings, device.TC_start_adr);
            }

            if (device.num_TI > 0)
            {
                UnPackHeapIec103AsduTiSetting(device.asduTiSettings, device.TI_start_adr);
            }
        }

        public virtual void UnPackHeapIec103Devices()
        {
            // Only headers with type_device 20 are decoded here.
            var galvanics = _model.heading_devices.Where(d => d.type_device == 20).ToList();

            foreach (var galvanic in galvanics)
            {
                UnPackDeviceIec103Device(galvanic);
            }
        }

        #endregion

        #region [SummInternal]

        /// <summary>
        /// Flags byte layout: bit 0 init_TC, bit 1 invert_input_TC, bits 2 to 4 deistvie (0 to 7),
        /// bit 5 invert_output_TC, bit 6 get_TC_from_TC_oprosa, bit 7 time_deistvie. Example 0x8D
        /// gives 1, 0, 3, 0, 0, 1.
        /// </summary>
        public virtual void UnPackDeviceSumInternalTsSetting(ByteReader byteReader, TSequence_internal_TC parameter)
        {
            byte maskTC = byteReader.ReadByte();
            parameter.init_TC = (byte)((maskTC >> 0) & 0x1);
            parameter.invert_input_TC = (byte)((maskTC >> 1) & 0x1);
            parameter.deistvie = (byte)((maskTC >> 2) & 0x7);
            parameter.invert_output_TC = (byte)((maskTC >> 5) & 0x1);
            parameter.get_TC_from_TC_oprosa = (byte)((maskTC >> 6) & 0x1);
            parameter.time_deistvie = (byte)((maskTC >> 7) & 0x1);

            // This byte is skipped; the address count used below is num_internal_TC, which the
            // caller fills from the record header.
            byteReader.ReadByte(); //num_internal_TC

            // Addresses are appended to an existing list when there is one, and a new list is
            // created only when it is null.
            parameter.Adr_element = parameter.Adr_element ?? new List<UInt16>();

            for (int j = 0; j < parameter.num_internal_TC; j++)
            {
                parameter.Adr_element.Add(byteReader.ReadUInt16());
            }
        }

        /// <summary>
        /// Сложный распаковщик, который считывает структуру и меняет размер кучи. Распаковщик сложных сигналов 2 уровня. DI - 3
        /// </summary>
        /// <param name="summ_TC"></param>
        /// <param name="heapAddress"></param>
        public virtual void UnPackDeviceSumInternalTsSettings(Tsumm_TC summ_TC, UInt16 heapAddress)
        {
            // Reads a type-9 record whose header count becomes num_internal_TC; the parsed item is
            // appended to summ_TC.index_Sequence_internal_TC, which must already exist, and a
            // record failing the checks adds nothing. Size is 4 + 1 + 1 + 2n bytes: with n = 2 at
            // offset 20 the end is 30, rounded to 32.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_internal_TC = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 9)
                return;

            TSequence_internal_TC parameter = new TSequence_internal_TC();
            parameter.num_internal_TC = num_internal_TC;

            UnPackDeviceSumInternalTsSetting(byteReader, parameter);

            summ_TC.index_Sequence_internal_TC.Add(parameter);

            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        //сложный распаковщик, который считывает структуру и меняет размер кучи
        public virtual void UnPackHeapDeviceSumInternalTsSettings(Tsumm_TC summ_TC, UInt16 heapAddress)
        {
            // A type-8 record whose body is num_summ_TC 16-bit word addresses, each pointing to a
            // type-9 record. Each address is read from this reader as the loop runs, while the
            // nested call parses its record with its own reader.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_summ_TC = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 8)
                return;

            summ_TC.num_summ_TC = num_summ_TC;
            // The list is recreated before the nested calls append to it, so it can end up shorter
            // than num_summ_TC when nested records are rejected.
            summ_TC.index_Sequence_internal_TC = new List<TSequence_internal_TC>();

            for (int i = 0; i < summ_TC.num_summ_TC; i++)
            {
                UnPackDeviceSumInternalTsSettings(summ_TC, byteReader.ReadUInt16());
            }

            // The nested calls have already pushed the offset past their own records; because
            // RefreshHeapOffset only raises the value, this call matters only when the address
            // list itself ends farther on.
            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        /// <summary>
        /// The coefficient takes 4 bytes either way: Int32 when float_group is 0, Single otherwise.
        /// It is followed by num_internal_parameters addresses, appended to Adr_element, which is
        /// created if null.
        /// </summary>
        public virtual void UnPackDeviceSumInternalTiSetting(ByteReader byteReader, TSequence_internal_parameters parameter)
        {
            if (parameter.float_group == 0)
            {
                parameter.long_koeff = byteReader.ReadInt32();
            }
            else
            {
                parameter.float_koeff = byteReader.ReadSingle();
            }

            parameter.Adr_element = parameter.Adr_element ?? new List<UInt16>();

            for (int j = 0; j < parameter.num_internal_parameters; j++)
            {
                parameter.Adr_element.Add(byteReader.ReadUInt16());
            }
        }

        /// <summary>
        /// Распаковщик сложных сигналов 2 уровня. DI - 3
        /// </summary>
        /// <param name="summ_parameters"></param>
        /// <param name="heapAddress"></param>
        public virtual void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, UInt16 heapAddress)
        {
            // Unlike other records, only the low 6 bits of the fourth header byte are the type,
            // which must be 7; bit 6 is float_group and bit 7 is delitel. Example: 0x47 gives type
            // 7, float_group 1, delitel 0; 0x87 gives type 7, float_group 0, delitel 1; 0x08 is
            // rejected.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_internal_parameters = byteReader.ReadByte();
            byte mask = byteReader.ReadByte();
            if ((mask & 0x3F) != 7)
                return;

            TSequence_internal_parameters parameter = new TSequence_internal_parameters();
            parameter.num_internal_parameters = num_internal_parameters;
            parameter.float_group = (byte)((mask >> 6) & 0x1);
            parameter.delitel = (byte)((mask >> 7) & 0x1);

            UnPackDeviceSumInternalTiSetting(byteReader, parameter);

            summ_parameters.index_Sequence_internal_parameters.Add(parameter);

            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        //сложный распаковщик, который считывает структуру и меняет размер кучи
        public virtual void UnPackHeapDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, UInt16 heapAddress)
        {
            // Type-6 record that lists word addresses of type-7 records, mirroring
            // UnPackHeapDeviceSumInternalTsSettings; the list is rebuilt before the nested calls
            // append to it.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_summ_parameters = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 6)
                return;

            summ_parameters.num_summ_parameters = num_summ_parameters;
            summ_parameters.index_Sequence_internal_parameters = new List<TSequence_internal_parameters>();

            for (int i = 0; i < summ_parameters.num_summ_parameters; i++)
            {
                UnPackDeviceSumInternalTiSettings(summ_parameters, byteReader.ReadUInt16());
            }

            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        public virtual void UnPackHeapSumInternalDevices()
        {
            // Headers with type_device 24 get their TS block and then their TI block, each only
            // when its count is positive.
            var devices = _model.heading_devices.Where(d => d.type_device == 24).ToList();

            foreach (var galvanic in devices)
            {
                //распаковка сигналов ТС 
                if (galvanic.num_TC > 0)
                {
                    UnPackHeapDeviceSumInternalTsSettings(galvanic.summ_TC, galvanic.TC_start_adr);
                }

                //распаковка сигналов ТИ
                if (galvanic.num_TI > 0)
                {
                    UnPackHeapDeviceSumInternalTiSettings(galvanic.summ_parameters, galvanic.TI_start_adr);
                }
            }
        }

        #endregion

        #region [Ce6850m]

        //распаковщик, который меняет размер кучи
        public virtual void UnPackHeapCe6850mDevices()
        {
            var devices = _model.heading_devices.Where(d => d.type_device == 25).ToList();

            foreach (var galvanic in devices)
            {
                // address_device is a word address. The string runs up to the first zero byte or
                // the heap end, keeps at most 20 bytes, and is decoded as Windows-1251.
                int parameterOffset = galvanic.link_tuning.address_device * 4;
                List<byte> array = _model.heap.Skip(parameterOffset).TakeWhile(x => x != 0).ToList();
                if (array.Count >= 20)
                {
                    array = array.Take(20).ToList();
                }

                galvanic.addressAscii = Encoding.GetEncoding(1251).GetString(array.ToArray());

                // Windows-1251 is a single-byte code page, so Length equals the bytes taken; the
                // +1 skips the terminator before rounding up to 4. Example: 7 characters at offset
                // 40 end at 48; 5 characters end at 46, rounded to 48.
                RefreshHeapOffsetFour(parameterOffset + galvanic.addressAscii.Length + 1);
            }
        }


        #endregion

        #region [Internal DI]

        /// <summary>
        /// Распаковщик сложных сигналов 2 уровня. DI - 3
        /// </summary>
        /// <param name="device"></param>
        /// <param name="heapAddress"></param>
        public virtual void UnPackHeap_DeviceInternalDI_Settings(Theading_device device, UInt16 heapAddress)
        {
            // Reads a type-10 record: the header count becomes num_internal_TU, followed by that
            // many 16-bit addresses. A new TSequence_internal_TU replaces the device's previous
            // one before the addresses are added.
            int parameterOffset = heapAddress * 4;
            ByteReader byteReader = new ByteReader(_model.heap.Skip(parameterOffset).ToArray());
            UInt16 magic = byteReader.ReadUInt16();
            if (magic != 0x6405)
                return;

            byte num_internal_TC = byteReader.ReadByte();
            byte heapType = byteReader.ReadByte();
            if (heapType != 10)
                return;

            device.sequence_internal_TU = new TSequence_internal_TU();
            device.sequence_internal_TU.num_internal_TU = num_internal_TC;

            for (int j = 0; j < device.sequence_internal_TU.num_internal_TU; j++)
            {
                device.sequence_internal_TU.Adr_element.Add(byteReader.ReadUInt16());
            }

            RefreshHeapOffsetFour((int)(parameterOffset + byteReader.BaseStream.Position));
        }

        public virtual void UnPackHeapInternalDiDevices()
        {
            // Headers with type_device 27 are decoded only when num_TC is positive, using
            // TC_start_adr.
            var devices = _model.heading_devices.Where(d => d.type_device == 27).ToList();

            foreach (var galvanic in devices)
            {
                //распаковка сигналов ТУ 
                if (galvanic.num_TC > 0)
                {
                    UnPackHeap_DeviceInternalDI_Settings(galvanic, galvanic.TC_start_adr);
                }
            }
        }

        #endregion

        #region [Description]

        public virtual void UnPackHeapDeviceDescriptions()
        {
            // Descriptions are read for every header in list order, each starting at the current
            // _heapOffset, so they follow whatever the structure decoders left behind.
            foreach (var device in _model.heading_devices)
            {
                int baseAddress = _heapOffset;

                List<byte> array = _model.heap.Skip(baseAddress).ToList();
                List<byte> stringArray = array.TakeWhile(x => x != 0).ToList();

                //Строка не должна превышать 16 символов
                if (stringArray.Count < EnmuConstants.string_device_descriptor_max_length)
                {
                    RefreshHeapOffset(_heapOffset + stringArray.Count + 1);
                }
                else
                {
                    stringArray = stringArray.Take(EnmuConstants.string_device_descriptor_max_length).ToList();

                    RefreshHeapOffset(_heapOffset + stringArray.Count);
                }

                device.Description = Encoding.GetEncoding(1251).GetString(stringArray.ToArray());
            }
        }

        #endregion

        #region [Heap]

        /// <summary>
        /// Keeps _heapOffset as a running maximum: a smaller value is ignored, so decoders can
        /// report their ends in any order and the offset never moves back.
        /// </summary>
        void RefreshHeapOffset(int heap)
        {
            if (_heapOffset < heap)
            {
                _heapOffset = heap;
            }
        }

        /// <summary>
        /// Rounds up to the next multiple of 4 before updating: 30 becomes 32, 32 stays 32, 33
        /// becomes 36.
        /// </summary>
        protected void RefreshHeapOffsetFour(int heap)
        {
            int remain = heap % 4;
            int div = heap / 4;

            RefreshHeapOffset(remain == 0 ? heap : div * 4 + 4);
        }

        /// <summary>
        /// Keeps _iec61850heapOffset as a running maximum in the same way.
        /// </summary>
        void RefreshIec61850HeapOffset(int heap)
        {
            if (_iec61850heapOffset < heap)
            {
                _iec61850heapOffset = heap;
            }
        }

        #endregion

        #region [Structures]

        public virtual void UnPackHeapStructures()
        {
            // Reads a fixed max_heap_length bytes from _reader whatever they contain; all the heap
            // decoders index into this list.
            _model.heap = new List<byte>(_reader.ReadBytes(EnmuConstants.max_heap_length));

            UnPackHeapGooseSubscribers();
            UnPackHeapIec103Devices();
            UnPackHeapSumInternalDevices();
            UnPackHeapInternalDiDevices();
            UnPackHeapCe6850mDevices();

            // Must stay last, because descriptions start at _heapOffset, which the calls above
            // move past the farthest structure.
            UnPackHeapDeviceDescriptions();
        }

        #endregion

        #region [Iec61850]
    
        public virtual void UnPackIec61850Heap()
        {
            // The heap length depends on the firmware version through IEC61850_MAX_HEAP.
            _model.Iec61850.Heap = _reader.ReadBytes(EnmuConstants.IEC61850_MAX_HEAP((EnmuVersion)_model.deviceInfo.version.ver_proshivka)).ToList();
        }

        /// <summary>
        /// index is a plain byte offset, not a word address. Past the end it yields an empty
        /// string; otherwise the bytes up to a zero or the heap end are capped at maxLength and
        /// decoded as Windows-1251. Example: 'I','E','D',0 at index 10 gives "IED".
        /// </summary>
        public virtual string GetStingFromHeapIec61850(int index, int maxLength)
        {
            if (index >= _model.Iec61850.Heap.Count)
            {
                return string.Empty;
            }
            else
            {
                List<byte> array = _model.Iec61850.Heap.Skip(index).ToList();
                List<byte> stringArray = array.TakeWhile(x => x != 0).ToList();

                if (stringArray.Count > maxLength)
                {
                    stringArray = stringArray.Take(maxLength).ToList();
                }

                return Encoding.GetEncoding(1251).GetString(stringArray.ToArray());
            }
        }

        /// <summary>
        /// Общие настройки ied
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850CommonIedName()
        {
            // The 16-bit value read from the stream is an offset into Iec61850.Heap, so that heap
            // must already be loaded for the name to resolve.
            _model.Iec61850.Common.IedName = GetStingFromHeapIec61850(_reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER);
        }

        /// <summary>
        /// Общие настройки apName
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850CommonApName()
        {
            _model.Iec61850.Common.ApName = GetStingFromHeapIec61850(_reader.ReadUInt16(), EnmuConstants.IEC61850_MAX_IDENTIFIER);
        }

        /// <summary>
        /// Общие настройки mode
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850CommonMode()
        {
            _model.Iec61850.Common.Mode = _reader.ReadByte();
        }

        /// <summary>
        /// Общие настройки
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850Common()
        {
            // Common is replaced, then the stream is read in this order: IedName offset (2 bytes),
            // ApName offset (2), Mode (1), and 3 discarded bytes, 8 bytes in all.
            _model.Iec61850.Common = new TIec61850SettingsCommon();

            UnPackIec61850CommonIedName();
            UnPackIec61850CommonApName();
            UnPackIec61850CommonMode();
            _reader.ReadBytes(3);
        }

        /// <summary>
        /// Mms настройки P_Selector
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850MmsPSelector()
        {
            // P_Selector is 4 bytes, while the S and T selectors read below are 2 bytes each.
            _model.Iec61850.Mms.P_Selector = _reader.ReadUInt32();
        }

        /// <summary>
        /// Mms настройки S_Selector
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850MmsSSelector()
        {
            _model.Iec61850.Mms.S_Selector = _reader.ReadUInt16();
        }

        /// <summary>
        /// Mms настройки T_Selector
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850MmsTSelector()
        {
            _model.Iec61850.Mms.T_Selector = _reader.ReadUInt16();
        }

        /// <summary>
        /// Mms настройки AP_Title
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850MmsAPTitle()
        {
            // AP_Title is stored as a 2-byte offset into Iec61850.Heap and is capped at the OSI
            // identifier length.
            _model.Iec61850.Mms.AP_Title = GetStingFromHeapIec61850(_reader.ReadUInt16(), EnmuConstants.IEC61850_OSI_OBJECT_IDENTIFIER_MAX_LENGTH);    //  AP-Title
        }

        /// <summary>
        /// Mms настройки AE_Qualifer
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850MmsAEQualifer()
        {
            _model.Iec61850.Mms.AE_Qualifer = _reader.ReadUInt16();
        }

        /// <summary>
        /// Mms настройки
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850Mms()
        {
            // Mms must be created before the setters run; the stream order is P (4), S (2), T (2),
            // AP_Title offset (2), AE_Qualifer (2), 12 bytes in all.
            _model.Iec61850.Mms = new TIec61850SettingsMms();

            UnPackIec61850MmsPSelector();
            UnPackIec61850MmsSSelector();
            UnPackIec61850MmsTSelector();
            UnPackIec61850MmsAPTitle();
            UnPackIec61850MmsAEQualifer();
        }

        /// <summary>
        /// LN - Node базовая информация
        /// </summary>
        /// <returns></returns>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLnNodeBase(int heapIndex)
        {
            // A generic node is created first and replaced by a type-specific subclass for the
            // listed types; every other type byte, including those grouped with default, keeps the
            // generic node.
            TIec61850ModelCDC_NodeLN lnNode = new TIec61850ModelCDC_NodeLN(Version);
            byte Type = _model.Iec61850.Model.ModelHeap[heapIndex++];

            switch ((LogicalNodeType)Type)
            {
                case LogicalNodeType.LPHD:
                    lnNode = new TIec61850ModelLN_LPHD_Settings(Version);
                    break;
                case LogicalNodeType.LLN0:
                    lnNode = new TIec61850ModelLN_LLN0_Settings(Version);
                    break;
                case LogicalNodeType.PTOC:
                    lnNode = new TIec61850ModelLN_PTOC_Settings(Version);
                    break;
                case LogicalNodeType.PTRC:
                    lnNode = new TIec61850ModelLN_PTRC_Settings(Version);
                    break;
                case LogicalNodeType.RBRF:
                    lnNode = new TIec61850ModelLN_RBRF_Settings(Version);
                    break;
                case LogicalNodeType.CILO:
                    lnNode = new TIec61850ModelLN_CILO_Settings(Version);
                    break;
                case LogicalNodeType.CSWI:
                    lnNode = new TIec61850ModelLN_CSWI_Settings(Version);
                    break;
                case LogicalNodeType.GGIO:
                    lnNode = new TIec61850ModelLN_GGIO_Settings(Version);
                    break;
                case LogicalNodeType.MMTR:
                    lnNode = new TIec61850ModelLN_MMTR_Settings(Version);
                    break;
                case LogicalNodeType.MMXN:
                    lnNode = new TIec61850ModelLN_MMXN_Settings(Version);
                    break;
                case LogicalNodeType.MMXU:
                    lnNode = new TIec61850ModelLN_MMXU_Settings(Version);
                    break;
                case LogicalNodeType.MSQI:
                    lnNode = new TIec61850ModelLN_MSQI_Settings(Version);
                    break;
                case LogicalNodeType.XCBR:
                    lnNode = new TIec61850ModelLN_XCBR_Settings(Version);
                    break;
                case LogicalNodeType.XSWI:
                    lnNode = new TIec61850ModelLN_XSWI_Settings(Version);
                    break;
                case LogicalNodeType.TCTR:
                    lnNode = new TIec61850ModelLN_TCTR_Settings(Version);
                    break;
                case LogicalNodeType.TVTR:
                    lnNode = new TIec61850ModelLN_TVTR_Settings(Version);
                    break;
                case LogicalNodeType.ZAXN:
                    lnNode = new TIec61850ModelLN_ZAXN_Settings(Version);
                    break;
                case LogicalNodeType.ZBAT:
                    lnNode = new TIec61850ModelLN_ZBAT_Settings(Version);
                    break;
                case LogicalNodeType.CPOW:
                case LogicalNodeType.GAPC:
                case LogicalNodeType.MSTA:
                case LogicalNodeType.None:
                case LogicalNodeType.SARC:
                case LogicalNodeType.SIMG:
                case LogicalNodeType.SIML:
                case LogicalNodeType.SPDC:
                case LogicalNodeType.YEFN:
                case LogicalNodeType.YLTC:
                case LogicalNodeType.YPSH:
                case LogicalNodeType.YPTR:
                default:
                    break;
            }

            // LN_Type keeps the raw byte even for a generic node. The record is type, index and a
            // 6-byte prefix that stops at its first zero byte; the advanced index is not returned,
            // so the caller must know that these 8 bytes were used.
            lnNode.LN_Type = Type;
            lnNode.LN_Index = _model.Iec61850.Model.ModelHeap[heapIndex++];
            lnNode.Prefix = Encoding.GetEncoding(1251).GetString(_model.Iec61850.Model.ModelHeap.Skip(heapIndex).Take(6).TakeWhile(x => x != 0).ToArray());

            return lnNode;
        }

        public virtual int UnPackIec61850ModelHeapNodeValue(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            // Copies 4 raw bytes with no interpretation and returns the index just past them.
            node.Value.Value = _model.Iec61850.Model.ModelHeap.Skip(heapIndex).Take(4).ToList();

            heapIndex += 4;

            return heapIndex;
        }
        public virtual int UnPackIec61850ModelHeapNodeValueRef(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            // Reads a 2-byte index with BitConverter, which uses the machine's byte order.
            node.Value.Index = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }
        public virtual int UnPackIec61850ModelHeapNodeValue2Ref(int heapIndex, TIec61850ModelCDC_NodeDA node)
        {
            node.Value.Index2 = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;
            return heapIndex;
        }

        /// <summary>
        /// Распаковщик узлов
        /// </summary>
        /// <param name="heapIndex"></param>
        /// <param name="node"></param>
        /// <param name="parentNode"></param>
        /// <returns></returns>
        public virtual int UnPackIec61850ModelHeapNode(int heapIndex, TIec61850ModelCDC_NodeDA node, TIec61850ModelCDC_Node parentNode)
        {
            // Value and Settings are replaced on each call, so a node decoded twice keeps only the
            // last data.
            node.Value = new TIec61850Mapping_NodeValue();
            node.Settings = new TIec61850Mapping_NodeBase();

            // Low nibble is Source and high nibble is Type, so 0x21 gives Source 1 and Type 2.
            byte mask = _model.Iec61850.Model.ModelHeap[heapIndex++];
            node.Settings.Source = Convert.ToByte((mask >> 0) & 0x0F);
            node.Settings.Type = Convert.ToByte((mask >> 4) & 0x0F);

            // Record length depends on Source: Value adds 4 bytes, ValueRef adds 2 and another 2
            // when the parent is DPC or DPS, and Internal or any other value adds nothing; the
            // returned index points past the record.
            switch ((MappingValueTypeEnum)(node.Settings.Source))
            {
                case MappingValueTypeEnum.Value:
                    heapIndex = UnPackIec61850ModelHeapNodeValue(heapIndex, node);
                    break;
                case MappingValueTypeEnum.ValueRef:

                    heapIndex = UnPackIec61850ModelHeapNodeValueRef(heapIndex, node);

                    if (parentNode is TIec61850ModelCDC_DPC_Settings || parentNode is TIec61850ModelCDC_DPS_Settings)
                    {
                        heapIndex = UnPackIec61850ModelHeapNodeValue2Ref(heapIndex, node);
                    }

                    break;
                case MappingValueTypeEnum.Internal:
                    break;
            }

            return heapIndex;
        }

        public virtual int UnPackIec61850ModelHeapNode_CSWI_Pos(int heapIndex, TIec61850ModelCDC_DPC_Settings node)
        {
            // The block is 6 bytes: two 16-bit offsets read from ModelHeap but resolved as strings
            // in Iec61850.Heap, then a raw 16-bit ValueIndex.
            node.InterlockingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), EnmuConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;

            node.SwitchingLnName = GetStingFromHeapIec61850(BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex), EnmuConstants.IEC61850_MAX_IDENTIFIER);
            heapIndex += 2;

            node.ValueIndex = BitConverter.ToUInt16(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 2;


            return heapIndex;
        }

        /// <summary>
        /// Распаковщик для параметров по типу элемента RecursiveLoadNodes
        /// </summary>
        /// <param name="heapIndex"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public virtual int UnPackIec61850ModelHeapNodeParameters(int heapIndex, TIec61850ModelCDC_Node node)
        {
            // Bit i of the 32-bit mask means child i has data, and children are read in order: CDC
            // children recurse and DA children are read with this node as their parent. Example:
            // mask 0x5 with three children reads children 0 and 2 only; a child of any other type
            // uses no bytes.
            node.Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;

            for (int i = 0; i < node.Nodes.Count; i++)
            {
                if (Convert.ToBoolean((node.Parameters >> i) & 1))
                {
                    if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.CDC)
                    {
                        heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, node.Nodes[i]);
                    }
                    else if (node.Nodes[i].Type == TIec61850ModelCDC_NodeTypeEnum.DA)
                    {
                        heapIndex = UnPackIec61850ModelHeapNode(heapIndex, (TIec61850ModelCDC_NodeDA)node.Nodes[i], node);
                    }
                }
            }

            return heapIndex;
        }

        public virtual UInt32 UnPackIec61850ModelHeapLnNodeParametersFunction(ref int heapIndex, UInt32 Parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            // The incoming Parameters value is overwritten, so the mask read here is what the
            // caller gets back, while heapIndex advances through ref. Each selected node goes to
            // UnPackIec61850ModelHeapNodeParameters, which reads its own 4-byte mask first.
            Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;

            for (int i = 0; i < Nodes.Count; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 1))
                {
                    heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, Nodes[i]);
                }
            }

            return Parameters;
        }

        public virtual UInt32 UnPackIec61850ModelHeapLnNodeCSWI_Parameters(ref int heapIndex, UInt32 Parameters, List<TIec61850ModelCDC_Node> Nodes)
        {
            // Same as the generic version, except that a selected node whose Name contains "Pos"
            // has its 6-byte CSWI block read before its own mask, and the cast requires it to be
            // DPC settings. Example: bits 0 and 1 set with node 1 named "Pos" read 4 bytes, node
            // 0's data, 6 bytes, then node 1's data.
            Parameters = BitConverter.ToUInt32(_model.Iec61850.Model.ModelHeap.ToArray(), heapIndex);
            heapIndex += 4;

            for (int i = 0; i < Nodes.Count; i++)
            {
                if (Convert.ToBoolean((Parameters >> i) & 1))
                {
                    if (Nodes[i].Name.Contains("Pos"))
                    {
                        heapIndex = UnPackIec61850ModelHeapNode_CSWI_Pos(heapIndex, (TIec61850ModelCDC_DPC_Settings)Nodes[i]);
                    }

                    heapIndex = UnPackIec61850ModelHeapNodeParameters(heapIndex, Nodes[i]);
                }
            }

            return Parameters;
        }
        #endregion
    }
}
