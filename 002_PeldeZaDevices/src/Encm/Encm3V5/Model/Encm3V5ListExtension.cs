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

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Runs an action on a value in an expression (a record that is created on first use and
    /// filled at once).
    /// </summary>
    internal static class Encm3V5ObjectExtension
    {
        public static T UsingAction<T>(this T value, System.Action<T> action)
        {
            action(value);
            return value;
        }
    }
}

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Fill values of a list of 32-bit parameter words.
    /// </summary>
    internal static class Encm3V5UIntListExtension
    {
        public static void AddRangeMask(this System.Collections.Generic.List<uint> list, int count, uint mask)
        {
            for (int i = 0; i < count; i++)
                list.Add(mask);
        }
    }
}
