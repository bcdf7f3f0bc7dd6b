using System.Collections.Generic;

namespace PeldeZa.Devices.Encm.Encm3V5.Model
{
    /// <summary>
    /// Fill bytes with a count computed as uint (PeldeZa.Extensions.ListExtension has the int forms).
    /// </summary>
    internal static class Encm3V5ListExtension
    {
        public static void AddRangeMask(this List<byte> list, uint count, byte mask)
        {
            for (uint i = 0; i < count; i++)
                list.Add(mask);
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
