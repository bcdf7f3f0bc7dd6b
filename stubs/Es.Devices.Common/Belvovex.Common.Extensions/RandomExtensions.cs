// Stand-in for the Random extensions of Belvovex.Common.Extensions in the maker's shared library
// (not shipped): NextByte gives a random byte in a range.
using System;

namespace Belvovex.Common.Extensions
{
    public static class RandomExtensions
    {
        /// <summary>A random byte from minValue up to, not including, maxValue (as Random.Next).</summary>
        public static byte NextByte(this Random random, int minValue, int maxValue)
        {
            return (byte)random.Next(minValue, maxValue);
        }
    }
}
