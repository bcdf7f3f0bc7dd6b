/*
 * Reads the IEC 61850 part of a device settings image from the shared _reader into
 * _model.Iec61850, and appends global, network, channel and UART settings from _model to the
 * _bytes buffer. UnPackIec61850 drives the reading in stream order: heap, common, MMS, model,
 * DataSets, Reports and GOOSE publishers. The model step first reads the heap bytes that follow
 * the logical device table and then rewinds. It then parses the logical devices, whose node
 * indexes point into that heap, and finally skips past the heap. Fixed-size tables are read slot
 * by slot to keep the stream aligned, and slots with empty names are dropped; packing writes
 * fixed-size records, padding absent entries with 0x00 or 0xFF bytes and packing flags into bit
 * fields.
 */
using PeldeZa.Devices.Encs.Encs3mEX.ViewModel;
using PeldeZa.Encs.Common;
using PeldeZa.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PeldeZa.Devices.Encs.Encs3mEX.Model
{
    public partial class Encs3mEXV01Serializer : Encs3mEXSerializer
    {
        #region Iec61850 Heap

        /// <summary>
        /// Формирование структуры данных под модели LD
        /// </summary>
        /// <param name="heapIndex"></param>
        /// <param name="ln"></param>
        public virtual void UnPackIec61850ModelHeapLnNodeParameters(int heapIndex, TIec61850ModelCDC_NodeLN ln)
        {
            // LLN0 nodes and nodes without a Common block skip this step. For the rest, the common
            // parameters are parsed first and heapIndex is advanced by ref, so the type-specific
            // parse below starts right after them. heapIndex is a by-value argument here, so the
            // advance stays local to this call.
            if (ln.LN_Type != (byte)ViewModel.Iec61850.LogicalNodeType.LLN0 && ln.Common != null)
            {
                ln.Common.Parameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.Common.Parameters, ln.Common?.Nodes);
            }

            // Metered Value - derived class of Generic Process I/O
            if (ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.GGIO)
            {
                // The node is cast to the GGIO settings subtype, so a node whose LN_Type is GGIO
                // must be an instance of that class or the cast throws InvalidCastException. The
                // whole node is handed over, and nothing is assigned back to ln.Parameters in this
                // branch.
                UnPackIec61850ModelHeapLnNodeGGIO_Parameters(ref heapIndex, (TIec61850ModelLN_GGIO_Settings)ln);
            }
            // Switch Controller Interface : Интерфейс для ручного управления коммутационным аппаратом 
            else if (ln.LN_Type == (byte)ViewModel.Iec61850.LogicalNodeType.CSWI)
            {
                // CSWI nodes use their own parameter parser, and its result replaces
                // ln.Parameters.
                ln.Parameters = UnPackIec61850ModelHeapLnNodeCSWI_Parameters(ref heapIndex, ln.Parameters, ln.Nodes);
            }
            else
            {
                // Every other node type, LLN0 included, goes through the generic parser on its own
                // Parameters and Nodes.
                ln.Parameters = UnPackIec61850ModelHeapLnNodeParametersFunction(ref heapIndex, ln.Parameters, ln.Nodes);
            }
        }

        /// <summary>
        /// Формирование структуры данных под модели LD
        /// </summary>
        /// <param name="heapIndex"></param>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLnNode(int heapIndex)
        {
            // The node header is read at heapIndex and its parameters start 8 bytes later; for
            // example, a node at heap index 120 has its parameters parsed from 128 onward.
            TIec61850ModelCDC_NodeLN ln = UnPackIec61850ModelHeapLnNodeBase(heapIndex);
            // Обработка Node LN
            UnPackIec61850ModelHeapLnNodeParameters(heapIndex + 8, ln);

            return ln;
        }

        /// <summary>
        /// Описание логических устройств модели IEC61850
        /// </summary>
        /// <returns></returns>
        public virtual TIec61850ModelCDC_NodeLN UnPackIec61850ModelHeapLn(int heapIndex)
        {
            // Indexes outside 0 to IEC61850_MODEL_HEAP_COUNT(Version) - 1, negative values from
            // ReadInt32 included, yield null instead of a node. UnPackIec61850ModelLd drops such
            // results, so a bad index shortens the LD's node list without stopping the parse.
            if (heapIndex < 0 || heapIndex >= Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version)) // Невалидные значения индекса
            {
                // Вернуть пустой объект
                return null;
            }

            return UnPackIec61850ModelHeapLnNode(heapIndex);
        }

        /// <summary>
        /// Описание логических устройств модели IEC61850
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850ModelLd(TIec61850Model_LogicalDevice ld)
        {
            // Имя логического устройства (NVL<char>[32])
            ld.Name = GetStingFromHeapIec61850(_reader.ReadUInt16(), 32);
            
            // Кол-во объявленных LN в LD
            UInt16 count_ln = _reader.ReadUInt16();

            // Установленное количество LN для каждого LD
            ld.ListLn = new List<TIec61850ModelCDC_NodeLN>();
            // Every one of the IEC61850_MAX_LN_COUNT(Version) four-byte slots is consumed,
            // whatever count_ln says, so the reader ends at the next LD record. With count_ln 3
            // and a maximum of 10, three slots are parsed and seven are read and dropped; a
            // count_ln above the maximum simply parses every slot.
            for (int j = 0; j < Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Version); j++)
            {
                DebugByteReader(_reader, $"UnPackIec61850ModelHeapLn {j}");
                // Slots from position count_ln onward are unused but still occupy the stream.
                if (j < count_ln)
                {
                    // The slot holds a signed 32-bit heap index; the node is built from the heap
                    // bytes loaded by UnPackIec61850ModelHeap, not from the stream.
                    var ln = UnPackIec61850ModelHeapLn(_reader.ReadInt32());
                    if (ln != null)
                    {
                        ld.ListLn.Add(ln);
                    };
                }
                else
                {
                    // Read only to move past the unused slot.
                    _reader.ReadInt32();
                }
            };
        }

        /// <summary>
        /// Описание логических устройств модели IEC61850
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850ModelLds()
        {
            // IEC61850_MAX_LD_COUNT(Version) records are read in turn from the current reader
            // position, which UnPackIec61850ModelHeap has rewound to the start of the LD table.
            _model.Iec61850.Model.Ld_Settings = new List<TIec61850Model_LogicalDevice>();
            // Установленное количество LN для каждого LD
            for (int LD = 0; LD < Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version); LD++)
            {
                TIec61850Model_LogicalDevice ld = new TIec61850Model_LogicalDevice();
                // Обработка Logic Device
                UnPackIec61850ModelLd(ld);

                // Пропускаем/удаляем пустые Ld
                if (!string.IsNullOrEmpty(ld.Name))
                {
                    // Records with a null or empty name are dropped, so an LD's position in
                    // Ld_Settings can be lower than its slot number when an earlier slot is empty.
                    _model.Iec61850.Model.Ld_Settings.Add(ld);
                }
            }
        }

        /// <summary>
        /// Heap (NVM<Byte>[IEC61850_MODEL_HEAP_COUNT])
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850ModelHeap()
        {
            // The empty list is replaced below by the heap bytes read from the stream.
            _model.Iec61850.Model.ModelHeap = new List<byte>();
            // Remembers where the LD table begins so the reader can return after peeking at the
            // heap behind it. Each LD record takes 4 bytes (two UInt16: the name reference and the
            // LN count) plus 4 bytes per LN slot, matching what UnPackIec61850ModelLd reads. With
            // 10 LN slots and 2 LDs the skip would be (4 + 40) * 2 = 88 bytes.
            _iec61850heapModelStartOffset = _reader.BaseStream.Position;

            // Пропустить разбор структуры Logical Device до прочного разбора Heap
            _reader.BaseStream.Position += ((4 + 4 * Encs3mEXConstants.IEC61850_MAX_LN_COUNT(Version)) * Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version));

            // Heap (NVM<Byte>[IEC61850_MODEL_HEAP_COUNT])
            _model.Iec61850.Model.ModelHeap = _reader.ReadBytes(Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version)).ToList();
            
            // Установка позиции потока чтения в предыдущее значение
            _reader.BaseStream.Position = _iec61850heapModelStartOffset;
        }

        /// <summary>
        /// Разбор секции Iec61850 Model c Heap
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850Model()
        {
            // Trace of the reader position only.
            DebugByteReader(_reader, "UnPackIec61850Model");

            // A fresh model object replaces any earlier one, so unpacking again does not mix old
            // and new results.
            _model.Iec61850.Model = new TIec61850SettingsModel();

            // Must run before UnPackIec61850ModelLds: it loads the heap bytes that LN indexes
            // refer to, then leaves the reader back at the LD table.
            UnPackIec61850ModelHeap();

            UnPackIec61850ModelLds();

            // After the LD table the reader sits at the start of the heap, which has already been
            // read, so the heap is skipped to reach the DataSets section.
            _reader.BaseStream.Position += Encs3mEXConstants.IEC61850_MODEL_HEAP_COUNT(Version);
        }

        #region Iec61850 DataSets

        /// <summary>
        /// Обработка массива DataSetParameters
        /// </summary>
        /// <param name="dataSet"></param>
        public virtual void UnPackIec61850DataSetParameters(TIec61850SettingsDataSet dataSet)
        {
            // Секция сразу начинается с описания параметров
            dataSet.Parameters = new List<TIec61850SettingsDataSetParameter>();

            // Every parameter slot is read, four bytes each (a UInt16 LD number and a UInt16 heap
            // string reference), so the stream stays aligned even for slots that are filtered out.
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_DATASET_PARAMETERS(Version); i++)
            {
                TIec61850SettingsDataSetParameter parameter = new TIec61850SettingsDataSetParameter();

                parameter.Ld = _reader.ReadUInt16();
                // The path is fetched from the IEC 61850 heap, limited to IEC61850_MAX_IDENTIFIER
                // characters, and passed through the object reference validation before it is
                // stored.
                parameter.Path = Encs3mEXFeatures.Iec61850_Validation_ObjectRefference(GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER));

                // Фильтруем данные
                if (parameter.Ld < Encs3mEXConstants.IEC61850_MAX_LD_COUNT(Version))
                {
                    // Entries whose LD number is not below IEC61850_MAX_LD_COUNT(Version) are
                    // dropped; with a maximum of 4, only LD numbers 0 to 3 are kept.
                    dataSet.Parameters.Add(parameter);
                }
            };
        }

        /// <summary>
        /// Обработка одного DataSet
        /// </summary>
        /// <param name="dataSet"></param>
        public virtual void UnPackIec61850DataSet(TIec61850SettingsDataSet dataSet)
        {
            // The record header is eight bytes: the enable byte, the LD, LN and LN instance bytes,
            // a UInt16 heap reference for the name and two alignment bytes. The parameter array
            // follows directly. Any nonzero enable byte counts as true.
            dataSet.Enable = Convert.ToBoolean(_reader.ReadByte());

            dataSet.LogicalDevice = _reader.ReadByte();
            dataSet.LogicalNode = _reader.ReadByte();
            dataSet.LogicalNodeInstance = _reader.ReadByte();

            dataSet.Name = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);

            // align
            _reader.ReadUInt16();

            // ===========================
            // Обработка массива DataSetParameters
            UnPackIec61850DataSetParameters(dataSet);
        }

        /// <summary>
        /// Обработка массива DataSets результатов
        /// </summary>
        public virtual void UnPackIec61850DataSets()
        {
            DebugByteReader(_reader, "UnPackIec61850DataSets");

            _model.Iec61850.DataSets = new List<TIec61850SettingsDataSet>();

            // Every DataSet slot is read in full. Slots with an empty name are dropped only after
            // being read, which keeps the reader aligned for the Reports section.
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_DATASET(Version); i++)
            {
                TIec61850SettingsDataSet dataSet = new TIec61850SettingsDataSet();

                // Обработка одного DataSet
                UnPackIec61850DataSet(dataSet);

                // Пропускаем/удаляем пустые DataSet
                if (!string.IsNullOrEmpty(dataSet.Name))
                {
                    _model.Iec61850.DataSets.Add(dataSet);
                }
            }
        }

        #endregion

        #region Iec61850 Reports
        /// <summary>
        /// Decodes the 16-bit optional-fields word bit by bit, with bit n mapped to the n-th flag
        /// in the list below; for example, 0x0105 sets segmentation, entryID and sequence_number.
        /// Only bits 0 to 8 are stored: the reserved bits and bit 12 are read as part of the word
        /// and then ignored.
        /// </summary>
        public virtual void UnPackIec61850ReportOptFlds(TIec61850SettingsOptFlds optFlds)
        {
            UInt16 flgs = _reader.ReadUInt16();

            //uint32_t segmentation : 1; 1-2-4  1    0x0001
            //uint32_t conf_revision : 1; 1-2-4  2    0x0002
            //uint32_t entryID : 1; 1-2-4  3    0x0004
            //uint32_t buffer_overflow : 1; 1-2-4  4    0x0008
            //uint32_t data_reference : 1; 1-2-4  5    0x0010
            //uint32_t data_set_name : 1; 1-2-4  6    0x0020
            //uint32_t reason_for_inclusion : 1; 1-2-4  7    0x0040
            //uint32_t report_time_stamp : 1; 1-2-4  8    0x0080
            //uint32_t sequence_number : 1; 1-2-4  9    0x0100
            //uint32_t Reserved : 3; 1-2-4  10   - 12   0x0E00
            //uint32_t dynamicDataSetName : 1; 1-2-4  13   0x1000 Специфично для МЭК и означает, что но строку DataSet придет  при подписке на Report
            optFlds.segmentation = Convert.ToBoolean(flgs & 0x0001);
            optFlds.conf_revision = Convert.ToBoolean((flgs >> 1) & 0x0001);
            optFlds.entryID = Convert.ToBoolean((flgs >> 2) & 0x0001);
            optFlds.buffer_overflow = Convert.ToBoolean((flgs >> 3) & 0x0001);
            optFlds.data_reference = Convert.ToBoolean((flgs >> 4) & 0x0001);
            optFlds.data_set_name = Convert.ToBoolean((flgs >> 5) & 0x0001);
            optFlds.reason_for_inclusion = Convert.ToBoolean((flgs >> 6) & 0x0001);
            optFlds.report_time_stamp = Convert.ToBoolean((flgs >> 7) & 0x0001);
            optFlds.sequence_number = Convert.ToBoolean((flgs >> 8) & 0x0001);
        }

        /// <summary>
        /// Reads one byte of trigger options. Bits 0 to 4 map to the five flags and bits 5 to 7 are
        /// ignored; for example, 0x12 sets integrity and data_change.
        /// </summary>
        public virtual void UnPackIec61850ReportTrgOps(TIec61850SettingsTrgOps trgOps)
        {
            byte flgs = _reader.ReadByte();

            //uint8_t general_interrogation : 1; 12  0  0x01
            //uint8_t integrity : 1; 12  1  0x02
            //uint8_t data_update : 1; 12  2  0x04
            //uint8_t quality_change : 1; 12  3  0x08
            //uint8_t data_change : 1; 12  4  0x10
            //uint8_t Reserved : 3; 12  5-7  0xE0

            trgOps.general_interrogation = Convert.ToBoolean(flgs & 0x01);
            trgOps.integrity = Convert.ToBoolean((flgs >> 1) & 0x01);
            trgOps.data_update = Convert.ToBoolean((flgs >> 2) & 0x01);
            trgOps.quality_change = Convert.ToBoolean((flgs >> 3) & 0x01);
            trgOps.data_change = Convert.ToBoolean((flgs >> 4) & 0x01);
        }

        /// <summary>
        /// Обработка одного Report
        /// </summary>
        /// <param name="report"></param>
        public virtual void UnPackIec61850Report(TIec61850SettingsReport report)
        {
            // Флаг использования буферизированности
            report.IsBuffered = Convert.ToBoolean(_reader.ReadByte());

            // A report record is 24 bytes. It holds the buffered flag; the LD, LN and LN instance
            // bytes; UInt16 heap references for the name and the report ID; the DataSet index and
            // an alignment byte; the UInt16 OptFlds word, the TrgOps byte and another alignment
            // byte; the Int16 bufTime; and the UInt32 ConfRev and IntgPd. Fields that are not
            // stored are still read, so the next record starts in the right place.
            report.LogicalDevice = _reader.ReadByte();
            report.LogicalNode = _reader.ReadByte();
            report.LogicalNodeInstance = _reader.ReadByte();

            report.Name = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
            // The report ID may be longer than a name: it is read with the
            // IEC61850_MAX_OBJ_REFERENCE limit rather than IEC61850_MAX_IDENTIFIER.
            report.ReportId = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE);

            // Индекс DataSet, который использует Report'ом
            report.DataSet = _reader.ReadByte();

            // Align
            _reader.ReadByte();

            report.OptFlds = new TIec61850SettingsOptFlds();
            // Must follow the DataSet index and alignment byte, because the flags word is taken
            // from the current reader position.
            UnPackIec61850ReportOptFlds(report.OptFlds);

            report.TrgOps = new TIec61850SettingsTrgOps();
            UnPackIec61850ReportTrgOps(report.TrgOps);

            // Align
            _reader.ReadByte();

            // bufTime - Время в мс, на которое (после наступления события,   вызвавшего формирование Event) производится задержка перед запуском отправки отчета 
            _reader.ReadInt16();

            // crc - контрольная сумма настроек  
            report.ConfRev = _reader.ReadUInt32();

            report.IntgPd = _reader.ReadUInt32();
        }

        /// <summary>
        /// Обработка массива Reports результатов
        /// </summary>
        public virtual void UnPackIec61850Reports()
        {
            DebugByteReader(_reader, "UnPackIec61850Reports");

            _model.Iec61850.Reports = new List<TIec61850SettingsReport>();

            // IEC61850_MAX_RCB(Version) records are read and only those with a non-empty name are
            // kept, so positions in Reports can differ from control block slot numbers.
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_RCB(Version); i++)
            {
                TIec61850SettingsReport report = new TIec61850SettingsReport();

                // Обработка одного Report
                UnPackIec61850Report(report);

                // Пропускаем/удаляем пустые Report
                if (!string.IsNullOrEmpty(report.Name))
                {
                    _model.Iec61850.Reports.Add(report);
                }
            }
        }
        #endregion


        #region Iec61850 GooosePublisher

        /// <summary>
        /// Reads the eight-byte destination block: two address bytes, two alignment bytes, then the
        /// VLAN tag control word and the APPID as UInt16.
        /// </summary>
        public virtual void UnPackIec61850GoosePublisherDstAddress(TIec61850SettingsDstAddress dstAddress)
        {
            // Addr receives exactly the two bytes the record carries.
            dstAddress.Addr = new List<byte>();
            // MAC
            dstAddress.Addr.Add(_reader.ReadByte());
            dstAddress.Addr.Add(_reader.ReadByte());

            // align
            _reader.ReadUInt16();

            // The tag control word is split as in IEEE 802.1Q: VID in bits 0 to 11, CFI in bit 12
            // and user priority in bits 13 to 15. For example, 0xA00A gives VID 10, CFI 0 and
            // priority 5.
            UInt16 vlanTci = _reader.ReadUInt16();
            dstAddress.VLAN = new TIec61850SettingsVlanTci();
            dstAddress.VLAN.VID = Convert.ToUInt16(vlanTci & 0x0FFF);
            dstAddress.VLAN.CFI = Convert.ToUInt16((vlanTci >> 12) & 0x0001);
            dstAddress.VLAN.User_priority = Convert.ToUInt16((vlanTci >> 13) & 0x0007);

            // The APPID is the last field of the publisher record.
            dstAddress.APPID = _reader.ReadUInt16();
        }
        /// <summary>
        /// Обработка GooosePublisher
        /// </summary>
        /// <param name="gooosePublisher"></param>
        public virtual void UnPackIec61850GoosePublisher(TIec61850SettingsGooosePublisher gooosePublisher)
        {
            // A GoCB record has 16 bytes before its destination block. These are the Ethernet
            // interface index; the LD, LN and LN instance bytes; UInt16 heap references for the
            // name and the GoID; the enable byte and the DataSet index; two alignment bytes; and
            // the UInt32 ConfRev.
            gooosePublisher.EthIndex = _reader.ReadByte();

            gooosePublisher.LogicalDevice = _reader.ReadByte();
            gooosePublisher.LogicalNode = _reader.ReadByte();
            gooosePublisher.LogicalNodeInstance = _reader.ReadByte();

            gooosePublisher.Name = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_IDENTIFIER);
            // The GoID uses the longer IEC61850_MAX_OBJ_REFERENCE limit.
            gooosePublisher.GoID = GetStingFromHeapIec61850(_reader.ReadUInt16(), Encs3mEXConstants.IEC61850_MAX_OBJ_REFERENCE);

            // Any nonzero byte enables the publisher.
            gooosePublisher.Enable = Convert.ToBoolean(_reader.ReadByte());

            // Индекс DataSet, который использует GooosePublisher
            gooosePublisher.DataSet = _reader.ReadByte();

            // align
            _reader.ReadUInt16();

            gooosePublisher.ConfRev = _reader.ReadUInt32();

            gooosePublisher.DstAddress = new TIec61850SettingsDstAddress();
            // The destination block is read last because it follows ConfRev directly in the
            // stream.
            UnPackIec61850GoosePublisherDstAddress(gooosePublisher.DstAddress);
        }

        /// <summary>
        /// Обработка массива GooosePublisher результатов
        /// </summary>
        public virtual void UnPackIec61850GoosePublishers()
        {
            DebugByteReader(_reader, "UnPackIec61850GoosePublishers");

            // The section begins with four UInt32 timers, T0 to T3, which are read before the
            // control block table.
            _model.Iec61850.GoosePublishers = new TIec61850SettingsGooosePublishers();
            // TimerT0..T3   
            _model.Iec61850.GoosePublishers.TimerT0 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT1 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT2 = _reader.ReadUInt32();
            _model.Iec61850.GoosePublishers.TimerT3 = _reader.ReadUInt32();

            _model.Iec61850.GoosePublishers.GoCBs = new List<TIec61850SettingsGooosePublisher>();
            // As with reports, every slot is read and only those with a name are kept.
            for (int i = 0; i < Encs3mEXConstants.IEC61850_MAX_GoCB(Version); i++)
            {
                TIec61850SettingsGooosePublisher gooosePublisher = new TIec61850SettingsGooosePublisher();

                // Обработка одного GooosePublisher
                UnPackIec61850GoosePublisher(gooosePublisher);

                // Пропускаем/удаляем пустые GooosePublisher
                if (!string.IsNullOrEmpty(gooosePublisher.Name))
                {
                    _model.Iec61850.GoosePublishers.GoCBs.Add(gooosePublisher);
                }
            }
        }

        #endregion

        /// <summary>
        /// Разбор настроек обработки сообщений IEC61850 
        /// </summary>
        /// <returns></returns>
        public virtual void UnPackIec61850()
        {
            DebugByteReader(_reader, "UnPackIec61850");

            // All sub-results hang off this new object, which replaces any earlier one. Each step
            // below reads from the same _reader in stream order, so the calls must stay in this
            // sequence.
            _model.Iec61850 = new TIec61850Settings();
            UnPackIec61850Heap();

            UnPackIec61850Common();
            // IEC61850 MMS
            UnPackIec61850Mms();

            // Reads the LD table, peeks at the heap after it and then moves past the heap, leaving
            // the reader at the DataSets section.
            UnPackIec61850Model();

            UnPackIec61850DataSets();
            UnPackIec61850Reports();
            UnPackIec61850GoosePublishers();
        }
        #endregion

        #region Pack methods
        /// <summary>
        /// Appends the device info block exactly as its GetBytes returns it, with no padding.
        /// </summary>
        public virtual void PackDeviceInfo()
        {
            DebugByteWriter(_bytes.Count, "PackDeviceInfo");
            // 00 01 00 00 00 20 00 03 - пара Dword + 2 Word
            _bytes.AddRange(_model.deviceInfo.GetBytes());
        }

        public virtual void PackMyIp()
        {
            // Writes one slot per Ethernet interface for this Version. Interfaces missing from
            // MyIP are written as four 0xFF bytes.
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                DebugByteWriter(_bytes.Count, $"PackMyIp myIP {i}");
                if (_model.MyIP.Count > i)
                {
                    _bytes.AddRange(_model.MyIP[i].GetBytes());
                }
                else
                {
                    _bytes.AddRangeMask(4, 0xFF);
                }
            }
        }

        /// <summary>
        /// Packs eight settings into bits 0 to 7 of a uint in the order below, each contributing
        /// Convert.ToByte of its value; for example, only select_GPS_104 and MAIN set gives 0x81.
        /// BitConverter writes the value as four bytes in host byte order.
        /// </summary>
        public virtual void PackGlobalEnableDisable()
        {
            DebugByteWriter(_bytes.Count, "PackGlobalEnableDisable");
            uint enabledisable = 0;
            enabledisable += Convert.ToByte(_model.EnableDisable.select_GPS_104);
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP1) << 1;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS1) << 2;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME1) << 3;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_DHCP2) << 4;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_ENABLE_NBNS2) << 5;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.IP_DEFAULT_NAME2) << 6;
            enabledisable += (uint)Convert.ToByte(_model.EnableDisable.MAIN) << 7;
            _bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }

        public virtual void PackPassword()
        {
            DebugByteWriter(_bytes.Count, "PackPassword");

            // The stored length is capped at 31; a longer password is cut to its first 31 encoded
            // bytes.
            byte pass_len = _model.password.Length < 31 ? Convert.ToByte(_model.password.Length) : (byte)31;
            _bytes.Add(pass_len);
            // Code page 1251 gives one byte per character, so the zero padding below brings the
            // field to exactly 31 bytes. For example, "admin" writes the length byte 5, then 5
            // text bytes and 26 zeros.
            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.password).Take(31).ToArray());
            if (_model.password.Length < 31)
            {
                _bytes.AddRangeMask(31 - _model.password.Length, 0);
            }
            // The checksum covers everything in _bytes except its first 8 bytes, so it includes
            // every block appended earlier, not only the password, and depends on the order in
            // which the Pack methods run.
            _bytes.AddRange(BitConverter.GetBytes(DeviceHelper.CalcCRC(_bytes.Skip(8).ToArray())));
        }

        public virtual void PackInfoString()
        {
            DebugByteWriter(_bytes.Count, "PackInfoString");
            // A null info string is replaced in the model by an empty one, so the field is then
            // written as 256 zero bytes.
            if (_model.info_string == null)
            {
                _model.info_string = "";
            }
            // The text is cut to 256 encoded bytes and, if shorter, padded with zeros to 256; for
            // example, a 10-character text gives 10 bytes and 246 zeros.
            _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.info_string).Take(256).ToArray());
            if (_model.info_string.Length < 256)
            {
                _bytes.AddRangeMask(256 - _model.info_string.Length, 0);
            }
        }

        public virtual void PackEthernetDefine()
        {
            DebugByteWriter(_bytes.Count, "PackEthernetDefine");

            // Two zero bytes come before the per-interface entries.
            _bytes.AddRangeMask(2, 0);
            for (int i = 0; i < Encs3mEXConstants.Num_Ethernet(Version); i++)
            {
                // Each interface present in ethernet_define writes a 16-byte NetBIOS name, then
                // its subnet mask and gateway bytes. Interfaces missing from the list get 24 zero
                // bytes instead.
                if (i < _model.ethernet_define.Count)
                {
                    if (_model.ethernet_define[i].nb_name_lan == null)
                    {
                        // A null name is replaced in the model itself with a default that includes
                        // the index. "NETBIOS_DEFAULT-0" has 17 characters, so Take(16) cuts it to
                        // "NETBIOS_DEFAULT-" and no padding is added.
                        _model.ethernet_define[i].nb_name_lan = $"NETBIOS_DEFAULT-{i}";
                    }
                    _bytes.AddRange(Encoding.GetEncoding(1251).GetBytes(_model.ethernet_define[i].nb_name_lan).Take(16).ToArray());
                    if (_model.ethernet_define[i].nb_name_lan.Length < 16)
                    {
                        _bytes.AddRangeMask(16 - _model.ethernet_define[i].nb_name_lan.Length, 0);
                    }
                    _bytes.AddRange(_model.ethernet_define[i].SubnetMask.GetBytes());
                    _bytes.AddRange(_model.ethernet_define[i].GatewayIP.GetBytes());
                }
                else
                {
                    _bytes.AddRangeMask(24, 0);
                }
            }
        }

        public virtual void PackRoutingTable()
        {
            DebugByteWriter(_bytes.Count, "PackRoutingTable");

            // The table always has 16 entries; entries beyond Routing_Table.Count are written as
            // 16 zero bytes.
            for (int i = 0; i < 16; i++)
            {
                if (i < _model.Routing_Table.Count)
                {
                    TRouting_Table item = _model.Routing_Table[i];
                    _bytes.AddRange(_model.Routing_Table[i].Dst_net.GetBytes());
                    _bytes.AddRange(_model.Routing_Table[i].net_mask.GetBytes());
                    _bytes.AddRange(_model.Routing_Table[i].GatewayIP.GetBytes());
                    // Bit 0 holds interface_ and bit 1 holds use, followed by three padding bytes;
                    // interface_ 1 and use 1 give 0x03.
                    byte interface_use = 0;
                    interface_use += Convert.ToByte(item.interface_);
                    interface_use += (byte)(Convert.ToByte(item.use) << 1);
                    _bytes.Add(interface_use);
                    _bytes.AddRangeMask(3, 0);
                }
                else
                {
                    _bytes.AddRangeMask(16, 0);
                }
            }
        }

        public virtual void PackGlobal104()
        {
            DebugByteWriter(_bytes.Count, "PackGlobal104");
            // The Ethernet block comes first, then the GPRS block with the same layout: K factor
            // byte, window size byte and three timeouts written with BitConverter.
            _bytes.Add(_model.global_104eth.KFactor);
            _bytes.Add(_model.global_104eth.WindowSize);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104eth.Timeout3));

            _bytes.Add(_model.global_104gprs.KFactor);
            _bytes.Add(_model.global_104gprs.WindowSize);
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout1));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout2));
            _bytes.AddRange(BitConverter.GetBytes(_model.global_104gprs.Timeout3));
        }

        public virtual void PackTuWaitRingModem()
        {
            // Written with BitConverter, so its width follows the field's type.
            _bytes.AddRange(BitConverter.GetBytes(_model.TU_wait_ring_modem));
        }

        public virtual void PackEphemeralPort()
        {
            DebugByteWriter(_bytes.Count, "PackEphemeralPort");
            // The start of the ephemeral port range comes before its end.
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_START));
            _bytes.AddRange(BitConverter.GetBytes(_model.EPHEMERAL_PORT_END));
        }

        public virtual void PackChannelEthernet(Thead_chanel head_chanel)
        {
            // Writes the IP bytes, then the port and the channel timeout via BitConverter.
            _bytes.AddRange(head_chanel.IP.GetBytes());
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.port));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.timeout_chanel));
        }

        public virtual void PackChannelTlinkTuningAddress(Thead_chanel head_chanel)
        {
            // The device address comes before the ASDU address.
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.address_device));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.chanel_tuning.ASDU_address));
        }

        public virtual void PackChannelTlinkTuningTuning(Thead_chanel head_chanel)
        {
            // The four length options become bits 0 to 3 of a 16-bit word, and any nonzero option
            // counts as set; for example, only the ASDU and COT lengths give 0x0006.
            UInt16 tuning = 0;
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_chanel_adress))
            {
                tuning += 1;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_ASDU_adress))
            {
                tuning += 2;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_COT))
            {
                tuning += 4;
            }
            if (Convert.ToBoolean(head_chanel.chanel_tuning.tuning.Len_of_element_adress))
            {
                tuning += 8;
            }
            _bytes.AddRange(BitConverter.GetBytes(tuning));
        }

        public virtual void PackChannelTlinkTuning(Thead_chanel head_chanel)
        {
            PackChannelTlinkTuningAddress(head_chanel);
            PackChannelTlinkTuningTuning(head_chanel);
            // Two zero bytes close the tuning block.
            _bytes.AddRangeMask(2, 0);
        }

        /// <summary>
        /// Builds bits 0 to 7 of the channel control word. Seven flags each set their bit when
        /// nonzero, and bit 5 comes from the low bit of active_socket; for example, enable_TU and
        /// InvertValue give 0x81.
        /// </summary>
        public virtual uint PackChannelEnabledisableFirstByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0x00000000;
            if (Convert.ToBoolean(head_chanel.enable.enable_TU))
            {
                enabledisable += 0x00000001;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_programming))
            {
                enabledisable += 0x00000002;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_synh_time))
            {
                enabledisable += 0x00000004;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_sverhadaptive))
            {
                enabledisable += 0x00000008;
            }
            if (Convert.ToBoolean(head_chanel.enable.overwrite_default_port))
            {
                enabledisable += 0x00000010;
            }
            // Only the lowest bit of active_socket is kept, so a value of 2 contributes nothing.
            enabledisable += (uint)(head_chanel.enable.active_socket & 0x00000001) << 5;
            if (Convert.ToBoolean(head_chanel.enable.NetworkTimeSync))
            {
                enabledisable += 0x00000040;
            }
            if (Convert.ToBoolean(head_chanel.enable.InvertValue))
            {
                enabledisable += 0x00000080;
            }
            return enabledisable;
        }

        /// <summary>
        /// Builds bits 8 to 15: select_interface in bit 8, select_protocol in bits 9 to 11 and
        /// Select_port in bits 12 to 15, each masked to its width. For example, protocol 5 and port
        /// 3 give 0x3A00.
        /// </summary>
        public virtual uint PackChannelEnabledisableSecondByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0x00000000;
            enabledisable += (uint)(head_chanel.enable.select_interface & 0x0000001) << 8;
            enabledisable += (uint)(head_chanel.enable.select_protocol & 0x0000007) << 9;
            enabledisable += (uint)(head_chanel.enable.Select_port & 0x0000000F) << 12;
            return enabledisable;
        }

        /// <summary>
        /// Builds bits 16 to 23 from eight flags, one bit each, set when the flag is nonzero.
        /// </summary>
        public virtual uint PackChannelEnabledisableThirdByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0x00000000;
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TI))
            {
                enabledisable += 0x00010000;
            }
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_TC))
            {
                enabledisable += 0x00020000;
            }
            if (Convert.ToBoolean(head_chanel.enable.Enable_compress_tx_algoritm))
            {
                enabledisable += 0x00040000;
            }
            if (Convert.ToBoolean(head_chanel.enable.enable_adaptive_tc_oprosa))
            {
                enabledisable += 0x00080000;
            }
            if (Convert.ToBoolean(head_chanel.enable.Disable_background_quality))
            {
                enabledisable += 0x00100000;
            }
            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_AND))
            {
                enabledisable += 0x00200000;
            }
            if (Convert.ToBoolean(head_chanel.enable.far_chanel_mask_OR))
            {
                enabledisable += 0x00400000;
            }
            if (Convert.ToBoolean(head_chanel.enable.modbus_long_send))
            {
                enabledisable += 0x00800000;
            }
            return enabledisable;
        }

        /// <summary>
        /// This and the helpers below each add one part of bits 24 to 31 to the word passed by ref.
        /// PackChannelEnabledisableFourthByte calls them in turn.
        /// </summary>
        public virtual void PackChannelEnabledisableEnableDirectTU(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.enable_direct_TU))
            {
                enabledisable += 0x01000000;
            }
        }

        public virtual void PackChannelEnabledisableCutTimeFromTsTi(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TC_ti))
            {
                enabledisable += 0x02000000;
            }
        }

        public virtual void PackChannelEnabledisableCutTimeFromTiiTi(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.cut_time_from_TII_ti))
            {
                enabledisable += 0x04000000;
            }
        }

        public virtual void PackChannelEnabledisableSelectAdrOutTable(Thead_chanel head_chanel, ref uint enabledisable)
        {
            // select_adr_out_table is masked to two bits and placed in bits 27 and 28; a value of
            // 3 gives 0x18000000.
            enabledisable += (uint)(head_chanel.enable.select_adr_out_table & 0x00000003) << 27;
        }

        public virtual void PackChannelEnabledisableArchiveTI(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.archive_TI_chanel))
            {
                enabledisable += 0x20000000;
            }
        }

        public virtual void PackChannelEnabledisableDisableFastIP(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.disableFastIP))
            {
                enabledisable += 0x40000000;
            }
        }

        /// <summary>
        /// Sets bit 31. When reached through PackChannels, disable_chanel is zero, so this bit
        /// stays clear on that path.
        /// </summary>
        public virtual void PackChannelEnabledisableDisableChannel(Thead_chanel head_chanel, ref uint enabledisable)
        {
            if (Convert.ToBoolean(head_chanel.enable.disable_chanel))
            {
                enabledisable += 0x80000000;
            }
        }

        /// <summary>
        /// Starts from zero and lets each helper add its bit or field, covering bits 24 to 31.
        /// </summary>
        public virtual uint PackChannelEnabledisableFourthByte(Thead_chanel head_chanel)
        {
            uint enabledisable = 0x00000000;
            PackChannelEnabledisableEnableDirectTU(head_chanel, ref enabledisable);
            PackChannelEnabledisableCutTimeFromTsTi(head_chanel, ref enabledisable);
            PackChannelEnabledisableCutTimeFromTiiTi(head_chanel, ref enabledisable);
            PackChannelEnabledisableSelectAdrOutTable(head_chanel, ref enabledisable);
            PackChannelEnabledisableArchiveTI(head_chanel, ref enabledisable);
            PackChannelEnabledisableDisableFastIP(head_chanel, ref enabledisable);
            PackChannelEnabledisableDisableChannel(head_chanel, ref enabledisable);
            return enabledisable;
        }

        /// <summary>
        /// The four parts occupy separate bit ranges, so adding them gives the same result as
        /// OR-ing them. BitConverter writes the 32-bit word in host byte order.
        /// </summary>
        public virtual void PackChannelEnabledisable(Thead_chanel head_chanel)
        {
            uint enabledisable = 0x00000000;
            enabledisable += PackChannelEnabledisableFirstByte(head_chanel);
            enabledisable += PackChannelEnabledisableSecondByte(head_chanel);
            enabledisable += PackChannelEnabledisableThirdByte(head_chanel);
            enabledisable += PackChannelEnabledisableFourthByte(head_chanel);
            _bytes.AddRange(BitConverter.GetBytes(enabledisable));
        }

        /// <summary>
        /// Writes five start addresses in fixed order: TI, TC, TC_oprosa, TU and SP.
        /// </summary>
        public virtual void PackChannelAddressing(Thead_chanel head_chanel)
        {
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TI));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TC_oprosa));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_TU));
            _bytes.AddRange(BitConverter.GetBytes(head_chanel.start_adress_SP));
        }

        /// <summary>
        /// A channel record is, in order, the Ethernet part, the link tuning block, the control
        /// word and the addressing block.
        /// </summary>
        public virtual void PackChannel(Thead_chanel head_chanel)
        {
            PackChannelEthernet(head_chanel);
            PackChannelTlinkTuning(head_chanel);
            PackChannelEnabledisable(head_chanel);
            PackChannelAddressing(head_chanel);
        }

        public virtual void PackChannelEmpty()
        {
            // A missing or disabled channel is written as 40 bytes of 0xFF.
            _bytes.AddRangeMask(40, 0xFF);
        }

        public virtual void PackChannels()
        {
            DebugByteWriter(_bytes.Count, "PackChannels");

            // Exactly 16 channel slots are written. A slot gets real data only if the channel
            // exists and its disable_chanel value is 0.
            for (int i = 0; i < 16; i++)
            {
                if (i < _model.head_chanels.Count && _model.head_chanels[i].enable.disable_chanel == 0)
                {
                    PackChannel(_model.head_chanels[i]);
                }
                else
                {
                    PackChannelEmpty();
                }
            }
        }

        public virtual void PackUartAllignment()
        {
            _bytes.AddRangeMask(1, 0);
        }

        /// <summary>
        /// Sets bit 0 when parity_enable equals 1 and bit 1 when even_parity equals 1; any other
        /// value leaves the bit clear.
        /// </summary>
        public virtual void PackUartMain(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.parity_enable == 1)
            {
                option += 0x01;
            }
            if (config_option.even_parity == 1)
            {
                option += 0x02;
            }
        }

        /// <summary>
        /// Adds 0x04 only when send_synh_on_port equals exactly 1.
        /// </summary>
        public virtual void PackUartSynch(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.send_synh_on_port == 1)
            {
                option += 0x04;
            }
        }

        /// <summary>
        /// Adds 0x04 only when enable_send_on_slave equals exactly 1.
        /// </summary>
        public virtual void PackUartEnableSendOnSlave(TXR16L788_config_option config_option, ref byte option)
        {
            if (config_option.enable_send_on_slave == 1)
            {
                option += 0x04;
            }
        }

        /// <summary>
        /// Combines the parity bits with the send-on-slave bit; parity on, even parity on and send
        /// on slave on give 0x07.
        /// </summary>
        public virtual void PackUartOption(TXR16L788_config_option config_option, ref byte option)
        {
            PackUartMain(config_option, ref option);
            PackUartEnableSendOnSlave(config_option, ref option);
        }

        /// <summary>
        /// The UART record is the baud rate written via BitConverter, the RS485 delay and RxTRG
        /// bytes, the option byte and one zero alignment byte.
        /// </summary>
        public virtual void PackUart(TXR16L788_config uart)
        {
            _bytes.AddRange(BitConverter.GetBytes(uart.baudrate));
            _bytes.Add(uart.RS485_delay);
            _bytes.Add(uart.RxTRG);
            byte option = 0;
            PackUartOption(uart.option, ref option);
            _bytes.Add(option);
            PackUartAllignment();
        }
        #endregion

    }
}
