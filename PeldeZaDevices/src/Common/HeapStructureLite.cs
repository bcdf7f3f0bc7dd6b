using System.Collections.Generic;
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Common
{
    /// <summary>
    /// Same padding as HeapStructure, but with no tag, stat, count or id header, so only the raw
    /// data is emitted.
    /// </summary>
    public class HeapStructureLite  : HeapStructure
    {
        public override byte[] GetBytes()
        {
            var result = new List<byte>();
            result.AddRange(data);

            //Если количество байт не кратно 4, то мы хвост добиваем нулями до конца
            if (result.Count % 4 > 0)
                result.AddRangeMask(4 - result.Count % 4, 0);

            return result.ToArray();
        }
    }
}
