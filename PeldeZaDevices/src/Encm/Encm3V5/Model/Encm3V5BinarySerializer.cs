using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PeldeZa.Devices.Common;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Base of the binary settings layouts. Deserialize and Serialize run on a fresh serializer of
    /// the same version, so every call starts with an empty heap; the sections are read and
    /// written by DeserializeList and SerializeList of the version classes.
    /// The image is the controller's settings block as it stands in flash: the fixed sections from
    /// offset 0, the heap (max_heap_length bytes) at HeapOffset right after them, and on hardware
    /// with IEC 61850 the IEC 61850 heap (IEC61850_MAX_HEAP bytes) and the IEC 61850 sections
    /// after that, up to ConfigurationLength. Unused records and the rest of the areas are erased
    /// flash (0xFF).
    /// </summary>
    public abstract class Encm3V5BinarySerializer
    {
        protected Encm3V5Model _model;
        protected ByteReader _reader;
        protected List<byte> _bytes;
        protected HeapClass _heapClass;

        /// <summary>
        /// Наибольшая занятая позиция кучи (кратна 4)
        /// </summary>
        protected int _heapOffsetFour;

        protected static readonly Encoding Win1251 = Encoding.GetEncoding(1251);

        protected abstract Encm3V5Version Version { get; }

        /// <summary>
        /// Смещение кучи: сразу за секциями. Versions whose firmware table is known state it; the
        /// rest compute it from the section sizes (see SectionsLength).
        /// </summary>
        protected virtual int HeapOffset => SectionsLength();

        /// <summary>
        /// Длина образа настроек
        /// </summary>
        protected virtual int ConfigurationLength => Encm3V5Driver.GetDriver(Version).ConfigurationLength;

        /// <summary>
        /// Size of the fixed sections as the base layout writes them for this version (V15: 176444,
        /// the offset at which the stored V15 image holds its heap).
        /// </summary>
        protected virtual int SectionsLength()
        {
            var v = Version;
            int eth = Encm3V5Constants.MyIP_count;
            int tu = (v >= Encm3V5Version.V03 ? 2 : 1) * Encm3V5Constants.max_TU_parameters * 4;
            int sp = Encm3V5Constants.max_SP_parameters * 8;
            return 8 + 4 * eth + 4 + 36
                + Encm3V5Constants.simCardCount(v) * Encm3V5Constants.gprs_settings_length(v)
                + Encm3V5Constants.length_of_info + 24 * eth + 16 * Encm3V5Constants.IP_count
                + (v >= Encm3V5Version.V15 ? 2 * Encm3V5Constants.NUM_NAT_record * 16 : 0)
                + 16 + 4 + 4 + Encm3V5Constants.channel_number * 40 + Encm3V5Constants.XR_uart_number * 8 + Encm3V5Constants.port_udp_number * 8
                + (v >= Encm3V5Version.V15 ? Encm3V5Constants.port_udp_number * 8 : 0)
                + 4 + 4 + Encm3V5Constants.max_support_device(v) * 60 + 12 + 48 + 54 + 2 * Encm3V5Constants.MAX_Trap_num
                + Encm3V5Constants.max_TI_parameters * 4 + Encm3V5Constants.max_TC_parameters * (v >= Encm3V5Version.V13 ? 6 : 4)
                + Encm3V5Constants.max_TC_opr_parameters * 4 + tu + sp
                + Encm3V5Constants.max_TI_parameters + Encm3V5Constants.max_TC_parameters
                + Encm3V5Constants.maximum_group * Encm3V5Constants.TGroup_descriptor_length(v)
                + 2 * (Encm3V5Constants.max_TI_parameters + Encm3V5Constants.max_TC_parameters + Encm3V5Constants.max_TC_opr_parameters) + tu + sp
                + Encm3V5Constants.max_TI_parameters + 4 * Encm3V5Constants.koeffCount;
        }

        /// <summary>
        /// Where the IEC 61850 part starts in the image being written
        /// </summary>
        protected int _iec61850startOffset;

        public virtual Encm3V5Model Deserialize(byte[] bytes)
        {
            var serializer = Encm3V5Driver.CreateSerializer(Version);
            using (var reader = new ByteReader(bytes))
            {
                return serializer.Deserialize(reader);
            }
        }

        public virtual Encm3V5Model Deserialize(ByteReader reader)
        {
            _reader = reader;
            _model = new Encm3V5Model();
            _heapClass = new HeapClass();
            DeserializeList();
            return _model;
        }

        public virtual byte[] Serialize(Encm3V5Model model)
        {
            var serializer = Encm3V5Driver.CreateSerializer(Version);
            return serializer.SerializeModel(model);
        }

        protected virtual byte[] SerializeModel(Encm3V5Model model)
        {
            _model = model;
            _bytes = new List<byte>();
            _heapClass = new HeapClass();
            _model.heap = new List<byte>();
            SerializeList();
            // With the IEC 61850 part the block fills the version's configuration length; without
            // it (hardware 5) it ends with the heap.
            if (_iec61850startOffset > 0 && _bytes.Count < ConfigurationLength)
                _bytes.AddRange(Enumerable.Repeat((byte)0xFF, ConfigurationLength - _bytes.Count));
            return _bytes.ToArray();
        }

        public virtual void DeserializeList()
        {
        }

        public virtual void SerializeList()
        {
        }

        #region Heap

        /// <summary>
        /// Куча (max_heap_length байт по HeapOffset) читается до секций, которые на нее ссылаются;
        /// позиция чтения секций не меняется
        /// </summary>
        public virtual void UnPackHeap()
        {
            var stream = _reader.BaseStream;
            long position = stream.Position;
            stream.Position = HeapOffset;
            _model.heap = _reader.ReadBytes(Encm3V5Constants.max_heap_length(Version)).ToList();
            stream.Position = position;
        }

        /// <summary>
        /// Куча сразу за секциями: структуры кучи, описания устройств, стертый остаток (0xFF); в
        /// последних 8 байтах начало строк и начало описаний (the ENMU V02 heap; strings stand
        /// among the structures here, so both give the structures' length: the stored V15 image,
        /// 0xA8 twice, its descriptions erased)
        /// </summary>
        public virtual void PackHeap()
        {
            if (_bytes.Count != HeapOffset)
                throw new InvalidOperationException($"Settings sections end at {_bytes.Count}, the heap of {Version} starts at {HeapOffset}");
            int length = Encm3V5Constants.max_heap_length(Version);
            var structures = _heapClass.GetBytes();
            var heap = structures.Concat(PackHeapStringsDevicesDescription()).Take(length - 8).ToList();
            _model.heap = heap.ToList();
            _bytes.AddRange(heap);
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, length - 8 - heap.Count));
            _bytes.AddRange(BitConverter.GetBytes((uint)structures.Length));
            _bytes.AddRange(BitConverter.GetBytes((uint)structures.Length));
        }

        /// <summary>
        /// Описания устройств по порядку: код 1251, до 16 байт, с нулем, если короче 16
        /// </summary>
        public virtual List<byte> PackHeapStringsDevicesDescription()
        {
            var bytes = new List<byte>();
            foreach (var device in _model.heading_devices ?? new List<Theading_device>())
            {
                var text = Win1251.GetBytes(device.Description ?? string.Empty).Take(16).ToArray();
                bytes.AddRange(text);
                if (text.Length < 16) bytes.Add(0);
            }
            return bytes;
        }

        /// <summary>
        /// Куча МЭК 61850 (IEC61850_MAX_HEAP байт, стертый остаток 0xFF) в начале части МЭК 61850;
        /// пишется последней, когда части МЭК 61850 ее заполнили
        /// </summary>
        public virtual void PackIec61850Heap()
        {
            int size = Encm3V5Constants.IEC61850_MAX_HEAP(Version);
            var heap = (_model.Iec61850?.Heap ?? new List<byte>()).Take(size).ToList();
            heap.AddRange(Enumerable.Repeat((byte)0xFF, size - heap.Count));
            _bytes.InsertRange(_iec61850startOffset, heap);
        }

        /// <summary>
        /// Куча МЭК 61850 читается первой, с начала части МЭК 61850
        /// </summary>
        public virtual void UnPackIec61850Heap()
        {
            _model.Iec61850.Heap = _reader.ReadBytes(Encm3V5Constants.IEC61850_MAX_HEAP(Version)).ToList();
        }

        /// <summary>
        /// Отметить, что куча занята до позиции position (с округлением до 4)
        /// </summary>
        public virtual void RefreshHeapOffsetFour(int position)
        {
            int aligned = (position + 3) / 4 * 4;
            if (aligned > _heapOffsetFour)
                _heapOffsetFour = aligned;
        }

        /// <summary>
        /// Записать строку в кучу; возвращает индекс (в 4-байтных единицах)
        /// </summary>
        public virtual ushort PackHeapGooseString(string value)
        {
            var heap = new HeapStructure(2);
            heap.data.AddRange(Win1251.GetBytes(value ?? string.Empty));
            heap.data.Add(0);
            return _heapClass.AddHeap(heap);
        }

        /// <summary>
        /// Строка кучи по смещению в байтах (запись тег, stat, длина, id, затем строка с нулем)
        /// </summary>
        public virtual string UnPackHeapGooseString(ushort byteOffset)
        {
            if (_model.heap == null || byteOffset + 4 > _model.heap.Count)
                return string.Empty;
            int length = _model.heap[byteOffset + 2];
            var data = _model.heap.Skip(byteOffset + 4).Take(length).TakeWhile(b => b != 0).ToArray();
            RefreshHeapOffsetFour(byteOffset + 4 + length);
            return Win1251.GetString(data);
        }

        #endregion

        #region Strings

        /// <summary>
        /// Строка из байтов [start, start+length) до первого нуля
        /// </summary>
        public static string GetStingFromList(List<byte> bytes, int start, int length)
        {
            var data = bytes.Skip(start).Take(length).TakeWhile(b => b != 0).ToArray();
            return Win1251.GetString(data);
        }

        public static string GetStringFromArray(byte[] bytes)
        {
            return Win1251.GetString(bytes.TakeWhile(b => b != 0).ToArray());
        }

        /// <summary>
        /// Строка с завершающим нулем
        /// </summary>
        public static byte[] SetStringToArray(string value)
        {
            var bytes = Win1251.GetBytes(value ?? string.Empty).ToList();
            bytes.Add(0);
            return bytes.ToArray();
        }

        /// <summary>
        /// Строка фиксированной длины length; terminate - последний байт всегда 0
        /// </summary>
        public static byte[] EncodingStringToArray(string value, int length, bool terminate)
        {
            var result = new byte[length];
            var bytes = Win1251.GetBytes(value ?? string.Empty);
            int count = Math.Min(bytes.Length, terminate ? length - 1 : length);
            Array.Copy(bytes, result, Math.Max(count, 0));
            return result;
        }

        /// <summary>
        /// Строка кучи МЭК 61850 по смещению, не длиннее maxLength
        /// </summary>
        public virtual string GetStingFromHeapIec61850(ushort heapIndex, int maxLength)
        {
            var heap = _model.Iec61850?.Heap;
            if (heap == null) return string.Empty;
            int offset = heapIndex;
            if (offset >= heap.Count) return string.Empty;
            return Win1251.GetString(heap.Skip(offset).Take(maxLength).TakeWhile(b => b != 0).ToArray());
        }

        /// <summary>
        /// Добавить строку в кучу МЭК 61850 (с нулем, сразу за предыдущей: the stored V15 image holds
        /// its three names at 0, 6 and 9); возвращает ее смещение в куче
        /// </summary>
        public virtual ushort SetStringToHeapIec61850(string value)
        {
            var heap = _model.Iec61850.Heap;
            ushort index = Convert.ToUInt16(heap.Count);
            heap.AddRange(SetStringToArray(value));
            return index;
        }

        #endregion
    }
}
