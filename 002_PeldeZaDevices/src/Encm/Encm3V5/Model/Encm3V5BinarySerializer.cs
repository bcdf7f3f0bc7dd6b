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
    /// The image is ConfigurationLength bytes long: the sections from offset 0, the heap in the
    /// last max_heap_length bytes, zeros between.
    /// Records that have no layout of their own in a version are written field by field in the
    /// order the model class declares them (PackObject / UnPackObject): numbers little-endian in
    /// their own width, booleans and enums in their underlying width, strings and lists with a
    /// 16-bit length, addresses in 4 (IP) or 6 (MAC) bytes, nested records behind a presence byte.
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
        /// Смещение кучи, которое задает версия (для версий, где оно известно)
        /// </summary>
        protected virtual int HeapOffset => 0;

        /// <summary>
        /// Длина образа настроек
        /// </summary>
        protected virtual int ConfigurationLength => Encm3V5Driver.GetDriver(Version).ConfigurationLength;

        /// <summary>
        /// Where the heap, the IEC 61850 sections and the IEC 61850 heap start; written as the last
        /// 12 bytes of the image, so the heap can be read before the sections.
        /// </summary>
        protected int _heapStart;
        protected int _iec61850startOffset;
        protected int _iec61850HeapStart;
        private const int TrailerLength = 12;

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
            // The image has the version's length (longer only if the settings need it); the
            // positions of the heap and of the IEC 61850 parts close it.
            if (_bytes.Count < ConfigurationLength - TrailerLength)
                _bytes.AddRange(new byte[ConfigurationLength - TrailerLength - _bytes.Count]);
            _bytes.AddRange(BitConverter.GetBytes(_heapStart));
            _bytes.AddRange(BitConverter.GetBytes(_iec61850startOffset));
            _bytes.AddRange(BitConverter.GetBytes(_iec61850HeapStart));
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
        /// Позиции кучи и частей МЭК 61850 из конца образа
        /// </summary>
        protected void ReadTrailer()
        {
            var stream = _reader.BaseStream;
            long position = stream.Position;
            stream.Position = stream.Length - TrailerLength;
            _heapStart = _reader.ReadInt32();
            _iec61850startOffset = _reader.ReadInt32();
            _iec61850HeapStart = _reader.ReadInt32();
            stream.Position = position;
        }

        /// <summary>
        /// Куча: читается до секций, позиция чтения секций не меняется
        /// </summary>
        public virtual void UnPackHeap()
        {
            ReadTrailer();
            var stream = _reader.BaseStream;
            long position = stream.Position;
            stream.Position = _heapStart;
            int length = _reader.ReadInt32();
            _model.heap = _reader.ReadBytes(length).ToList();
            stream.Position = position;
        }

        /// <summary>
        /// Записать кучу: с HeapOffset версии (или сразу за секциями, если они длиннее), длина и
        /// данные, область не меньше max_heap_length
        /// </summary>
        public virtual void PackHeap()
        {
            while (_bytes.Count % 4 != 0) _bytes.Add(0);
            _heapStart = Math.Max(HeapOffset, _bytes.Count);
            _bytes.AddRange(new byte[_heapStart - _bytes.Count]);
            var heap = _heapClass.GetBytes();
            _model.heap = heap.ToList();
            _bytes.AddRange(BitConverter.GetBytes(heap.Length));
            _bytes.AddRange(heap);
            int end = _heapStart + 4 + Encm3V5Constants.max_heap_length(Version);
            if (_bytes.Count < end)
                _bytes.AddRange(new byte[end - _bytes.Count]);
        }

        /// <summary>
        /// Куча МЭК 61850: длина и данные (пишется последней частью МЭК 61850)
        /// </summary>
        public virtual void PackIec61850Heap()
        {
            _iec61850HeapStart = _bytes.Count;
            var heap = _model.Iec61850?.Heap ?? new List<byte>();
            _bytes.AddRange(BitConverter.GetBytes(heap.Count));
            _bytes.AddRange(heap);
        }

        /// <summary>
        /// Куча МЭК 61850 читается первой; после нее чтение идет с начала частей МЭК 61850
        /// </summary>
        public virtual void UnPackIec61850Heap()
        {
            ReadTrailer();
            var stream = _reader.BaseStream;
            if (_iec61850HeapStart > 0)
            {
                stream.Position = _iec61850HeapStart;
                int length = _reader.ReadInt32();
                _model.Iec61850.Heap = _reader.ReadBytes(length).ToList();
            }
            else if (_model.Iec61850.Heap == null)
                _model.Iec61850.Heap = new List<byte>();
            stream.Position = _iec61850startOffset;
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
        /// Добавить строку в кучу МЭК 61850 (с нулем, с границы 4 байт); возвращает ее смещение в куче
        /// </summary>
        public virtual ushort SetStringToHeapIec61850(string value)
        {
            var heap = _model.Iec61850.Heap;
            while (heap.Count % 4 != 0) heap.Add(0xFF);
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
