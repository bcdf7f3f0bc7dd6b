using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Common
{
    /// <summary>
    /// Struktura heap-y dlja sborki bloka User Tabl
    /// </summary>
    public class HeapStructure
    {
        /// <summary>
        /// Dlina zapisi v tablice heap (heapIndex*4)
        /// </summary>
        public ushort heapIndex { get; set; }

        /// <summary>
        /// Identifikator zapisi
        /// </summary>
        public byte id { get; set; }

        /// <summary>
        /// Dannye
        /// </summary>
        public List<byte> data { get; set; }

        /// <summary>
        /// data is never null after construction, so Compare and GetBytes can use it directly.
        /// </summary>
        public HeapStructure()
        {
            data = new List<byte>();
        }
        public HeapStructure(byte _id)
        {
            id = _id;
            data = new List<byte>();
        }

        /// <summary>
        /// Vozvrwaet massiv bajt
        /// </summary>
        /// <returns></returns>
        public virtual byte[] GetBytes()
        {
            // Layout is tag 5, stat 100, data length, id, then data, padded with zeros to a
            // multiple of 4.
            var result = new List<byte>();
            result.Add(5); //tag
            result.Add(100); //stat=100
            // The count is cast to a byte, so a data length of 256 or more is stored modulo 256.
            result.Add((byte) data.Count); //count

            result.Add(id);
            result.AddRange(data);

            //Если количество байт не кратно 4, то мы хвост добиваем нулями до конца
            if (result.Count % 4 > 0)
                result.AddRangeMask(4 - result.Count % 4, 0);

            return result.ToArray();
        }
    }

    /// <summary>
    /// Immutable pairing of a heap index with a string.
    /// </summary>
    public class HeapString
    {
        ushort _heapIndex;
        string _heapString;

        public ushort heapIndex
        {
            get { return _heapIndex; }
        }
        public string heapString
        {
            get { return _heapString; }
        }
        public HeapString(ushort index, string str)
        {
            _heapIndex = index;
            _heapString = str;
        }
    }
}
