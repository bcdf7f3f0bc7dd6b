// Stand-in for the string extensions of Belvovex.Common.Extensions in the maker's shared library
// (not shipped): Truncate cuts a text to a largest length.
namespace Belvovex.Common.Extensions
{
    public static class StringExtensions
    {
        /// <summary>The text itself when it is null or no longer than maxLength, else its first maxLength characters.</summary>
        public static string Truncate(this string value, int maxLength)
        {
            if (value == null || value.Length <= maxLength)
                return value;
            return value.Substring(0, maxLength);
        }
    }
}
