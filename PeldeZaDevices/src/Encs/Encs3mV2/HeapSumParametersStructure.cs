/*
 * Serializes one parameter record: a four-byte prefix (5, 100, _num, id), then data, a single zero
 * terminator, then zero padding to a four-byte boundary.
 */
using System.Collections.Generic;
using System.Linq;
using PeldeZa.Devices.Common;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Encs.Encs3mV2
{
    public class HeapSumParametersStructure : HeapStructure
    {
        byte _num = 0;

        public HeapSumParametersStructure(byte _id, byte num) : base(_id)
        {
            id = _id;
            _num = num;
            data = new List<byte>();
        }

        public override byte[] GetBytes()
        {
            var list = new List<byte>();

            list.Add(5);
            list.Add(100);
            list.Add(_num);
            list.Add(id);
            list.AddRange(data);
            // Empty data still gets a lone terminator, but data that already ends in 0 gets none,
            // so {7, 0} stays at 6 bytes rather than 7.
            if(data.Count == 0 || data.Last() != 0)
            {
                list.Add(0);
            }

            // For example, data {7, 9} gives 4 + 2 + 1 = 7 bytes, so one padding byte of value 0
            // is requested to reach 8.
            if(list.Count % 4 > 0) list.AddRangeMask(4 - list.Count % 4, 0);

            return list.ToArray();
        }
    }
}
