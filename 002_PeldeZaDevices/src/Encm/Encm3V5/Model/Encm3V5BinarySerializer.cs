using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
        /// Куча сразу за секциями: записи кучи, стертый остаток (0xFF), в последних 8 байтах
        /// дважды занятая длина (the stored V15 image: 168 bytes used, 0xA8 twice)
        /// </summary>
        public virtual void PackHeap()
        {
            if (_bytes.Count != HeapOffset)
                throw new InvalidOperationException($"Settings sections end at {_bytes.Count}, the heap of {Version} starts at {HeapOffset}");
            int length = Encm3V5Constants.max_heap_length(Version);
            var heap = _heapClass.GetBytes().Take(length - 8).ToList();
            _model.heap = heap.ToList();
            _bytes.AddRange(heap);
            _bytes.AddRange(Enumerable.Repeat((byte)0xFF, length - 8 - heap.Count));
            _bytes.AddRange(BitConverter.GetBytes((uint)heap.Count));
            _bytes.AddRange(BitConverter.GetBytes((uint)heap.Count));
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

        #region Records field by field

        protected void Write(List<byte> bytes, ushort value) => bytes.AddRange(BitConverter.GetBytes(value));

        /// <summary>
        /// Записать запись поле за полем (порядок объявления в классе модели)
        /// </summary>
        protected void PackObject(object value)
        {
            PackValue(_bytes, value, value?.GetType() ?? typeof(object));
        }

        protected T UnPackObject<T>()
        {
            return (T)UnPackValue(_reader, typeof(T));
        }

        /// <summary>
        /// Записать объект в отдельный массив (для кучи)
        /// </summary>
        protected static List<byte> PackObjectBytes(object value, Type type)
        {
            var bytes = new List<byte>();
            PackValue(bytes, value, type);
            return bytes;
        }

        private static IEnumerable<PropertyInfo> RecordProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                .OrderBy(p => p.MetadataToken);
        }

        private static IEnumerable<FieldInfo> RecordFields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken);
        }

        protected static void PackValue(List<byte> bytes, object value, Type type)
        {
            if (type.IsEnum) type = Enum.GetUnderlyingType(type);
            if (type == typeof(byte)) { bytes.Add(Convert.ToByte(value ?? 0)); return; }
            if (type == typeof(sbyte)) { bytes.Add(unchecked((byte)Convert.ToSByte(value ?? 0))); return; }
            if (type == typeof(bool)) { bytes.Add((bool)(value ?? false) ? (byte)1 : (byte)0); return; }
            if (type == typeof(ushort)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt16(value ?? 0))); return; }
            if (type == typeof(short)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToInt16(value ?? 0))); return; }
            if (type == typeof(uint)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt32(value ?? 0))); return; }
            if (type == typeof(int)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToInt32(value ?? 0))); return; }
            if (type == typeof(ulong)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToUInt64(value ?? 0))); return; }
            if (type == typeof(long)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToInt64(value ?? 0))); return; }
            if (type == typeof(float)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToSingle(value ?? 0f))); return; }
            if (type == typeof(double)) { bytes.AddRange(BitConverter.GetBytes(Convert.ToDouble(value ?? 0d))); return; }
            if (type == typeof(string))
            {
                var data = Win1251.GetBytes((string)value ?? string.Empty);
                bytes.AddRange(BitConverter.GetBytes((ushort)data.Length));
                bytes.AddRange(data);
                return;
            }
            if (type == typeof(IpAddress2))
            {
                var ip = ((IpAddress2)value)?.IP ?? new byte[4];
                bytes.AddRange(ip.Concat(new byte[4]).Take(4));
                return;
            }
            if (type == typeof(MAC_adr))
            {
                var mac = ((MAC_adr)value)?.MAC ?? new byte[6];
                bytes.AddRange(mac.Concat(new byte[6]).Take(6));
                return;
            }
            if (type == typeof(byte[]))
            {
                var data = (byte[])value ?? new byte[0];
                bytes.AddRange(BitConverter.GetBytes((ushort)data.Length));
                bytes.AddRange(data);
                return;
            }
            var itemType = ListItemType(type);
            if (itemType != null)
            {
                var list = (IList)value;
                int count = list?.Count ?? 0;
                bytes.AddRange(BitConverter.GetBytes((ushort)count));
                for (int i = 0; i < count; i++)
                    PackValue(bytes, list[i], itemType);
                return;
            }
            if (type == typeof(object) || type.IsAbstract || type.IsInterface)
                return;
            // Nested record: presence byte (0 none, 1 the declared class, 2 a derived class named
            // next), then its members.
            if (value == null) { bytes.Add(0); return; }
            if (value.GetType() != type)
            {
                bytes.Add(2);
                PackValue(bytes, value.GetType().FullName, typeof(string));
                type = value.GetType();
            }
            else
                bytes.Add(1);
            foreach (var property in RecordProperties(type))
                PackValue(bytes, property.GetValue(value), property.PropertyType);
            foreach (var field in RecordFields(type))
                PackValue(bytes, field.GetValue(value), field.FieldType);
        }

        protected object UnPackValue(ByteReader reader, Type type)
        {
            if (type.IsEnum) return Enum.ToObject(type, UnPackValue(reader, Enum.GetUnderlyingType(type)));
            if (type == typeof(byte)) return reader.ReadByte();
            if (type == typeof(sbyte)) return unchecked((sbyte)reader.ReadByte());
            if (type == typeof(bool)) return reader.ReadByte() != 0;
            if (type == typeof(ushort)) return reader.ReadUInt16();
            if (type == typeof(short)) return reader.ReadInt16();
            if (type == typeof(uint)) return reader.ReadUInt32();
            if (type == typeof(int)) return reader.ReadInt32();
            if (type == typeof(ulong)) return reader.ReadUInt64();
            if (type == typeof(long)) return reader.ReadInt64();
            if (type == typeof(float)) return reader.ReadSingle();
            if (type == typeof(double)) return reader.ReadDouble();
            if (type == typeof(string)) return Win1251.GetString(reader.ReadBytes(reader.ReadUInt16()));
            if (type == typeof(IpAddress2)) return new IpAddress2(reader.ReadBytes(4));
            if (type == typeof(MAC_adr)) return new MAC_adr(reader.ReadBytes(6));
            if (type == typeof(byte[])) return reader.ReadBytes(reader.ReadUInt16());
            var itemType = ListItemType(type);
            if (itemType != null)
            {
                var list = (IList)Activator.CreateInstance(type);
                int count = reader.ReadUInt16();
                for (int i = 0; i < count; i++)
                    list.Add(UnPackValue(reader, itemType));
                return list;
            }
            if (type == typeof(object) || type.IsAbstract || type.IsInterface)
                return null;
            byte presence = reader.ReadByte();
            if (presence == 0)
                return null;
            if (presence == 2)
                type = type.Assembly.GetType((string)UnPackValue(reader, typeof(string)), true);
            // Records of the IEC 61850 model are built for the model they belong to.
            var value = type.GetConstructor(Type.EmptyTypes) != null
                ? Activator.CreateInstance(type)
                : Activator.CreateInstance(type, _model);
            foreach (var property in RecordProperties(type))
                property.SetValue(value, UnPackValue(reader, property.PropertyType));
            foreach (var field in RecordFields(type))
                field.SetValue(value, UnPackValue(reader, field.FieldType));
            return value;
        }

        private static Type ListItemType(Type type)
        {
            if (!type.IsGenericType) return null;
            var definition = type.GetGenericTypeDefinition();
            if (definition == typeof(List<>) || definition == typeof(System.Collections.ObjectModel.ObservableCollection<>))
                return type.GetGenericArguments()[0];
            return null;
        }

        #endregion
    }
}
