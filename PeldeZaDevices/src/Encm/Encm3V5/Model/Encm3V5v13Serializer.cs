/*
 * Reads and writes the v1.3 layout of the device configuration image, overriding the v1.2
 * serializer where the layout changed. The changed parts are summed internal TI parameters with an
 * optional second coefficient, channel link tuning that can hold a packed phone number, TS
 * addressing that can point at two heap strings, and a 4096-entry TS conversion table with heap
 * descriptions. Unpack methods read the main record through the shared _reader and follow 16-bit
 * heap indices into _model.heap, where an index times four is the byte offset. Pack methods append
 * to the shared _bytes list and store variable parts through _heapClass.AddHeap, writing back the
 * returned index. Each pack method must emit fields in the same order and widths that its unpack
 * counterpart reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Сериализатор для encm3 v1.3
    /// </summary>
    public class Encm3V5v13Serializer : Encm3V5v12Serializer
    {
        /// <summary>
        /// Возвращает версию прибора
        /// </summary>
        protected override Encm3V5Version Version
        {
            get { return Encm3V5Version.V13; }
        }

        /// <summary>
        /// Структура должна начинаться с таблицы "Конфигурационная информация."
        /// </summary>
        protected override int HeapOffset
        {
            get { return 170912; }
        }

        #region Распаковка

        /// <summary>
        /// Распаковывает расчетный параметр 16
        /// </summary>
        /// <param name="byteReader">Чтение из памяти</param>
        /// <param name="parameter">Выходной объект</param>
        public virtual void UnPackDeviceSumInternalTiSettingId16(ByteReader byteReader, TSequence_internal_parameters parameter)
        {
            // float_group, taken from bit 6 of the type byte by the caller, picks between two
            // Int32 or two Single coefficients of four bytes each, so both branches consume eight
            // bytes.
            if (parameter.float_group == 0)
            {
                parameter.long_koeff = byteReader.ReadInt32();
                parameter.long_koeffB = byteReader.ReadInt32();
            }
            else
            {
                parameter.float_koeff = byteReader.ReadSingle();
                parameter.float_koeffB = byteReader.ReadSingle();
            }
            // 16-я функция отладки не имеет шаблонов(настроек прибора) - обработка одна.
            // Но отсутствие кучи адресов(0) отъедает 2 байта, это может приводить к багам. 
            if (parameter.Adr_element == null)
                parameter.Adr_element = new List<UInt16>();
            // Exactly num_internal_parameters addresses of two bytes each follow the coefficients;
            // with a count of 0 nothing is read and Adr_element keeps what it had, or stays empty.
            for (int i = 0; i < parameter.num_internal_parameters; i++)
                parameter.Adr_element.Add(byteReader.ReadUInt16());
        }

        /// <summary>
        /// Распаковывает Внутренние настройки ТИ
        /// </summary>
        /// <param name="summ_parameters"></param>
        /// <param name="heapAddress">Адрес в куче</param>
        public override void UnPackDeviceSumInternalTiSettings(Tsumm_parameters summ_parameters, UInt16 heapAddress)
        {
            // Heap indices count four-byte units, so index 10 points at byte 40 of _model.heap;
            // the reader works on a copy starting there, so its Position is relative to that
            // offset.
            int summ_paramHeapAddress = heapAddress * 4;
            var byteReader = new ByteReader(_model.heap.Skip(summ_paramHeapAddress).ToArray());

            UInt16 code = byteReader.ReadUInt16();
            // A record that does not start with the marker 25605 is skipped: nothing is added to
            // summ_parameters and the heap offset is not refreshed.
            if (code != 25605)
                return;

            byte num_internal_parameters = byteReader.ReadByte();
            byte parametersType = byteReader.ReadByte();
            var parameter = new TSequence_internal_parameters();
            parameter.num_internal_parameters = num_internal_parameters;
            // The type byte packs three fields: bit 6 is float_group, bit 7 is delitel, and the
            // low six bits select the layout. For example 0x50 gives float_group 1, delitel 0 and
            // type 16.
            parameter.float_group = (byte)((parametersType >> 6) & 0x1);
            parameter.delitel = (byte)((parametersType >> 7) & 0x1);
            // Type 16 has a second coefficient; any other type is read as type 7, one
            // coefficient and the addresses, the only other form the packer writes.
            switch (parametersType & 0x3f)
            {
                default:
                    UnPackDeviceSumInternalTiSetting(byteReader, parameter);
                    break;
                case 16:
                    UnPackDeviceSumInternalTiSettingId16(byteReader, parameter);
                    break;
            }
            summ_parameters.index_Sequence_internal_parameters.Add(parameter);
            // Passes the absolute byte offset just past this record, the start offset plus the
            // bytes consumed; a type-16 record with two addresses at offset 40 gives 40 + 2 + 1 +
            // 1 + 8 + 4 = 56.
            RefreshHeapOffsetFour(summ_paramHeapAddress + (int)byteReader.BaseStream.Position);
        }

        /// <summary> Чтение 6 байт номер поключения в GSM сети </summary>
        public virtual void UnPackChannel_SmsNumber(Thead_chanel head_chanel)
        {
            // Starts from an empty string, so each read rebuilds the number instead of appending
            // to a previous value.
            head_chanel.sms_number = string.Empty;
            var bytes = new List<byte>();
            // Six bytes hold twelve nibbles, low nibble first; byte 0x21 yields the digit 1 and
            // then the digit 2.
            for (int i = 0; i < 6; i++)
            {
                var data = _reader.ReadByte();
                bytes.Add((byte)(data & 0xF));
                bytes.Add((byte)((data >> 4) & 0xF));
            }
            foreach (var grapth in bytes)
            {
                bool end = false;
                // Nibbles 0 to 9 are digits, 10 is a plus sign and 15 ends the number; 11 to 14
                // are dropped without stopping. For example, bytes 0x7A, 0x0F give "+7".
                switch (grapth)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9: head_chanel.sms_number += $"{grapth}";
                        break;
                    case 10: head_chanel.sms_number += "+";
                        break;
                    case 15:
                        end = true;
                        break;
                }
                if (end) break;
            }
        }

        /// <summary> 5 байтов параметры i/p устройства </summary>
        public override void UnPackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            // Remembers the field start so the SMS number is decoded from the same bytes as the
            // address and tuning; both readings run here, while PackChannelTlinkTuning writes only
            // the one chosen by the protocol.
            long end = _reader.BaseStream.Position;
            head_chanel.chanel_tuning = new Tlink_tuning();
            UnPackChannelTlinkTuningAddress(head_chanel);
            UnPackChannelTlinkTuningTuning(head_chanel);
            _reader.BaseStream.Position = end;
            UnPackChannel_SmsNumber(head_chanel);
            // Skips the two trailing bytes that PackChannelTlinkTuning appends, leaving the reader
            // at the field start plus six plus two.
            _reader.ReadUInt16();
        }

        /// <summary>
        /// Смещение адреса данных ТС в батарее
        /// Уровни сообщений для ТС
        /// </summary>
        public virtual void UnPackChannelAddressingStartAdressTs(Thead_chanel head_chanel)
        {
            // Protocol value 4 reuses these four bytes as two 16-bit heap indices, with the first
            // legend's index read first, matching PackChannelAddressingStartAdressTs; any other
            // protocol reads them as start_adress_TC.
            if (head_chanel.enable.select_protocol == 4)
            {
                // Each legend is read from its index times four, takes at most 100 bytes, is cut
                // at the first zero byte and is decoded with code page 1251.
                int heapAddress = _reader.ReadUInt16() * 4;
                head_chanel.SmsLegendFirstGroupTs =
                    Encoding.GetEncoding(1251).GetString(_model.heap.Skip(heapAddress)
                        .Take(100)
                        .TakeWhile(x => x != 0).ToArray());

                heapAddress = _reader.ReadUInt16() * 4;

                head_chanel.SmsLegendSecondGroupTs =
                    Encoding.GetEncoding(1251).GetString(_model.heap.Skip(heapAddress)
                        .Take(100)
                        .TakeWhile(x => x != 0).ToArray());

            }
            else
            {
                head_chanel.start_adress_TC = _reader.ReadUInt32();
            }
        }

        /// <summary> Стартовые ячейки - 19байтов </summary>
        public override void UnPackChannelAddressing(Thead_chanel head_chanel)
        {
            // The fields TI, TS part, TC_oprosa, TU and SP are four bytes each, and their order
            // must match PackChannelAddressing.
            head_chanel.start_adress_TI = _reader.ReadUInt32();
            UnPackChannelAddressingStartAdressTs(head_chanel);
            // начальный адрес для записи битов результатов опроса ТС из прибора. Если значение 0 - результаты опроса ТС не пишутся
            head_chanel.start_adress_TC_oprosa = _reader.ReadUInt32();
            head_chanel.start_adress_TU = _reader.ReadUInt32();
            head_chanel.start_adress_SP = _reader.ReadUInt32();
        }

        public virtual void UnPackParametersTs_HeapDescription(Ttc_description description, ushort heapIndex)
        {
            // 0xFFFF marks an entry without a description; the Ttc_description passed in then
            // keeps its defaults and the heap is not read.
            if (heapIndex == 0xFFFF) return;

            int heapAddress = heapIndex * 4;
            var byteReader = new ByteReader(_model.heap.Skip(heapAddress).ToArray());
            // The first heap byte holds flags: bits 0–1 are group, bit 2 is tx_on_setTC and bit 3
            // is tx_on_resetTC. For example, 0x0D gives group 1 with both flags set.
            var parameter = byteReader.ReadByte();
            description.group = (byte)((parameter) & 3);
            description.tx_on_setTC = (byte)((parameter >> 2) & 1);
            description.tx_on_resetTC = (byte)((parameter >> 3) & 1);
            // The text occupies a fixed 30 bytes whatever its length, and only the part before the
            // first zero byte is kept.
            description.str = Encoding.GetEncoding(1251).GetString(byteReader.ReadBytes(30).TakeWhile(x => x != 0).ToArray()); //Description
            
            // The record is 31 bytes, so heap index 5 reports offset 20 + 31 = 51.
            RefreshHeapOffsetFour(heapAddress + (int)byteReader.BaseStream.Position);
        }

        /// <summary> 24576 байт описание ТС </summary>
        public override void UnPackParametersTs()
        {
            // A fresh table replaces any previous one. Then exactly 4096 six-byte entries are
            // read, 24576 bytes in all, each holding an address, a mask and a heap index.
            _model.convert_table_TC_V13 = new Tconvert_table_TC();
            _model.convert_table_TC_V13.convert_adress_mask = new List<Tconvert_adress_mask_descr>();
            for (int i = 0; i < 4096; i++)
            {
                var param = new Tconvert_adress_mask_descr();
                param.adress = _reader.ReadUInt16(); //Адрес регистра ТС прибора
                param.mask = new List<byte>();
                UInt16 mask = _reader.ReadUInt16(); // Битовая маска - выбор битов
                UnPackChannelMask(param.mask, mask);
                ushort HeapDescriptionIndex = _reader.ReadUInt16(); // Указатель на описательную часть ТС

                param.description = new Ttc_description();
                UnPackParametersTs_HeapDescription(param.description, HeapDescriptionIndex);

                _model.convert_table_TC_V13.convert_adress_mask.Add(param);
            }
        }
        #endregion

        #region Упаковка

        public override List<byte> PackDeviceSumInternalTiSetting(TSequence_internal_parameters parameter)
        {
            var pack = new List<byte>();
            // Writes the header that UnPackDeviceSumInternalTiSettings checks: the marker 25605,
            // the parameter count and the type byte.
            pack.AddRange(BitConverter.GetBytes((UInt16)25605));

            pack.Add(parameter.num_internal_parameters);
            byte param = 0;
            // The layout type follows the second coefficient: it is 16 when that coefficient is
            // non-zero and 7 otherwise, so a zero koeffB is not stored and reads back through the
            // default path.
            if (parameter.float_group == 0)
            {
                if (parameter.long_koeffB == 0)
                    param = 7;
                else
                    param = 16;
            }
            else
            {
                if (parameter.float_koeffB == 0)
                    param = 7;
                else
                    param = 16;
            }
            // Adds the flag bits above the six type bits, using only bit 0 of each flag. With
            // float_group 1, delitel 1 and type 16 the byte is 16 + 64 + 128 = 208.
            param += (Convert.ToByte((parameter.float_group & 1) << 6));
            param += (Convert.ToByte((parameter.delitel & 1) << 7));
            pack.Add(param);
            switch (param & 0x3f)
            {
                case 0x07:
                    if (parameter.float_group == 0)
                        pack.AddRange(BitConverter.GetBytes(parameter.long_koeff));
                    else
                        pack.AddRange(BitConverter.GetBytes(parameter.float_koeff));

                    // The reader takes the address count from num_internal_parameters, so
                    // Adr_element must hold exactly that many entries and must not be null, or
                    // foreach throws.
                    foreach (var item in parameter.Adr_element)
                        pack.AddRange(BitConverter.GetBytes(item));

                    break;
                case 0x10:
                    if (parameter.float_group == 0)
                    {
                        pack.AddRange(BitConverter.GetBytes(parameter.long_koeff));
                        pack.AddRange(BitConverter.GetBytes(parameter.long_koeffB));
                    }
                    else
                    {
                        pack.AddRange(BitConverter.GetBytes(parameter.float_koeff));
                        pack.AddRange(BitConverter.GetBytes(parameter.float_koeffB));
                    }
                    foreach (var item in parameter.Adr_element)
                        pack.AddRange(BitConverter.GetBytes(item));

                    break;
            }
            return pack;
        }

        /// <summary> 6 байт номер поключения в GSM сети </summary>
        public virtual void PackChannel_SmsNumber(Thead_chanel head_chanel)
        {
            var bytes = new List<byte>();
            // Only digits and '+' become nibbles and every other character is dropped; a null
            // number yields just the terminator.
            if (head_chanel.sms_number != null)
            {
                var grapth = head_chanel.sms_number.ToCharArray().ToList();
                foreach (char symbol in grapth)
                {
                    switch (symbol)
                    {
                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9': bytes.Add(byte.Parse(symbol.ToString()));
                            break;
                        case '+': bytes.Add(10);
                            break;
                    }
                }
            }
            // The terminator 15 is added only when there is room. A number of twelve or more
            // nibbles fills all six bytes without it, and nibbles past the twelfth are not
            // written.
            if (bytes.Count < 12) bytes.Add(15);
            for (int i = 0; i < 6; i++)
            {
                // Even positions go to the low nibble and odd ones to the high nibble, matching
                // the read order. "+7" gives [10, 7, 15], which packs to bytes 0x7A and 0x0F
                // followed by four zero bytes.
                byte echo = 0;
                int even = i * 2;
                int pair = i * 2 + 1;
                if (even < bytes.Count) echo += (bytes[even]);
                if (pair < bytes.Count) echo += ((byte)(bytes[pair] << 4));
                _bytes.Add(echo);
            }
        }

        /// <summary> 5 байтов параметры i/p устройства </summary>
        public override void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            // Only one reading of the shared field is written, chosen by protocol value 4, while
            // UnPackChannelTlinkTuning decodes both.
            if (head_chanel.enable.select_protocol == 4)
            {
                PackChannel_SmsNumber(head_chanel);
            }
            else
            {
                PackChannelTlinkTuningAddress(head_chanel);
                PackChannelTlinkTuningTuning(head_chanel);
            }
            _bytes.AddRangeMask(2);//2 байта
        }

        /// <summary>
        /// Смещение адреса данных ТС в батарее
        /// Уровни сообщений для ТС
        /// </summary>
        public virtual void PackChannelAddressingStartAdressTs(Thead_chanel head_chanel)
        {
            if (head_chanel.enable.select_protocol == 4)
            {
                // Both legends are stored in the heap as zero-terminated code page 1251 strings; a
                // null or empty legend still gets an entry holding only the terminator.
                UInt32 heapAddres = 0;
                HeapStructureLite heap = new HeapStructureLite();

                heap.data.AddRange(Encoding.GetEncoding(1251).GetBytes(String.IsNullOrEmpty(head_chanel.SmsLegendFirstGroupTs) ? "" : head_chanel.SmsLegendFirstGroupTs));
                heap.data.Add(0);
                heapAddres += _heapClass.AddHeap(heap);

                heap = new HeapStructureLite();

                heap.data.AddRange(Encoding.GetEncoding(1251).GetBytes(String.IsNullOrEmpty(head_chanel.SmsLegendSecondGroupTs) ? "" : head_chanel.SmsLegendSecondGroupTs));
                heap.data.Add(0);
                // The second legend's index goes into the upper 16 bits, so the four-byte value
                // fills the slot that start_adress_TC uses otherwise. On a little-endian host the
                // first index is written first.
                heapAddres += ((uint)_heapClass.AddHeap(heap))<<16;

                _bytes.AddRange(BitConverter.GetBytes(heapAddres));
            }
            else
            {
                _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            }
        }

        /// <summary> Стартовые ячейки - 19байтов </summary>
        public override void PackChannelAddressing(Thead_chanel head_chanel)
        {
            // The order and widths of these fields mirror UnPackChannelAddressing.
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            PackChannelAddressingStartAdressTs(head_chanel);
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_SP));
        }

        public virtual UInt16 PackParametersTs_HeapDescription(Ttc_description description)
        {
            var heap = new HeapStructureLite();
            var bytes = new List<byte>();

            byte group = 0;
            group += description.group;
            group += (byte)(description.tx_on_setTC << 2);
            group += (byte)(description.tx_on_resetTC << 3);
            // An entry with no flags and a null text is not stored and gets 0xFFFF, which
            // UnPackParametersTs_HeapDescription treats as no description; an empty string with no
            // flags still creates a heap entry.
            if ((group == 0) && description.str == null)
                return 0xFFFF;
            heap.data.Add(group);

            // Replaces a null text with an empty string on the model object itself, so the
            // description is non-null after packing.
            if (description.str == null) description.str = string.Empty;
            bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(description.str));
            // Pads the text towards the 30 bytes the reader takes; the pad count comes from the
            // character count, which equals the byte count in single-byte code page 1251.
            if (description.str.Length < 30) bytes.AddRangeMask(30 - description.str.Length);

            heap.data.AddRange(bytes);

            return _heapClass.AddHeap(heap);
        }

        /// <summary> 24576 байт описание ТС </summary>
        public override void PackParametersTs()
        {
            for (int k = 0; k < 4096; k++)
            {
                // The table always gets 4096 entries; positions past the end of the list get six
                // bytes through AddRangeMask with 0xFF. If those bytes are 0xFF, the heap index
                // reads back as 0xFFFF and no description is loaded.
                if (k < _model.convert_table_TC_V13.convert_adress_mask.Count)
                {
                    var param = _model.convert_table_TC_V13.convert_adress_mask[k];

                    _bytes.AddRange(BitConverter.GetBytes(param.adress));
                    PackChannelMask(param.mask);
                    // The description is added to the heap before its index is written, so the
                    // index is known when it is emitted.
                    _bytes.AddRange(BitConverter.GetBytes(PackParametersTs_HeapDescription(param.description)));
                }
                else
                {
                    _bytes.AddRangeMask(6, 0xFF);
                }
            }
        }
        #endregion
    }
}
