/*
 * Serializes one heap entry as two fixed lead bytes, the count, the id and the data, ending with a
 * zero byte and padded with zeros to a multiple of four bytes.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class HeapIec103Structure : HeapStructure
    {
        private byte _num;

        public HeapIec103Structure(byte _id, byte num) : base(_id)
        {
            id = _id;
            _num = num;
            data = new List<byte>();
        }

        public override byte[] GetBytes()
        {
            var bytes = new List<byte>();
            bytes.Add(0x05);
            bytes.Add(0x64);
            bytes.Add(_num);
            bytes.Add(id);
            bytes.AddRange(data);
            // A zero is appended only when data is empty or does not already end in zero. For
            // example, data 01 02 gives 05 64 num id 01 02 00, which is seven bytes and is then
            // padded to eight.
            if (data.Count == 0 || data.Last() != 0) bytes.Add(0x00);
            if (bytes.Count % 4 > 0)
                bytes.AddRangeMask(4 - bytes.Count % 4, 0x00);
            return bytes.ToArray();
        }
    }
}
