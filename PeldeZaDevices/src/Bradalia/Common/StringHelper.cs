/*
 * Converts strings to and from fixed-size byte fields in Windows code page 1251; GetString decodes
 * at most maxlength bytes and stops at the first zero byte.
 */
using System.Linq;
using PeldeZa.Extensions;

namespace PeldeZa.Devices.Bradalia.Common
{
	public static class StringHelper
	{
        public static byte[] GetBytes(string str, int maxlength)
        {
            var r = new System.Collections.Generic.List<byte>();
            r.AddRange(System.Text.Encoding.GetEncoding(1251).GetBytes(str).Take(maxlength).ToArray());
            if (str.Length < maxlength)
            {
                // Code page 1251 is single-byte, so the character shortfall is also the byte
                // shortfall: "abc" with maxlength 8 gives 5.
                var l = maxlength - str.Length;
                r.AddRangeMask(l, 0);
            }
            return r.ToArray();
        }

        public static string GetString(byte[] arr, int maxlength)
        {
            return System.Text.Encoding.GetEncoding(1251).GetString(arr.Take(maxlength).TakeWhile(x => x != 0).ToArray());
        }
    }
}
