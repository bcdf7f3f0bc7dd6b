using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Fill bytes in the forms the layouts write them: a count computed as uint, and a plain count of
    /// zero bytes.
    /// </summary>
    internal static class Encm3V5ListExtension
    {
        public static void AddRangeMask(this List<byte> list, uint count, byte mask)
        {
            for (uint i = 0; i < count; i++)
                list.Add(mask);
        }

        public static void AddRangeMask(this List<byte> list, int count)
        {
            for (int i = 0; i < count; i++)
                list.Add(0);
        }
    }
}
